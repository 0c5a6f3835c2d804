/*
 * Each physics step, keeps only the parent's yaw, zeroing pitch and roll.
 */
using UnityEngine;

public class ArtificialHorizont : MonoBehaviour
{

    void FixedUpdate()
    {
        transform.eulerAngles = new Vector3(0, transform.parent.eulerAngles.y, 0);
    }
}

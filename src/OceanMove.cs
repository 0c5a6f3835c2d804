/*
 * Each frame, moves this object to the active aircraft's x and z while keeping its own height;
 * paused frames skip this unless a replay runs.
 */
using UnityEngine;

public class OceanMove : MonoBehaviour {
    
    void Update ()
    {
        if (Master.Paused && !Master.Replay)
        {
            return;
        }

        transform.position = new Vector3(
            Level.ActiveLevel.ActiveAircraft.transform.position.x, 
            transform.position.y,
            Level.ActiveLevel.ActiveAircraft.transform.position.z);
    }
}

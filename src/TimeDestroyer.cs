using UnityEngine;

public class TimeDestroyer : MonoBehaviour
{
    [HideInInspector]
    public OnDestroyed Destroyed;
    public float Delay = 0;

    private void FixedUpdate()
    {
        if (Delay <= 0)
        {
            Destroy(gameObject);
            // Destroy only takes effect at the end of the frame, so listeners still see this
            // object when the callback fires; disabled, no later physics step of the frame calls
            // it again.
            enabled = false;
            if (Destroyed != null) Destroyed();
        }
        // The check runs before subtracting, so a zero Delay destroys on the first FixedUpdate.
        Delay -= Time.deltaTime;
    }
}

/*
 * Records and replays a carrier. Each frame stores the transform's position and rotation, the
 * CarrierShip child's own rotation, and any launch event names queued since the last recorded
 * frame. Launch and Launch2 play their sound and particles and queue "launch1" or "launch2". On
 * replay, frames holding those names fire the same effects again. InitReplay turns off the
 * TrajectoryControllerSimple and RollioBeccheggio components before the base applies the first
 * frame.
 */
using UnityEngine;

public class Carrier : ReplayObject
{
    public GameObject CarrierShip;
    public float DeckHeight = 22.3f;
    public float CatapultAngle;
    public Vector3 CatapultPosition = Vector3.zero;
    public float CatapultAccel = 15.0f;
    public AudioSource LaunchAudio;
    public AudioSource LaunchAudio2;

    public ParticleSystem[] LaunchParticleSystems;
    public ParticleSystem[] LaunchParticleSystems2;
    public GameObject People;

    /// <summary>
    /// The queued name is what lets SetReplayFrame play these effects again later.
    /// </summary>
    public void Launch ()
    {
        AddPendingReplayEvents ("launch1");
        LaunchAudio.Play ();
        foreach (ParticleSystem ps in LaunchParticleSystems)
        {
            ps.Play ();
        }
    }

    public void Launch2 ()
    {
        AddPendingReplayEvents ("launch2");
        LaunchAudio2.Play ();
        foreach (ParticleSystem ps in LaunchParticleSystems2)
        {
            ps.Play ();
        }
    }

    public override void SetReplayFrame (ObjectFrame Frame)
    {
        base.SetReplayFrame (Frame);
        if (Frame.Events.Contains ("launch1"))
        {
            Launch ();
        }
        if (Frame.Events.Contains ("launch2"))
        {
            Launch2 ();
        }
        // Expects an ObjectFrame2; any other frame type makes frame2 null here.
        ObjectFrame2 frame2 = Frame as ObjectFrame2;
        CarrierShip.transform.eulerAngles = frame2.EulerAngles2;
    }
    public override void InitReplay (ObjectFrame Frame)
    {
        GetComponent <TrajectoryControllerSimple> ().enabled = false;
        CarrierShip.GetComponent <RollioBeccheggio> ().enabled = false;
        base.InitReplay (Frame);
        ObjectFrame2 frame2 = Frame as ObjectFrame2;
        CarrierShip.transform.eulerAngles = frame2.EulerAngles2;
    }

    public override ObjectFrame RecordReplayFrame ()
    {
        ObjectFrame2 frame = new ObjectFrame2 ();
        frame.Position = transform.position;
        frame.EulerAngles = transform.eulerAngles;
        frame.EulerAngles2 = CarrierShip.transform.eulerAngles;
        // The queue is cleared right after it is copied, so each launch is stored in only one
        // frame.
        frame.Events = PendingReplayEvents;
        PendingReplayEvents = string.Empty;
        return frame;
    }
}

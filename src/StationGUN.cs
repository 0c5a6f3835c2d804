/*
 * Drives an anti-aircraft gun: while the game is playing and the gun is acquired, Update counts
 * down a short timer and starts the Launch coroutine, which waits a randomised delay and fires one
 * round aimed ahead of the active aircraft. ForceLaunch fires at once through the same aiming
 * steps. Each live shot adds a "fire" event, and RecordReplayFrame saves the aim rotation with
 * those events so SetReplayFrame can respawn the round in replay. With no ammo left the component
 * disables itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Classe per la gestione delle postazioni contraerea.
/// </summary>
public class StationGUN : EnBase {

    #region Public fields
    /// <summary>
    /// Ritardo lancio
    /// </summary>
	public float LaunchDelay = 1.0f;
    /// <summary>
    /// Resource arma
    /// </summary>
	public string WeaponResourceName = string.Empty;
    /// <summary>
    /// Ritardo random
    /// </summary>
    public float LaunchDelayRandom;
    #endregion Public fields

    #region Protected fields
    /// <summary>
    /// Rotazione postazione antiaerea.
    /// </summary>
    protected Quaternion pointTo = Quaternion.identity;
    #endregion Protected fields

    #region Private fields
    /// <summary>
    /// Tempo.
    /// </summary>
    private float timeLeft = .4f;
    /// <summary>
    /// Verifica se spara.
    /// </summary>
    private bool firing;
    #endregion Private fields

    #region Unity Event Functions
    /// <summary>
    /// Funzione di Update.
    /// </summary>
	private void Update() {
        // firing stays true while a Launch coroutine waits, so this guard keeps a second coroutine
        // from starting during the delay.
        if (Master.GameState == eGameState.PLAYING && !firing) {
            if (Acquired) {
                timeLeft -= Time.deltaTime;
                // timeLeft is not reset after a launch, so once it has run out a new Launch starts
                // on each frame where firing is false, and shots follow one another at the
                // coroutine's delay.
                if (timeLeft < 0f) {
                    StartCoroutine(Launch());
                }
            }
            else {
                // Resetting timeLeft means each new acquisition waits the full 0.4 seconds before
                // the first shot.
                Acquired = false;
                timeLeft = .4f;
            }
        }
    }
    #endregion Unity Event Functions

    #region Public methods
    /// <summary>
    /// Spara forzatamente.
    /// </summary>
    public void ForceLaunch() {
        // With no rounds left the gun drops its target and disables itself, so Unity stops calling
        // Update.
        if (Ammo == 0) {
            Acquired = false;
            this.enabled = false;
            return;
        }
        firing = true;

        if (!destroyed) {
            --Ammo;

            float d = (Level.ActiveLevel.ActiveAircraft.transform.position - this.transform.position).magnitude;
            // Lead time grows with distance and aircraft speed: at d = 3000 and Velocita = 2 the
            // aim point moves 3000 / 1500 * 2 = 4 units along the aircraft's forward axis.
            float time = d / 1500.0f * Level.ActiveLevel.ActiveAircraft.Velocita;

            // pointTo is kept so RecordReplayFrame can store the shot direction.
            pointTo = Quaternion.LookRotation(Level.ActiveLevel.ActiveAircraft.transform.position + Level.ActiveLevel.ActiveAircraft.transform.forward * time - transform.position);

            GameObject missile = (GameObject)Instantiate(Resources.Load(string.Format("Weapons/{0}", WeaponResourceName)), transform.position, pointTo);
            missile.GetComponentInChildren<Bullet>().Launch(this.transform.parent.name);
            AddPendingReplayEvents("fire");
            foreach (ParticleEmitter emitter in GetComponentsInChildren<ParticleEmitter>())
                emitter.Emit();
        }
        firing = false;
    }

    #endregion Public methods

    #region Private methods
    /// <summary>
    /// Lancia
    /// </summary>
    private IEnumerator Launch() {
        if (Ammo == 0) {
            Acquired = false;
            this.enabled = false;
            yield break;
        }
        firing = true;
        // The wait is LaunchDelay plus a random extra between 0 and LaunchDelayRandom; with 1 and
        // 0.5 it lasts 1 to 1.5 seconds.
        yield return new WaitForSeconds(LaunchDelay + Random.Range(0f, LaunchDelayRandom));
        // The station can be destroyed while the coroutine is suspended, so this is checked after
        // the wait; firing is cleared either way so Update can start the next launch.
        if (!destroyed) {
            --Ammo;

            float d = (Level.ActiveLevel.ActiveAircraft.transform.position - this.transform.position).magnitude;
            float time = d / 1500.0f * Level.ActiveLevel.ActiveAircraft.Velocita;

            pointTo = Quaternion.LookRotation(Level.ActiveLevel.ActiveAircraft.transform.position + Level.ActiveLevel.ActiveAircraft.transform.forward * time - transform.position);

            GameObject missile = (GameObject)Instantiate(Resources.Load(string.Format("Weapons/{0}", WeaponResourceName)), transform.position, pointTo);
            missile.GetComponentInChildren<Bullet>().Launch(this.transform.parent.name);
            AddPendingReplayEvents("fire");
            foreach (ParticleEmitter emitter in GetComponentsInChildren<ParticleEmitter>())
                emitter.Emit();
        }
        firing = false;
    }
    #endregion Private methods

    #region Replay
    /// <summary>
    /// Lancia Replay.
    /// </summary>
    private void LaunchReplay() {
        // Replay spawns the round without spending Ammo or adding a pending event, so playback
        // neither changes ammo nor records the shot again.
        GameObject missile = (GameObject)Instantiate(Resources.Load(string.Format("Weapons/{0}", WeaponResourceName)), transform.position, pointTo);
        missile.GetComponentInChildren<Bullet>().Launch(this.transform.parent.name);
        foreach (ParticleEmitter emitter in GetComponentsInChildren<ParticleEmitter>())
            emitter.Emit();
    }
    /// <summary>
    /// Imposta il frame dello stato.
    /// </summary>
    /// <param name="Frame">
    /// Stato.
    /// </param>
    public override void SetReplayFrame(ObjectFrame Frame) {
        // Frame must be an EnBaseFrame; any other type gives null from the as cast and the next
        // line fails.
        EnBaseFrame f = Frame as EnBaseFrame;

        pointTo = f.Rotation;

        if (f.Events == "fire")
        {
            LaunchReplay();
        }
    }
    /// <summary>
    /// Inizializza Replay nella posizione corrispondente allo stato.
    /// </summary>
    /// <param name="Frame">
    /// Stato.
    /// </param>
    public override void InitReplay(ObjectFrame Frame) {
        EnBaseFrame f = Frame as EnBaseFrame;

        pointTo = f.Rotation;
    }
    /// <summary>
    /// Crea nuovo stato dalle proprietà.
    /// </summary>
    /// <returns>Nuovo stato.</returns>
    public override ObjectFrame RecordReplayFrame() {
        EnBaseFrame f = new EnBaseFrame();

        f.Rotation = pointTo;

        f.Events = PendingReplayEvents;

        // Clearing the pending events after copying them keeps one shot from being recorded in
        // more than one frame.
        PendingReplayEvents = string.Empty;

        return f;
    }
    #endregion Replay
}

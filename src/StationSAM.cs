using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Classe per la gestione delle postazioni di missili antiaerei
/// </summary>
public class StationSAM : EnBase {

    #region Public fields
    /// <summary>
    /// Primo ritardo al lancio
    /// </summary>
    public float FirstDelay = 1.0f;
    /// <summary>
    /// Ritardo di lancio
    /// </summary>
    public float LaunchDelay = 2.0f;
    /// <summary>
    /// Risorsa arma
    /// </summary>
    public string WeaponResourceName = string.Empty;
    #endregion
    #region Protected fields
    /// <summary>
    /// Rotazione stazione missili antiaerei
    /// </summary>
    protected Quaternion pointTo = Quaternion.identity;
    #endregion
    #region Private fields
    /// <summary>
    /// Tempo del ritardo di lancio
    /// </summary>
    private float launchDelay;
    /// <summary>
    /// Tempo
    /// </summary>
    private float timeLeft = 2.0f;
    /// <summary>
    /// Verifica se sta sparando
    /// </summary>
    private bool firing;
    #endregion
    #region Unity Event Functions
    /// <summary>
    /// Funzione per la gestione della stazione di missili antiaerei
    /// </summary>
    protected override void Start() {
        base.Start();
        // The first shot waits FirstDelay. Every later shot waits LaunchDelay.
        launchDelay = FirstDelay;
    }
    /// <summary>
    /// Funzione di Update
    /// </summary>
    private void Update() {
        // While a launch is waiting, firing is true and the countdown pauses.
        if (Master.GameState == eGameState.PLAYING && !firing) {
            if (Acquired) {
                timeLeft -= Time.deltaTime;
                if (timeLeft < 0f) {
                    // StartCoroutine runs Launch up to its first yield at once, so firing is true
                    // before the next Update.
                    StartCoroutine(Launch());
                }
            }
            else {
                Acquired = false;
                // Each loss of the target restarts the 2 second countdown. After the first launch,
                // timeLeft stays below zero, so launches follow each other, spaced by launchDelay.
                timeLeft = 2.0f;
            }
        }
    }
    #endregion Unity Event Functions
    #region Private methods
    /// <summary>
    /// Lancia dalla stazione missili antiaerei
    /// </summary>
    private IEnumerator Launch() {
        if (Ammo == 0) {
            Acquired = false;
            // Disabling the component stops Update, so no further launches start.
            this.enabled = false;
            yield return null;
        }
        else {
            firing = true;
            yield return new WaitForSeconds(launchDelay);
            // Checked after the wait, so a station destroyed during the delay does not launch.
            if (!destroyed) {
                // Switched only after a shot actually leaves, so a station destroyed before its
                // first shot never uses LaunchDelay.
                launchDelay = LaunchDelay;

                --Ammo;

                // Aims straight at the aircraft with no lead. The aircraft itself is passed to the
                // missile below.
                pointTo = Quaternion.LookRotation(Level.ActiveLevel.ActiveAircraft.transform.position - transform.position);

                GameObject missile = (GameObject)Instantiate(Resources.Load(string.Format("Weapons/{0}", WeaponResourceName)), transform.position, pointTo);
                // Instance IDs differ between live objects, so each missile gets a distinct name.
                missile.name = missile.GetInstanceID().ToString();
                missile.GetComponentInChildren<MissileSAM>().Launch(this.transform.parent.name, Level.ActiveLevel.ActiveAircraft.gameObject, 100.0f);

                AddPendingReplayEvents("fire");
                foreach (ParticleEmitter emitter in GetComponentsInChildren<ParticleEmitter>())
                    emitter.Emit();
            }

            firing = false;
        }
    }
    #endregion Private methods

    #region Replay
    /// <summary>
    /// Lancia Replay.
    /// </summary>
    private void LaunchReplay() {
        GameObject missile = (GameObject)Instantiate(Resources.Load(string.Format("Weapons/{0}", WeaponResourceName)), transform.position, pointTo);
        missile.name = missile.GetInstanceID().ToString();
        missile.GetComponentInChildren<MissileSAM>().Launch(this.transform.parent.name, Level.ActiveLevel.ActiveAircraft.gameObject, 100.0f);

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
        // Frame must be an EnBaseFrame. Any other type gives null here, and the next access
        // throws.
        EnBaseFrame f = Frame as EnBaseFrame;

        pointTo = f.Rotation;

        // Only an Events value exactly equal to "fire" spawns a missile. The replay missile is
        // aimed along the recorded pointTo.
        if (f.Events == "fire")
        {
            LaunchReplay();
        }
    }
    /// <summary>
    /// Inizializza Replay nella posizione corrispondente allo Stato.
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

        // Cleared after copying so each launch is recorded in exactly one frame.
        PendingReplayEvents = string.Empty;

        return f;
    }
    #endregion Replay
}

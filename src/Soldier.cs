using UnityEngine;

/// <summary>
/// Classe per la gestione di soldati.
/// </summary>
public class Soldier : EnBase {
    #region Public fields
    /// <summary>
    /// Trasformazione.
    /// </summary>
    public Transform SoldierTransform;
    /// <summary>
    /// Centro.
    /// </summary>
	public Transform Center;
    /// <summary>
    /// Animazione.
    /// </summary>
    public Animation SoldierAnimation;
    /// <summary>
    /// Range di azione.
    /// </summary>
    public float Range = 100.0f;
    /// <summary>
    /// Risorsa arma.
    /// </summary>
    public string WeaponResourceName = string.Empty;
    #endregion Public fields

    #region Protected fields
    /// <summary>
    /// Velocità.
    /// </summary>
    protected float speed;
    /// <summary>
    /// Rotazione soldato.
    /// </summary>
    protected Quaternion pointTo = Quaternion.identity;
    /// <summary>
    /// Animazione corrente.
    /// </summary>
    protected string currentAnimation = "stand";
    #endregion Protected fields

    #region Protected methods
    /// <summary>
    /// Cambia valore variabile Acquired.
    /// </summary>
    protected override void AcquiredChanged() {
        // Acquiring starts a run-stop-fire cycle. Losing it cancels all pending Invokes and halts
        // the soldier.
        if (Acquired) {
            CoumputeDirection();
        }
        else {
            CancelInvoke();
            speed = 0.0f;
            // Skipped when destroyed so the death animation is not replaced by "stand".
            if (!destroyed) {
                currentAnimation = "stand";
                SoldierAnimation.Play(currentAnimation);
            }
        }
    }
    #endregion Protected methods

    #region Private methods
    /// <summary>
    /// Calcola la direzione del soldato.
    /// </summary>
	private void CoumputeDirection() {

        // Each leg ends the last stop's Fire chain, which the speed check alone does not end
        // when Range is zero or below: the soldier then neither turns nor runs and only
        // schedules StopAndFire.
        CancelInvoke("Fire");
        if (Range > 0.0f) {
            // Runs toward the aircraft while within Range of Center, or always when no Center is
            // set. Otherwise it heads back toward Center.
            if (Center == null || Vector3.Distance(SoldierTransform.position, Center.position) < Range) {
                // The target y is set to the soldier's own y, so LookAt turns only around the
                // vertical axis.
                SoldierTransform.LookAt(new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x, SoldierTransform.position.y, Level.ActiveLevel.ActiveAircraft.transform.position.z));
            }
            else {
                SoldierTransform.LookAt(new Vector3(Center.position.x, SoldierTransform.position.y, Center.position.z));
            }
            // The integer Random.Range adds -60 to 59 degrees, so soldiers scatter instead of
            // running straight at the aircraft.
            SoldierTransform.eulerAngles = new Vector3(SoldierTransform.eulerAngles.x, SoldierTransform.eulerAngles.y + Random.Range(-60, 60), SoldierTransform.eulerAngles.z);
            // Integer range, so the speed is 4 to 7.
            speed = Random.Range(4, 8);
            currentAnimation = "run";
            SoldierAnimation.Play(currentAnimation);
        }
        // Integer range, so the soldier runs for 3 to 5 seconds.
        Invoke("StopAndFire", Random.Range(3, 6));
    }
    /// <summary>
    /// Ferma il soldato e spara.
    /// </summary>
    private void StopAndFire() {
        // Fire checks for zero speed, so this must come before the call.
        speed = 0.0f;
        Fire();
        Invoke("CoumputeDirection", Random.Range(2, 5));
    }
    /// <summary>
    /// Spara.
    /// </summary>
	private void Fire() {
        // The speed check ends the repeat. Once CoumputeDirection sets a non-zero speed, the next
        // scheduled Fire does nothing and does not reschedule.
        if (speed == 0.0f && Ammo > 0) {
            currentAnimation = "Fire_standing";
            SoldierAnimation.Play(currentAnimation);
            //Rimaniamo fermi
            Invoke("Fire", Random.Range(1.0f, 2.0f));

            if (!destroyed) {
                --Ammo;

                // Lead aim is the aircraft position plus its forward times d / 1500 * Velocita.
                // With d = 1500 and Velocita = 100, the aim point is 100 units ahead.
                float d = (Level.ActiveLevel.ActiveAircraft.transform.position - this.transform.position).magnitude;
                float time = d / 1500.0f * Level.ActiveLevel.ActiveAircraft.Velocita;

                pointTo = Quaternion.LookRotation(Level.ActiveLevel.ActiveAircraft.transform.position + Level.ActiveLevel.ActiveAircraft.transform.forward * time - transform.position);

                GameObject missile = (GameObject)Instantiate(Resources.Load(string.Format("Weapons/{0}", WeaponResourceName)), transform.position, pointTo);
                missile.GetComponentInChildren<Bullet>().Launch(this.transform.parent.name);

                AddPendingReplayEvents("fire");
                foreach (ParticleEmitter emitter in GetComponentsInChildren<ParticleEmitter>())
                    emitter.Emit();
            }
        }
    }
    #endregion Private methods

    #region Unity Event Functions
    /// <summary>
    /// Funzione di Update.
    /// </summary>
    private void Update() {
        if (Master.GameState != eGameState.PLAYING || Master.Paused)
            return;

        // Speed is zero while the soldier is stopped or firing, so it translates only while
        // running.
        if (Acquired && speed > 0.0f) {
            SoldierTransform.Translate(0.0f, 0.0f, Time.deltaTime * speed);
        }
    }
    #endregion Unity Event Functions
    #region Public methods
    /// <summary>
    /// Distruggi soldato.
    /// </summary>
    public override void DestroyEnBase() {
        base.DestroyEnBase();
        // Runs after the base call and stops pending CoumputeDirection, StopAndFire and Fire
        // calls, so the death animation stays.
        CancelInvoke();
        speed = 0.0f;
        currentAnimation = "Daying_on_belt";
        SoldierAnimation.Play(currentAnimation);
    }
    #endregion Public methods

    #region Replay
    /// <summary>
    /// Lancia Replay.
    /// </summary>
    private void LaunchReplay() {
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
        // Frame must be an EnBaseFrame. Any other type gives null here, and the next access
        // throws.
        EnBaseFrame f = Frame as EnBaseFrame;

        // Must be set before LaunchReplay, which spawns along the recorded direction.
        pointTo = f.Rotation;

        // Play is called only when the recorded animation differs from the current one.
        if (currentAnimation != f.CurrentAnimation) {
            currentAnimation = f.CurrentAnimation;
            SoldierAnimation.Play(currentAnimation);
        }
        // Only an Events value exactly equal to "fire" spawns a shot.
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
        // Plays unconditionally so the starting pose matches the frame, but no shot is spawned.
        currentAnimation = f.CurrentAnimation;
        SoldierAnimation.Play(f.CurrentAnimation);
        pointTo = f.Rotation;
    }
    /// <summary>
    /// Crea nuovo stato dalle proprietà.
    /// </summary>
    /// <returns>Nuovo stato.</returns>
    public override ObjectFrame RecordReplayFrame() {
        EnBaseFrame f = new EnBaseFrame();

        f.Rotation = pointTo;
        // The animation is recorded with the aim so replay can show running, standing and firing.
        f.CurrentAnimation = currentAnimation;

        f.Events = PendingReplayEvents;

        // Cleared after copying so each shot is recorded in exactly one frame.
        PendingReplayEvents = string.Empty;

        return f;
    }
    #endregion Replay
}

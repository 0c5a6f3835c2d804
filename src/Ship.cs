using UnityEngine;


/// <summary>
/// Classe per la gestione di navi.
/// </summary>
public class Ship : EnBase {

    #region Public fields
    /// <summary>
    /// Trasformazione
    /// </summary>
    public Transform TankTransform;
    /// <summary>
    /// Centro nave
    /// </summary>
	public Transform Center;
    /// <summary>
    /// Utilizza la velocità costante
    /// </summary>
    public bool UseFixedSpeed;
    /// <summary>
    /// Range di azione
    /// </summary>
	public float Range = 100.0f;
    /// <summary>
    /// Risorsa arma
    /// </summary>
    public string WeaponResourceName = string.Empty;
    /// <summary>
    /// Tempo di rotazione nel raggio di azione
    /// </summary>
	public float RotationTime = 1.0f;
    /// <summary>
    /// Velocità
    /// </summary>
    public float Speed = 15.0f;
    /// <summary>
    /// Velocità costante
    /// </summary>
    public Vector3 FixedSpeed = Vector3.zero;
    #endregion Public fields

    #region Protected fields
    /// <summary>
    /// Velocità
    /// </summary>
    protected float speed;
    /// <summary>
    /// Velocità attuale
    /// </summary>
    protected float currentSpeed;
    /// <summary>
    /// Direzione
    /// </summary>
	protected float heading;
    /// <summary>
    /// Rotazione nave fissa
    /// </summary>
    protected Quaternion pointTo = Quaternion.identity;
    #endregion Protected fields

    #region Protected methods
    /// <summary>
    /// Cambia valore variabile Acquired.
    /// </summary>
    protected override void AcquiredChanged() {
        // Acquiring starts a move-and-fire cycle. Losing it cancels every pending Invoke and stops
        // the ship at once instead of easing it down.
        if (Acquired) {
            CoumputeDirection();
        }
        else {
            CancelInvoke();
            speed = 0.0f;
            currentSpeed = 0.0f;
        }
    }
    #endregion Protected methods

    #region Private methods
    /// <summary>
    /// Calcola la direzione della nave.
    /// </summary>
    private void CoumputeDirection() {
        // Clears the repeating Fire chain and any pending StopAndFire, so only one cycle is ever
        // scheduled.
        CancelInvoke();
        // When Range is zero or below, heading and speed keep their last values and the ship only
        // fires.
        if (Range > 0.0f) {
            // Steers toward the aircraft while within Range of Center, or always when no Center is
            // set. Otherwise it steers back toward Center.
            if (Center == null || Vector3.Distance(TankTransform.position, Center.position) < Range) {
                // Atan2(dx, dz) gives a yaw with 0 along +z, so dx = 10 and dz = 10 give 45. The
                // integer Random.Range adds -5 to 4 degrees.
                heading = Mathf.Atan2(Level.ActiveLevel.ActiveAircraft.transform.position.x - TankTransform.position.x, Level.ActiveLevel.ActiveAircraft.transform.position.z - TankTransform.position.z) * Mathf.Rad2Deg + Random.Range(-5, 5);
            }
            else {
                heading = Mathf.Atan2(Center.position.x - TankTransform.position.x, Center.position.z - TankTransform.position.z) * Mathf.Rad2Deg + Random.Range(-5, 5);
            }
            // This is a float range, so Speed 15 gives 14 to 16.
            speed = Random.Range(Speed - 1, Speed + 1);
        }
        // This is an integer range, so the wait is 2 to 5 seconds.
        Invoke("StopAndFire", Random.Range(2, 6));
    }
    /// <summary>
    /// Spara e ricalcola la direzione.
    /// </summary>
    private void StopAndFire() {
        this.Fire();
        // Fire keeps rescheduling itself, and the CancelInvoke in CoumputeDirection ends that
        // chain 5 to 7 seconds later.
        Invoke("CoumputeDirection", Random.Range(5, 8));
    }
    /// <summary>
    /// Spara.
    /// </summary>
	private void Fire() {
        if (Ammo > 0) {
            // Rescheduled before the destroyed check. While Ammo remains, only a CancelInvoke ends
            // the chain.
            Invoke("Fire", Random.Range(0.5f, 1.0f));

            if (!destroyed) {
                --Ammo;

                // Lead aim is the aircraft position plus its forward times d / 1500 * Velocita.
                // With d = 3000 and Velocita = 200, the aim point is 400 units ahead.
                float d = (Level.ActiveLevel.ActiveAircraft.transform.position - this.transform.position).magnitude;
                float time = d / 1500.0f * Level.ActiveLevel.ActiveAircraft.Velocita;

                pointTo = Quaternion.LookRotation(Level.ActiveLevel.ActiveAircraft.transform.position + Level.ActiveLevel.ActiveAircraft.transform.forward * time - transform.position);

                // pointTo is what RecordReplayFrame stores, so the replayed shot leaves in this
                // same direction.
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

        if (!UseFixedSpeed) {
            if (Acquired && speed > 0.0f) {
                // Closes Time.deltaTime of the gap each frame, for example 1/60 at 60 fps, so
                // speed eases in.
                currentSpeed = Mathf.Lerp(currentSpeed, speed, Time.deltaTime);
                // A smaller RotationTime turns faster. LerpAngle clamps t at 1, so a RotationTime
                // of 0 snaps straight to heading.
                TankTransform.eulerAngles = new Vector3(TankTransform.eulerAngles.x, Mathf.LerpAngle(TankTransform.eulerAngles.y, heading, Time.deltaTime / RotationTime), TankTransform.eulerAngles.z);
                TankTransform.Translate(0.0f, 0.0f, Time.deltaTime * currentSpeed);
            }
        }
        else {
            // Ignores Acquired and speed, so neither losing the target nor DestroyEnBase stops
            // this movement.
            TankTransform.Translate(FixedSpeed * Time.deltaTime);
        }
    }
    #endregion Unity Event Functions

    #region Public methods
    /// <summary>
    /// Distrugge nave.
    /// </summary>
    public override void DestroyEnBase() {
        base.DestroyEnBase();
        // Runs after the base call and stops any pending StopAndFire, Fire or CoumputeDirection.
        CancelInvoke();
        speed = 0.0f;
        currentSpeed = 0.0f;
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

        // Must be set before LaunchReplay, which spawns along pointTo instead of recomputing the
        // lead.
        pointTo = f.Rotation;

        // Only an Events value exactly equal to "fire" spawns a shot.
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

        // Restores only the aim. Starting a replay from a frame never spawns a shot.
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

        // Cleared after copying so each shot is recorded in exactly one frame.
        PendingReplayEvents = string.Empty;

        return f;
    }
    #endregion Replay
}

using UnityEngine;

/// <summary>
/// Classe per la gestione dei carri armati.
/// </summary>
public class Tank : EnBase {
    /// <summary>
    /// Trasformazione del carro armato.
    /// </summary>
    public Transform TankTransform;
    /// <summary>
    /// Torretta del carro armato.
    /// </summary>
    public Transform Turrett;
    /// <summary>
    /// Centro
    /// </summary>
    public Transform Center;
    /// <summary>
    /// Velocità
    /// </summary>
    protected float speed;
    /// <summary>
    /// Velocità che viene aumentata fino a raggiungere quella effettiva.
    /// </summary>
    protected float currentSpeed;
    /// <summary>
    /// Direzione
    /// </summary>
    protected float heading;
    /// <summary>
    /// Range di azione
    /// </summary>
    public float Range = 100.0f;
    /// <summary>
    /// Risorsa arma
    /// </summary>
    public string WeaponResourceName = string.Empty;
    /// <summary>
    /// Rotazione del carro armato.
    /// </summary>
    protected Quaternion pointTo = Quaternion.identity;

    /// <summary>
    /// Verifica se il carro armato ha nel mirino il velivolo e quando c'è fa fuoco.
    /// </summary>
    protected override void AcquiredChanged() {
        // Acquiring starts a drive-stop-fire cycle. Losing it cancels all pending Invokes and
        // stops the tank at once.
        if (Acquired) {
            CoumputeDirection();
        }
        else {
            CancelInvoke();
            speed = 0.0f;
            currentSpeed = 0.0f;
        }
    }
    /// <summary>
    /// Calcola la direzione del carro armato.
    /// </summary>
    private void CoumputeDirection() {
        // Each leg ends the last stop's Fire chain, which the speed check alone does not end
        // when Range is zero or below: the tank then keeps its heading, does not move, and only
        // schedules StopAndFire.
        CancelInvoke("Fire");
        if (Range > 0.0f) {
            // Drives toward the aircraft while within Range of Center, or always when no Center is
            // set. Otherwise it drives back toward Center.
            if (Center == null || Vector3.Distance(TankTransform.position, Center.position) < Range) {
                // Atan2(dx, dz) gives a yaw with 0 along +z, so dx = 10 and dz = 10 give 45. The
                // integer Random.Range adds -5 to 4 degrees.
                heading = Mathf.Atan2(Level.ActiveLevel.ActiveAircraft.transform.position.x - TankTransform.position.x, Level.ActiveLevel.ActiveAircraft.transform.position.z - TankTransform.position.z) * Mathf.Rad2Deg + Random.Range(-5, 5);
            }
            else {
                heading = Mathf.Atan2(Center.position.x - TankTransform.position.x, Center.position.z - TankTransform.position.z) * Mathf.Rad2Deg + Random.Range(-5, 5);
            }
            // Integer range, so the speed is 6 to 9.
            speed = Random.Range(6, 10);
        }
        // Integer range, so the tank drives for 4 to 7 seconds.
        Invoke("StopAndFire", Random.Range(4, 8));
    }
    /// <summary>
    /// Ferma il carro armato e fa fuoco dopo un certo tempo.
    /// </summary>
	private void StopAndFire() {
        // Zeroing currentSpeed too makes the tank stop at once and accelerate from 0 on the next
        // leg.
        currentSpeed = 0.0f;
        speed = 0.0f;
        this.Fire();
        // Integer range, so the tank stays stopped and firing for 5 to 7 seconds.
        Invoke("CoumputeDirection", Random.Range(5, 8));
    }
    /// <summary>
    /// Spara.
    /// </summary>
	private void Fire() {
        // The speed check ends the repeat. Once CoumputeDirection sets a non-zero speed, the next
        // scheduled Fire does nothing and does not reschedule.
        if (speed == 0.0f && Ammo > 0) {
            //Stiamo fermi per prepararci al tiro.
            Invoke("Fire", Random.Range(0.7f, 2.0f));

            //facciamo la mira con la torretta
            if (Turrett != null) {
                // World yaw to the aircraft. Subtracting the hull yaw gives the turret's local
                // yaw, so an aircraft at 90 with the hull at 30 turns the turret to 60.
                float angolo = Mathf.Atan2(Level.ActiveLevel.ActiveAircraft.transform.position.x - TankTransform.position.x, Level.ActiveLevel.ActiveAircraft.transform.position.z - TankTransform.position.z) * Mathf.Rad2Deg;
                // The turret points at the aircraft's current position, while the shot below uses
                // the lead point.
                Turrett.localEulerAngles = new Vector3(0, angolo - TankTransform.eulerAngles.y, 0);
            }

            if (!destroyed) {
                //stiamo fermi e miriamo ... è il momento del tiro
                --Ammo;

                // Lead aim is the aircraft position plus its forward times d / 1500 * Velocita.
                // With d = 3000 and Velocita = 200, the aim point is 400 units ahead.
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
    /// <summary>
    /// Update della classe.
    /// </summary>
    private void Update() {
        if (Master.GameState != eGameState.PLAYING || Master.Paused)
            return;

        if (Acquired && speed > 0.0f) {
            // Closes Time.deltaTime of the gap each frame, so speed eases in from 0.
            currentSpeed = Mathf.Lerp(currentSpeed, speed, Time.deltaTime);
            // Turns toward heading at a fixed rate of Time.deltaTime per frame. There is no
            // RotationTime here.
            TankTransform.eulerAngles = new Vector3(TankTransform.eulerAngles.x, Mathf.LerpAngle(TankTransform.eulerAngles.y, heading, Time.deltaTime), TankTransform.eulerAngles.z);
            TankTransform.Translate(0.0f, 0.0f, Time.deltaTime * currentSpeed);
        }
    }
    /// <summary>
    /// Distrugge il carro armato.
    /// </summary>
    public override void DestroyEnBase() {
        base.DestroyEnBase();
        // Runs after the base call and stops pending CoumputeDirection, StopAndFire and Fire
        // calls.
        CancelInvoke();
        speed = 0.0f;
        currentSpeed = 0.0f;
    }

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

        // Must be set before LaunchReplay, which spawns along the recorded direction. The turret
        // is not turned in replay.
        pointTo = f.Rotation;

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
        // Restores only the aim. Starting from a frame never spawns a shot.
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

        // Cleared after copying so each shot is recorded in exactly one frame.
        PendingReplayEvents = string.Empty;

        return f;
    }
    #endregion Replay
}

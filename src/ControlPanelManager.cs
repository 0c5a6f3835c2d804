using UnityEngine;

/// <summary>
/// Classe per la gestione dei comandi del velivolo.
/// </summary>
public class ControlPanelManager : MonoBehaviour {

    #region Public fields
    /// <summary>
    /// HUD del velivolo
    /// </summary>
    public GameObject HUD;
    /// <summary>
    /// Numeri HUD del velivolo
    /// </summary>
    public GameObject HUDNumbers;
    /// <summary>
    /// Radar del velivolo
    /// </summary>
    public GameObject Radar;
    /// <summary>
    /// Pulsante di lancio
    /// </summary>
    public GameObject LaunchButton;
    /// <summary>
    /// Controlli ILS
    /// </summary>
    public GameObject ILS;
    /// <summary>
    /// Comandi dell'impugnatura alini del velivolo
    /// </summary>
    public GameObject ControlsWings;
    /// <summary>
    /// Comandi dell'impugnatura verticale del velivolo
    /// </summary>
    public GameObject ControlsVertical;
    /// <summary>
    /// Istanza corrente
    /// </summary>
    public static ControlPanelManager instance;
    #endregion Public fields
    #region Unity Event Functions
    /// <summary>
    /// Definisce l'istanza corrente come componente attivo
    /// </summary>
    private void Awake() {
        // The static instance is overwritten by each Awake, so the last panel to awake is the one
        // referenced.
        instance = this;
    }
    #endregion Unity Event Functions

    #region Click Event Functions
    /// <summary>
    /// Traccia l'obiettivo radar seguente
    /// </summary>
    public void RadarClick() {
        // Button handler. It needs InputManager.ActiveInputManager to be set before the first
        // click.
        InputManager.ActiveInputManager.NextRadarTarget();
    }
    /// <summary>
    /// Spara
    /// </summary>
    public void LaunchClick() {
        // Button handler. It forwards to the same active InputManager.
        InputManager.ActiveInputManager.SetLancio();
    }
    #endregion Click Event Functions
}

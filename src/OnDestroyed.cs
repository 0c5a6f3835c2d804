/// <summary>
/// Callback di TimeDestroyer quando distrugge il suo oggetto.
/// </summary>
public delegate void OnDestroyed();

/// <summary>
/// Messaggio di un passo della missione.
/// </summary>
public class TextMessageEntity
{
	/// <summary>
	/// Chiave del testo in Localization.
	/// </summary>
	public string text;
	/// <summary>
	/// Durata in secondi.
	/// </summary>
	public float duration;
	/// <summary>
	/// Nome del comando da evidenziare.
	/// </summary>
	public string evidenceTargetName;
	/// <summary>
	/// Gesto da mostrare sul comando, come "up".
	/// </summary>
	public string evidenceVerb;

	public TextMessageEntity(string text, float duration, string evidenceTargetName = null, string evidenceVerb = null)
	{
		this.text = text;
		this.duration = duration;
		this.evidenceTargetName = evidenceTargetName;
		this.evidenceVerb = evidenceVerb;
	}
}

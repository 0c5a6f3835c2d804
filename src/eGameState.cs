/// <summary>
/// Four values: splash, playing, accomplished and game over.
/// </summary>
public enum eGameState
{
	SPLASH,
	PLAYING,
	ACCOMPLISHED,
	GAMEOVER
}

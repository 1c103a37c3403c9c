/// <summary>
/// The game's fixed settings.
/// </summary>
public class GamePrefs
{
    public static GamePrefs instance = new GamePrefs();

    public string URL_MORE_GAMES_GPLAY = "market://search?q=pub:YOUR_PUBLISHER_NAME";
}

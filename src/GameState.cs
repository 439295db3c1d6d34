/// <summary>
/// Which scene the game is in and whether a game is being played.
/// </summary>
public class GameState
{
    private static GameState g_Instance;

    public SceneState M_SceneState = SceneState.EMPTY;
    public PlayState M_PlayState = PlayState.EMPTY;

    public static void Init()
    {
        g_Instance = new GameState();
    }

    public static GameState Instance()
    {
        return g_Instance;
    }
}

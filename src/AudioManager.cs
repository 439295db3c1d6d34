/// <summary>
/// Sounds of the UI.
/// </summary>
public class AudioManager
{
    public const int SOUND_BTN = 17;

    public static void PlaySound_Btn()
    {
        SoundManager.Instance().PlaySound2D(SOUND_BTN);
    }
}

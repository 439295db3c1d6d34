/// <summary>
/// Sound ids of the results of shop and reward operations.
/// </summary>
public class SoundMgr
{
    public enum SoundName
    {
        SOUND_GET = 12,
        SOUND_GET_BOX = 14,
        SOUND_TB_ARRIVE = 15,
    }
}

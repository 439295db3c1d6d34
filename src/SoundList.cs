/// <summary>
/// Sound ids of panels.
/// </summary>
public class SoundList
{
    public const int InAndOut = 16;
}

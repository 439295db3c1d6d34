/// <summary>
/// Sound ids named by their number.
/// </summary>
public enum SoundType
{
    S_23_COIN_01 = 23,
}

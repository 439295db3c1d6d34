/// <summary>
/// Sound ids of the match search, named by their number.
/// </summary>
public class SoundData
{
    public class Index
    {
        public const int SD6_VS_NearOpponent = 6;
        public const int SD7_VS_Search = 7;
    }
}

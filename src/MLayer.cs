/// <summary>
/// Layer names must match the layers set up in the project.
/// </summary>
public class MLayer
{
    public static string CameraFollowAdjust = "CameraFollowAdjust";
    public static string MoveSelectBox = "MoveSelectBox";
    public static string PocketPick = "PocketPick";
}

/// <summary>
/// Client-side request errors: TIMEOUT is a spin the server never answered.
/// </summary>
public enum SNetErrorType_CC
{
    TIMEOUT = 7,
}

using UnityEngine;
using Xunit;

/// <summary>
/// The game's scripts run by the engine stand-in's frame loop.
/// </summary>
public class EngineTests
{
    /// <summary>
    /// UIViewport finds the main camera in Start and, each LateUpdate, fits its own camera to the
    /// screen part between two corner objects: here the corners sit under a moved, scaled parent
    /// and frame the middle half of a 5-unit orthographic main camera's view on the 1280x720 screen.
    /// </summary>
    [Fact]
    public void ViewportFitsItsCameraBetweenTheCornersOnEachFrame()
    {
        Engine.Reset();
        GameObject main = new GameObject("Main Camera");
        main.tag = "MainCamera";
        main.AddComponent<Camera>().orthographic = true;
        GameObject corners = new GameObject("corners");
        corners.transform.position = new Vector3(0f, 5f, 1f);
        corners.transform.localScale = new Vector3(2f, 2f, 2f);
        GameObject topLeft = new GameObject("tl"), bottomRight = new GameObject("br");
        topLeft.transform.parent = corners.transform;
        bottomRight.transform.parent = corners.transform;
        float halfWidth = 5f * 1280f / 720f;
        topLeft.transform.localPosition = new Vector3(-halfWidth / 4f, -1.25f, 0f);
        bottomRight.transform.localPosition = new Vector3(halfWidth / 4f, -3.75f, 0f);

        GameObject view = new GameObject("viewport");
        Camera cam = view.AddComponent<Camera>();
        UIViewport viewport = view.AddComponent<UIViewport>();
        viewport.topLeft = topLeft.transform;
        viewport.bottomRight = bottomRight.transform;
        viewport.fullSize = 4f;

        Engine.Step();

        Assert.Equal(0.25f, cam.rect.x, 3);
        Assert.Equal(0.25f, cam.rect.y, 3);
        Assert.Equal(0.5f, cam.rect.width, 3);
        Assert.Equal(0.5f, cam.rect.height, 3);
        Assert.Equal(2f, cam.orthographicSize, 3);
    }
}

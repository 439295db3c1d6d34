using UnityEngine;
using Xunit;

/// <summary>
/// Panels that go on only when their DOTween show or hide has run its frames.
/// </summary>
public class TweenPanelTests
{
    /// <summary>
    /// The in-match settings overlay and its sliding menu group, shown (0.5 s) and settled. At 32
    /// frames a second a frame is exactly 1/32 s, so a 0.5 s slide lasts 16 frames.
    /// </summary>
    static SettingSubPanelCtr ShowSettings()
    {
        Engine.Reset();
        Application.targetFrameRate = 32;
        SettingSubPanelCtr sub = new GameObject("setting").AddComponent<SettingSubPanelCtr>();
        sub.firstGroupCtr = new GameObject("firstGroup").AddComponent<SettingFirstGroupCtr>();
        sub.settingBtn = new GameObject("settingBtn");
        sub.helpBtn = new GameObject("helpBtn");
        sub.ShowIn(0.5f);
        for (int i = 0; i < 16; i++) Engine.Step();
        return sub;
    }

    /// <summary>
    /// Back slides the menu group from y 121 up to y 300 over 0.5 s; the settings and help buttons,
    /// hidden while it is open, come back through the group's hide callback on the 16th frame and
    /// not before.
    /// </summary>
    [Fact]
    public void BackHideBringsTheButtonsBackOnlyWhenTheSlideEnds()
    {
        SettingSubPanelCtr sub = ShowSettings();
        Transform group = sub.firstGroupCtr.transform;
        Assert.Equal(121f, group.localPosition.y, 3);
        Assert.False(sub.settingBtn.activeSelf);

        sub.IOnBackHide();
        for (int i = 0; i < 15; i++) Engine.Step();

        Assert.False(sub.settingBtn.activeSelf);
        Assert.InRange(group.localPosition.y, 250f, 299.5f);

        Engine.Step();

        Assert.True(sub.settingBtn.activeSelf);
        Assert.True(sub.helpBtn.activeSelf);
        Assert.Equal(300f, group.localPosition.y, 3);
    }

    /// <summary>
    /// The show and hide sequences are built once and restarted afterwards: a second show slides
    /// the group back down from y 300, and a second back hide again waits its full 16 frames.
    /// </summary>
    [Fact]
    public void SecondShowAndHideReplayTheirSequencesFromTheStart()
    {
        SettingSubPanelCtr sub = ShowSettings();
        Transform group = sub.firstGroupCtr.transform;
        sub.IOnBackHide();
        for (int i = 0; i < 16; i++) Engine.Step();

        sub.ShowIn(0.5f);
        Engine.Step();
        Assert.InRange(group.localPosition.y, 270f, 300f);
        for (int i = 0; i < 15; i++) Engine.Step();
        Assert.Equal(121f, group.localPosition.y, 3);
        Assert.False(sub.settingBtn.activeSelf);

        sub.IOnBackHide();
        for (int i = 0; i < 15; i++) Engine.Step();
        Assert.False(sub.settingBtn.activeSelf);
        Engine.Step();
        Assert.True(sub.settingBtn.activeSelf);
    }
}

using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// J9: the pause menu, run by the stand-in's frame step.
/// </summary>
public class PauseTests
{
    [Fact]
    public void EscapePausesAndResumeContinues()
    {
        GameObject menu = new GameObject("PauseMenu");
        PauseGameController pause = new GameObject("Pause").AddComponent<PauseGameController>();
        typeof(PauseGameController).GetField("menuPanel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(pause, menu);
        PlayerLoop.Step(0.02f);
        Assert.False(menu.activeSelf);

        Input.ReleaseKey(KeyCode.Escape);
        PlayerLoop.Step(0.02f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(menu.activeSelf);

        pause.HideMenu();
        PlayerLoop.Step(0.02f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(menu.activeSelf);
    }
}

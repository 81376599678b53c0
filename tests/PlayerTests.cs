using UnityEngine;
using Xunit;

/// <summary>
/// J8 movement, J9 pause, J11 sound effects and J12 camera.
/// </summary>
public class PlayerTests : GameTest
{
    [Fact]
    public void EscapePausesResumeContinuesAndQuitQuits()
    {
        StartDay();
        Run("key Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find("PauseMenu").activeSelf);

        Run("button Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("PauseMenu").activeSelf);

        Run("key Escape", "button Quit");
        Assert.True(Application.quitCalled);
    }
}

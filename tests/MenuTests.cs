using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J1 intro, J2 menus, J3 day start and J10 day end.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void PlayStartsGameWithEveryBedFilledMenuReturnsAndExitQuits()
    {
        Run("key Escape", "button Play", "show");
        Assert.Equal("Game", SceneManager.activeSceneName);
        Assert.All(Find("Beds").GetComponentsInChildren<HospitalBed>(true), bed => Assert.NotNull(bed.Patient));

        SceneManager.LoadScene("EndGame");
        Run("wait 0.02", "button Menu");
        Assert.Equal("MainMenu", SceneManager.activeSceneName);
        Run("key Escape", "button Exit");
        Assert.True(Application.quitCalled);
    }
}

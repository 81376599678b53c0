/*
 * Drives the game through Host commands from the intro to the menu, day start, data checks and day
 * end, then asserts on scene objects, the static GameManager counters and the captured console.
 * Most tests press Escape and then Play, because the Play button is used only after the intro has
 * been skipped. Tests that need other data call ChangeGameScene before Play, so the manager reads
 * that data when it wakes.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Intro, menus, day start and day end.
/// </summary>
public class MenuTests : GameTest
{
    [Theory]
    [InlineData("key Escape")]
    [InlineData("wait 5")]
    public void IntroEndsOnEscapeOrAtClipEndAndShowsMenu(string command)
    {
        // One second in, the intro is still showing and the menu is not, so the second pair of
        // asserts shows that the command did the switch.
        Run("wait 1");
        Assert.True(Find("IntroVideo").activeSelf);
        Assert.False(Find("Menu").activeSelf);

        // With "wait 5", six seconds pass in all, which the test takes to be past the clip's end.
        Run(command);
        Assert.False(Find("IntroVideo").activeSelf);
        Assert.True(Find("Menu").activeSelf);
    }

    [Fact]
    public void PlayStartsGameWithEveryBedFilledMenuReturnsAndExitQuits()
    {
        Run("key Escape", "button Play", "show");
        Assert.Equal("Game", SceneManager.activeSceneName);
        // Inactive beds are included, so every bed must hold a patient, not only the visible ones.
        Assert.All(Find("Beds").GetComponentsInChildren<HospitalBed>(true), bed => Assert.NotNull(bed.Patient));

        // Loading EndGame directly skips the full day; one frame passes before its Menu button is
        // pressed.
        SceneManager.LoadScene("EndGame");
        Run("wait 0.02", "button Menu");
        Assert.Equal("MainMenu", SceneManager.activeSceneName);
        Run("key Escape", "button Exit");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void DayStartReadsDataHidesPanelAndEndImageAndResetsCounters()
    {
        // The counters are seeded with non-zero values, so the zeros asserted later prove that day
        // start resets them.
        GameManager.deadPatients = 3;
        GameManager.totalPatients = 9;
        Run("key Escape", "button Play");

        Assert.Contains("Data verification PASSED.", log.ToString());
        Assert.Equal(30, GameManager.Instance.MaleNames.Count);
        // The treatments list must be in enum order, with one entry for each TreatmentType value.
        Assert.Equal(Enum.GetValues<TreatmentType>(), GameManager.Instance.treatments.ConvertAll(treatment => treatment.type));
        Assert.False(Find("StatusPanel").activeSelf);
        Assert.False(Find("EndGameImage").activeSelf);
        Assert.Equal(0, GameManager.deadPatients);
        Assert.Equal(0, GameManager.totalPatients);

        // A second manager, as a scene holding two would awake it, is destroyed and leaves the first one in place.
        GameManager manager = GameManager.Instance;
        GameManager duplicate = new GameObject("GameManager").AddComponent<GameManager>();
        // Copying every declared field makes the duplicate identical to the first manager, so only
        // the single-instance check can tell them apart.
        foreach (FieldInfo field in typeof(GameManager).GetFields(
            BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            field.SetValue(duplicate, field.GetValue(manager));
        }
        Run("wait 0.02");
        Assert.Same(manager, GameManager.Instance);
    }

    [Fact]
    public void BadTreatmentRowAndMissingSicknessAreLogged()
    {
        ChangeGameScene(() =>
        {
            GameManager manager = Find<GameManager>("GameManager");
            // This table has a single sickness column, so its one row is expected to be rejected
            // as invalid data.
            Scenes.Set(manager, new { treatmentsData = new TextAsset("Treatment,Cholera\nHot soup,5\n") });
            // Both removals leave sickness types without data, and the two sickness errors below
            // report them.
            manager.sicknesses.data.RemoveAt(0);
            manager.sicknesses.data.RemoveAll(sickness => sickness.type == SicknessType.Infection_RH);
            manager.symptoms.data.RemoveAll(symptom => symptom.type == SymptomType.Fatigue);
        });
        Run("key Escape", "button Play");

        Assert.Contains("Error: Invalid data in file with treatments.", log.ToString());
        Assert.Contains("Error: Not all sickness types utilized! 0", log.ToString());
        Assert.Contains("Error: Not all sickness types utilized! 20", log.ToString());
        Assert.Contains("Error: Not all treatment types utilized! 1", log.ToString());
        Assert.Contains("Error: Not all treatment types utilized! 9", log.ToString());
        Assert.Contains("Error: Not all symptoms types utilized!8", log.ToString());
        // Any failed check means the success line is never written.
        Assert.DoesNotContain("PASSED", log.ToString());
    }

    [Fact]
    public void DayEndsAfterGameTimeWithStatistics()
    {
        // After 599 seconds the day is still running; 1.5 seconds more must end it.
        Run("key Escape", "button Play", "wait 599");
        Assert.False(Find("EndGameImage").activeSelf);

        Run("wait 1.5");
        Assert.True(Find("EndGameImage").activeSelf);
        Assert.Equal("Game", SceneManager.activeSceneName);

        // The end image stays up for a while in the Game scene before EndGame loads.
        Run("wait 2");
        Assert.Equal("EndGame", SceneManager.activeSceneName);
        // Four patients arrive when the beds are first filled, so the total can't be lower.
        Assert.True(GameManager.totalPatients >= 4);
        Assert.Equal("Today statistics: \r\nTotal patients: " + GameManager.totalPatients + "\r\nDead patients: " + GameManager.deadPatients,
            Find<Text>("Results").text);
    }
}

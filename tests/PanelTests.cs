/*
 * Opens patients in the StatusPanel by clicking beds and pressing treatment buttons, and compares
 * the panel's texts, markers and button states with the Patient and with the treatments CSV. The
 * last test calls Patient.ApplyTreatment directly on hand-built objects, with no scene, to check
 * the refusal rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Examining and treating a patient in the status panel, with the treatment's rules.
/// </summary>
public class PanelTests : GameTest
{
    [Fact]
    public void ClickingBedShowsPatientInPanelAndCloseHidesIt()
    {
        StartDay();
        Run("click Bed2");
        Patient patient = PatientIn("Bed2");
        Assert.Equal(patient.PatientName, Find<Text>("PatientName").text);
        Assert.Equal(patient.GetCoreStatus(), Find<Text>("Status").text);
        // Symptom descriptions are joined in the sickness's own symptom order, separated by a
        // comma and three spaces.
        Assert.Equal(string.Join(",   ", patient.Sickness.symptoms.Select(type => GameManager.Instance.symptoms.data.Single(s => s.type == type).description)),
            Find<Text>("Symptoms").text);
        // Passing false keeps only active objects, so these are the markers actually on show.
        IEnumerable<string> shown = Find("StatusPanel").GetComponentsInChildren<Transform>(false).Select(t => t.gameObject.name);
        // Both sides are sorted, so only the set of markers counts: one per symptom, one for the
        // sickness, and no "Treated" marks before any treatment.
        Assert.Equal(patient.Sickness.symptoms.Select(type => "Symptom " + type).Append("Sickness " + patient.Sickness.type).Order(),
            shown.Where(name => name.StartsWith("Symptom ") || name.StartsWith("Sickness ") || name.StartsWith("Treated ")).Order());
        Assert.Equal(7, Find("StatusPanel").GetComponentsInChildren<TreatmentStatusField>(false).Length);

        Run("button Close");
        Assert.False(Find("StatusPanel").activeSelf);
        Assert.False(PanelWindow.IsAnyWindowShown);
    }

    [Fact]
    public void BedClickIsIgnoredWhileFadingInPausedOrAnotherWindowIsOpen()
    {
        // Half a second after Play the beds are still fading in, so the click must do nothing.
        Run("key Escape", "button Play", "wait 0.5", "click Bed1");
        Assert.False(Find("StatusPanel").activeSelf);

        Run("wait 1", "key Escape", "click Bed1");
        Assert.False(Find("StatusPanel").activeSelf);

        // Bed1 opens its panel; the click on Bed2 must be ignored while that window is open, so
        // the active patient stays Bed1's.
        Run("button Resume", "click Bed1", "click Bed2");
        Assert.Same(PatientIn("Bed1"), Find<StatusPanel>("StatusPanel").ActivePatient);
    }

    [Fact]
    public void TreatmentAddsOutcomeFromTableMarksItAndAmputationsOfferLimbsLeft()
    {
        // Only Flu is left, so every patient has Flu and the table's Flu column applies.
        ChangeGameScene(() => Find<GameManager>("GameManager").sicknesses.data.RemoveAll(sickness => sickness.type != SicknessType.Flu));
        StartDay();
        Run("click Bed3");
        Patient patient = PatientIn("Bed3");
        // Row type+1 skips the header and column Flu+1 skips the name column; each cell lists the
        // possible outcomes, separated by '/'.
        string[] table = Scenes.ReadData("Treatments.csv").Split('\n');
        foreach ((TreatmentType type, bool isPositive) in new[] { (TreatmentType.HotSoup, true), (TreatmentType.Sewing, false) })
        {
            // Health is reset to 40 before each treatment, so the change is measurable and stays
            // well clear of 0 and 100.
            patient.Health = 40f;
            Run("button " + type);
            // One frame of sickness damage passes after the click, so it is added back. For
            // example, if health ends at 44.8 and one frame's damage is 0.2, then 44.8 − 40 + 0.2
            // = 5.
            double outcome = Math.Round(patient.Health - 40f + patient.Sickness.damagePerSecond * Host.FrameLength);
            Assert.Contains(outcome, table[(int)type + 1].Split(',')[(int)SicknessType.Flu + 1].Split('/').Select(double.Parse));
            Assert.Equal(isPositive, Find(type + " OK").activeSelf);
            Assert.Equal(!isPositive, Find(type + " Cross").activeSelf);
            Assert.False(Find<Button>(type.ToString()).enabled);
            // A second press on the disabled button must add nothing, so the count below stays 2.
            Run("button " + type);
        }
        Assert.Equal(2, patient.Treatments.Count);

        patient.Health = 40f;
        Run("select Limb Left Hand", "button Amputation");
        Assert.Contains("Sound: Amputation", log.ToString());
        Assert.Equal(TreatmentType.Amputation_Left_Hand, patient.Treatments[2].treatment.type);
        // After the left hand is taken, only the other three limbs are offered.
        Assert.Equal(new[] { "Left Leg", "Right Leg", "Right Hand" }, Find<Dropdown>("Limb").options.Select(option => option.text));
        // Three more amputations use up the remaining limbs; health is reset each time to keep the
        // patient alive.
        for (int left = 3; left > 0; left--)
        {
            patient.Health = 40f;
            Run("button Amputation");
        }
        Assert.False(Find("Limb").activeSelf);
    }

    [Fact]
    public void TreatmentReachingHundredOrZeroStampsPanelAndDisablesButtons()
    {
        StartDay();
        Run("click Bed1");
        // A health of 500 is far enough up that any outcome leaves the patient above 100.
        PatientIn("Bed1").Health = 500f;
        Run("button HotSoup");
        Assert.Equal("Patient can go home", Find<Text>("Status").text);
        Assert.True(Find("Stamp").activeSelf);
        Assert.All(Find("StatusPanel").GetComponentsInChildren<TreatmentStatusField>(false), field => Assert.False(field.button.enabled));

        Run("button Close", "click Bed2");
        // A health of −500 makes death certain whatever the treatment adds.
        PatientIn("Bed2").Health = -500f;
        Run("button Sewing");
        Assert.Equal("Patient died", Find<Text>("Status").text);
        Assert.True(Find("Stamp").activeSelf);
        Assert.False(Find<Dropdown>("Limb").enabled);
    }

    [Fact]
    public void SameTreatmentTwiceOrWithNoneOrTwoTargetsForSicknessIsRefused()
    {
        Patient patient = new Patient("Adam", 50f, new Sickness { type = SicknessType.Flu });
        // Only the first call applies, giving 50 + 10 = 60. The repeat is refused as the same
        // treatment, and the next two are data errors: Ointment targets no Flu, and Sewing targets
        // Flu twice.
        patient.ApplyTreatment(Treating(TreatmentType.HotSoup, SicknessType.Flu));
        patient.ApplyTreatment(Treating(TreatmentType.HotSoup, SicknessType.Flu));
        patient.ApplyTreatment(Treating(TreatmentType.Ointment, SicknessType.Cholera));
        patient.ApplyTreatment(Treating(TreatmentType.Sewing, SicknessType.Flu, SicknessType.Flu));

        Assert.Equal(60f, patient.Health);
        Assert.Single(patient.Treatments);
        Assert.Contains("Error: Can't apply null treatment or same treatment again!", log.ToString());
        // Splitting on the message gives one more piece than there are matches, so 3 pieces means
        // 2 errors.
        Assert.Equal(2, log.ToString().Split("Error: Error in data!").Length - 1);
    }

    /// <summary>
    /// Each target carries a single outcome of +10, so the applied amount is known exactly.
    /// </summary>
    private static Treatment Treating(TreatmentType type, params SicknessType[] targets) => new Treatment
    {
        type = type,
        targets = targets.Select(target => new TreatmentTarget { targetSickness = target, possibleOutcomes = new List<float> { 10f } }).ToList()
    };
}

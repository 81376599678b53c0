/*
 * Fills beds through the running game, drains health frame by frame and watches deaths and
 * recoveries empty the beds. It also checks the bed's error paths and the patient's status
 * sentences directly. Death counts and bed contents are read back from GameManager's static
 * counters and from the HospitalBed components.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Arrivals and the illness's course, with the beds' and the patient's rules.
/// </summary>
public class PatientTests : GameTest
{
    [Fact]
    public void FreeBedsGetPatientsWithUniqueNamesAndAreRefilled()
    {
        string[] names = { "Adam", "Hugh", "Piers", "Simon" };
        // With only four names for four beds, each name must be used exactly once.
        ChangeGameScene(() => Scenes.Set(Find<GameManager>("GameManager"), new { maleNames = new TextAsset(string.Join("\n", names)) }));
        Run("key Escape", "button Play", "wait 0.02");
        HospitalBed[] beds = Find("Beds").GetComponentsInChildren<HospitalBed>(true);
        Assert.Equal(4, GameManager.totalPatients);
        Assert.All(beds, bed => Assert.InRange(bed.Patient.Health, 50f, 80f));
        Assert.All(beds, bed => Assert.Contains(bed.Patient.Sickness, GameManager.Instance.sicknesses.data));
        // The list is already alphabetical, so it equals the sorted names of the patients.
        Assert.Equal(names, System.Array.ConvertAll(beds, bed => bed.Patient.PatientName).Order());

        Patient first = beds[0].Patient;
        first.Health = 0f;
        // Within 16 seconds the freed bed gets a new patient. Only the first patient's name is
        // free, so the newcomer must take it.
        Run("wait 16");
        Assert.Equal(5, GameManager.totalPatients);
        Assert.NotSame(first, beds[0].Patient);
        Assert.Equal(first.PatientName, beds[0].Patient.PatientName);
    }

    [Fact]
    public void HealthFallsEachFrameDeathIsCountedAndHealedGoHome()
    {
        StartDay();
        Patient patient = PatientIn("Bed1");
        float health = patient.Health;
        Run("wait 0.02");
        // One frame lowers health by damagePerSecond times the frame length, checked to 4 decimal
        // places.
        Assert.Equal(health - patient.Sickness.damagePerSecond * Host.FrameLength, patient.Health, 4);

        // A tiny positive health crosses zero within one frame.
        patient.Health = 0.001f;
        Run("wait 0.02");
        Assert.Contains("Sound: Death", log.ToString());
        Assert.Equal(1, GameManager.deadPatients);
        Run("wait 1.1");
        Assert.Null(PatientIn("Bed1"));

        // Reaching 100 sends the patient home without adding to the death count.
        PatientIn("Bed2").Health = 100f;
        Run("wait 1.1");
        Assert.Null(PatientIn("Bed2"));
        Assert.Equal(1, GameManager.deadPatients);
    }

    [Fact]
    public void PatientOpenInPanelIsRemovedOnlyAfterPanelCloses()
    {
        StartDay();
        Run("click Bed1");
        Patient patient = PatientIn("Bed1");
        patient.Health = 0.001f;
        // While the panel shows this patient, death is neither counted nor removed from the bed.
        Run("wait 0.1");
        Assert.True(patient.Health <= 0f);
        Assert.Same(patient, PatientIn("Bed1"));
        Assert.Equal(0, GameManager.deadPatients);

        Run("button Close", "wait 1.1");
        Assert.Equal(1, GameManager.deadPatients);
        Assert.Null(PatientIn("Bed1"));
    }

    [Fact]
    public void AddingNoPatientOrRemovingFromEmptyBedIsAnErrorAndChangesNothing()
    {
        StartDay();
        HospitalBed bed = Find<HospitalBed>("Bed1");
        // The bed is emptied first, so the remove call below hits an empty bed.
        bed.Patient.Health = 0f;
        Run("wait 1.1");

        bed.AddPatient(null);
        bed.RemovePatient();
        Assert.Contains("Error: No patient to add!", log.ToString());
        Assert.Contains("Error: No patient to remove!", log.ToString());
        Assert.True(bed.IsReadyForPatient);
        Assert.Equal(1, GameManager.deadPatients);
    }

    /// <summary>
    /// 20, 40, 60 and 80 pin the band edges, and 80.5 shows that a value just above 80 gives the
    /// last sentence.
    /// </summary>
    [Theory]
    [InlineData(20f, "I feel terrible.")]
    [InlineData(40f, "I am feeling quite bad.")]
    [InlineData(60f, "I am not feeling great doctor.")]
    [InlineData(80f, "It seems I am getting better!")]
    [InlineData(80.5f, "I will be ok, for sure!")]
    public void StatusSentenceFollowsHealthBand(float health, string status)
    {
        Assert.Equal(status, new Patient("Adam", health, new Sickness()).GetCoreStatus());
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hospital beds controller - used to control all hospital beds.
/// </summary>
public class HospitalBedsController : MonoBehaviour
{
    /// <summary>
    /// Min time when can arrive new patient into free bed.
    /// </summary>
    [SerializeField] private float bedsUpdateIntervalMin = 10f;
    /// <summary>
    /// Max time when can arrive new patient into free bed.
    /// </summary>
    [SerializeField] private float bedsUpdateIntervalMax = 15f;
    /// <summary>
    /// Min patient initial health. Higher value would allow to spawn healthier patient.
    /// </summary>
    [SerializeField] private float initialPatientHealthMin = 50f;
    /// <summary>
    /// Max patient initial health. Higher value would allow to spawn healthier patient.
    /// </summary>
    [SerializeField] private float initialPatientHealthMax = 80f;

    // List of beds container.
    private List<HospitalBed> beds = new List<HospitalBed>();
    
    /// <summary>
    /// On start, get all children that are beds and do inits.
    /// </summary>
    private void Start()
    {
        // Get all children.
        foreach (Transform child in transform)
        {
            // Only direct children are scanned; deeper descendants are not registered as beds.
            HospitalBed bed = child.gameObject.GetComponent<HospitalBed>();
            if (bed != null)
            {
                beds.Add(bed);
            }
        }
        // Set up timeout to start adding new patients.
        ScheduleNextBedsUpdateTime(true);
    }

    /// <summary>
    /// Each timeout, we update a hospital beds by finding ready beds and add patient or new ones.
    /// We also upgrade total patient count.
    /// </summary>
    private void UpdateBeds()
    {
        foreach (var bed in beds)
        {
            if (bed.IsReadyForPatient)
            {
                // Every free bed is filled in one pass, and each placement counts toward
                // totalPatients.
                bed.AddPatient(GenerateRandomPatient());
                GameManager.totalPatients++;
            }
        }
        // Invoke again new schedule for bed update.
        ScheduleNextBedsUpdateTime();
    }

    /// <summary>
    /// Setup random time for next bed update.
    /// </summary>
    /// <param name="forceInstant">In case instant invoke is needed (first time).</param>
    private void ScheduleNextBedsUpdateTime(bool forceInstant = false)
    {
        // The first fill has zero delay. Later fills wait a random 10 to 15 s by default, in
        // scaled time, so pausing delays arrivals.
        Invoke(nameof(UpdateBeds), forceInstant ? 0f : Random.Range(bedsUpdateIntervalMin, bedsUpdateIntervalMax));
    }

    /// <summary>
    /// On destroy, make sure all invoke calls are cleaned.
    /// </summary>
    private void OnDestroy()
    {
        CancelInvoke();
    }

    /// <summary>
    /// Generate random patient with random sickness, random first name, and random sickness.
    /// </summary>
    /// <returns>Patient.</returns>
    private Patient GenerateRandomPatient()
    {
        // Starting from a random name, a clash steps to the next index with wraparound and rescans
        // all beds. The loop ends only if at least as many distinct names exist as beds.
        int nameIndex = Random.Range(0, GameManager.Instance.MaleNames.Count);
        bool isUnique;
        // We gonna find different names for patient, for fun sake.
        do
        {
            isUnique = true;
            foreach (var bed in beds)
            {
                // Beds still fading out keep their patient, so those names also count as taken.
                if (bed.Patient != null && bed.Patient.PatientName == GameManager.Instance.MaleNames[nameIndex])
                {
                    isUnique = false;
                    nameIndex = (nameIndex + 1) % GameManager.Instance.MaleNames.Count;
                    break; // exit the inner loop and go back to the outer one
                }
            }
        } while (!isUnique);
        
        // Float Random.Range includes both ends, so health lies in 50..80 by default; the int
        // overload used for sickness excludes Count.
        return new Patient(GameManager.Instance.MaleNames[nameIndex],
            Random.Range(initialPatientHealthMin, initialPatientHealthMax),
            GameManager.Instance.sicknesses.data[Random.Range(0, GameManager.Instance.sicknesses.data.Count)]);
    }
}

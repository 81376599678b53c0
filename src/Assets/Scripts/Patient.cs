using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Patient class - represents patient.
/// </summary>
public class Patient
{
    /// <summary>
    /// Never reset, so ids keep rising across scenes and games.
    /// </summary>
    public static int idGenerator = 0;

    // Death related constants
    public const float deathLife = 0f;
    public const float healthyLife = 100f;
    // Indicate if we already fired death event.
    private bool deathEventFired = false;
    // Indicate if we already played death audio.
    private bool deathAudioFired = false;

    // Current health
    private float _health = healthyLife;
    
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">Patient name.</param>
    /// <param name="initHealth">Initial health value.</param>
    /// <param name="sickness">Sickness type associated with character.</param>
    public Patient(string name, float initHealth, Sickness sickness)
    {
        PatientName = name;
        // This runs the Health setter while BedPlacement is still null, so initHealth must lie
        // strictly between deathLife and healthyLife.
        Health = initHealth;
        Sickness = sickness;
        Treatments = new List<TreatmentResult>();
        PatientId = idGenerator++;
    }

    // Patient identifier, should be unique.
    public int PatientId { get; private set; } = 0;
    // Bed associated with this patient.
    public HospitalBed BedPlacement { get; set; }
    // Indication of this patient is acive in status panel.
    public bool IsActiveInPanel { get; set; } = false;

    /// <summary>
    /// Current health level of patient. It represents how serious condition the patient has.
    /// </summary>
    public float Health {
        get => _health;
        set {
            _health = value;
            // The death sound plays once, even while the patient is open in the status panel.
            if (_health <= deathLife && !deathAudioFired)
            {
                GameManager.Instance.EffectsAudioManager.PlayOneShot(AudioType.Death);
                deathAudioFired = true;
            }
            // Remove event, when patient is not active.
            if (IsActiveInPanel == false) {
                if (_health <= deathLife && !deathEventFired)
                {
                    BedPlacement.RemovePatient();
                    deathEventFired = true;
                }
                else if (_health >= healthyLife && !deathEventFired) {
                    BedPlacement.RemovePatient(false);
                    deathEventFired = true;
                }
            }
        }
    }
    /// <summary>
    /// Patient name.
    /// </summary>
    public string PatientName { get; private set; }
    /// <summary>
    /// Sickness.
    /// </summary>
    public Sickness Sickness { get; private set; }
    /// <summary>
    /// Used treatments. Every treatment can be used only once, and so it uses it is also limit.
    /// </summary>
    public List<TreatmentResult> Treatments { get; private set; }

    /// <summary>
    /// Update patient state.
    /// </summary>
    public void UpdateState()
    {
        // Reduce health with defined damage over time.
        Health -= this.Sickness.damagePerSecond * Time.deltaTime;
    }

    /// <summary>
    /// Apply new treatment.
    /// </summary>
    /// <param name="treatment">Treatment.</param>
    public void ApplyTreatment(Treatment treatment)
    {
        // Each TreatmentType may be applied only once per patient.
        if (treatment == null || Treatments.Exists(x => treatment.type == x.treatment.type))
        {
            Debug.LogError("Can't apply null treatment or same treatment again!");
            return;
        }
        
        // Find result for target sickness in this treatment.
        List<TreatmentTarget> targetSicknesses =
            treatment.targets.Where(x => x.targetSickness == this.Sickness.type).ToList();
        // Exactly one target must match; zero matches is rejected too, and nothing is recorded.
        if (targetSicknesses.Count != 1)
        {
            Debug.LogError("Error in data! More than one variant of treating the same sickness defined.");
            return;
        }
        
        // Get possible treatment outcome.
        List<float> possibleOutcomes = targetSicknesses.First().possibleOutcomes;
        // Int Random.Range excludes Count, so each outcome is equally likely; for example,
        // -10/5/20 each has a chance of 1/3.
        float outcome = possibleOutcomes[UnityEngine.Random.Range(0, possibleOutcomes.Count)];
        // A zero outcome is recorded as unsuccessful, since success requires outcome > 0.
        Debug.Log("T " + treatment.type + " applied: " + outcome);
        
        // Apply outcome.
        Health += outcome;

        // Add treatment.
        Treatments.Add(new TreatmentResult(treatment, outcome > 0f));
    }

    /// <summary>
    /// Get main string for patient status.
    /// </summary>
    /// <returns>Status string.</returns>
    public string GetCoreStatus()
    {
        // Bounds are inclusive: health 20 reads "terrible", 20.5 reads "quite bad".
        if (Health <= 20)
        {
            return "I feel terrible.";
        }
        else if (Health <= 40)
        {
            return "I am feeling quite bad.";
        }
        else if (Health <= 60)
        {
            return "I am not feeling great doctor.";
        }
        else if (Health <= 80)
        {
            return "It seems I am getting better!";
        }
        else
        {
            return "I will be ok, for sure!";
        }
    }
}

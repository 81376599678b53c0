/*
 * Shows one patient's record in a panel and lets the player treat them from it. Show stores the
 * patient and flags it active, then UpdateStatusPanelInfo fills name, status and joined symptom
 * descriptions, toggles tagged child visuals and rebuilds every treatment row from the patient's
 * results and the GameManager catalogue. Clicking a row calls ApplyTreatment, which hands the
 * catalogue entry to the patient, redraws the panel and, once health reaches the death or healthy
 * threshold, stamps the record and locks every row. Hide clears the flag and the patient, so it
 * needs a prior Show.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StatusPanel : PanelWindow
{
    /// <summary>
    /// Set by Show and cleared to null by Hide; the refresh and treatment code dereference it, so
    /// they need a shown patient.
    /// </summary>
    private Patient _activePatient;
    public Patient ActivePatient
    {
        get { return _activePatient; }
        set { _activePatient = value; }
    }

    /// <summary>
    /// Replaces the core status text once health crosses a threshold in ApplyTreatment; the second
    /// message is used for the healthy end.
    /// </summary>
    [SerializeField] private string playerDiedMessage = "Patient died";
    [SerializeField] private string playerSurvivedMessage = "Patient can go home";

    [SerializeField]
    private Text patientNameTextBox;

    [SerializeField]
    private Text symptomsDescriptionTextBox;

    [SerializeField]
    private Text statusTextBox;

    /// <summary>
    /// A row whose treatmentType is an amputation is built as a limb picker with a dropdown; every
    /// other row stands for exactly one treatment type.
    /// </summary>
    [SerializeField]
    private List<TreatmentStatusField> treatmentStatusFields;

    /// <summary>
    /// Hidden at Start and on Hide, and shown only after ApplyTreatment finds a decided outcome.
    /// </summary>
    [SerializeField]
    private Image stampImage;

    private void Start ()
    {
        stampImage.gameObject.SetActive(false);
    }

    public void Show(Patient patient)
    {
        // A null patient is rejected with an error before any state changes.
        if (patient == null)
        {
            Debug.LogError("Can't show status for null patient!");
            return;
        }

        // When CanBeShown refuses, nothing changes and any previous patient stays in place.
        if (CanBeShown())
        {
            Show();

            ActivePatient = patient;
            ActivePatient.IsActiveInPanel = true;

            UpdateStatusPanelInfo();
            // ResetInputAxes zeroes all axes and buttons for the rest of this frame, so no input
            // is read as held right after the panel opens.
            Input.ResetInputAxes();
            gameObject.SetActive(true);
        }
    }

    public override void Hide()
    {
        base.Hide();

        // Dereferences ActivePatient, so Hide must follow a successful Show.
        ActivePatient.IsActiveInPanel = false;
        ActivePatient = null;
        gameObject.SetActive(false);
        // The stamp is reset here so the next patient opens without the previous verdict.
        stampImage.gameObject.SetActive(false);
    }

    void UpdateStatusPanelInfo()
    {
        patientNameTextBox.text = ActivePatient.PatientName;

        statusTextBox.text = ActivePatient.GetCoreStatus();

        Debug.Log(ActivePatient.Sickness.sicknessName);

        string joinedSymptoms = string.Empty;

        // Each symptom type is looked up in the catalogue and non-empty descriptions are joined
        // with a comma and three spaces, e.g. descriptions "hot" and "pale" give "hot,   pale".
        for (int i = 0; i < ActivePatient.Sickness.symptoms.Count; i++)
        {
            // First throws when no Symptom of that type exists, so every symptom a sickness lists
            // needs a matching catalogue entry.
            string cur = GameManager.Instance.symptoms.data.Where(x => x.type == ActivePatient.Sickness.symptoms[i]).First().description;
            if (cur.Length > 0)
            {
                joinedSymptoms += cur;
                if (i != ActivePatient.Sickness.symptoms.Count - 1) joinedSymptoms += ",   ";
            }
        }

        symptomsDescriptionTextBox.text = joinedSymptoms;

        // Passing true includes inactive children, which is needed because visuals hidden for an
        // earlier patient must be switched back on; the panel's own Transform is in the result
        // too.
        Transform[] visualTransforms = gameObject.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in visualTransforms)
        {
            VisualTreatment visTreat = t.gameObject.GetComponent<VisualTreatment>();
            VisualSymptom visSymptom = t.gameObject.GetComponent<VisualSymptom>();
            VisualSickness visSickness = t.gameObject.GetComponent<VisualSickness>();

            if (visTreat != null)
            {
                // Shown when the patient has any result of this type, whether positive or not.
                visTreat.gameObject.SetActive(ActivePatient.Treatments.Exists(x => x.treatment.type == visTreat.type));
            }
            if (visSymptom != null)
            {
                visSymptom.gameObject.SetActive(ActivePatient.Sickness.symptoms.Exists(x => x == visSymptom.type));
            }
            if (visSickness != null)
            {
                visSickness.gameObject.SetActive(ActivePatient.Sickness.type == visSickness.type);
            }
        }

        // Every row is re-enabled and fully rebuilt, including its click listener, on each
        // refresh.
        foreach (TreatmentStatusField tStatField in treatmentStatusFields)
        {
            tStatField.gameObject.SetActive(true);

            if (Treatment.IsTreatmentAmputation(tStatField.treatmentType))
            {
                #region DropDown Init

                //get all amputation treatments
                //and remove all those treatments which are in ActivePatient.TreatmentList
                //left with all amputations that can be applied


                List<TreatmentType> amputationTreatments = GameManager.Instance.treatments
                    .Where(x => Treatment.IsTreatmentAmputation(x.type)).Select(x => x.type).ToList();
                List<TreatmentType> amputationTreatmentsInPatient = ActivePatient.Treatments
                    .Where(x => Treatment.IsTreatmentAmputation(x.treatment.type)).Select(x => x.treatment.type).ToList();

                // Example: the catalogue holds four amputations and the patient has had the left
                // leg removed, so three remain, kept in catalogue order.
                List<TreatmentType> amputationToShow = amputationTreatments.Except(amputationTreatmentsInPatient).ToList();

                tStatField.text.text = "Amputation";
                // With limbs left, both marks are hidden; with none left, the checkmark shows and
                // may be swapped for the okmark below.
                if (amputationToShow.Count != 0)
                {
                    tStatField.SetMarksState(false);
                }
                else
                {
                    tStatField.ShowMark(false);
                }

                List<TreatmentResult> patientAmputation = new List<TreatmentResult>();

                if(!amputationToShow.Any())
                {
                    patientAmputation = ActivePatient.Treatments
                        .Where(x => Treatment.IsTreatmentAmputation(x.treatment.type)).ToList();

                    // Any positive amputation result makes the whole row show the okmark.
                    if(patientAmputation.Any(x => x.isPositive)) {
                        tStatField.ShowMark(true);
                    }
                }

                // The row stays clickable only while at least one limb remains.
                tStatField.button.enabled = (amputationToShow.Count != 0);

                string leftHandText = "Left Hand";
                string rightHandText = "Right Hand";
                string leftLegText = "Left Leg";
                string rightLegText = "Right Leg";

                if (amputationToShow.Count == 0) {
                    tStatField.dropdown.gameObject.SetActive(false);
                }
                else
                {
                    tStatField.dropdown.enabled = true;
                    tStatField.dropdown.gameObject.SetActive(true);

                    // Options are edited directly, so after rebuilding, value is set to 0 and
                    // RefreshShownValue updates the caption to the first remaining limb.
                    tStatField.dropdown.ClearOptions();

                    foreach (TreatmentType type in amputationToShow)
                    {
                        switch (type)
                        {
                            case TreatmentType.Amputation_Left_Hand:
                            tStatField.dropdown.options.Add(new Dropdown.OptionData(leftHandText));
                            break;
                            case TreatmentType.Amputation_Right_Hand:
                            tStatField.dropdown.options.Add(new Dropdown.OptionData(rightHandText));
                            break;
                            case TreatmentType.Amputation_Left_Leg:
                            tStatField.dropdown.options.Add(new Dropdown.OptionData(leftLegText));
                            break;
                            case TreatmentType.Amputation_Right_Leg:
                            tStatField.dropdown.options.Add(new Dropdown.OptionData(rightLegText));
                            break;
                            default:
                            break;
                        }
                    }

                    tStatField.dropdown.value = 0;
                    tStatField.dropdown.RefreshShownValue();

                    // Clearing before adding stops listeners piling up across refreshes; otherwise
                    // one click would apply the treatment once per earlier refresh.
                    tStatField.button.onClick.RemoveAllListeners();
                    tStatField.button.onClick.AddListener(() =>
                    {
                        GameManager.Instance.EffectsAudioManager.PlayOneShot(AudioType.Amputation);

                        // The selected caption is mapped back to a type by comparing labels; any
                        // caption other than the first three falls through to right leg, so these
                        // labels and the switch above must stay in step.
                        ApplyTreatment(
                        tStatField.dropdown.options[tStatField.dropdown.value].text == leftHandText ?
                            TreatmentType.Amputation_Left_Hand :
                            tStatField.dropdown.options[tStatField.dropdown.value].text == rightHandText ?
                            TreatmentType.Amputation_Right_Hand :
                            tStatField.dropdown.options[tStatField.dropdown.value].text == leftLegText ?
                            TreatmentType.Amputation_Left_Leg :
                            TreatmentType.Amputation_Right_Leg
                        );
                    });
                }

                #endregion
            }
            else
            {
                // Collects all results of this row's type, though only the first one sets the
                // mark.
                List<TreatmentResult> patientTreatment = ActivePatient.Treatments
                    .Where(x => x.treatment.type == tStatField.treatmentType).ToList();

                bool isPatientTreated = patientTreatment.Count != 0;

                // The label comes from the first catalogue entry of this type; First throws if the
                // catalogue lacks it.
                tStatField.text.text = GameManager.Instance.treatments
                    .Where(x => x.type == tStatField.treatmentType).First().treatmentName;

                // Untreated rows hide both marks; treated rows show the okmark or checkmark
                // according to the first result.
                if (!isPatientTreated)
                {
                    tStatField.SetMarksState(false);
                }
                else
                {
                    tStatField.ShowMark(patientTreatment[0].isPositive);
                }

                // Each non-amputation treatment can be applied only once from its row.
                tStatField.button.enabled = (!isPatientTreated);

                tStatField.button.onClick.RemoveAllListeners();
                tStatField.button.onClick.AddListener(() => { ApplyTreatment(tStatField.treatmentType); });
            }
        }
    }

    void ApplyTreatment(TreatmentType treatment)
    {
        // The treatment is applied only while the panel is shown with a patient.
        if (IsShown && ActivePatient != null)
        {
            ActivePatient.ApplyTreatment(GameManager.Instance.treatments.Where(x => x.type == treatment).First());
        }

        // The redraw re-enables rows, so the lockout below has to come after it.
        UpdateStatusPanelInfo();

        // Health at or below deathLife is checked first and counts as death; at or above
        // healthyLife counts as recovery; in between, the panel stays interactive.
        if (ActivePatient.Health <= Patient.deathLife || ActivePatient.Health >= Patient.healthyLife)
        {
            statusTextBox.text = ActivePatient.Health <= Patient.deathLife ? playerDiedMessage : playerSurvivedMessage;

            stampImage.gameObject.SetActive(true);

            foreach (TreatmentStatusField tstatus in treatmentStatusFields)
            {
                // Disables every row's button and dropdown so no further treatment can be applied
                // once the verdict is shown.
                tstatus.button.enabled = false;
                if (tstatus.dropdown != null) tstatus.dropdown.enabled = false;
            }
        }
    }
}

/*
 * Tags a panel child with a treatment type; StatusPanel shows it once the patient has that
 * treatment.
 */
using UnityEngine;
using UnityEngine.UI;

public class VisualTreatment : MonoBehaviour
{
    public TreatmentType type;
}

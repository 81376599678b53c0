/*
 * Tags a panel child with a symptom type; StatusPanel shows it when the sickness lists that
 * symptom.
 */
using UnityEngine;

public class VisualSymptom : MonoBehaviour
{
    public SymptomType type;
}

/*
 * Tags a panel child with a sickness type; StatusPanel shows it only for the patient's sickness.
 */
using UnityEngine;

public class VisualSickness : MonoBehaviour
{
    public SicknessType type;
}

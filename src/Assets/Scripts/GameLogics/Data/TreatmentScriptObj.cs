/*
 * Editor-created asset holding a list of treatment entries editable in the Unity inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "_Treatments", menuName = "Scriptable Objects/MC_Treatments", order = 1)]
public class TreatmentScriptObj : ScriptableObject {
    public List<Treatment> data;
}

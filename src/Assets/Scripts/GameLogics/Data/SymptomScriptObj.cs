/*
 * Editor-created asset holding a list of Symptom assets that can be searched by type.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "_Symptoms", menuName = "Scriptable Objects/MC_Symptoms", order = 1)]
public class SymptomScriptObj : ScriptableObject {
    public List<Symptom> data;
}

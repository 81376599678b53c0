/*
 * Editor-created asset giving one symptom type its display name and description text.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Symptom", menuName = "Scriptable Objects/Symptom", order = 1)]
public class Symptom : ScriptableObject {
	public SymptomType type;
	public string symptomName;
	public string description;
}

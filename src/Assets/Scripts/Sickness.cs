using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sickness scriptable object.
/// </summary>
[CreateAssetMenu(fileName = "Sickness", menuName = "Scriptable Objects/Sickness", order = 1)]
public class Sickness : ScriptableObject
{
    /// Sickness type.
    public SicknessType type;
    /// Sickness name.
    public string sicknessName;
    /// Damage it can cause per second.
    public float damagePerSecond;
    /// Which symptoms can be used for this sickness.
    public List<SymptomType> symptoms;
}

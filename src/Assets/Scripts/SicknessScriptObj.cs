using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// List of all sickness object (scriptable object).
/// </summary>
[CreateAssetMenu(fileName = "_Ilnesses", menuName = "Scriptable Objects/MC_Ilnesses", order = 1)]
public class SicknessScriptObj : ScriptableObject
{
    /// Sickness list.
    public List<Sickness> data;
}

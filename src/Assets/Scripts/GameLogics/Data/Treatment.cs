/*
 * Defines serializable treatment entries, each listing per-sickness outcome values, and the result
 * record that pairs an applied treatment with a positive or negative flag.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class TreatmentTarget {
	public SicknessType targetSickness;
	public List<float> possibleOutcomes;
}

[Serializable]
public class Treatment {
    public TreatmentType type;
    public string treatmentName;

    public List<TreatmentTarget> targets;

    /// <summary>
    /// Relies on enum order: the amputation values run contiguously from Amputation_Left_Leg to
    /// Amputation_Right_Hand, so reordering TreatmentType changes the answer; Quarantine, for
    /// example, lies past the range and gives false.
    /// </summary>
    public static bool IsTreatmentAmputation(TreatmentType type)
    {
        return (type >= TreatmentType.Amputation_Left_Leg && type <= TreatmentType.Amputation_Right_Hand);
    }
}

public class TreatmentResult
{
    public Treatment treatment;
    public bool isPositive;
    public TreatmentResult(Treatment tr, bool isPositive)
    {
        this.treatment = tr;
        this.isPositive = isPositive;
    }
}

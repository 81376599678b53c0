/// <summary>
/// Kinds of treatment; the four amputation values must stay adjacent for the range check in
/// Treatment.IsTreatmentAmputation.
/// </summary>
public enum TreatmentType
{
    HotSoup,
    Ointment,
    Amputation_Left_Leg,
    Amputation_Right_Leg,
    Amputation_Left_Hand,
    Amputation_Right_Hand,
    Quarantine,
    BodyWrap,
    SendHome,
    Sewing
}

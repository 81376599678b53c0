/// <summary>
/// Names sound effects to play; StatusPanel plays Amputation when an amputation treatment is
/// clicked.
/// </summary>
public enum AudioType
{
    Death,
    Amputation,
    Scream
}

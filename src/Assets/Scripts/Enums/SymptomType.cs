/// <summary>
/// Kinds of symptom, matched by StatusPanel against Symptom descriptions and VisualSymptom tags to
/// pick text and visuals.
/// </summary>
public enum SymptomType
{
    Vomiting,
    Diarrhea,
    Fever,
    Mildness,
    Coughing,
    Headache,
    AbdominalPain,
    WeightLoss,
    Fatigue
}

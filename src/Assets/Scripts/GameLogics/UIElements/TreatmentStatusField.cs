/*
 * Holds the parts of one treatment row, which StatusPanel fills in and toggles; the two methods
 * set the row's two marks.
 */
using UnityEngine;
using UnityEngine.UI;

public class TreatmentStatusField : MonoBehaviour
{
    public TreatmentType treatmentType;
    public GameObject checkmark;
    public GameObject okmark;
    public Text text;
    public Button button;
    public Dropdown dropdown;

    /// <summary>
    /// Exactly one mark shows: the okmark for a positive result, the checkmark for a negative one.
    /// </summary>
    public void ShowMark(bool isPositive)
    {
        checkmark.gameObject.SetActive(!isPositive);
        okmark.gameObject.SetActive(isPositive);
    }

    /// <summary>
    /// Shows or hides both marks together; StatusPanel passes false for rows that have no result.
    /// </summary>
    public void SetMarksState(bool state)
    {
        checkmark.gameObject.SetActive(state);
        okmark.gameObject.SetActive(state);
    }
}

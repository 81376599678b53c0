/*
 * When the object awakes, writes the static patient total and death count from GameManager into a
 * text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGameOverviewText : MonoBehaviour
{
    [SerializeField] private Text resultsText;

    private void Awake()
    {
        int total = GameManager.totalPatients;
        int dead = GameManager.deadPatients;
        
        resultsText.text = "Today statistics: \r\n";
        resultsText.text += "Total patients: " + total + "\r\n";
        resultsText.text += "Dead patients: " + dead;
    }
}

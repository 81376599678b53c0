using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Main game controller. Responsible for various initializations and accessibility to game objects etc.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Number of dead patients. Variable is static for easier accessibility.
    /// </summary>
    public static int deadPatients = 0;
    /// <summary>
    /// Number of total generated characters. Variable is static for easier accessibility.
    /// </summary>
    public static int totalPatients = 0;

    /// <summary>
    /// Show/hide status panel.
    /// </summary>
    [SerializeField] private StatusPanel statusPanel;
    /// <summary>
    /// List of male names.
    /// </summary>
    [SerializeField] private TextAsset maleNames;
    /// <summary>
    /// List of treatments.
    /// </summary>
    [SerializeField] private TextAsset treatmentsData;
    /// <summary>
    /// Game time in seconds.
    /// </summary>
    [SerializeField] private float gameTimeSec = 600f;
    // Speed of fade out effect (alpha), after time of game is done.
    [SerializeField] private float endGameFadeOutSpeed = 0.5f;

    /// <summary>
    /// List of treatments.
    /// </summary>
    public List<Treatment> treatments;
    /// <summary>
    /// Scriptable object (type/symptoms) list.
    /// </summary>
    public SymptomScriptObj symptoms;
    /// <summary>
    /// Scriptable object (sicknesses) list.
    /// </summary>
    public SicknessScriptObj sicknesses;
    /// <summary>
    /// Audio effects manager.
    /// </summary>
    [SerializeField] private EffectAudioManager effectsAudioManager;
    /// <summary>
    /// Image used for fade-out effect at the end of the game.
    /// </summary>
    [SerializeField] private Image endGameImage;
    // Start end game trigger.
    private bool startEndGame = false;

    /***************************************************************************************************/
    /// <summary> Singleton implementation. </summary>
    public static GameManager Instance { get; private set; }

    /// <summary>
    /// Get status panel object.
    /// </summary>
    public StatusPanel StatusPanel {
        get => statusPanel;
    }
    /// <summary>
    /// List of male names.
    /// </summary>
    public List<string> MaleNames { get; private set; }
    /// <summary>
    /// Get audio effect manager object.
    /// </summary>
    public EffectAudioManager EffectsAudioManager {
        get => effectsAudioManager;
    }
    /***************************************************************************************************/
    
    /// <summary>
    /// Init components.
    /// </summary>
    private void Awake()
    {
        // Singleton implementation.
        if (Instance == null)
        {
            // The first instance stays registered; any later one destroys its own GameObject.
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }
        
        // Reset game data.
        totalPatients = 0;
        // Statics survive scene loads, so a new game must zero these before any bed fills; the
        // EndGame scene reads them afterwards.
        deadPatients = 0;
        
        // Inits.
        StatusPanel.gameObject.SetActive(false);
        // Order matters: VerifyDataRecords reads the treatments list, so InitTreatmentsData must
        // run first.
        InitMaleNamesList();
        InitTreatmentsData();
        VerifyDataRecords();
        // The image stays hidden until EndGame. EndGame is invoked after gameTimeSec of scaled
        // time, so the pause menu also holds the timer.
        endGameImage.gameObject.SetActive(false);

        // Invoke end game event.
        Invoke(nameof(EndGame), gameTimeSec);
    }

    /// <summary>
    /// Do fade-out effect when game is ending.
    /// </summary>
    private void Update()
    {
        if (startEndGame)
        {
            // Alpha rises by endGameFadeOutSpeed per scaled second. From alpha 0 at 0.5 per
            // second, the scene loads after about 2 seconds, and the fade freezes while paused.
            endGameImage.color = new Color(endGameImage.color.r, endGameImage.color.g, endGameImage.color.b, endGameImage.color.a + endGameFadeOutSpeed * Time.deltaTime);
            // Load end game scene.
            if (endGameImage.color.a >= 1f)
                SceneManager.LoadScene("EndGame");
        }
    }

    /// <summary>
    /// Release object for singleton.
    /// </summary>
    private void OnDestroy() {
        // Only the registered instance clears Instance, so destroying a duplicate leaves the
        // singleton in place.
        if (Instance == this)
            Instance = null;
        // Stops the pending EndGame call when the manager goes away before time runs out.
        CancelInvoke();
    }

    /// <summary>
    /// End Game time-based event - time has run out.
    /// </summary>
    private void EndGame()
    {
        startEndGame = true;
        endGameImage.gameObject.SetActive(true);
    }
    
    /****************************************************************************
     *                      Private methods.
     *******************************/
    
    /// <summary>
    /// Init data.
    /// </summary>
    private void InitMaleNamesList() {
        // Every line becomes an entry, blank lines included. Patient generation needs this list to
        // be non-empty.
        MaleNames = new List<string>();
        using (StringReader reader = new StringReader(maleNames.text)) {
            string curLine;
            while ((curLine = reader.ReadLine()) != null) {
               MaleNames.Add(curLine);
            }
        }
    }

    /// <summary>
    /// Init data.
    /// </summary>
    private void InitTreatmentsData() {
        treatments = new List<Treatment>();
        int lineNumber = 0;
        using (StringReader reader = new StringReader(treatmentsData.text)) {
            string curLine;
            while ((curLine = reader.ReadLine()) != null) {
                // Skip first line with title.
                if (lineNumber == 0) {
                    lineNumber++;
                    continue;
                }
                string[] attributes = curLine.Split(',');
                // Expected columns are the name plus one per sickness value 0..max; for a max of 3
                // that is 5. A mismatch is only logged, and parsing continues.
                if (attributes.Length !=
                    (System.Enum.GetValues(typeof(SicknessType)).Cast<int>().Max() + 2)) {
                    Debug.LogError("Invalid data in file with treatments.");
                }
                Treatment treatment = new Treatment();
                treatment.treatmentName = attributes[0];
                treatment.type = (TreatmentType) lineNumber - 1;
                treatment.targets = new List<TreatmentTarget>();
                // Fill possible outcomes for target sickness.
                for (int i = 1; i < attributes.Length; i++) {
                    TreatmentTarget treatmentTarget = new TreatmentTarget();
                    // Column i holds outcomes for sickness i - 1, so columns must follow the
                    // SicknessType order.
                    treatmentTarget.targetSickness = (SicknessType) i-1;
                    treatmentTarget.possibleOutcomes = new List<float>();
                    // Outcomes in a cell are separated by '/', so "-10/5/20" gives three outcomes.
                    string[] attributeOptions = attributes[i].Split('/');
                    foreach (string s in attributeOptions) {
                        // Parsed as int, so a decimal or empty entry throws FormatException; the
                        // values are stored as floats.
                        treatmentTarget.possibleOutcomes.Add(int.Parse(s));
                    }
                    treatment.targets.Add(treatmentTarget);
                }
                treatments.Add(treatment);
                lineNumber++;
            }
        }
    }
    
    /// <summary>
    /// Verify data in the game. It goes through all sickness, treatments, types to
    /// check if all available ones are used, and also checks if data are not empty.
    /// </summary>
    private void VerifyDataRecords() {
        // The loops below assume every enum runs contiguously from 0 to its max value.
        int maxSickness = System.Enum.GetValues(typeof(SicknessType)).Cast<int>().Max();
        int maxTreatmentType = System.Enum.GetValues(typeof(TreatmentType)).Cast<int>().Max();
        int maxSymptomType = System.Enum.GetValues(typeof(SymptomType)).Cast<int>().Max();
        bool isOk = true;
        
        for (int type = 0; type <= maxSickness; type++) {
            if (!sicknesses.data.Any(x => (int) x.type == type)) {
                Debug.LogError("Not all sickness types utilized! " + type);
                isOk = false;
            }   
            // Every treatment must carry a target for every sickness type, or ApplyTreatment
            // rejects it for that sickness.
            if(treatments.Any(x => !x.targets.Exists(y => (int) y.targetSickness == type)))
            {
                Debug.LogError("Target sickness missing for treatment.");
                isOk = false;
            }
        }
        for (int type = 0; type <= maxTreatmentType; type++) {
            if (!treatments.Any(x => (int) x.type == type)) {
                Debug.LogError("Not all treatment types utilized! " + type);
                isOk = false;
            } 
        }
        for (int type = 0; type <= maxSymptomType; type++) {
            if (!symptoms.data.Any(x => (int) x.type == type)) {
                Debug.LogError("Not all symptoms types utilized!" + type);
                isOk = false;
            } 
        }
        // Check empty data lists.
        if (sicknesses.data.Any(x => x.damagePerSecond <= Mathf.Epsilon || x.symptoms.Count == 0) ||
            treatments.Any(x => x.targets.Count == 0 || x.targets.Any(y => y.possibleOutcomes.Count == 0))) {
            Debug.LogError("Data are not fully complete!");
            isOk = false;
        }

        if (isOk)
        {
            Debug.Log("Data verification PASSED.");
        }
    }
}

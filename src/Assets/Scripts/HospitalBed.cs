using UnityEngine;

/// <summary>
/// Controller for hospital bed object.
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(SpriteRenderer))]
public class HospitalBed : MonoBehaviour
{
    // Sprite renderer for fading patient in and out.
    private SpriteRenderer spriteRenderer;
    // Animation controller.
    private Animator animator;
    // Patient associated with this bed.
    private Patient _patient;
    // Property used in animation, to know when event was fired.
    private bool isFadeInEvent = true;
    // Indicate if animation was finished, so we can now use patient object, or we must wait. 
    private bool isAnimationFinished = true;

    /// <summary>
    /// Patient property. Used to get patient object if exist.
    /// </summary>
    public Patient Patient {
        get => _patient;
        private set => _patient = value;
    }

    /// <summary>
    /// Is bed ready for new patient? True, if no other patient is assigned to this.
    /// </summary>
    public bool IsReadyForPatient => Patient == null;

    /// <summary>
    /// On awake components init.
    /// </summary>
    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Starts fully transparent; the FadeIn animation makes the patient visible.
        spriteRenderer.color = new Color(1, 1, 1, 0f);
        // Animator is not in RequireComponent, yet AddPatient and RemovePatient need one on this
        // object.
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// On update, we update patient state.
    /// </summary>
    private void Update()
    {
        if (Patient != null)
        {
            // Patient is a plain class, so the bed drives its per-frame damage.
            Patient.UpdateState();
        }
    }

    /// <summary>
    /// On destroy, increment dead patients count.
    /// </summary>
    private void OnDestroy()
    {
        // This is a way how to listen, when patient dies.
        if (Patient != null && Patient.Health <= Patient.deathLife)
        {
            // Covers a bed destroyed while its patient is still assigned with health at or below
            // deathLife.
            GameManager.deadPatients++;
        }
    }

    /// <summary>
    /// Add new patient.
    /// </summary>
    /// <param name="newPatient">Patient.</param>
    public void AddPatient(Patient newPatient)
    {
        if (newPatient == null) {
            Debug.LogError("No patient to add!");
            return;
        }
        
        // Clicks stay blocked until the AnimFinished animation event sets isAnimationFinished back
        // to true.
        animator.Play("FadeIn");
        isFadeInEvent = true;
        isAnimationFinished = false;
        
        Patient = newPatient;
        // Patient.Health calls BedPlacement.RemovePatient, so this back-reference must be set
        // before health can change.
        Patient.BedPlacement = this;
    }

    /// <summary>
    /// Remove current patient, play fade out animation.
    /// </summary>
    public void RemovePatient(bool isDeathTheReason = true)
    {
        if (Patient == null) {
            Debug.LogError("No patient to remove!");
            return;
        }
        
        // Stop current panel, if patient is removed (maybe healthy enough).
        if (GameManager.Instance.StatusPanel.ActivePatient == Patient)
        {
            GameManager.Instance.StatusPanel.Hide();
        }
        // When patient is healthy enough to leave. We don't count this as dead.
        if (isDeathTheReason)
        {
            GameManager.deadPatients++;
        }

        // Patient stays assigned until AnimFinished, so IsReadyForPatient stays false and no new
        // patient lands during the fade-out.
        animator.Play("FadeOut");
        isFadeInEvent = false;
        isAnimationFinished = false;
    }
    
    /// <summary>
    /// Process mouse press event.
    /// </summary>
    private void OnMouseDown()
    {
        // Clicks are ignored while paused, during a fade, on an empty bed or while any panel is
        // open.
        if (Time.timeScale > 0 && isAnimationFinished && Patient != null && PanelWindow.IsAnyWindowShown == false)
        {
            GameManager.Instance.StatusPanel.Show(Patient);
        }
    }

    /// <summary>
    /// Animation event called at the end of animation (allows us to react).
    /// </summary>
    private void AnimFinished()
    {
        // Clean patient reference, when animation ends.
        if (!isFadeInEvent)
        {
            // Only the fade-out frees the bed; the fade-in keeps the patient.
            Patient = null;
        }
        isAnimationFinished = true;
    }
}

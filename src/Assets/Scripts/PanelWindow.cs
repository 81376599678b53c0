using UnityEngine;

/// <summary>
/// Base class for panel window. Can hide and disable open for other panel windows.
/// </summary>
public abstract class PanelWindow : MonoBehaviour {
    
    // Is window shown?
    protected bool _isShown;
    
    /// <summary>
    /// Is this or other panel window shown? Static variable.
    /// </summary>
    public static bool IsAnyWindowShown { get; private set; }

    /// <summary>
    /// Is this window shown?
    /// </summary>
    public bool IsShown
    {
        get => _isShown;
        private set {
            _isShown = value;
            // One static flag serves every window, so it reflects the last Show or Hide of any
            // window.
            IsAnyWindowShown = value;
        }
    }
    
    /// <summary>
    /// Can this window be shown? Not other window is shown.
    /// </summary>
    /// <returns></returns>
    protected bool CanBeShown()
    {
        return !IsAnyWindowShown;
    }
    
    /// <summary>
    /// Show this window.
    /// </summary>
    public virtual void Show()
    {
        this.IsShown = true;
    }
    
    /// <summary>
    /// Hide this window.
    /// </summary>
    public virtual void Hide()
    {
        this.IsShown = false;
    }

    /// <summary>
    /// On destroy, make sure IsAnyWindowShown is reset.
    /// </summary>
    protected virtual void OnDestroy()
    {
        // Clears the shared flag when a panel is destroyed, so the next scene does not start with
        // input blocked.
        IsAnyWindowShown = false;
    }
}

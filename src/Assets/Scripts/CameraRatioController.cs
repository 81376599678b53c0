/*
 * Letterboxes or pillarboxes the attached camera once at start, so its viewport keeps the target
 * aspect ratio and is centred in the window.
 */
using UnityEngine;

public class CameraRatioController : MonoBehaviour
{
    [SerializeField] private float targetAspect = 16.0f / 9f; // cel 16:9
    
    private void Start()
    {
        float windowAspect = (float)Screen.width / Screen.height;
        float scaleHeight = windowAspect / targetAspect;

        Camera cam = GetComponent<Camera>();

        // A narrower window shrinks the height. For example, 4:3 against 16:9 gives 1.333 / 1.778
        // = 0.75, so the height is 0.75 and y = 0.125 leaves equal bars above and below.
        if (scaleHeight < 1f) {
            Rect rect = cam.rect;
            rect.width = 1f;
            rect.height = scaleHeight;
            rect.x = 0;
            rect.y = (1f - scaleHeight) / 2f;
            cam.rect = rect;
        } else {
            float scaleWidth = 1f / scaleHeight;
            Rect rect = cam.rect;
            rect.width = scaleWidth;
            rect.height = 1f;
            rect.x = (1f - scaleWidth) / 2f;
            rect.y = 0;
            cam.rect = rect;
        }
    }
}

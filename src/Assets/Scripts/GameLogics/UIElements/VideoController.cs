/*
 * Plays a video with the menu canvas hidden; pressing Escape or reaching the video's end hides the
 * player and reveals the menu.
 */
using UnityEngine;
using UnityEngine.Video;

public class VideoController : MonoBehaviour
{

    [SerializeField]
    private VideoPlayer videoPlayer;
    [SerializeField]
    private Canvas menuCanvas;

    void Start()
    {
        menuCanvas.gameObject.SetActive(false);
        videoPlayer.loopPointReached += VideoEndReached;
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            EndVideo();
        }
    }

    void VideoEndReached(VideoPlayer vp)
    {
        // Skips the switch when the player is already inactive, for example after Escape ended it.
        if (videoPlayer.gameObject.activeInHierarchy)
        {
            EndVideo();
        }
    }

    void EndVideo()
    {
        videoPlayer.gameObject.SetActive(false);
        menuCanvas.gameObject.SetActive(true);
    }
}

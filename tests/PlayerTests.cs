/*
 * Feeds input axes, keys and frames to the running game, then checks player movement, pause and
 * quit, sound effects and the camera viewport. Sounds are checked through the "Sound:" lines in
 * the captured console.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Movement, pause, sound effects and camera.
/// </summary>
public class PlayerTests : GameTest
{
    [Fact]
    public void AxesMovePlayerAtSpeedExceptWhileWindowIsOpen()
    {
        StartDay();
        Input.SetAxis("Horizontal", 1f);
        Input.SetAxis("Vertical", 1f);
        Run("wait 1");
        Vector2 position = Find<Rigidbody2D>("Player").position;
        // Diagonal input moves at a speed of 10 split over both axes, so each axis covers 10/√2 ≈
        // 7.071 units in one second.
        Assert.Equal(10f / System.MathF.Sqrt(2f), position.y, 3);
        Assert.Equal(position.x, position.y, 3);

        Run("click Bed1", "wait 1");
        // The axes are zeroed for later frames. The position is unchanged because the open window
        // blocked movement.
        Input.SetAxis("Horizontal", 0f);
        Input.SetAxis("Vertical", 0f);
        Assert.Equal(position, Find<Rigidbody2D>("Player").position);
    }

    [Fact]
    public void EscapePausesResumeContinuesAndQuitQuits()
    {
        StartDay();
        Run("key Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find("PauseMenu").activeSelf);

        Run("button Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("PauseMenu").activeSelf);

        Run("key Escape", "button Quit");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void ScreamEvery45SecondsAlternatesVolume()
    {
        // 45.1 seconds passes the first scream and 45 more the second; the volume alternates from
        // 0.25 to 0.75.
        Run("key Escape", "button Play", "wait 45.1", "wait 45");
        Assert.Equal(new[] { "Sound: Scream at volume 0.25", "Sound: Scream at volume 0.75" },
            log.ToString().Split('\n').Select(line => line.TrimEnd()).Where(line => line.StartsWith("Sound:")));
    }

    [Fact]
    public void EffectsGoToSourceNotPlayingUnknownTypeWarnsAndDuplicateIsError()
    {
        AudioEffectRecord death = new AudioEffectRecord { type = AudioType.Death, clip = new AudioClip { name = "Death", length = 1f } };
        // The same record is added twice to trigger the duplicate error.
        ChangeGameScene(() => Scenes.Set(Find<EffectAudioManager>("EffectAudio"), new { audioEffectRecords = new[] { death, death } }));
        Run("key Escape", "button Play", "wait 0.02");
        Assert.Contains("Error: Adding same type of audio effect twice!", log.ToString());

        EffectAudioManager effects = GameManager.Instance.EffectsAudioManager;
        effects.PlayOneShot(AudioType.Amputation);
        Assert.Contains("Warning: Audio type not found: Amputation", log.ToString());
        // The third call is expected to find every source busy, so only two Death plays are
        // logged.
        effects.PlayOneShot(AudioType.Death);
        effects.PlayOneShot(AudioType.Death);
        effects.PlayOneShot(AudioType.Death);
        Assert.All(Find("EffectAudio").GetComponentsInChildren<AudioSource>(false), source => Assert.True(source.isPlaying));
        Assert.Equal(2, log.ToString().Split("Sound: Death").Length - 1);
    }

    [Theory]
    [InlineData("screen 2560 1080", 0.125f, 0f, 0.75f, 1f)]
    [InlineData("screen 1080 1920", 0f, 0.3418f, 1f, 0.3164f)]
    public void CameraIsPillarboxedOnWiderAndLetterboxedOnTallerScreen(string screen, float x, float y, float width, float height)
    {
        Run(screen, "key Escape", "button Play", "wait 0.02");
        Rect rect = Find<Camera>("Main Camera").rect;
        Assert.Equal(new[] { x, y, width, height }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => System.Math.Abs(a - b) < 1e-3f);
    }
}

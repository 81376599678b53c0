// Stand-in for the Unity engine: the engine's components that the scripts use, with no device behind them.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The camera; its rect is the share of the screen it draws to.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>The viewport, from 0 to 1.</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
    }

    /// <summary>
    /// Draws a sprite in a colour.
    /// </summary>
    public class SpriteRenderer : Component
    {
        /// <summary>The sprite's tint and alpha.</summary>
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// An animation clip: its length, and the message it sends to its GameObject at its end.
    /// </summary>
    public class AnimationClip : Object
    {
        /// <summary>Length in seconds.</summary>
        public float length;
        /// <summary>The message sent at the clip's end.</summary>
        public string endEvent;
    }

    /// <summary>
    /// Plays a state's clip for its length on scaled time, then sends the clip's end event.
    /// </summary>
    public class Animator : Behaviour
    {
        private AnimationClip playing;
        private float playedTime;

        /// <summary>The states' clips, named after the states, as the scene gives them.</summary>
        public AnimationClip[] clips = new AnimationClip[0];

        /// <summary>Plays the state's clip from its start.</summary>
        public void Play(string stateName)
        {
            playing = Array.Find(clips, clip => clip.name == stateName);
            playedTime = 0f;
        }

        private void Update()
        {
            if (playing == null)
            {
                return;
            }
            playedTime += Time.deltaTime;
            if (playedTime >= playing.length)
            {
                string endEvent = playing.endEvent;
                playing = null;
                gameObject.SendMessage(endEvent);
            }
        }
    }

    /// <summary>
    /// A 2D physics body.
    /// </summary>
    public class Rigidbody2D : Component
    {
        /// <summary>The body's position.</summary>
        public Vector2 position { get; set; }

        /// <summary>Moves the body to the position.</summary>
        public void MovePosition(Vector2 position) => this.position = position;
    }

    /// <summary>
    /// A sound clip.
    /// </summary>
    public class AudioClip : Object
    {
        /// <summary>Length in seconds.</summary>
        public float length;
    }

    /// <summary>
    /// Plays sounds: a one-shot writes a line naming the clip and the volume, and isPlaying holds while it lasts.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float playingTimeLeft;

        /// <summary>Volume, from 0 to 1.</summary>
        public float volume { get; set; } = 1f;
        /// <summary>Whether a clip is playing.</summary>
        public bool isPlaying => playingTimeLeft > 0f;

        /// <summary>Plays the clip once.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine(FormattableString.Invariant($"Sound: {clip.name} at volume {volume}"));
            playingTimeLeft = Math.Max(playingTimeLeft, clip.length);
        }

        private void Update() => playingTimeLeft -= Time.deltaTime;
    }

    /// <summary>
    /// The root of a user interface.
    /// </summary>
    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.Video
{
    /// <summary>
    /// A video clip.
    /// </summary>
    public class VideoClip : Object
    {
        /// <summary>Length in seconds.</summary>
        public double length;
    }

    /// <summary>
    /// Plays its clip while active and raises loopPointReached at the clip's end.
    /// </summary>
    public class VideoPlayer : Behaviour
    {
        /// <summary>Handles the player's events.</summary>
        public delegate void EventHandler(VideoPlayer source);

        /// <summary>Raised when the clip ends.</summary>
        public event EventHandler loopPointReached;

        /// <summary>The clip played.</summary>
        public VideoClip clip;
        /// <summary>Seconds played.</summary>
        public double time { get; private set; }

        private void Update()
        {
            if (time >= clip.length)
            {
                return;
            }
            time += Time.deltaTime;
            if (time >= clip.length)
            {
                loopPointReached?.Invoke(this);
            }
        }
    }
}

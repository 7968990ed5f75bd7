// Stand-in for the Unity engine's value types, audio, animation, camera, physics and scene calls
// that the game's scripts use. What can't be done here (sound, drawing, scene files, a browser) is
// only kept where a host can read it.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        public static Vector3 operator *(Vector3 v, float d)
        {
            return new Vector3(v.x * d, v.y * d, v.z * d);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        /// <summary>The pointer in screen pixels, set by the host.</summary>
        public static Vector3 mousePosition;
        internal static bool pressed;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed;
        }
    }

    public static class Application
    {
        /// <summary>The last URL asked for; no browser opens here.</summary>
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        /// <summary>The clips asked to play, in order; no sound is made.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        private float _playingUntil = -1f;

        // With no sound here, a clip counts as playing for one second of game time.
        public bool isPlaying
        {
            get { return Engine.time < _playingUntil; }
        }

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
            _playingUntil = Engine.time + 1f;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The triggers set, in order; nothing is animated.</summary>
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        // A plain fixed mapping: a 1280 by 720 screen, 100 pixels a unit, centred on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - 640f) / 100f, at.y + (position.y - 360f) / 100f, at.z + position.z);
        }
    }

    public static class Resources
    {
        // No art is here: every path gives a blank placeholder prefab that is not in the scene.
        public static Object Load(string path)
        {
            return new GameObject(path, false);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene last asked for, a name or a build index; no scene file is loaded.</summary>
        public static object requested;

        public static void LoadScene(string sceneName)
        {
            requested = sceneName;
            Engine.Unload();
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            requested = sceneBuildIndex;
            Engine.Unload();
        }
    }
}

// Stand-in for the Unity engine (UnityEngine): sprites, textures, materials, audio, animation,
// cameras and canvases. Nothing is drawn or heard; what plays is recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Reads the size of a PNG or JPEG image; false when the bytes are neither.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length > 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = BigEndian(data, 16, 4);
                height = BigEndian(data, 20, 4);
                return true;
            }
            for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length; i += 2 + BigEndian(data, i + 2, 2))
            {
                if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xC3)
                {
                    height = BigEndian(data, i + 5, 2);
                    width = BigEndian(data, i + 7, 2);
                    return true;
                }
            }
            return false;
        }

        private static int BigEndian(byte[] data, int offset, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = value << 8 | data[offset + i];
            }
            return value;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Rect and pivot are ignored, where Unity uses them to cut out and place the sprite.
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // Only the name is kept, where Unity also sizes the clip from these arguments.
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>The names of the clips played, in order.</summary>
        public readonly List<string> played = new List<string>();

        public void Play()
        {
            // isPlaying stays true after Play, because nothing here finishes, while in Unity it
            // turns false when the clip ends.
            isPlaying = clip != null;
            if (clip != null)
            {
                played.Add(clip.name);
            }
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            played.Add(oneShot.name);
        }
    }

    public class AnimationClip : Object
    {
    }

    public class Animation : Behaviour
    {
        private readonly List<string> clips = new List<string>();

        /// <summary>The names of the clips played, in order.</summary>
        public readonly List<string> played = new List<string>();

        public void AddClip(AnimationClip clip, string newName)
        {
            clips.Add(newName);
        }

        /// <summary>Plays a clip this animation holds; another name plays nothing and is logged.</summary>
        public bool Play(string animation)
        {
            if (!clips.Contains(animation))
            {
                Debug.Log("Animation on " + name + ": no clip named " + animation);
                return false;
            }
            played.Add(animation);
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            // Ignores the camera and drops z, where Unity projects the point through a given
            // camera.
            return new Vector2(worldPoint.x, worldPoint.y);
        }
    }
}

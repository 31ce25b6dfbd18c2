// Stand-in for what Unity shows and plays (UnityEngine): cameras, GUI elements, renderers and
// materials, particles, audio, gizmos and the console. Nothing is drawn or heard: each keeps its
// state, which is what the scripts read and set; audio keeps time so that a clip ends.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float fieldOfView = 60;

        // The enabled camera tagged MainCamera.
        public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.camera).FirstOrDefault(c => c && c.enabled);

        // Screen point in pixels, origin bottom left, to a ray from the camera through it.
        public Ray ScreenPointToRay(Vector3 p)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            var dir = new Vector3((2 * p.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * p.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }

    public class GUILayer : Behaviour { }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Color color = Color.white;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Material
    {
        public Color color = Color.white;
        public Texture2D mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);

        // The one texture the scripts set is the main one, "_MainTex".
        public void SetTextureOffset(string propertyName, Vector2 offset) => mainTextureOffset = offset;
        public void SetTextureScale(string propertyName, Vector2 scale) => mainTextureScale = scale;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override void Cloned() => material = new Material { color = material.color, mainTexture = material.mainTexture };
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleEmitter : Component
    {
        public int particleCount;
        public void Emit() => particleCount++;
    }

    public class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool loop;
        float startedAt = float.NaN;

        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = float.NaN;

        // Playing until the clip's length has passed, or for ever when it loops.
        public bool isPlaying => clip != null && !float.IsNaN(startedAt) && (loop || Time.time - startedAt < clip.length);
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        // Drawn as a line on the console.
        public static void DrawSphere(Vector3 center, float radius) => Debug.Log("gizmo: sphere at " + center + " radius " + radius + " " + color);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

// Stand-in for Unity's built-in components: Animator (records and logs its state; no clips, so no
// animation event fires by itself), AudioSource (logs the clip it plays), CanvasGroup, Camera,
// Canvas, Renderer, LineRenderer (more of both in Rendering.cs) and RectTransformUtility.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string state = "";
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();

        void Record(string what)
        {
            Engine.Log("[Animator] " + Engine.PathOf(gameObject) + " " + what);
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        /// <summary>
        /// The layer and normalizedTime arguments are ignored in this stub, and only the state name
        /// is stored; Unity starts the state on that layer at that normalized time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            Record("Play " + stateName);
        }
        public void SetInteger(string name, int value) { parameters[name] = value; Record(name + "=" + value); }
        public void SetBool(string name, bool value) { parameters[name] = value; Record(name + "=" + value); }

        internal override string Describe()
        {
            var p = parameters.Select(kv => kv.Key + "=" + kv.Value);
            return "Animator " + string.Join(" ", new[] { state }.Concat(p).Where(s => s != ""));
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Log("[Audio] " + Engine.PathOf(gameObject) + " play " + (clip == null ? "(no clip)" : clip.name));
        }
        public void Stop()
        {
            isPlaying = false;
            Engine.Log("[Audio] " + Engine.PathOf(gameObject) + " stop");
        }

        internal override string Describe()
        {
            return "AudioSource " + (clip == null ? "" : clip.name) + (isPlaying ? " playing" : "") + (pitch != 1f ? " pitch=" + pitch : "");
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This stub creates a camera on first use, so main is never null here; Unity gives null
        /// when no enabled camera is tagged MainCamera.
        /// </summary>
        static Camera main_;
        /// <summary>Nothing renders here: one camera object outside the scenes stands for the main camera.</summary>
        public static Camera main { get { return main_ ?? (main_ = new GameObject("Main Camera", (SceneManagement.SceneData)null).AddComponent<Camera>()); } }
    }

    public sealed class Canvas : Behaviour { }

    public partial class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public sealed partial class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public int positionCount { get { return positions.Length; } set { System.Array.Resize(ref positions, value); } }
        public bool useWorldSpace = true;
        public bool loop;
        public float startWidth = 1f, endWidth = 1f, widthMultiplier = 1f;
        public Color startColor = Color.white, endColor = Color.white;
        public int GetPositions(Vector3[] dest) { System.Array.Copy(positions, dest, System.Math.Min(positions.Length, dest.Length)); return positions.Length; }
        public void SetPositions(Vector3[] src) { positions = (Vector3[])src.Clone(); }
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen space here is the 1080 x 1920 screen centred on the canvas: a plain offset.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The cam argument is ignored and the result is always true in this stub; Unity uses
            // the camera for canvases that are not screen-space overlay, and returns false when
            // the point cannot be projected onto the rectangle's plane.
            var world = new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f, 0);
            localPoint = rect == null ? (Vector2)world : (Vector2)rect.InverseTransformPoint(world);
            return true;
        }
    }
}

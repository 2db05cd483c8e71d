// Stand-in for the Unity engine: Camera, Canvas, CanvasGroup, renderers, particles, Animator, audio, LayerMask, RectTransformUtility.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    // Screen and world share one plane: world (0,0) is the screen's centre, one unit is one pixel.
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { foreach (var c in allCameras) if (c.CompareTag("MainCamera")) return c; return null; }
        }
        public static Camera[] allCameras
        {
            get
            {
                var r = new List<Camera>();
                foreach (var c in FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled) r.Add(c);
                return r.ToArray();
            }
        }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float orthographicSize { get; set; } = 5f;

        public Vector3 WorldToScreenPoint(Vector3 p) => WorldToScreen(p);
        public Vector3 ScreenToWorldPoint(Vector3 p) => ScreenToWorld(p);
        internal static Vector3 WorldToScreen(Vector3 p) => new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z);
        internal static Vector3 ScreenToWorld(Vector3 p) => new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z);
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public float planeDistance { get; set; } = 100f;
    }

    public class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public class Renderer : Component
    {
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    // As in Unity, a particle system always comes with its renderer.
    public sealed class ParticleSystemRenderer : Renderer { }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        bool m_Playing;
        /// <summary>
        /// Stays true until Stop, whatever loop is set to; in Unity a non-looping system stops
        /// playing on its own once its particles are gone.
        /// </summary>
        public bool isPlaying => m_Playing;
        public bool loop { get; set; } = true;
        public void Play() => Play(true);
        public void Play(bool withChildren) => SetPlaying(true, withChildren);
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => SetPlaying(false, withChildren);
        void SetPlaying(bool on, bool withChildren)
        {
            if (!withChildren) { m_Playing = on; return; }
            foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.m_Playing = on;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        public float length { get; set; }
        public float normalizedTime { get; set; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // Holds no clips or states: the controller's clip list is empty and HasState is false.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
        public float speed { get; set; } = 1f;
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }
        /// <summary>
        /// Only "Base Layer" gives 0 and any other name gives -1, whatever the controller holds;
        /// Unity looks the name up in the controller's layers.
        /// </summary>
        public int GetLayerIndex(string layerName) => layerName == "Base Layer" ? 0 : -1;
        public bool HasState(int layerIndex, int stateID) => false;
        /// <summary>
        /// Play, Update, SetBool and SetTrigger do nothing here: no state changes and no state
        /// machine behaviour gets OnStateEnter or OnStateExit, whereas Unity's Animator moves to
        /// the state or sets the parameter.
        /// </summary>
        public void Play(string stateName) { }
        public void Play(string stateName, int layer) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
        public void Update(float deltaTime) { }
        public void SetBool(string name, bool value) { }
        public void SetTrigger(string name) { }
    }

    public class AudioSource : Behaviour
    {
        float m_Volume = 1f, m_Start;
        bool m_Playing, m_Paused;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool isPlaying => m_Playing && !m_Paused && clip != null && (loop || Time.time - m_Start < clip.length);

        /// <summary>
        /// Makes no sound: Play and PlayOneShot only write the clip's name to the console, and
        /// volume, mute and volumeScale change nothing audible, unlike Unity's AudioSource.
        /// </summary>
        public void Play()
        {
            m_Playing = true; m_Paused = false; m_Start = Time.time;
            if (clip != null) Console.WriteLine("AudioSource play " + clip.name);
        }
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c != null) Console.WriteLine("AudioSource play " + c.name);
        }
        public void Pause() => m_Paused = true;
        public void UnPause() => m_Paused = false;
        public void Stop() { m_Playing = false; m_Paused = false; }
    }

    public class AudioListener : Behaviour { }

    [Serializable]
    public struct LayerMask
    {
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "ForwardUI", "OutUI" };
        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };
        public static int NameToLayer(string layerName) => Array.IndexOf(s_Names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < s_Names.Length ? s_Names[layer] ?? "" : "";
    }

    public static class RectTransformUtility
    {
        // Same mapping for every camera (see Camera): the local point is the screen point in the rect's own space.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(Camera.ScreenToWorld(new Vector3(screenPoint.x, screenPoint.y, 0)));
            return true;
        }
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => Camera.WorldToScreen(worldPoint);
    }
}

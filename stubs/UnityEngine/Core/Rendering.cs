// A stand-in for the Unity engine: what draws or animates keeps what is set and draws nothing
// (Renderer, Material, Sprite, LineRenderer, ParticleSystem, Animator, Canvas).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2, CustomAxis = 3 }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Vector2 mainTextureOffset;
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];

        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set => m_Materials = new[] { value }; }
        // a blank material when there is none, so that its settings can be changed
        public Material material { get => sharedMaterial ?? (sharedMaterial = new Material()); set => sharedMaterial = value; }
        /// <summary>
        /// This getter and material both hand back the Material objects the renderer holds, so an
        /// edit reaches every renderer sharing them. In Unity, material and materials give copies
        /// owned by this renderer on first access.
        /// </summary>
        public Material[] materials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])value.Clone(); }
    }

    public class LineRenderer : Renderer
    {
        public float startWidth = 1f, endWidth = 1f;
        [SerializeField] Vector3[] m_Positions = new Vector3[2];

        public int positionCount { get => m_Positions.Length; set => Array.Resize(ref m_Positions, value); }
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public Vector3 GetPosition(int index) => m_Positions[index];
        // as many as positionCount holds
        public void SetPositions(Vector3[] positions) => Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length));
    }

    // nothing moves: Emit adds to particleCount
    public class ParticleSystem : Component
    {
        [SerializeField] float m_Rate = 10f;
        public int particleCount { get; private set; }

        public void Emit(int count) => particleCount += count;
        public EmissionModule emission => new EmissionModule { system = this };

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rateOverTime { get => system.m_Rate; set => system.m_Rate = value.constant; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
    }

    // keeps the state last played and the parameters set
    public class Animator : Behaviour
    {
        public bool logWarnings = true;
        public float speed = 1f;
        string m_State = "";
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();

        /// <summary>
        /// GetCurrentAnimatorStateInfo reports the new state at once here. In Unity the switch only
        /// shows after the animator next updates.
        /// </summary>
        public void Play(string stateName) => m_State = stateName;
        public void SetBool(string name, bool value) => m_Params[name] = value;
        public void SetFloat(string name, float value) => m_Params[name] = value;
        public bool GetBool(string name) => m_Params.TryGetValue(name, out object v) && (bool)v;
        public float GetFloat(string name) => m_Params.TryGetValue(name, out object v) ? (float)v : 0f;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = m_State };
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string name) => this.name == name;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour { }
}

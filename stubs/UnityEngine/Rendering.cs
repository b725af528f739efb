// Stand-in for the Renderer and LineRenderer settings that Easy Save's user types read and write
// (plain values: nothing renders), Material, Gradient, HideFlags and the rendering enums.
using System;

namespace UnityEngine
{
    public partial class Renderer
    {
        Material[] mats = new Material[0];

        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public bool receiveShadows = true;
        public int lightmapIndex = -1, realtimeLightmapIndex = -1;
        public Vector4 lightmapScaleOffset = new Vector4(1, 1, 0, 0), realtimeLightmapScaleOffset = new Vector4(1, 1, 0, 0);
        public MotionVectorGenerationMode motionVectorGenerationMode = MotionVectorGenerationMode.Object;
        public Rendering.LightProbeUsage lightProbeUsage = Rendering.LightProbeUsage.BlendProbes;
        public Rendering.ReflectionProbeUsage reflectionProbeUsage = Rendering.ReflectionProbeUsage.BlendProbes;
        public GameObject lightProbeProxyVolumeOverride { get; set; }
        public Transform probeAnchor { get; set; }
        public int sortingLayerID;

        /// <summary>The first material; nothing renders, so material is the shared one, not an instance.</summary>
        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { var m = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1]; m[0] = value; mats = m; }
        }
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
    }

    public sealed partial class LineRenderer
    {
        public Gradient colorGradient = new Gradient();
        public int numCornerVertices, numCapVertices;
        public LineTextureMode textureMode;
        public LineAlignment alignment;
    }

    /// <summary>
    /// Material here has no shader, colour or texture and has a parameterless constructor, where
    /// Unity's Material is built from a Shader or from another Material.
    /// </summary>
    public class Material : Object { }

    /// <summary>
    /// Gradient holds no colour or alpha keys and has no Evaluate here, unlike Unity's, so
    /// colorGradient carries no colours.
    /// </summary>
    public class Gradient { }

    [Flags]
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
        DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }

    public enum LineTextureMode { Stretch, Tile, DistributePerSegment, RepeatPerSegment }
    public enum LineAlignment { View, Local }
    public enum MotionVectorGenerationMode { Camera, Object, ForceNoMotion }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
    public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
}

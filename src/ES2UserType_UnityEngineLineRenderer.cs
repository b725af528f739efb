/*
 * Tells Easy Save 2 how to store and restore a LineRenderer. Write emits the width, color, shape,
 * rendering, lighting, probe and sorting settings followed by the point positions, and Read fills
 * a component with the same values in the same order. Read(reader) gets or creates the target
 * component and then delegates to Read(reader, c), so both entry points share one field sequence.
 */
using UnityEngine;

public class ES2UserType_UnityEngineLineRenderer : ES2Type
{
    /// <summary>
    /// Passing typeof(LineRenderer) to the base constructor tells ES2 which type this serializer
    /// handles.
    /// </summary>
    public ES2UserType_UnityEngineLineRenderer() : base(typeof(UnityEngine.LineRenderer)){}

	/// <summary>
	/// This sequence is the stored format: every value must be read back in exactly this order,
	/// including the settings written a second time near the end, or all later reads shift.
	/// </summary>
	public override void Write(System.Object obj, ES2Writer writer)
	{
        LineRenderer data = (LineRenderer)obj;
        writer.Write(data.startWidth);
        writer.Write(data.endWidth);
        writer.Write(data.widthMultiplier);
        writer.Write(data.startColor);
        writer.Write(data.endColor);
        writer.Write(data.colorGradient);
        // Stored ahead of the positions so Read restores it first; the position array at the end
        // carries its own length.
        writer.Write(data.positionCount);
        writer.Write(data.useWorldSpace);
        writer.Write(data.loop);
        writer.Write(data.numCornerVertices);
        writer.Write(data.numCapVertices);
        writer.Write(data.textureMode);
        writer.Write(data.alignment);
        writer.Write(data.enabled);
        writer.Write(data.shadowCastingMode);
        writer.Write(data.receiveShadows);
        writer.Write(data.material);
        writer.Write(data.sharedMaterial);
        writer.Write(data.materials);
        writer.Write(data.sharedMaterials);
        writer.Write(data.lightmapIndex);
        writer.Write(data.realtimeLightmapIndex);
        writer.Write(data.lightmapScaleOffset);
        writer.Write(data.motionVectorGenerationMode);
        writer.Write(data.realtimeLightmapScaleOffset);
        writer.Write(data.lightProbeUsage);
        writer.Write(data.lightProbeProxyVolumeOverride);
        writer.Write(data.probeAnchor);
        writer.Write(data.reflectionProbeUsage);
        writer.Write(data.sortingLayerName);
        writer.Write(data.sortingLayerID);
        writer.Write(data.sortingOrder);
        writer.Write(data.lightmapScaleOffset);
        writer.Write(data.probeAnchor);
        writer.Write(data.shadowCastingMode);
        writer.Write(data.lightProbeUsage);

        // GetPositions fills a caller-sized array, so the buffer is allocated from positionCount;
        // with a count of 3 the array holds three points.
        Vector3[] positions = new Vector3[data.positionCount];
        data.GetPositions(positions);
        writer.Write(positions);
    }

	public override System.Object Read(ES2Reader reader)
	{
        // GetOrCreate supplies the LineRenderer to fill, and the two-argument Read then assigns
        // every stored field onto it.
        LineRenderer container = GetOrCreate<LineRenderer>();
        this.Read(reader, container);
        return container;
    }

	public override void Read(ES2Reader reader, System.Object c)
	{
        // Each Read call consumes the next value, so every line pairs with the Write line at the
        // same position; reading an Int32 where a Single was written would misalign everything
        // after it.
        LineRenderer data = (LineRenderer)c;
        data.startWidth = reader.Read<System.Single>();
        data.endWidth = reader.Read<System.Single>();
        data.widthMultiplier = reader.Read<System.Single>();
        data.startColor = reader.Read<UnityEngine.Color>();
        data.endColor = reader.Read<UnityEngine.Color>();
        data.colorGradient = reader.Read<UnityEngine.Gradient>();
        data.positionCount = reader.Read<System.Int32>();
        data.useWorldSpace = reader.Read<System.Boolean>();
        data.loop = reader.Read<System.Boolean>();
        data.numCornerVertices = reader.Read<System.Int32>();
        data.numCapVertices = reader.Read<System.Int32>();
        data.textureMode = reader.Read<UnityEngine.LineTextureMode>();
        data.alignment = reader.Read<UnityEngine.LineAlignment>();
        data.enabled = reader.Read<System.Boolean>();
        data.shadowCastingMode = reader.Read<UnityEngine.Rendering.ShadowCastingMode>();
        data.receiveShadows = reader.Read<System.Boolean>();
        // The single materials are restored first and the material arrays after them, so the array
        // assignments are applied last.
        data.material = reader.Read<UnityEngine.Material>();
        data.sharedMaterial = reader.Read<UnityEngine.Material>();
        data.materials = reader.ReadArray<UnityEngine.Material>();
        data.sharedMaterials = reader.ReadArray<UnityEngine.Material>();
        data.lightmapIndex = reader.Read<System.Int32>();
        data.realtimeLightmapIndex = reader.Read<System.Int32>();
        data.lightmapScaleOffset = reader.Read<UnityEngine.Vector4>();
        data.motionVectorGenerationMode = reader.Read<UnityEngine.MotionVectorGenerationMode>();
        data.realtimeLightmapScaleOffset = reader.Read<UnityEngine.Vector4>();
        data.lightProbeUsage = reader.Read<UnityEngine.Rendering.LightProbeUsage>();
        data.lightProbeProxyVolumeOverride = reader.Read<UnityEngine.GameObject>();
        data.probeAnchor = reader.Read<UnityEngine.Transform>();
        data.reflectionProbeUsage = reader.Read<UnityEngine.Rendering.ReflectionProbeUsage>();
        data.sortingLayerName = reader.Read<System.String>();
        data.sortingLayerID = reader.Read<System.Int32>();
        data.sortingOrder = reader.Read<System.Int32>();
        // These four repeat values already read above; they are consumed here to stay aligned with
        // Write, and the later assignment is the one that stays.
        data.lightmapScaleOffset = reader.Read<UnityEngine.Vector4>();
        data.probeAnchor = reader.Read<UnityEngine.Transform>();
        data.shadowCastingMode = reader.Read<UnityEngine.Rendering.ShadowCastingMode>();
        data.lightProbeUsage = reader.Read<UnityEngine.Rendering.LightProbeUsage>();

        // ReadArray returns the stored points, and SetPositions applies them after positionCount
        // has already been set from the stream.
        data.SetPositions(reader.ReadArray<Vector3>());
    }
}

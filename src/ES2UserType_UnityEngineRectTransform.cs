/*
 * Lets Easy Save 2 store a RectTransform by writing and reading only its hideFlags, so layout
 * values such as anchors and size are not stored; Read(reader) fills a got-or-created component
 * through the two-argument Read.
 */
using UnityEngine;

public class ES2UserType_UnityEngineRectTransform : ES2Type
{
    public ES2UserType_UnityEngineRectTransform() : base(typeof(UnityEngine.RectTransform)){}

	public override void Write(System.Object obj, ES2Writer writer)
	{
        RectTransform data = (RectTransform)obj;
        writer.Write(data.hideFlags);
    }

	public override System.Object Read(ES2Reader reader)
	{
        RectTransform container = GetOrCreate<RectTransform>();
        this.Read(reader, container);
        return container;
    }

	public override void Read(ES2Reader reader, System.Object c)
	{
        RectTransform data = (RectTransform)c;
        data.hideFlags = reader.Read<HideFlags>();
    }
}

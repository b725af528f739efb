/*
 * Lets Easy Save 2 save and restore a UI Text's alignment, overflow modes, font style and
 * hideFlags, while the text string, font and color are not included.
 */
using UnityEngine;
using UnityEngine.UI;

public class ES2UserType_UnityEngineUIText : ES2Type
{
	public ES2UserType_UnityEngineUIText() : base( typeof( UnityEngine.UI.Text ) ) { }

	/// <summary>
	/// Write and the two-argument Read must keep the same five-value order, since the reader
	/// returns values in the sequence they were written.
	/// </summary>
	public override void Write( System.Object obj, ES2Writer writer )
	{
		var data = (Text) obj;
		writer.Write( data.alignment );
		writer.Write( data.horizontalOverflow );
		writer.Write( data.verticalOverflow );
		writer.Write( data.fontStyle );
		writer.Write( data.hideFlags );
	}

	public override System.Object Read( ES2Reader reader )
	{
		var container = GetOrCreate<Text>();
		this.Read(reader, container);
		return container;
	}

	public override void Read( ES2Reader reader, System.Object c )
	{
		var data = (Text) c;
		data.alignment = reader.Read<UnityEngine.TextAnchor>();
		data.horizontalOverflow = reader.Read<UnityEngine.HorizontalWrapMode>();
		data.verticalOverflow = reader.Read<UnityEngine.VerticalWrapMode>();
		data.fontStyle = reader.Read<UnityEngine.FontStyle>();
		data.hideFlags = reader.Read<UnityEngine.HideFlags>();
	}
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 輪郭の幅を color のアルファ値に関係なく使えるようにした拡張クラス<br />
/// UI に輪郭を付け足す場合はこちらを使用して下さい
/// </summary>
public class ModifiedShadow : Shadow
{
	/// <inheritdoc />
    public override void ModifyMesh(VertexHelper vh)
	{
		if (IsActive())
		{
			// The pooled list avoids a new allocation on every mesh rebuild.
			List<UIVertex> list = ListPool<UIVertex>.Get();
			vh.GetUIVertexStream(list);
			ModifyVertices(list);
			// Cleared first, or the original triangles would be kept alongside the returned
			// stream.
			vh.Clear();
			vh.AddUIVertexTriangleStream(list);
			ListPool<UIVertex>.Release(list);
		}
	}

	/// <summary>
	/// <inheritdoc cref="ModifyMesh(UnityEngine.UI.VertexHelper)"/>
	/// </summary>
	/// <param name="verts">頂点データ</param>
	public virtual void ModifyVertices(List<UIVertex> verts)
	{
	}
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角方向の輪郭を追加する<br />
/// <seealso cref="Shadow"/>
/// </summary>
public class Outline8 : ModifiedShadow
{
    /// <inheritdoc />
    public override void ModifyVertices(List<UIVertex> verts)
	{
		if (!IsActive())
		{
			return;
		}

		// Eight shifted copies plus the original.
		int num = verts.Count * 9;
		if (verts.Capacity < num)
		{
			verts.Capacity = num;
		}

		int count = verts.Count;
		int num2 = 0;
		for (int i = -1; i <= 1; i++)
		{
			for (int j = -1; j <= 1; j++)
			{
				// The centre offset would only duplicate the original, so it is skipped.
				if (i != 0 || j != 0)
				{
					int num3 = num2 + count;
					ApplyShadow(verts, effectColor, num2, num3, effectDistance.x * (float)i, effectDistance.y * (float)j);
					num2 = num3;
				}
			}
		}
	}
}

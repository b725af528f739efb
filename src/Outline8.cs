/*
 * Surrounds a UI mesh with eight tinted copies, one for each axis and diagonal direction, each
 * offset by effectDistance. ModifiedShadow.ModifyMesh calls this with the mesh's triangle stream.
 */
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

		int neededCapacity = verts.Count * 9;
		if (verts.Capacity < neededCapacity)
		{
			verts.Capacity = neededCapacity;
		}

		int count = verts.Count;
		int start = 0;
		// The 3x3 grid of i and j minus its centre gives 8 passes. Each pass shadows the latest
		// block of count vertices, so start moves forward by count and the capacity covers 9
		// blocks.
		for (int i = -1; i <= 1; i++)
		{
			for (int j = -1; j <= 1; j++)
			{
				if (i != 0 || j != 0)
				{
					int end = start + count;
					ApplyShadow(verts, effectColor, start, end, effectDistance.x * i, effectDistance.y * j);
					start = end;
				}
			}
		}
	}
}

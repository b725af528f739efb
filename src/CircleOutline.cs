using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角丸（円形？）の輪郭を追加する<br />
/// <seealso cref="Shadow"/>
/// </summary>
public class CircleOutline : ModifiedShadow
{
	[SerializeField]
	private int m_circleCount = 2;

	/// <summary>
	/// 最初の頂点の数<br />
	/// 4 = 正方形、8 = 八角形
	/// </summary>
	[SerializeField]
	private int m_firstSample = 4;

	[SerializeField]
	private int m_sampleIncrement = 2;

    /// <summary>
    /// <inheritdoc cref="m_circleCount"/>
    /// </summary>
    public int circleCount
	{
		get
		{
			return m_circleCount;
		}
		set
		{
			m_circleCount = Mathf.Max(value, 1);
			if (graphic != null)
			{
				graphic.SetVerticesDirty();
			}
		}
	}

    /// <summary>
    /// <inheritdoc cref="m_firstSample"/>
    /// </summary>
    public int firstSample
	{
		get
		{
			return m_firstSample;
		}
		set
		{
			m_firstSample = Mathf.Max(value, 2);
			if (graphic != null)
			{
				graphic.SetVerticesDirty();
			}
		}
	}

    /// <summary>
    /// <inheritdoc cref="m_sampleIncrement"/>
    /// </summary>
    public int sampleIncrement
	{
		get
		{
			return m_sampleIncrement;
		}
		set
		{
			m_sampleIncrement = Mathf.Max(value, 1);
			if (graphic != null)
			{
				graphic.SetVerticesDirty();
			}
		}
	}

	/// <inheritdoc />
    public override void ModifyVertices(List<UIVertex> verts)
	{
		if (!IsActive())
		{
			return;
		}

		// Copies across all rings, with ring sizes growing by sampleIncrement: firstSample 4,
		// increment 2 and 2 rings give (8 + 2) * 2 / 2 = 10. num2 adds one for the original.
		int num = (m_firstSample * 2 + m_sampleIncrement * (m_circleCount - 1)) * m_circleCount / 2;
		int num2 = verts.Count * (num + 1);
		if (verts.Capacity < num2)
		{
			verts.Capacity = num2;
		}

		int count = verts.Count;
		int num3 = 0;
		int num4 = m_firstSample;
		// Ring i sits at i / circleCount of effectDistance, so the outermost ring reaches the full
		// distance.
		float num5 = base.effectDistance.x / (float)circleCount;
		float num6 = base.effectDistance.y / (float)circleCount;
		for (int i = 1; i <= m_circleCount; i++)
		{
			float num7 = num5 * (float)i;
			float num8 = num6 * (float)i;
			float num9 = (float)Math.PI * 2f / (float)num4;
			// Odd rings start half a step around, which puts their samples between those of the
			// even rings.
			float num10 = (float)(i % 2) * num9 * 0.5f;
			for (int j = 0; j < num4; j++)
			{
				// Each pass shifts this block and appends an untouched copy for the next pass to
				// start from.
				int num11 = num3 + count;
				ApplyShadow(verts, effectColor, num3, num11, num7 * Mathf.Cos(num10), num8 * Mathf.Sin(num10));
				num3 = num11;
				num10 += num9;
			}

			num4 += m_sampleIncrement;
		}
	}
}

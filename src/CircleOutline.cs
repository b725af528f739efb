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
		// increment 2 and 2 rings give (8 + 2) * 2 / 2 = 10. The capacity adds one for the original.
		int copyCount = (m_firstSample * 2 + m_sampleIncrement * (m_circleCount - 1)) * m_circleCount / 2;
		int neededCapacity = verts.Count * (copyCount + 1);
		if (verts.Capacity < neededCapacity)
		{
			verts.Capacity = neededCapacity;
		}

		int count = verts.Count;
		int start = 0;
		int sampleCount = m_firstSample;
		// Ring i sits at i / circleCount of effectDistance, so the outermost ring reaches the full
		// distance.
		float stepX = effectDistance.x / circleCount;
		float stepY = effectDistance.y / circleCount;
		for (int i = 1; i <= m_circleCount; i++)
		{
			float radiusX = stepX * i;
			float radiusY = stepY * i;
			float angleStep = (float)Math.PI * 2f / sampleCount;
			// Odd rings start half a step around, which puts their samples between those of the
			// even rings.
			float angle = (i % 2) * angleStep * 0.5f;
			for (int j = 0; j < sampleCount; j++)
			{
				// Each pass shifts this block and appends an untouched copy for the next pass to
				// start from.
				int end = start + count;
				ApplyShadow(verts, effectColor, start, end, radiusX * Mathf.Cos(angle), radiusY * Mathf.Sin(angle));
				start = end;
				angle += angleStep;
			}

			sampleCount += m_sampleIncrement;
		}
	}
}

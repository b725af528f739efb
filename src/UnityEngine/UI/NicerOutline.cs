/*
 * Outlines Text through BaseMeshEffect. ModifyMesh reads the mesh as a triangle stream, calls
 * ApplyShadow eight times for the four diagonals and four axis directions, then writes the stream
 * back. Each pass duplicates the block that holds the original vertices and turns the earlier
 * copies into tinted, shifted outline vertices. The originals therefore end in the last block and
 * are drawn above every outline. When the Text uses Best Fit, the offsets are scaled down.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// UGUI 上の Text を縁取る<br />
	/// <seealso cref="BaseMeshEffect"/>
	/// </summary>
    [AddComponentMenu("UI/Effects/NicerOutline", 15)]
	public class NicerOutline : BaseMeshEffect
	{
        [SerializeField]
        private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        [SerializeField]
        private Vector2 m_EffectDistance = new Vector2(1f, -1f);

        [SerializeField]
        private bool m_UseGraphicAlpha = true;

        /// <summary>
        /// <inheritdoc cref="m_EffectColor"/>
        /// </summary>
        public Color effectColor
		{
			get
			{
				return m_EffectColor;
			}
			set
			{
				m_EffectColor = value;
				if (graphic != null)
				{
					graphic.SetVerticesDirty();
				}
			}
		}

        /// <summary>
        /// <inheritdoc cref="m_EffectDistance"/>
        /// </summary>
        public Vector2 effectDistance
		{
			get
			{
				return m_EffectDistance;
			}
			set
			{
				// Each axis is clamped to ±600, so (800, -700) becomes (600, -600). The mesh is
				// marked dirty only when the clamped value differs from the stored one.
				if (value.x > 600f)
				{
					value.x = 600f;
				}
				if (value.x < -600f)
				{
					value.x = -600f;
				}
				if (value.y > 600f)
				{
					value.y = 600f;
				}
				if (value.y < -600f)
				{
					value.y = -600f;
				}
				if (m_EffectDistance != value)
				{
					m_EffectDistance = value;
					if (graphic != null)
					{
						graphic.SetVerticesDirty();
					}
				}
			}
		}

        /// <summary>
        /// <inheritdoc cref="m_UseGraphicAlpha"/>
        /// </summary>
        public bool useGraphicAlpha
		{
			get
			{
				return m_UseGraphicAlpha;
			}
			set
			{
				m_UseGraphicAlpha = value;
				if (graphic != null)
				{
					graphic.SetVerticesDirty();
				}
			}
		}

		/// <summary>
		/// Appends a copy of each vertex in [start, end) and overwrites the vertex in place with a
		/// shifted, recoloured version. The range becomes shadow and the untouched originals move
		/// to the appended block. For example, with 6 vertices, start 0 and end 6, the shadows end
		/// up at 0-5 and the originals at 6-11.
		/// </summary>
		protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
		{
			int neededCapacity = verts.Count * 2;
			if (verts.Capacity < neededCapacity)
			{
				verts.Capacity = neededCapacity;
			}

			for (int i = start; i < end; i++)
			{
				UIVertex vertex = verts[i];
				verts.Add(vertex);
				Vector3 position = vertex.position;
				position.x += x;
				position.y += y;
				vertex.position = position;
				Color32 shadowColor = color;
				if (m_UseGraphicAlpha)
				{
					// Uses the original vertex alpha, which is read before verts[i] is
					// overwritten. An effect alpha of 128 on a vertex with alpha 128 gives
					// 128*128/255 = 64.
					shadowColor.a = (byte)(shadowColor.a * verts[i].color.a / 255);
				}

				vertex.color = shadowColor;
				verts[i] = vertex;
			}
		}

        /// <inheritdoc />
		public override void ModifyMesh(VertexHelper vh)
		{
            if (IsActive())
            {
                // Without a Text component the scale stays 1 and the outline is still applied.
                Text textComponent = GetComponent<Text>();
                float bestFitScale = 1f;
                if (textComponent && textComponent.resizeTextForBestFit)
                {
                    // Ratio of the font size Best Fit actually chose to one below the maximum
                    // size. A used size of 30 with a maximum of 41 gives 0.75, which shrinks the
                    // outline for smaller text.
                    bestFitScale = (float)textComponent.cachedTextGenerator.fontSizeUsedForBestFit / (textComponent.resizeTextMaxSize - 1);
                }

                float distanceX = effectDistance.x * bestFitScale;
                float distanceY = effectDistance.y * bestFitScale;
                var list = new List<UIVertex>();
                vh.GetUIVertexStream(list);
                int start = 0;
                int end = list.Count;
                // start and end bracket the block that holds the originals: N to 2N after pass
                // one, 2N to 3N after pass two. Eight passes leave 8N outline vertices followed by
                // the N originals.
                ApplyShadow(list, effectColor, start, list.Count, distanceX, distanceY);
                start = end;
                end = list.Count;
                ApplyShadow(list, effectColor, start, list.Count, distanceX, -distanceY);
                start = end;
                end = list.Count;
                ApplyShadow(list, effectColor, start, list.Count, -distanceX, distanceY);
                start = end;
                end = list.Count;
                ApplyShadow(list, effectColor, start, list.Count, -distanceX, -distanceY);
                start = end;
                end = list.Count;
                ApplyShadow(list, effectColor, start, list.Count, distanceX, 0f);
                start = end;
                end = list.Count;
                ApplyShadow(list, effectColor, start, list.Count, -distanceX, 0f);
                start = end;
                end = list.Count;
                ApplyShadow(list, effectColor, start, list.Count, 0f, distanceY);
                start = end;
                end = list.Count;
                ApplyShadow(list, effectColor, start, list.Count, 0f, -distanceY);
                vh.Clear();
                vh.AddUIVertexTriangleStream(list);
            }
		}
	}
}

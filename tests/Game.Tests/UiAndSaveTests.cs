using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UiAndSaveTests : GameTest
    {
        // The one-quad mesh is a 6-vertex stream; each effect adds one copy per offset.
        [Theory]
        [InlineData("ModifiedShadow", 6)]
        [InlineData("Outline8", 54)]
        [InlineData("CircleOutline", 66)]
        [InlineData("NicerOutline", 54)]
        public void EffectAddedFromPlayerRebuildsTheMesh(string effect, int vertices)
        {
            Run("add NoTouchCollider " + effect);
            Assert.Contains("NoTouchCollider [Image vertices=" + vertices + ",", EngineHost.Tree());
        }

        /// <summary>Runs the effect over a quad whose stream starts at the origin: block k's first vertex is its offset.</summary>
        static List<UIVertex> Modify(BaseMeshEffect effect)
        {
            var vh = new VertexHelper();
            var c = new Color32(255, 255, 255, 128);
            vh.AddVert(new Vector3(0, 0), c, Vector2.zero);
            vh.AddVert(new Vector3(0, 10), c, Vector2.zero);
            vh.AddVert(new Vector3(10, 10), c, Vector2.zero);
            vh.AddVert(new Vector3(10, 0), c, Vector2.zero);
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
            effect.ModifyMesh(vh);
            var list = new List<UIVertex>();
            vh.GetUIVertexStream(list);
            return list;
        }

        static Vector3[] Offsets(List<UIVertex> v) { return Enumerable.Range(0, v.Count / 6).Select(k => v[6 * k].position).ToArray(); }

        static void AssertOffsets(float[] xy, List<UIVertex> v)
        {
            var expected = Enumerable.Range(0, xy.Length / 2).Select(k => new Vector3(xy[2 * k], xy[2 * k + 1])).ToArray();
            Assert.Equal(expected, Offsets(v));
        }

        static T Effect<T>(Color color, Vector2 distance) where T : Shadow
        {
            var e = new GameObject("fx").AddComponent<T>();
            e.effectColor = color;
            e.effectDistance = distance;
            return e;
        }

        [Fact]
        public void Outline8ShiftsEightCopiesInEffectColourAndKeepsTheOriginalLast()
        {
            var v = Modify(Effect<Outline8>(new Color(1, 0, 0, 0.5f), new Vector2(2, 3)));
            AssertOffsets(new float[] { -2, -3, -2, 0, -2, 3, 0, -3, 0, 3, 2, -3, 2, 0, 2, 3, 0, 0 }, v);
            // Effect alpha 128 times vertex alpha 128 over 255.
            Assert.Equal(new Color32(255, 0, 0, 64), v[0].color);
            Assert.Equal(new Color32(255, 255, 255, 128), v[53].color);
        }

        [Fact]
        public void CircleOutlineRingsGrowToTheEffectDistance()
        {
            var offsets = Offsets(Modify(Effect<CircleOutline>(Color.black, new Vector2(4, 2))));
            Assert.Equal(11, offsets.Length);
            // Ring 1: four samples at half the distance, starting half a step round; ring 2: six at the full distance.
            Assert.Equal(new Vector3(2 * Mathf.Cos(Mathf.PI / 4), Mathf.Sin(Mathf.PI / 4)), offsets[0]);
            Assert.Equal(new Vector3(4, 0), offsets[4]);
            for (int k = 0; k < 10; k++)
                Assert.Equal(k < 4 ? 0.25f : 1f, offsets[k].x * offsets[k].x / 16 + offsets[k].y * offsets[k].y / 4, 4);
            Assert.Equal(Vector3.zero, offsets[10]);
        }

        [Fact]
        public void NicerOutlineScalesItsEightPassesWithBestFitText()
        {
            var go = new GameObject("label");
            var text = go.AddComponent<Text>();
            text.resizeTextForBestFit = true;
            text.resizeTextMaxSize = 41;
            var outline = go.AddComponent<NicerOutline>();
            outline.effectColor = new Color(0, 0, 1, 0.5f);
            outline.effectDistance = new Vector2(4, -2);
            Run("tree");
            var v = Modify(outline);
            // Font size used 41 over max size 41 - 1.
            float x = 4.1f, y = -2.05f;
            AssertOffsets(new[] { x, y, x, -y, -x, y, -x, -y, x, 0, -x, 0, 0, y, 0, -y, 0, 0 }, v);
            Assert.Equal(new Color32(0, 0, 255, 64), v[0].color);
        }
    }
}

/*
 * These tests check the UI mesh effects and the ES2-based saving. Each effect runs over a
 * hand-built quad whose vertex stream holds 6 vertices per copy, and the first vertex of each
 * block is at the origin, so reading every sixth position recovers the list of offsets. Colour
 * checks use vertices with alpha 128 to show how the effect alpha is multiplied in. The save tests
 * write components with ES2, optionally call Restart, load them back, and compare them by fields
 * or by the JSON that ES2 stores in ES2Default.txt. EasySaveUtils is checked for round trips,
 * defaults for missing keys, and deleting a single key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UiAndSaveTests : GameTest
    {
        // The one-quad mesh is a 6-vertex stream; each effect adds one copy per offset.
        [Fact]
        public void EffectAddedFromPlayerRebuildsTheMesh()
        {
            // The tree dump reports the Image's vertex count, which shows that the mesh was
            // rebuilt after the effect was added at runtime.
            Run("add NoTouchCollider ModifiedShadow");
            Assert.Contains("NoTouchCollider [Image vertices=6,", EngineHost.Tree());
        }

        /// <summary>Runs the effect over a quad whose stream starts at the origin: block k's first vertex is its offset.</summary>
        static List<UIVertex> Modify(BaseMeshEffect effect)
        {
            // Corners are (0,0), (0,10), (10,10), (10,0). The two triangles 0-1-2 and 2-3-0 expand
            // to six stream vertices starting at (0,0).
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

        /// <summary>
        /// Integer division means a trailing partial block would be ignored; block k starts at
        /// index 6k.
        /// </summary>
        static Vector3[] Offsets(List<UIVertex> v) { return Enumerable.Range(0, v.Count / 6).Select(k => v[6 * k].position).ToArray(); }

        static void AssertOffsets(float[] xy, List<UIVertex> v)
        {
            // Flat x,y pairs become vectors, so {-2,-3, 0,0} means (-2,-3) then (0,0).
            var expected = Enumerable.Range(0, xy.Length / 2).Select(k => new Vector3(xy[2 * k], xy[2 * k + 1])).ToArray();
            Assert.Equal(expected, Offsets(v));
        }

        static T Effect<T>(Color color, Vector2 distance) where T : Shadow
        {
            // Each call makes a fresh GameObject, so effects never share state across tests.
            var e = new GameObject("fx").AddComponent<T>();
            e.effectColor = color;
            e.effectDistance = distance;
            return e;
        }

        [Fact]
        public void Outline8ShiftsEightCopiesInEffectColourAndKeepsTheOriginalLast()
        {
            var v = Modify(Effect<Outline8>(new Color(1, 0, 0, 0.5f), new Vector2(2, 3)));
            // With distance (2,3), eight shifted copies cover x in {-2,0,2} and y in {-3,0,3}
            // except (0,0). The untouched original comes ninth, for 54 vertices.
            AssertOffsets(new float[] { -2, -3, -2, 0, -2, 3, 0, -3, 0, 3, 2, -3, 2, 0, 2, 3, 0, 0 }, v);
            // Effect alpha 128 times vertex alpha 128 over 255.
            Assert.Equal(new Color32(255, 0, 0, 64), v[0].color);
            // Index 53 is the last vertex of the ninth block, the original quad, which keeps its
            // own colour.
            Assert.Equal(new Color32(255, 255, 255, 128), v[53].color);
        }

        [Fact]
        public void CircleOutlineRingsGrowToTheEffectDistance()
        {
            var offsets = Offsets(Modify(Effect<CircleOutline>(Color.black, new Vector2(4, 2))));
            // There are 4 samples on the inner ring, 6 on the outer ring, plus the original last,
            // for 11 blocks.
            Assert.Equal(11, offsets.Length);
            // Ring 1: four samples at half the distance, starting half a step round; ring 2: six at the full distance.
            Assert.Equal(new Vector3(2 * Mathf.Cos((float)Math.PI / 4), Mathf.Sin((float)Math.PI / 4)), offsets[0]);
            // The outer ring's first sample is at angle zero, so it sits at the full x distance,
            // (4,0).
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
            // The expected scale depends on the font size the label is using, so the scene is run
            // before Modify.
            Run("tree");
            var v = Modify(outline);
            // Font size used 41 over max size 41 - 1.
            float x = 4.1f, y = -2.05f;
            // The order is the four diagonals, then the two x-axis shifts, then the two y-axis
            // shifts, with the original last.
            AssertOffsets(new[] { x, y, x, -y, -x, y, -x, -y, x, 0, -x, 0, 0, y, 0, -y, 0, 0 }, v);
            Assert.Equal(new Color32(0, 0, 255, 64), v[0].color);
        }

        static JToken Stored(string dataPath, string key)
        {
            // ES2 keeps every key in one JSON file under DataPath; this returns the token for one
            // key.
            return JObject.Parse(File.ReadAllText(Path.Combine(dataPath, "ES2Default.txt")))[key];
        }

        [Fact]
        public void LineRendererLoadsBackEveryValueItsUserTypeWrote()
        {
            var line = new GameObject("line").AddComponent<LineRenderer>();
            line.startWidth = 0.5f; line.endWidth = 0.25f; line.widthMultiplier = 2f;
            line.startColor = Color.black; line.endColor = new Color(1, 0, 0);
            line.useWorldSpace = false; line.loop = true; line.numCornerVertices = 3; line.numCapVertices = 4;
            line.textureMode = LineTextureMode.Tile; line.alignment = LineAlignment.Local; line.enabled = false;
            line.shadowCastingMode = ShadowCastingMode.TwoSided; line.receiveShadows = false;
            line.lightmapIndex = 5; line.realtimeLightmapIndex = 6;
            line.lightmapScaleOffset = new Vector4(1, 2, 3, 4); line.realtimeLightmapScaleOffset = new Vector4(5, 6, 7, 8);
            line.motionVectorGenerationMode = MotionVectorGenerationMode.ForceNoMotion;
            line.lightProbeUsage = LightProbeUsage.Off; line.reflectionProbeUsage = ReflectionProbeUsage.Simple;
            line.sortingLayerName = "Front"; line.sortingLayerID = 7; line.sortingOrder = 9;
            line.SetPositions(new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6) });
            line.material = new Material { name = "lineMaterial" };
            line.probeAnchor = Find("BGLayer").transform;
            line.lightProbeProxyVolumeOverride = Find("NoTouchCollider");

            // The object is saved, the game is restarted, the loaded copy is saved under a second
            // key, and the two JSON entries are compared. Equal JSON shows that every value the
            // writer stores is read back.
            ES2.Save(line, "line");
            Restart();
            var back = ES2.Load<LineRenderer>("line");
            ES2.Save(back, "again");

            Assert.NotSame(line, back);
            Assert.True(JToken.DeepEquals(Stored(DataPath, "line"), Stored(DataPath, "again")));
            Assert.Equal(new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6) }, back.positions);
            Assert.Equal("Front", back.sortingLayerName);
            Assert.Equal("lineMaterial", back.material.name);
            // Scene references come back as the same live objects, not as copies.
            Assert.Same(Find("BGLayer").transform, back.probeAnchor);
            Assert.Same(Find("NoTouchCollider"), back.lightProbeProxyVolumeOverride);
        }

        [Fact]
        public void TextAndRectTransformKeepOnlyTheSettingsTheirUserTypesWrite()
        {
            var text = new GameObject("label").AddComponent<Text>();
            text.text = "not saved";
            text.alignment = TextAnchor.LowerRight;
            text.horizontalOverflow = HorizontalWrapMode.Overflow;
            text.verticalOverflow = VerticalWrapMode.Overflow;
            text.fontStyle = FontStyle.Italic;
            text.hideFlags = HideFlags.DontSave;
            text.rectTransform.hideFlags = HideFlags.NotEditable;
            ES2.Save(text, "text");
            ES2.Save(text.rectTransform, "rect");

            // This loads without a Restart. The text content reads back as an empty string
            // although "not saved" was set, because only the layout settings and hideFlags are
            // kept.
            var back = ES2.Load<Text>("text");
            Assert.Equal(new object[] { TextAnchor.LowerRight, HorizontalWrapMode.Overflow, VerticalWrapMode.Overflow, FontStyle.Italic, HideFlags.DontSave, "" },
                new object[] { back.alignment, back.horizontalOverflow, back.verticalOverflow, back.fontStyle, back.hideFlags, back.text });
            Assert.Equal(HideFlags.NotEditable, ES2.Load<RectTransform>("rect").hideFlags);
        }

        [Fact]
        public void EasySaveUtilsSavesLoadsDefaultsAndDeletes()
        {
            EasySaveUtils.SaveData("{\"a\":1}", "json");
            EasySaveUtils.SaveData(7, "count");
            Assert.Equal("{\"a\":1}", EasySaveUtils.LoadData("json"));
            Assert.Equal(7, EasySaveUtils.LoadData<int>("count"));
            // A missing key yields the type's default: 0 for int and null for the string overload.
            Assert.Equal(0, EasySaveUtils.LoadData<int>("missing"));
            Assert.Null(EasySaveUtils.LoadData("missing"));
            EasySaveUtils.DeleteData("json");
            Assert.Null(EasySaveUtils.LoadData("json"));
            // Deleting "json" leaves the other key in place.
            Assert.Equal(7, EasySaveUtils.LoadData<int>("count"));
        }
    }
}

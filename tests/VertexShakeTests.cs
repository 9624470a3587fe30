/*
 * Runs a scene holding a TextMeshPro text with VertexShakeB and checks three frames of 0.11
 * seconds each. After every frame the mesh vertices must differ from the previous frame's. Each
 * visible character's quad is scaled evenly, by 0.95 to 1.05. The quads of one line share one
 * small tilt, and their centres move only by that tilt. Setting new text and checking again shows
 * that the component picks up the new characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using Xunit;

public class VertexShakeTests
{
	[Fact]
	public void EachTickScalesCharactersAndTiltsLines_SpacesLeftOut_NewTextPickedUp()
	{
		using (new TempHome())
		{
			TextMeshPro text = null;
			EngineHost.Reset();
			EngineHost.RegisterScene("Shake", () =>
			{
				var go = new GameObject("Text");
				text = go.AddComponent<TextMeshPro>();
				text.text = "ab c\nde";
				go.AddComponent<VertexShakeB>();
			});
			try
			{
				EngineHost.Start("Shake", typeof(s_Common).Assembly);
				CheckTicks(text.textInfo);
				text.text = "fg h\nij kl";
				CheckTicks(text.textInfo);
			}
			finally { EngineHost.Reset(); }
		}
	}

	static void CheckTicks(TMP_TextInfo info)
	{
		Vector3[] last = null;
		for (int tick = 0; tick < 3; tick++)
		{
			EngineHost.Frame(0.11f);
			// src is taken as the unshaken reference layout, and now is what the mesh holds after
			// the frame.
			Vector3[] src = info.meshInfo[0].vertices, now = info.meshInfo[0].mesh.vertices;
			// Only visible characters have quads: spaces and line breaks get none.
			Assert.Equal(4 * info.characterInfo.Count(c => c.isVisible), now.Length);
			Assert.NotEqual(last, now);
			last = now.ToArray();
			for (int l = 0; l < info.lineCount; l++)
			{
				TMP_LineInfo line = info.lineInfo[l];
				Vector3 lineMid = (info.characterInfo[line.firstCharacterIndex].bottomLeft + info.characterInfo[line.lastCharacterIndex].topRight) / 2;
				var angles = new List<double>();
				for (int i = line.firstCharacterIndex; i <= line.lastCharacterIndex; i++)
				{
					if (!info.characterInfo[i].isVisible) continue;
					int v = info.characterInfo[i].vertexIndex;
					// In a TextMeshPro quad, v to v + 3 is the bottom edge and v to v + 1 the left
					// edge. Equal length ratios on both edges mean the scale is the same in each
					// direction.
					Vector3 was = src[v + 3] - src[v], edge = now[v + 3] - now[v], up = now[v + 1] - now[v];
					double scale = Len(edge) / Len(was);
					Assert.InRange(scale, 0.95, 1.05);
					Assert.Equal(scale, Len(up) / Len(src[v + 1] - src[v]), 4);
					angles.Add(Math.Atan2(edge.y, edge.x) * 180 / Math.PI);
					// The quad's centre stays put but for the line's small turn about its middle.
					Vector3 c0 = (src[v] + src[v + 2]) / 2, c1 = (now[v] + now[v + 2]) / 2;
					// A turn by angle θ about the line's middle moves a point at distance r by
					// 2r·sin(θ/2). For θ = 0.25 degrees that is about 0.0044·r, matching the tilt
					// limit checked below.
					Assert.InRange(Len(c1 - c0), 0, Len(c0 - lineMid) * 0.0044 + 1e-4);
				}
				// Every visible quad on the line must share one angle, to within 0.001 degrees.
				Assert.InRange(angles.Max() - angles.Min(), 0, 1e-3);
				Assert.InRange(Math.Abs(angles[0]), 0, 0.25 + 1e-4);
			}
		}
	}

	static double Len(Vector3 a) => Math.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z);
}

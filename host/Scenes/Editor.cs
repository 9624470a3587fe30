using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// --editor: the level scenes hold the object "Editor" (s_Editor), so editor mode stays on. Its
/// palette stands right of the board, a row a family: the runes, the roots and the four walls in
/// six colours, the twelve types (type only) and the platforms; "New" fills the board with the
/// first entry.
/// </summary>
public static partial class Scenes
{
	public static bool LevelEditor;

	static void Editor(GameObject prefabs, Sprite[] art)
	{
		var p = GameObject.Find("LevelPrefabs").GetComponent<s_Prefabs>();
		var editor = Obj<s_Editor>("Editor");
		var go = editor.gameObject;
		var types = (TObjectType[])Enum.GetValues(typeof(TObjectType));
		var rows = new[] { p.pRunes_idle, p.pRooted1Objects, p.pWallObjects0, p.pWallObjects1, p.pWallObjects2, p.pWallObjects3 }
			.Concat(types.Chunk(6).Select(c => c.Select(t =>
			{
				var o = Piece<s_Object>("type_" + t, prefabs, 0, 0, art, t);
				o.defence = 1;
				return o;
			}).ToArray()));
		var entries = rows.SelectMany((row, y) => row.Select((o, x) =>
		{
			var e = Obj<s_EditorObject>(o.name, go, 6.4f + x * 0.6f, 4.5f - y * 0.9f);
			e.prefabLink = o;
			e.assignOnlyType = o.name.StartsWith("type_");
			e.gameObject.AddComponent<SpriteRenderer>().sprite = o.sprRend.sprite;
			return e;
		})).ToList();
		for (int d = 1; d <= 2; d++)
		{
			var e = Obj<s_EditorObject>("platform_" + d, go, 6.4f + (d - 1) * 0.6f, 4.5f - 8 * 0.9f);
			e.platformLink = Obj<s_Platform>("platform_" + d, prefabs);
			e.platformLink.defence = d;
			e.isPlatform = true;
			Sprite(e.gameObject, "platform_" + d);
			entries.Add(e);
		}
		editor.editorObjects = entries.ToArray();
		editor.chosenTr = Sprite(Obj("chosen", go, active: false), "editor_chosen").transform;
		Button("New", null, go, 7.9f, -4.6f, editor.New, 1.2f, 0.6f).txt.text = "New";
		Extras.Add((go, () => "palette " + string.Join(" ", entries.Select(e => e.name))));
		Extras.Add((go, () => "editor defence" + string.Concat(s_Level.instance.Level.Cast<s_LevelObject>().Where(c => c.defence > 0).Select(c => " " + c.pX + "," + c.pY + ":" + c.defence))));
		Extras.Add((go, () => "editor platforms" + string.Concat(Enumerable.Range(0, 64).Where(i => s_Platforms.PlatformInThisCoord(i % 8, i / 8))
			.Select(i => " " + i % 8 + "," + i / 8 + ":" + s_Platforms.instance.Platforms[i % 8, i / 8].defence))));
		Extras.Add((editor.chosenTr.gameObject, () => "chosen " + editor.GetNearestEditorObjByMousePos(editor.chosenTr.position).name));
	}
}

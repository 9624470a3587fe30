using System.Linq;
using Xunit;

/// <summary>The level editor opened with --editor: the palette right of the board paints its cells.</summary>
public class EditorTests
{
	[Fact]
	public void PaletteEntriesPaintPiecesTypesAndPlatforms_NewFillsTheBoardWithTheFirst()
	{
		using (var home = new TempHome())
		{
			string[] screens = Game.Run(home, "wait 3\nscreen\nclick Editor/wall2_Y\nclick cell_3_4\nscreen\n" +
				"click Editor/type_SpecialRune\nclick cell_3_5\nclick Editor/type_RootedObject\nclick cell_3_4\n" +
				"click Editor/platform_2\nclick cell_1_1\nclick cell_0_0\nclick Editor/platform_1\nclick cell_0_0\nscreen\n" +
				"click New\nscreen\n", "--editor", "39").Split("scene Location_3");
			string Line(int s, string start) => screens[s].Split('\n').First(l => l.StartsWith(start));
			string[] Cells(int s) => Enumerable.Range(0, 8).SelectMany(y => Line(s, "row " + y + ":").Split(' ').Skip(2)).ToArray();

			// laid out as built: no cell has its random colour yet
			Assert.All(Cells(1), c => Assert.Equal('?', c[0]));
			Assert.DoesNotContain("chosen", screens[1]);
			Assert.StartsWith("editor platforms 1,1:2 6,1:2 ", Line(1, "editor platforms"));
			Assert.Equal("Yw", Cells(2)[4 * 8 + 3]);
			Assert.Contains(" 3,4:3", Line(2, "editor defence"));
			// the wall turned into roots of the entry's defence; a type alone keeps the cell's colour
			Assert.Equal("Yr", Cells(3)[4 * 8 + 3]);
			Assert.Equal("?s", Cells(3)[5 * 8 + 3]);
			Assert.Contains(" 3,4:1", Line(3, "editor defence"));
			// the same defence again takes a platform away, another one puts it back with that defence
			Assert.StartsWith("editor platforms 0,0:1 6,1:2 ", Line(3, "editor platforms"));
			Assert.Contains("chosen platform_1", screens[3]);
			Assert.All(Cells(4), c => Assert.Equal("R.", c));
		}
	}
}

using System.Linq;
using Xunit;

/// <summary>The level editor opened with --editor: the palette right of the board paints its cells.</summary>
public class EditorTests
{
	[Fact]
	public void PaletteEntriesPaintPiecesAndTypes_NewFillsTheBoardWithTheFirst()
	{
		using (var home = new TempHome())
		{
			string[] screens = Game.Run(home, "wait 3\nscreen\n" +
				"click Editor/wall2_Y\nclick cell_3_4\nscreen\nclick Editor/type_SpecialRune\nclick cell_3_5\n" +
				"click Editor/type_RootedObject\nclick cell_3_4\nscreen\nclick New\nscreen\n", "--editor", "0").Split("scene Location_0");
			string[] Row(int s, int y) => screens[s].Split('\n').First(l => l.StartsWith("row " + y + ":")).Split(' ').Skip(2).ToArray();

			// laid out as built: every cell still waits for its random colour
			Assert.All(Enumerable.Range(0, 8), y => Assert.All(Row(1, y), c => Assert.Equal("?.", c)));
			Assert.DoesNotContain("chosen", screens[1]);
			Assert.Equal("Yw", Row(2, 4)[3]);
			Assert.Contains("defence 3,4:3\n", screens[2]);
			// the wall turned into roots of the entry's defence; a type alone keeps the cell's colour
			Assert.Equal("Yr", Row(3, 4)[3]);
			Assert.Equal("?s", Row(3, 5)[3]);
			Assert.Contains("defence 3,4:1\n", screens[3]);
			Assert.Contains("chosen type_RootedObject", screens[3]);
			Assert.All(Enumerable.Range(0, 8), y => Assert.All(Row(4, y), c => Assert.Equal("R.", c)));
		}
	}
}

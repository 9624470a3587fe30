using System.Collections.Generic;
using UnityEngine;
using F = s_Func;

/// <summary>
/// Match finding, move search and hints. A match is a straight row or column of three or more
/// pieces of one colour that may match (s_Level.ObjectAvaliableAndKind); a move swaps two
/// neighbouring pieces the player may move so that a match appears.
/// </summary>
public class s_Algorithms : MonoBehaviour
{
	public static s_Algorithms instance;

	void Awake()
	{
		instance = this;
	}

	public bool AtLeastOneMove()
	{
		return GetMoves().Count > 0;
	}

	/// <summary>
	/// A random move; with none, a move with null points.
	/// </summary>
	public TMove GetRandomMove()
	{
		List<TMove> moves = GetMoves();
		if (moves.Count == 0)
		{
			return new TMove();
		}
		return moves[Random.Range(0, moves.Count)];
	}

	/// <summary>
	/// Kills every match on the board. Each matched line fills the bonus orb with its colour and
	/// raises the combo, after the kills are scored.
	/// </summary>
	public void MatchObjects()
	{
		List<TMatchGroup> groups = GetMatches();
		if (groups.Count == 0)
		{
			return;
		}
		s_Hint.Reset();
		s_Level.instance.KillObjects(groups, true);
		for (int i = 0; i < groups.Count; i++)
		{
			s_BonusOrb.instance.DoProgress(groups[i].color);
			s_Game.instance.IncreaseCombo();
		}

		// the tone rises with the combo
		s_Audio audio = s_Audio.instance;
		audio.PlaySfx(audio.sfx.sfx_matchGeneral, audio.clips.clip_matchGeneral);
		int tone = System.Math.Min(System.Math.Max(s_Game.instance.comboStage - s_Const.tonal_match_start, 0), audio.clips.clip_matchTones.Length - 1);
		audio.PlaySfx(audio.sfx.sfx_matchTone, audio.clips.clip_matchTones[tone]);
	}

	/// <summary>
	/// After the player swapped iA and iB: false if that made no match. Otherwise, when a level
	/// bonus is owned, a swapped piece in a line of four or more becomes the bonus cell, and the
	/// matches are killed.
	/// </summary>
	public bool MatchSwap(s_LevelObject iA, s_LevelObject iB)
	{
		if (!MatchAt(iA.pX, iA.pY) && !MatchAt(iB.pX, iB.pY))
		{
			return false;
		}
		if (s_Player.AtLeastOneLevelBonusAvaliable())
		{
			foreach (TMatchGroup g in GetMatches())
			{
				if (g.coords.Count >= 4)
				{
					foreach (s_LevelObject o in new s_LevelObject[] { iA, iB })
					{
						if (g.coords.Contains(F.Point(o.pX, o.pY)))
						{
							s_Level.instance.bonusForMatch = F.Point(o.pX, o.pY);
						}
					}
				}
			}
		}
		MatchObjects();
		return true;
	}

	/// <summary>
	/// The chain lightning's target test: the colour, on a piece that can match.
	/// </summary>
	public bool CompareObject(s_LevelObject iObj, int iColor)
	{
		return iObj.kind == iColor && iObj.type != TObjectType.Lava && iObj.type != TObjectType.Rock && iObj.type != TObjectType.Wall;
	}

	/// <summary>
	/// Every line of three or more, rows first; a piece in a row and a column is in both groups.
	/// </summary>
	List<TMatchGroup> GetMatches()
	{
		List<TMatchGroup> res = new List<TMatchGroup>();
		s_Level level = s_Level.instance;
		for (int d = 1; d <= 2; d++)
		{
			TPoint dir = F.dir[d];
			for (int iy = 0; iy < level.height; iy++)
			{
				for (int ix = 0; ix < level.width; ix++)
				{
					int kind = level.Level[ix, iy].kind;
					// only from the start of a line
					if (!level.ObjectAvaliableAndKind(ix, iy, kind) || level.ObjectAvaliableAndKind(ix - dir.X, iy - dir.Y, kind))
					{
						continue;
					}
					int n = 1 + Count(ix, iy, dir.X, dir.Y, kind);
					if (n >= 3)
					{
						TMatchGroup g = new TMatchGroup();
						g.color = kind;
						g.coords = new List<TPoint>();
						for (int i = 0; i < n; i++)
						{
							g.coords.Add(F.Point(ix + dir.X * i, iy + dir.Y * i));
						}
						res.Add(g);
					}
				}
			}
		}
		return res;
	}

	/// <summary>
	/// Swaps of a piece with its right and lower neighbour that make a match. Both must be pieces
	/// the player may select (not roots, walls or ice) and of different colours.
	/// </summary>
	List<TMove> GetMoves()
	{
		List<TMove> res = new List<TMove>();
		s_Level level = s_Level.instance;
		for (int iy = 0; iy < level.height; iy++)
		{
			for (int ix = 0; ix < level.width; ix++)
			{
				for (int d = 1; d <= 2; d++)
				{
					int jx = ix + F.dir[d].X, jy = iy + F.dir[d].Y;
					if (Movable(ix, iy) && Movable(jx, jy) && level.Level[ix, iy].kind != level.Level[jx, jy].kind && MatchAfterSwap(level.Level[ix, iy], level.Level[jx, jy]))
					{
						TMove move = new TMove();
						move.point0 = F.Point(ix, iy);
						move.point1 = F.Point(jx, jy);
						res.Add(move);
					}
				}
			}
		}
		return res;
	}

	bool Movable(int iX, int iY)
	{
		s_Level level = s_Level.instance;
		return level.ObjectAvaliable(iX, iY) && !level.Level[iX, iY].IsBlocked() && level.Level[iX, iY].type != TObjectType.FreezedObject;
	}

	// Tried on the data only: colours and types are exchanged, checked and put back.
	bool MatchAfterSwap(s_LevelObject iA, s_LevelObject iB)
	{
		Exchange(iA, iB);
		bool res = MatchAt(iA.pX, iA.pY) || MatchAt(iB.pX, iB.pY);
		Exchange(iA, iB);
		return res;
	}

	void Exchange(s_LevelObject iA, s_LevelObject iB)
	{
		int k = iA.kind;
		iA.kind = iB.kind;
		iB.kind = k;
		TObjectType t = iA.type;
		iA.type = iB.type;
		iB.type = t;
	}

	// A line of three or more through the cell.
	bool MatchAt(int iX, int iY)
	{
		s_Level level = s_Level.instance;
		int kind = level.Level[iX, iY].kind;
		if (!level.ObjectAvaliableAndKind(iX, iY, kind))
		{
			return false;
		}
		return Count(iX, iY, 1, 0, kind) + Count(iX, iY, -1, 0, kind) >= 2 || Count(iX, iY, 0, 1, kind) + Count(iX, iY, 0, -1, kind) >= 2;
	}

	// Pieces of the colour next to the cell in one direction.
	int Count(int iX, int iY, int iDX, int iDY, int iKind)
	{
		int n = 0;
		while (s_Level.instance.ObjectAvaliableAndKind(iX + iDX * (n + 1), iY + iDY * (n + 1), iKind))
		{
			n++;
		}
		return n;
	}
}

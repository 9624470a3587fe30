using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// Shared helpers, used as F through "using F = s_Func;".
/// </summary>
public static class s_Func
{
	// 0 = up, 1 = right, 2 = down, 3 = left; row 0 is the top.
	public static TPoint[] dir = { Point(0, -1), Point(1, 0), Point(0, 1), Point(-1, 0) };

	// The 8 neighbours.
	public static TPoint[] dir8 = { Point(-1, -1), Point(0, -1), Point(1, -1), Point(1, 0),
		Point(1, 1), Point(0, 1), Point(-1, 1), Point(-1, 0) };

	// The ring at distance 2 without its 4 corners.
	public static TPoint[] dir12 = { Point(-1, -2), Point(0, -2), Point(1, -2), Point(2, -1), Point(2, 0), Point(2, 1),
		Point(1, 2), Point(0, 2), Point(-1, 2), Point(-2, 1), Point(-2, 0), Point(-2, -1) };

	/// <summary>
	/// A new point each call, since callers change points in place.
	/// </summary>
	public static TPoint Point(int iX, int iY)
	{
		return new TPoint(iX, iY);
	}

	public static void Shuffle<T>(ref T[] iArr)
	{
		for (int i = iArr.Length - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T t = iArr[i]; iArr[i] = iArr[j]; iArr[j] = t;
		}
	}

	public static void Shuffle<T>(ref List<T> iList)
	{
		for (int i = iList.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T t = iList[i]; iList[i] = iList[j]; iList[j] = t;
		}
	}

	public static void AddIntervalF(ref List<TLineF> iCol, ref float iLast, float iChance)
	{
		AddIntervalF(ref iCol, ref iLast, iChance, false);
	}

	/// <summary>
	/// Appends one range [last, last + chance) and moves last to its end. A disabled slot is
	/// still added, with width 0, and its chance is ignored (it may be NaN).
	/// </summary>
	public static void AddIntervalF(ref List<TLineF> iCol, ref float iLast, float iChance, bool iDisabled)
	{
		float width = iDisabled ? 0f : iChance;
		iCol.Add(new TLineF(iLast, iLast + width));
		iLast += width;
	}

	/// <summary>
	/// Quadratic Bezier from a to c with control point b.
	/// </summary>
	public static Vector3 AS_BezierCurve(Vector3 a, Vector3 b, Vector3 c, float t)
	{
		float u = 1f - t;
		return a * (u * u) + b * (2f * u * t) + c * (t * t);
	}

	/// <summary>
	/// 75 gives "1:15".
	/// </summary>
	public static string ConvertSecondsToString(int iSeconds)
	{
		return (iSeconds / 60) + ":" + (iSeconds % 60).ToString("00");
	}

	public static string TryParseString(XmlAttribute iAttr, string iDef)
	{
		return iAttr != null ? iAttr.Value : iDef;
	}

	public static float TryParseFloat(XmlAttribute iAttr, float iDef)
	{
		float res;
		return (iAttr != null && float.TryParse(iAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out res)) ? res : iDef;
	}

	public static int TryParseInt(XmlAttribute iAttr, int iDef)
	{
		int res;
		return (iAttr != null && int.TryParse(iAttr.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out res)) ? res : iDef;
	}

	public static bool TryParseBool(XmlAttribute iAttr, bool iDef)
	{
		bool res;
		return (iAttr != null && bool.TryParse(iAttr.Value, out res)) ? res : iDef;
	}

	/// <summary>
	/// Reads the attributes x and y of the node; a missing one keeps the default's component.
	/// </summary>
	public static Vector2 TryParseVector2(XmlNode iNode, Vector2 iDef)
	{
		if (iNode == null)
		{
			return iDef;
		}
		return new Vector2(TryParseFloat(iNode.Attributes["x"], iDef.x), TryParseFloat(iNode.Attributes["y"], iDef.y));
	}

	public static Vector3 TryParseVector3(XmlNode iNode, Vector3 iDef)
	{
		if (iNode == null)
		{
			return iDef;
		}
		return new Vector3(TryParseFloat(iNode.Attributes["x"], iDef.x), TryParseFloat(iNode.Attributes["y"], iDef.y),
			TryParseFloat(iNode.Attributes["z"], iDef.z));
	}
}

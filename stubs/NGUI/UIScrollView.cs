// Stand-in for the NGUI plug-in: scroll views and grids, which keep their children in the order they were added.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	/// <summary>Scrolls back to the start; nothing is drawn, so nothing moves.</summary>
	public void ResetPosition() { }
}

/// <summary>
/// Lays its active children out in cells. The children's order in the hierarchy is never changed;
/// with sorted set (an Inspector setting) the cells follow the children's names instead.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public bool sorted;

	public void Reposition()
	{
		List<Transform> cells = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf) cells.Add(child);
		}
		if (sorted)
		{
			Transform[] byName = cells.ToArray();
			System.Array.Sort(byName, (a, b) => string.CompareOrdinal(a.name, b.name));
			cells = new List<Transform>(byName);
		}
		for (int i = 0; i < cells.Count; i++)
		{
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int place = maxPerLine > 0 ? i % maxPerLine : i;
			Vector3 pos = arrangement == Arrangement.Horizontal
				? new Vector3(place * cellWidth, -line * cellHeight, 0f)
				: new Vector3(line * cellWidth, -place * cellHeight, 0f);
			pos.z = cells[i].localPosition.z;
			cells[i].localPosition = pos;
		}
	}

	/// <summary>Puts the object last under the grid and lays the grid out again.</summary>
	public void AddChild(Transform trans)
	{
		if (trans == null) return;
		trans.parent = transform;
		Reposition();
	}
}

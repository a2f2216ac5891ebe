using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BMGlyph
{
	public int index;				// Index of this glyph in the list
	public int x;					// Location in the spritesheet
	public int y;
	public int width;
	public int height;
	public int offsetX;				// Offset needed to draw this glyph
	public int offsetY;
	public int advance;				// How much to advance after drawing this glyph
	public int channel;				// Texture channel to use

	/// <summary>
	/// Flat pairs of previous char and amount. For example, {65, -2, 86, 1} gives -2 after char 65
	/// and 1 after char 86.
	/// </summary>
	public List<int> kerning;		// Dimensional pair information (each kerning entry has 2 numbers, second one has kerning amount)

	/// <summary>
	/// Returns 0 when there is no list, when the previous char is 0, or when no pair matches.
	/// </summary>
	public int GetKerning (int previousChar)
	{
		if (kerning != null && previousChar != 0)
		{
			for (int i = 0, imax = kerning.Count; i < imax; i += 2)
				if (kerning[i] == previousChar)
					return kerning[i + 1];
		}
		return 0;
	}

	/// <summary>
	/// Replaces an existing pair's amount, so each previous char appears once.
	/// </summary>
	public void SetKerning (int previousChar, int amount)
	{
		if (kerning == null) kerning = new List<int>();

		for (int i = 0; i < kerning.Count; i += 2)
		{
			if (kerning[i] == previousChar)
			{
				kerning[i + 1] = amount;
				return;
			}
		}

		kerning.Add(previousChar);
		kerning.Add(amount);
	}

	/// <summary>
	/// Clips the glyph to the bounds. Left or top cuts move offsetX or offsetY by the same amount
	/// so the remaining pixels draw in place. For example, x 5, width 10, xMin 8 gives x 8, width
	/// 7, offsetX +3.
	/// </summary>
	public void Trim (int xMin, int yMin, int xMax, int yMax)
	{
		int x1 = x + width;
		int y1 = y + height;

		if (x < xMin)
		{
			int change = xMin - x;
			x += change;
			width -= change;
			offsetX += change;
		}

		if (y < yMin)
		{
			int change = yMin - y;
			y += change;
			height -= change;
			offsetY += change;
		}

		if (x1 > xMax) width -= x1 - xMax;
		if (y1 > yMax) height -= y1 - yMax;
	}
}

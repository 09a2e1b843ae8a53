using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Glyph widths of each font texture, read from the TextAsset that G pairs with it.
/// </summary>
public class FontManager
{
	public static Dictionary<Texture2D, int[]> widths = new Dictionary<Texture2D, int[]>();
	
	public static void Init()
	{
		widths.Clear();
		
		AddFont(G.A.arialNarrowBold48, G.A.arialNarrowBold48Widths);
		AddFont(G.A.arialNarrowBold32, G.A.arialNarrowBold32Widths);
		AddFont(G.A.arialNarrowBold24, G.A.arialNarrowBold24Widths);
		AddFont(G.A.arialNarrowBold16, G.A.arialNarrowBold16Widths);
		AddFont(G.A.comicSansMSBold12, G.A.comicSansMSBold12Widths);
		AddFont(G.A.taFontFullSize, G.A.taFontFullSizeWidths);
		AddFont(G.A.taFontHalfSize, G.A.taFontHalfSizeWidths);
	}
	
	/// <summary>
	/// The widths file holds whitespace-separated integers, one a glyph.
	/// </summary>
	protected static void AddFont(Texture2D font, TextAsset fontWidths)
	{
		string[] parts = fontWidths.text.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
		int[] w = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			w[i] = System.Convert.ToInt32(parts[i]);
		}
		widths[font] = w;
	}
}

/*
 * Caches face textures in memory by id; season is ignored. Storing copies the pixels into a new
 * texture. A lookup miss returns a new, uncached 128×128 texture.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextureFaceGen
{
	private static Dictionary<int, Texture2D> faces = new Dictionary<int, Texture2D>();

	public static bool isCached(int id)
	{
		return faces.ContainsKey(id);
	}

	public static Texture2D getCached(int id, int season)
	{
		if (!faces.ContainsKey(id))
			return new Texture2D(128, 128);
		return faces[id];
	}

	public static void setCachedTexture(int id, int season, Texture2D tex)
	{
		Texture2D copy = new Texture2D(tex.width, tex.height);
		copy.SetPixels(tex.GetPixels());
		copy.Apply();
		faces[id] = copy;
	}
}

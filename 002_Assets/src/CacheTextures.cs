/*
 * Loads a texture from Resources once per path and returns the stored object on later calls. A
 * failed load's null result is stored too.
 */
using System.Collections.Generic;
using UnityEngine;

public class CacheTextures
{
	private static Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

	public static Texture getTexture(string path)
	{
		if (!textures.ContainsKey(path))
			textures[path] = (Texture)Resources.Load(path);
		return textures[path];
	}
}

/*
 * Paints a square badge texture of size × size pixels from three hex colours and saves it as a PNG
 * under the persistent data folder. A border band size/8 pixels wide takes the third colour.
 * Inside it, alternate bands of that width take the second colour: vertical bands for type 1,
 * horizontal bands for any other type.
 */
using System.IO;
using UnityEngine;

public class GenEscuts : MonoBehaviour {

	public int size = 64;

	public void setColors(string b, string o, string d, int type, string png){
		Color col_base = TextureGen.hexColor(b);
		Color col_overlay = TextureGen.hexColor(o);
		Color col_dorsal = TextureGen.hexColor(d);
		Texture2D tex = new Texture2D(size, size);
		int q = size / 8;
		for (int y = 0; y < size; y++){
			for (int x = 0; x < size; x++){
				Color c = col_base;
				if (x < q || x >= size - q || y < q || y >= size - q)
					c = col_dorsal;
				else if (type == 1 && (x / q) % 2 == 1)
					c = col_overlay;
				else if (type != 1 && (y / q) % 2 == 1)
					c = col_overlay;
				tex.SetPixel(x, y, c);
			}
		}
		tex.Apply();
		// Drops everything up to the first colon, turns backslashes into slashes and strips
		// leading slashes, so the path always lands under persistentDataPath.
		png = Path.Combine(Application.persistentDataPath, png.Substring(png.IndexOf(':') + 1).Replace('\\', '/').TrimStart('/'));
		Directory.CreateDirectory(Path.GetDirectoryName(png));
		File.WriteAllBytes(png, tex.EncodeToPNG());
	}
}

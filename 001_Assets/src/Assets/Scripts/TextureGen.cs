/*
 * Paints a simple kit texture from the team colours, skin tone and boot and glove colours set
 * beforehand, and caches it as a PNG under the persistent data path; the setters must run before
 * getCachedTexture builds a new image.
 */
using System.IO;
using UnityEngine;

public class TextureGen : MonoBehaviour {

	public bool is_goalkeeper;
	public int size = 64;
	Color[] skins = {new Color(1f, 0.85f, 0.7f), new Color(0.9f, 0.7f, 0.5f), new Color(0.65f, 0.45f, 0.3f), new Color(0.4f, 0.25f, 0.15f)};
	int shirt_type;
	Color col_base;
	Color col_overlay;
	Color col_pants;
	Color col_dorsal;
	Color col_boots;
	Color col_gloves;
	Color col_skin;
	Texture escut;

	/// <summary>
	/// Reads an RRGGBB hex string, e.g. FF8000 gives red 1, green about 0.5 and blue 0.
	/// </summary>
	public static Color hexColor(string hex){
		int c = System.Convert.ToInt32(hex, 16);
		return new Color(((c >> 16) & 255) / 255f, ((c >> 8) & 255) / 255f, (c & 255) / 255f);
	}

	public void setColors(int type, string b, string o, string p, string d){
		shirt_type = type;
		col_base = hexColor(b);
		col_overlay = hexColor(o);
		col_pants = hexColor(p);
		col_dorsal = hexColor(d);
	}

	public void setEscut(string path){
		escut = (Texture)Resources.Load(path);
	}

	public void setFace(int skin, int bear, int eyes, int hair_style, int eyebrows, int mouth, string boots, int dorsal, string gloves){
		// The skin index is clamped to the four tones, so -1 gives the first and 9 the last.
		col_skin = skins[Mathf.Clamp(skin, 0, skins.Length - 1)];
		col_boots = hexColor(boots);
		col_gloves = hexColor(gloves);
	}

	public Texture getCachedTexture(string name, bool force){
		string path = Application.persistentDataPath + "/" + name;
		Texture2D tex = new Texture2D(size, size);
		tex.name = name;
		// An existing file is loaded unless force is set, so new colours only appear when the
		// texture is forced.
		if (!force && File.Exists(path)){
			tex.LoadImage(File.ReadAllBytes(path));
			return tex;
		}
		// With size 64, q is 16: rows 0-3 are boots, 4-15 pants and 48-63 skin; the shirt between
		// gets keeper gloves at columns 0-7 and 56-63, a number square over 24-39, and 8-pixel
		// stripes or side panels by shirt_type.
		int q = size / 4;
		for (int y = 0; y < size; y++){
			for (int x = 0; x < size; x++){
				Color c = col_base;
				if (y < q / 4)
					c = col_boots;
				else if (y < q)
					c = col_pants;
				else if (y >= 3 * q)
					c = col_skin;
				else if (is_goalkeeper && (x < q / 2 || x >= size - q / 2))
					c = col_gloves;
				else if (x >= q + q / 2 && x < 3 * q - q / 2 && y >= q + q / 2 && y < 3 * q - q / 2)
					c = col_dorsal;
				else if (shirt_type == 1 && (x / (q / 2)) % 2 == 1)
					c = col_overlay;
				else if (shirt_type == 2 && (y / (q / 2)) % 2 == 1)
					c = col_overlay;
				else if (shirt_type > 2 && (x < q / 2 || x >= size - q / 2))
					c = col_overlay;
				tex.SetPixel(x, y, c);
			}
		}
		tex.Apply();
		File.WriteAllBytes(path, tex.EncodeToPNG());
		return tex;
	}
}

// Stand-in for the community TextureScale helper: resizes a texture in place (the stand-in texture keeps
// only its size, so bilinear scaling is just the new size).
using UnityEngine;

public class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		tex.SetSize(newWidth, newHeight);
	}

	public static void Point(Texture2D tex, int newWidth, int newHeight)
	{
		tex.SetSize(newWidth, newHeight);
	}
}

/*
 * Static helpers that check for, read and write PNG files used to cache downloaded textures. A
 * missing file loads as null, and a null texture writes nothing.
 */
using System.IO;
using UnityEngine;

public class FileController{

	public static bool isHaveImg(string filePath){
		return File.Exists (filePath);
	}
	public static Texture2D LoadTextureFromFile(string filePath)
	{
		if (!File.Exists(filePath)) return null;
		var rawData = File.ReadAllBytes(filePath);
		// The 2 by 2 size is a placeholder; LoadImage replaces it with the image's own size.
		var tx = new Texture2D(2, 2);
		tx.LoadImage(rawData);
		return tx;
	}

	public static void SaveTextureToFile(Texture2D texture, string filePath)
	{
		if (texture == null) return;

		var data = texture.EncodeToPNG();

		File.WriteAllBytes(filePath, data);
    }
}

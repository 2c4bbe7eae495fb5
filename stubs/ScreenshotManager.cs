// Stand-in for the screenshot plug-in, which saves the screen into an album of the phone's
// gallery. There is no renderer or gallery here: it writes an empty image file named after the
// shot into a folder named after the album under the app's data folder, and prints where.
using System;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
	public static void SaveScreenshot(string name, string album, string type)
	{
		string folder = Path.Combine(Application.persistentDataPath, album);
		Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "." + type);
		File.WriteAllBytes(path, new byte[0]);
		Console.WriteLine("Screenshot saved to " + path);
	}
}

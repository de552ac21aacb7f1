// Stand-in for the CaptureAndSave plugin: the phone's gallery is a folder under persistentDataPath.
using System;
using System.IO;
using UnityEngine;

public class CaptureAndSave : MonoBehaviour
{
    static int count;

    public void SaveTextureToGallery(Texture2D tex)
    {
        string dir = Path.Combine(Application.persistentDataPath, "Gallery");
        Directory.CreateDirectory(dir);
        string path;
        do path = Path.Combine(dir, "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + ++count + ".png");
        while (File.Exists(path));
        File.WriteAllBytes(path, tex.EncodeToPNG());
        Debug.Log("Saved to gallery: " + path);
    }
}

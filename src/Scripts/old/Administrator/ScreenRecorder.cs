using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Renders the attached camera off-screen and writes the image to disk in the chosen format.
/// </summary>
public class ScreenRecorder : MonoBehaviour
{

    public enum Format {RAW, JPG, PNG, PPM};
    public Format format = Format.PPM;

    public GameObject hideGameObject;

    public string folder;

    // 4k = 3840 x 2160   1080p = 1920 x 1080
    public  int captureWidth = 1920;
    public  int captureHeight = 1080;

    // optimize for many screenshots will not destroy any objects so future screenshots will be fast
    public  bool optimizeForManyScreenshots = true;

    private Rect rect;
    private RenderTexture renderTexture;
    private Texture2D screenShot;
    private bool captureScreenshot = false;
    private bool captureVideo = false;

    private string uniqueFilename(int width, int height)
    {
        // use the data path if no folder is defined
        if (folder == null || folder.Length == 0)
        {
            // An empty folder is set to Application.dataPath once and kept for later calls.
            folder = Application.dataPath;
            if (Application.isEditor)
            {
                string parent = folder;
                folder = Path.GetFullPath(parent);
            }

            H.print(folder);

            Directory.CreateDirectory(folder);
            string pattern = string.Format("screen_{0}x{1}*.{2}", width, height, format.ToString().ToLower());
        }

        // game/object name
        string filename = string.Format("{0}/{1}.{2}", folder, gameObject.name, format.ToString().ToLower());
        // Paths outside Application.dataPath get it prepended; the name comes from the game
        // object, so each capture overwrites the last.
        filename = Path.GetFullPath(filename.StartsWith(Application.dataPath) ? filename : Application.dataPath + filename);
        H.print("filename: " + filename);
        return filename;
    }

    public string getPath(ItemPrefab itemPrefab)
    {
        // e.g. ChestArmor, object "ChestArmor_0012_f", PNG gives dataPath +
        // "/Resources/ItemIcons/ChestArmor/ChestArmor_0012_f.png".
        string filename = string.Format("/Resources/ItemIcons/{0}/{1}.{2}", itemPrefab.type.ToString(), itemPrefab.gameObject.name, format.ToString().ToLower());
        filename = Path.GetFullPath(Application.dataPath + filename);
        return filename;
    }

    public string getHandHeldPath(string hhname)
    {
        string filename = string.Format("/Resources/ItemIcons/HandHeld/{0}.{1}", hhname, format.ToString().ToLower());
        filename = Path.GetFullPath(Application.dataPath + filename);
        return filename;
    }

    public void CaptureScreenshot()
    {
        captureScreenshot = true;
    }

    /// <summary>
    /// Capture and write happen at once; the yield only lets callers wait a frame.
    /// </summary>
    public IEnumerator saveHandHeldScreenshot(string hhName)
    {
        //save the screenshot
        byte[] fileData = getScreenshotBytes();
        string fileName = getHandHeldPath(hhName);
        writeToFile(fileName, fileData);

        yield return null;
    }

    public IEnumerator saveItemPrefab(ItemPrefab itemPrefab)
    {
        //hide stuff
        if(hideGameObject != null)
        {
            hideGameObject.SetActive(false);
        }

        itemPrefab.enableTexturesAndSprites();
        itemPrefab.loadTexturesAndSprites();

        yield return null;

        //save the screenshot
        byte[] fileData = getScreenshotBytes();
        string fileName = getPath(itemPrefab);
        writeToFile(fileName, fileData);

        if(hideGameObject != null)
        {
            hideGameObject.SetActive(true);
        }

        yield return null;
    }

    private static byte[] encodeToPPM(Texture2D texture)
    {
        int width = texture.width;
        int height = texture.height;
        // Binary PPM header: type, width, height and maximum channel value.
        byte[] header = System.Text.Encoding.ASCII.GetBytes(string.Format("P6 {0} {1} 255\n", width, height));
        Color32[] pixels = texture.GetPixels32();
        // Three bytes per pixel with alpha dropped, e.g. 1920 × 1080 gives 6,220,800 bytes plus
        // the header.
        byte[] data = new byte[header.Length + width * height * 3];
        Buffer.BlockCopy(header, 0, data, 0, header.Length);
        int i = header.Length;
        // GetPixels32 starts at the bottom row and PPM at the top, so rows are written in reverse.
        for (int y = height - 1; y >= 0; y--)
        {
            for (int x = 0; x < width; x++)
            {
                Color32 c = pixels[y * width + x];
                data[i++] = c.r;
                data[i++] = c.g;
                data[i++] = c.b;
            }
        }
        return data;
    }

    public byte[] getScreenshotBytes()
    {
        // Buffers are made once and reused; later changes to captureWidth or captureHeight are not
        // picked up.
        if (renderTexture == null)
        {
            // creates off-screen render texture that can rendered into
            rect = new Rect(0, 0, captureWidth, captureHeight);
            renderTexture = new RenderTexture(captureWidth, captureHeight, 24);
            screenShot = new Texture2D(captureWidth, captureHeight, TextureFormat.RGBA32, false);
        }

        // get the camera and manually render scene into rt; this script must be on a Camera
        Camera camera = GetComponent<Camera>();
        // Needs a Camera component on this GameObject.
        camera.targetTexture = renderTexture;
        camera.Render();

        // read pixels will read from the currently active render texture so make our offscreen
        // render texture active and then read the pixels
        RenderTexture.active = renderTexture;
        // ReadPixels reads from RenderTexture.active, so that must be set first.
        screenShot.ReadPixels(rect, 0, 0);

        // reset active camera texture and render texture
        camera.targetTexture = null;
        // Cleared so the camera draws to the screen again.
        RenderTexture.active = null;

        // pull in our file data bytes for the specified image format (has to be done from main thread)
        byte[] fileData = null;
        if (format == Format.RAW)
        {
            fileData = screenShot.GetRawTextureData();
        }
        else if (format == Format.PNG)
        {
            fileData = screenShot.EncodeToPNG();
        }
        else if (format == Format.JPG)
        {
            fileData = screenShot.EncodeToJPG();
        }
        else if (format == Format.PPM)
        {
            fileData = encodeToPPM(screenShot);
        }

        return fileData;
    }

    public void writeToFile(string filename, byte[] fileData)
    {
        // File.Create replaces any existing file with the same name.
        FileStream file = File.Create(filename);
        file.Write(fileData, 0, fileData.Length);
        file.Close();

        H.print(string.Format("Wrote screenshot {0} of size {1}", filename, fileData.Length));
    }

    //this is launched from the hud
    public void takeFuckingScreenshot()
    {
        writeToFile(uniqueFilename(captureWidth, captureHeight),getScreenshotBytes());
    }

    void Update()
    {
    }

}

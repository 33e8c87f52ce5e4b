/*
 * One second after Start, copies the render texture into a Texture2D, stores its raw pixel bytes
 * in ObscuredPrefs under the current profile name plus pic, and then deactivates its GameObject so
 * the capture runs once. It skips the capture when no profile is set.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class BattleCharWithWeaponsCamera : MonoBehaviour {
    public Camera faceCamera;
    public RenderTexture renderTexture;

    void Start () {
        Invoke("saveBattleCharPicture", 1f);

    }

    public void saveBattleCharPicture () {
        if (PersistenceManager.currentProfile == null) {
            H.print("Current profile is null, not taking profile picture.");
            return;
        }

        string currentProfile = PersistenceManager.currentProfile;

        H.print("Height: " + renderTexture.height);
        Texture2D snap = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.ARGB32, false);
        // ReadPixels reads from whichever render texture is active, so this assignment must come
        // first.
        RenderTexture.active = renderTexture;
        snap.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        snap.Apply();
        // Raw ARGB32 data holds four bytes per pixel, so a 128 by 128 texture gives 65536 bytes;
        // reading it back needs the same size and format.
        byte[] bytes = snap.GetRawTextureData();
        H.print("bytes lenght:" + bytes.Length);
        ObscuredPrefs.SetByteArray(currentProfile + "pic", bytes);
        gameObject.SetActive(false);
    }

}

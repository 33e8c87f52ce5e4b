using UnityEngine;

//The map's fog of war: a grid of cells (1 fogged, 0 seen) kept in Character.fogOfWarData and cleared around the player's map marker
public class Fow : MonoBehaviour
{
    public Vector2 mapMin = new Vector2(-32f, -32f);
    public Vector2 mapMax = new Vector2(32f, 32f);
    public int revealRadius = 2;
    public float updateInterval = 1f;

    private int width;
    private int height;
    private byte[] fog;
    private Transform player;

    public void InitMap(int width, int height, byte[] data)
    {
        this.width = width;
        this.height = height;
        fog = data;
    }

    public void StartFow(Transform player)
    {
        this.player = player;
        CancelInvoke("updateFog");
        InvokeRepeating("updateFog", 0f, updateInterval);
    }

    //Clears the cells within revealRadius of the player's marker
    public void updateFog()
    {
        if (fog == null)
        {
            return;
        }
        Vector3 p = player.position;
        int cx = Mathf.FloorToInt((p.x - mapMin.x) / (mapMax.x - mapMin.x) * width);
        int cy = Mathf.FloorToInt((p.y - mapMin.y) / (mapMax.y - mapMin.y) * height);
        for (int y = cy - revealRadius; y <= cy + revealRadius; y++)
        {
            for (int x = cx - revealRadius; x <= cx + revealRadius; x++)
            {
                if (x >= 0 && y >= 0 && x < width && y < height && (x - cx) * (x - cx) + (y - cy) * (y - cy) <= revealRadius * revealRadius)
                {
                    fog[y * width + x] = 0;
                }
            }
        }
    }
}

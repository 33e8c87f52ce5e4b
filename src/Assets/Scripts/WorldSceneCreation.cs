/*
 * Builds grids of GameObjects from the inspector sizes and counts: trigger-only fog cells under
 * FogContainer, UI fog tiles under Mapfog, and world part cells with inner and outer trigger boxes
 * under WorldSceneLoader. Each loop fills rows left to right, starting at row zero, and includes
 * the row whose index equals the count, so counts of 15 by 15 make 15 times 16 cells. Fog cells
 * and map tiles are both numbered from 2000 in that same order. PutInRightScene then moves objects
 * placed under Placer into the loaded scene named after the world part that accepts their
 * position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class WorldSceneCreation : MonoBehaviour
{
    public int width;
    public int height;

    private const int wiStart = 2000;

    public int NumbersInX = 15;
    public int NumbersInY = 15;

    public static bool ShowDrawAllTheTime;

    public int fogWidth;
    public int fogHeight;

    public int fogNumbersInX = 15;
    public int fogNumbersInY = 15;



    /// <summary>
    /// Each cell is named "x.yfog", holds a trigger box of fogWidth by fogHeight, and is placed at
    /// x times fogWidth and y times fogHeight. fogNumbersInX must be at least 1, because the row
    /// only wraps when xIndex equals it exactly.
    /// </summary>
    public void CreateFogParts()
    {
        int xIndex = 0;
        int yIndex = 0;
        int wi = wiStart;

        while (true)
        {
            GameObject worldPart = new GameObject(xIndex + "." + yIndex + "fog");
            BoxCollider2D partLoader = worldPart.AddComponent<BoxCollider2D>();
            FogCollision fogCol = worldPart.AddComponent<FogCollision>();
            partLoader.isTrigger = true;
            partLoader.transform.parent = worldPart.transform;

            partLoader.size = new Vector2(
                fogWidth,
                fogHeight
            );

            partLoader.tag = "FogReveal";

            // Numbered in row order, so with 15 cells per row the cell at x 3, y 2 gets 2000 + 2 *
            // 15 + 3 = 2033.
            fogCol.fogWorldInformation = wi;

            wi++;

            // GameObject.Find only returns an active object named FogContainer; without one, this
            // line throws.
            worldPart.transform.parent = GameObject.Find("FogContainer").transform;
            worldPart.transform.position = new Vector2(
                xIndex * fogWidth,
                yIndex * fogHeight
            );

            xIndex += 1;

            if (xIndex == fogNumbersInX)
            {
                xIndex = 0;
                yIndex += 1;
            }

            if (yIndex > fogNumbersInY)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Creates the map-side tiles under Mapfog with the same counts and numbering as
    /// CreateFogParts, so each tile's FogMapWiI equals the fogWorldInformation of the fog cell at
    /// the same grid position when both use the same counts.
    /// </summary>
    public void CreateFogInMap()
    {
        int xIndex = 0;
        int yIndex = 0;

        int xStart = -201;
        int yStart = -158;



        int wi = 2000;

        while (true)
        {
            GameObject worldPart = new GameObject(xIndex + "." + yIndex + "mapfog");
            worldPart.transform.parent = GameObject.Find("Mapfog").transform;
            worldPart.transform.position = new Vector3(0, 0, 0);
            worldPart.transform.localScale = new Vector3(1, 1, 1);
            // Tiles step 104 units from the (-201, -158) corner, so the tile at x 2 sits at local
            // x 7. At 106 by 105 in size, neighbours overlap by 2 units across and 1 unit up.
            worldPart.transform.localPosition = new Vector2(
                xStart + xIndex * 104,
                yStart + yIndex * 104
            );

            UISprite sprite = worldPart.AddComponent<UISprite>();
            sprite.width = 106;
            sprite.height = 105;
            sprite.depth = 0;

            FogMapPart fmp = worldPart.AddComponent<FogMapPart>();
            fmp.FogMapWiI = wi;

            wi++;

            xIndex += 1;

            if (xIndex == fogNumbersInX)
            {
                xIndex = 0;
                yIndex += 1;
            }

            if (yIndex > fogNumbersInY)
            {
                break;
            }
        }
    }

    public void CreateWorldParts()
    {
        int xIndex = 0;
        int yIndex = 0;

        while (true)
        {
            // The cell is named "x.y", and PutInRightScene later looks up a scene by that name.
            // Its two trigger children share the cell's centre because they move with it when it
            // is positioned.
            GameObject worldPart = new GameObject(xIndex + "." + yIndex);
            GameObject partLoader = new GameObject(xIndex + "." + yIndex + "In");
            GameObject partLoaderOut = new GameObject(xIndex + "." + yIndex + "Out");

            BoxCollider2D partLoader2D = partLoader.AddComponent<BoxCollider2D>();
            partLoader2D.isTrigger = true;
            partLoader2D.transform.parent = worldPart.transform;

            // Inner trigger reaches 10 units past each cell edge, and the outer one below reaches
            // 30; for example, with width 100 the boxes are 120 and 160 wide.
            partLoader2D.size = new Vector2(
                width + 20,
                height + 20
            );

            // Assigning a tag that is not defined in the project's tag list throws.
            partLoader2D.tag = "WorldPartScene";



            BoxCollider2D partLoader2DOut = partLoaderOut.AddComponent<BoxCollider2D>();
            partLoader2DOut.isTrigger = true;
            partLoader2DOut.transform.parent = worldPart.transform;

            partLoader2DOut.size = new Vector2(
                width + 60,
                height + 60
            );

            partLoader2DOut.tag = "WorldPartSceneOut";



            worldPart.transform.parent = GameObject.Find("WorldSceneLoader").transform;
            worldPart.transform.position = new Vector2(
                xIndex * width,
                yIndex * height
            );

            DrawWorldPart worldPartScript = worldPart.AddComponent<DrawWorldPart>();
            worldPartScript.Init(xIndex, yIndex);

            xIndex += 1;

            if (xIndex == NumbersInX)
            {
                xIndex = 0;
                yIndex += 1;
            }

            if (yIndex > NumbersInY)
            {
                break;
            }
        }
    }

    public void ToogleDraw()
    {
        // Flips a static flag shared by every instance.
        ShowDrawAllTheTime = !ShowDrawAllTheTime;
    }

    /// <summary>
    /// Moves each descendant of Placer under the first root object of the scene named like the
    /// first DrawWorldPart whose ShouldContainGameObject accepts the object's position.
    /// GetSceneByName only finds loaded scenes, so the target scene must be loaded.
    /// </summary>
    public void PutInRightScene()
    {
        Transform placer = GameObject.Find("Placer").transform;

        Transform[] placerObjects = placer.GetComponentsInChildren<Transform>(true);

        List<DrawWorldPart> places = new List<DrawWorldPart>();

        Transform[] placerPlaces = GameObject.Find("WorldSceneLoader").transform.GetComponentsInChildren<Transform>(true);

        foreach (Transform place in placerPlaces)
        {
            DrawWorldPart wp = place.GetComponent<DrawWorldPart>();

            if (wp != null)
            {
                places.Add(wp);
            }
        }

        // placerObjects was collected before any move, so a nested descendant whose own position
        // matches a part is reparented directly under that scene's root, no longer under its
        // former parent.
        foreach (Transform obj in placerObjects)
        {
            foreach (var place in places)
            {
                if (place.ShouldContainGameObject(obj.position) && obj.name != "Placer")
                {
                    Debug.Log(place.name);
                    Scene s = SceneManager.GetSceneByName(place.name);

                    GameObject gamePlace = s.GetRootGameObjects().First();
                    obj.parent = gamePlace.transform;

                    break;
                }
            }
        }
    }
}

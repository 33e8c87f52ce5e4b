/*
 * Builds sprite atlases and sets sprite sorting orders for every object tagged WorldPartRoot,
 * walking each root and all its descendants, inactive ones included. Each public method is a
 * separate pass over those roots. CreateAtlases clears worldPartAtlases and calls CreateAtlas once
 * per non-empty root. CreateAtlas fills that map with readable copies of sprite pixels and
 * matching SpritePacking entries; CreateAtlases then packs each atlas and writes it as a PNG.
 * FindAllPlaceHolderSprites also clears worldPartAtlases, so it discards any packing results held
 * there. SetSortingLayers runs SetSortingOrder over each root's objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;


public class TexturePackager : MonoBehaviour
    {
        /// <summary>
        /// rect starts as the sprite's textureRect in its source texture; CreateAtlases overwrites
        /// it with the sprite's pixel rectangle in the packed atlas.
        /// </summary>
        public class SpritePacking
        {
            public Rect rect;
            public string spritename;
        }

        /// <summary>
        /// textures and spritePackings are filled together, so entry i of each describes the same
        /// sprite; CreateAtlases pairs them by index after packing.
        /// </summary>
        public class WorldPartAtlas
        {
            public string atlasName;
            public List<Texture2D> textures = new List<Texture2D>();
            public List<SpritePacking> spritePackings=new List<SpritePacking>();
        }

        private List<Texture2D> atlases;

        /// <summary>
        /// Keyed by world part root name, or by an AtlasSplitter tag string; a splitter key is not
        /// tied to one root, so roots using the same tag feed one atlas.
        /// </summary>
        private Dictionary<string, WorldPartAtlas> worldPartAtlases = new Dictionary<string, WorldPartAtlas>();

        /// <summary>
        /// Holds the latest PackTextures result, in normalised 0..1 coordinates.
        /// </summary>
        private Rect[] rects;

        private List<Sprite> Sprites;

        /// <summary>
        /// Works in two passes: the first checks that every sprite has a same-named entry in
        /// Sprites, and the second swaps the matches in, so no sprite is replaced if any match is
        /// missing.
        /// </summary>
        public void SetOriginalTexture()
        {
            GameObject[] worldRootObjects = GameObject.FindGameObjectsWithTag("WorldPartRoot");

            bool foundMissingSprite = false; 
            foreach (GameObject worldPartRoot in worldRootObjects)
            {
                if (worldPartRoot.transform.childCount == 0)
                {
                    continue;
                }

                Transform[] objects = worldPartRoot.GetComponentsInChildren<Transform>(true);

                foreach (Transform o in objects)
                {
                    SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();

                    string spriteName = string.Empty;

                    if (sprite != null)
                    {
                        try
                        {
                            spriteName = sprite.sprite.name;

                            // First throws when no name matches, and a null sprite makes the name
                            // read throw; both land in the catch below.
                            Sprite foundSprite = Sprites.Where(x => x.name == spriteName).First();

                            AtlasTextureResizer resizer = sprite.gameObject.GetComponent<AtlasTextureResizer>();

                            if (resizer != null)
                            {
                                // This scale reset happens in the checking pass, before it is
                                // known whether any sprite is missing.
                                sprite.gameObject.transform.localScale = new Vector3(1, 1, 1);
                            }
                        }
                        catch (Exception)
                        {
                            Debug.Log("Missing original sprite for " + sprite.gameObject.name);
                            foundMissingSprite = true;
                        }
                    }
                }
            }

            if (foundMissingSprite)
            {
                return;
            }

            // Check that we understand the state of af thgings
            if (Sprites.Any(x => x == null))
            {
                Debug.Log("Error, null sprite in sprites dictionary ");
                return;
            }

            foreach (GameObject worldPartRoot in worldRootObjects)
            {
                if (worldPartRoot.transform.childCount == 0)
                {
                    continue;
                }

                Transform[] objects = worldPartRoot.GetComponentsInChildren<Transform>(true);

                foreach (Transform o in objects)
                {
                    SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();

                    string spriteName = string.Empty;

                    if (sprite != null)
                    {
                        try
                        {
                            spriteName = sprite.sprite.name;

                            // With duplicate names in Sprites, the earliest entry wins, as with
                            // First in the first pass.
                            Sprite foundSprite = Sprites.Where(x => x.name == spriteName).FirstOrDefault();

                            sprite.sprite = foundSprite;
                        }
                        catch (Exception e)
                        {
                            Debug.Log("Missing sprite for " + spriteName + " Gameobject name: " + sprite.gameObject.name + e.Message);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Logs the name of each TalkArea where some dialog has an answer whose data equals one of
        /// the listed values.
        /// </summary>
        public void FindInteractables()
        {
            int[] worldInformationToLookFor = new[]
                        {
                0060,
                0061,
                0062,
                0063,
                0064,
                0065,
                0066,
                0067,
                0068,
                0069
            };


            GameObject[] worldRootObjects = GameObject.FindGameObjectsWithTag("WorldPartRoot");
            foreach (GameObject worldPartRoot in worldRootObjects)
            {

                Transform[] objects = worldPartRoot.GetComponentsInChildren<Transform>(true);


                foreach (Transform o in objects)
                {
                    TalkArea talkArea = o.GetComponent<TalkArea>();

                    if (talkArea != null)
                    {
                        // Takes the first answers list containing a matching answer;
                        // FirstOrDefault yields null when no dialog matches, hence the null check.
                        List<DialogAnswer> answers = talkArea.dialogs.Select(x => x.answers).Where(y =>
                            y.Any(i =>
                                worldInformationToLookFor.Any(info => info == i.data))).FirstOrDefault();

                        if (answers != null && answers.Count > 0)
                        {
                            Debug.Log(talkArea.name);
                        }
                    }
                }
            }
        }

        public void FindAllPlaceHolderSprites()
        {
            GameObject[] worldRootObjects = GameObject.FindGameObjectsWithTag("WorldPartRoot");
            // Clearing here throws away atlas entries and packing rects built by CreateAtlases.
            worldPartAtlases.Clear();

            foreach (GameObject worldPartRoot in worldRootObjects)
            {
                Transform[] objects = worldPartRoot.GetComponentsInChildren<Transform>(true);

                foreach (Transform o in objects)
                {
                    // Checks the root, not o, so a root without children is skipped entirely.
                    if (worldPartRoot.transform.childCount == 0)
                    {
                        continue;
                    }

                    SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
                    if (sprite == null)
                    {
                        continue;
                    }

                    if (sprite.sprite == null)
                    {
                        Debug.Log(sprite.name + " has a nul sprite");
                        continue;
                    }

                    // Contains is case-sensitive, so only the lowercase substring is reported.
                    if (sprite.sprite.name.Contains("dummy"))
                    {
                        Debug.Log(sprite.name + "Has placeholder sprite");
                    }
                }
            }
        }

        public void CreateAtlases()
        {
            GameObject[] worldRootObjects = GameObject.FindGameObjectsWithTag("WorldPartRoot");
            worldPartAtlases.Clear();

            foreach (GameObject worldPartRoot in worldRootObjects)
            {

                if (worldPartRoot.transform.childCount == 0)
                {
                    continue;
                }

                rects = null;
                Transform[] objects = worldPartRoot.GetComponentsInChildren<Transform>(true);
                // CreateAtlas adds this root's entry, plus any splitter entries, to
                // worldPartAtlases.
                int itemsInSpriteAtlas = CreateAtlas(objects, worldPartRoot.name);
                if (itemsInSpriteAtlas == 0)
                {
                    // Only the root's own entry is removed; splitter atlases created during the
                    // call stay in the map.
                    worldPartAtlases.Remove(worldPartRoot.name);
                }
            }

            foreach (KeyValuePair<string, WorldPartAtlas> sa in worldPartAtlases)
            {
                if (sa.Value.textures.Count == 0)
                {
                    continue;
                }

                // PackTextures resizes tex to fit, with 1 pixel of padding between textures and at
                // most 4096 pixels per side.
                Texture2D tex = new Texture2D(4096, 4096);
                rects = tex.PackTextures(sa.Value.textures.ToArray(), 1, 4096);
                var worldAtlasIndex = 0;
                foreach (var packing in sa.Value.spritePackings)
                {
                    // Converts the normalised rect to pixels using the packed size, e.g. x 0.25
                    // and width 0.5 on a 4096 atlas become x 1024 and width 2048.
                    packing.rect = rects[worldAtlasIndex];
                    packing.rect.width = rects[worldAtlasIndex].width * tex.width;
                    packing.rect.height = rects[worldAtlasIndex].height * tex.height;
                    packing.rect.position = new Vector2(rects[worldAtlasIndex].position.x * tex.width, rects[worldAtlasIndex].position.y * tex.height);
                    worldAtlasIndex++;
                }

                byte[] bytes = tex.EncodeToPNG();
                // The Assets/WorldAtlases folder must already exist, or WriteAllBytes throws.
                File.WriteAllBytes("Assets/WorldAtlases/" + sa.Value.atlasName + ".png", bytes);
            }
        }

        /// <summary>
        /// Collects the sprites of a world part into its atlas, or into the atlas of the nearest AtlasSplitter above them
        /// </summary>
        public int CreateAtlas(Transform[] worldPart, string name)
        {
            // Counts sprites added to any atlas during this call, the root's and splitters' alike.
            int itemsInAtlas = 0;
            AtlasSplitter mostRecentSplitter = null;

            // Add throws when the key already exists, for example when two roots share a name;
            // this is outside the try, so it ends CreateAtlases.
            worldPartAtlases.Add(name, new WorldPartAtlas()
            {
                atlasName = name
            });
            foreach (Transform o in worldPart)
            {
                SpriteRenderer spriteRenderer = o.GetComponent<SpriteRenderer>();

                /*
                 * Should this shit be getting dumped in an atlas
                 *    false: Move on with ya life
                 *    true: Make sure we are using the right atlas or it gets dumped in the first one
                 */
                if (mostRecentSplitter != null && !o.IsChildOf(mostRecentSplitter.transform))
                {
                    // IsChildOf is also true for the splitter itself, and the walk relies on the
                    // array listing a splitter before its descendants.
                    mostRecentSplitter = null;
                }

                if (mostRecentSplitter == null)
                {
                    // A splitter is only picked up when none is active, so a splitter nested
                    // inside another is ignored and its children go to the outer splitter's atlas.
                    mostRecentSplitter = o.GetComponent<AtlasSplitter>();
                }

                if (mostRecentSplitter != null)
                {
                    // The tag is turned into a string key, so the same tag under different roots
                    // shares one atlas.
                    string desiredAtlas = mostRecentSplitter.SplittingTag.ToString();

                    if (!worldPartAtlases.ContainsKey(desiredAtlas))
                    {
                        worldPartAtlases.Add(desiredAtlas, new WorldPartAtlas()
                        {
                            atlasName = desiredAtlas
                        });
                        Debug.Log("Adding atlas splitter " + desiredAtlas);
                    }
                }

                try
                {
                    string currentAtlas = string.Empty;

                    if (mostRecentSplitter != null)
                    {
                        currentAtlas = mostRecentSplitter.SplittingTag.ToString();
                    }
                    else
                    {
                        currentAtlas = name;
                    }

                    // A sprite name already in this atlas is skipped, so repeated sprites are
                    // copied once; a null sprite throws here and is caught below.
                    if (spriteRenderer != null && worldPartAtlases[currentAtlas].spritePackings.Any(x => x.spritename == spriteRenderer.sprite.name) == false)
                    {
                        var rect = spriteRenderer.sprite.textureRect;

                        Color[] pixels = new Color[0];

                        // GetPixels reads only the sprite's area of its texture; e.g. a
                        // textureRect of (32, 64, 16, 16) yields 256 colours. An unreadable
                        // texture throws and the sprite is skipped.
                        pixels = spriteRenderer.sprite.texture.GetPixels((int)rect.x,
                            (int)rect.y,
                            (int)rect.width,
                            (int)rect.height
                        );

                        //Create a new texture  and set its pixels to the color array above
                        Texture2D readableTexture = new Texture2D((int)rect.width, (int)rect.height);
                        readableTexture.SetPixels(pixels);
                        // Apply uploads the pixels so PackTextures later sees them.
                        readableTexture.Apply();

                        worldPartAtlases[currentAtlas].textures.Add(readableTexture);
                        worldPartAtlases[currentAtlas].spritePackings.Add(new SpritePacking { spritename = spriteRenderer.sprite.name, rect = rect });
                        itemsInAtlas++;
                    }
                }
                catch (Exception e)
                {
                    Debug.Log("Failed " + o.name + " " + e.Message);

                    continue;
                }
            }

            return itemsInAtlas;
        }

        public void SetSortingLayers()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            GameObject[] worldRootObjects = GameObject.FindGameObjectsWithTag("WorldPartRoot");

            for (int m = 0; m < worldRootObjects.Length; m++)
            {
                Transform[] objects = worldRootObjects[m].GetComponentsInChildren<Transform>(true);

                // Each root is processed independently; an exception thrown inside SetSortingOrder
                // stops the remaining roots.
                SetSortingOrder(objects);
            }
        }

        /// <summary>
        /// Requires every WorldObject that gets a Y-based order to have a Collider2D and a
        /// SpriteRenderer, or the GetComponent result is null and the pass throws.
        /// </summary>
        private void SetSortingOrder(Transform[] objects)
        {

            int totalSize = 0;
            int actualHits = 0;
            foreach (Transform o in objects)
            {
                WorldObject worldObject = o.GetComponent<WorldObject>();
                if (worldObject != null)
                {
                    if(worldObject.IsCharacter && worldObject.gameObject.tag != "Player")
                    {
                        Debug.LogError("THIS IS NOT A PLAYER " + worldObject.gameObject.name);
                    }

                    // Enabling disabled triggers here, and disabling them again further down,
                    // brackets the bounds read below so it runs on an enabled collider.
                    if (!o.CompareTag("CityInteractable") && !o.CompareTag("DynamicInteractable"))
                    {
                        //Enable all mayor trigger box's:
                        Collider2D trig = worldObject.gameObject.GetComponent<Collider2D>();
                        if (trig != null)
                        {
                            if (trig.isTrigger == true && trig.enabled == false)
                            {
                                trig.enabled = true;
                            }
                        }
                    }

                    int yPos = 0;
                    
                    if ((worldObject.IsCharacter == false && worldObject.IgnoreZSorting == false) || worldObject.connectedParticleSystem != null)
                    {
                        // Higher objects get lower orders and draw behind; e.g. bounds max y
                        // 12.345 gives (int)1234.5 = 1234, so yPos is -1234 and the order is
                        // 83766. The int cast truncates toward zero.
                        yPos = (int)(worldObject.gameObject.GetComponent<Collider2D>().bounds.max.y * 100) * -1;
                        worldObject.gameObject.GetComponent<SpriteRenderer>().sortingOrder =
                        yPos + 85000;
                    }
					else if(worldObject.IsCharacter == false && worldObject.IgnoreZSorting == true)
					{
                        // Only non-characters reach this branch; characters without a particle
                        // system keep their sortingOrder and leave yPos at 0.
                        worldObject.gameObject.GetComponent<SpriteRenderer>().sortingOrder =
                        -1000000;
                    }

                    // The first child is taken as the shadow; with no children GetChild throws,
                    // and the object's name is logged before rethrowing.
                    if (worldObject.HasShadow || (worldObject.GetComponent<TalkArea>() != null))
                    {
                        Transform shadowTrans = null;
                        try
                        {
                            shadowTrans = worldObject.transform.GetChild(0);
                        }
                        catch(Exception e)
                        {
                            Debug.Log( worldObject.transform.name);
                            throw e;
                        }

                        if (shadowTrans != null)
                        {
                            // Uses yPos, not the sprite's order, so with yPos -1234 the shadow
                            // gets -1034; when yPos stayed 0 it gets 200.
                            worldObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = yPos + 200;
                        }
                    }

                    if (worldObject.connectedParticleSystem != null)
                    {
                        ParticleSystemRenderer psr = worldObject.connectedParticleSystem.GetComponent<ParticleSystemRenderer>();

                        if (worldObject.particleSystemOrderOffset > 0)
                        {
                            psr.sortingOrder = worldObject.gameObject.GetComponent<SpriteRenderer>().sortingOrder + worldObject.particleSystemOrderOffset;
                        }
                        else
                        {
                            // The compound assignment lowers the sprite's own order by one and
                            // gives the particle renderer that same value, e.g. 83766 becomes
                            // 83765 for both.
                            psr.sortingOrder = worldObject.gameObject.GetComponent<SpriteRenderer>().sortingOrder += -1;
                        }
                    }

                    actualHits++;

                    // After sorting, only characters keep their WorldObject component enabled.
                    if (!worldObject.IsCharacter)
                    {
                        worldObject.enabled = false;
                    }
                    else
                    {
                        worldObject.enabled = true;
                    }


                    if (!o.CompareTag("CityInteractable") && !o.CompareTag("DynamicInteractable"))
                    {
                        //Disable all mayor trigger box's:
                        Collider2D trig = worldObject.gameObject.GetComponent<Collider2D>();
                        if (trig != null)
                        {
                            // Turns off every enabled trigger on these objects, including ones
                            // enabled above.
                            if (trig.isTrigger == true && trig.enabled == true)
                            {
                                trig.enabled = false;
                            }
                        }
                    }
                }
                // Counts every transform visited, while actualHits counts only those with a
                // WorldObject.
                totalSize++;
            }

            Debug.Log("DONE. Total count: " + totalSize + " WorldObject count: " + actualHits);
        }
    }

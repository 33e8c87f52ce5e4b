/*
 * Builds item prefab data and icons from inside the player. generateDataListAuto scans the sprite
 * folder of each ItemPrefabDataReq, keeps item numbers whose required sprites all exist and
 * appends new ItemPrefabData entries to prefabDataListAuto. processAllPrefabData feeds those
 * entries plus the custom list through blueprint copies that render and save icons, and
 * generateHandHeldIcons frames each handheld prefab under the main camera and saves a screenshot
 * through ScreenRecorder. Both coroutines need play mode and yield frames between steps so new
 * objects update before capture.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class ItemPrefabDataManager : MonoBehaviour
{
    public ItemPrefabDataReq[] dataReqs;
    public ItemPrefabData[] prefabDataListAuto;
    public ItemPrefabData[] prefabDataListCustom;

    public GameObject blueprints;

    public float camHHOffsetPercentage = 0.1f;

	// Use this for initialization
	void Start ()
    {
        // Keeps the player updating when the window loses focus, so long generation runs carry on.
        Application.runInBackground = true;
    }

    public void generateDataListAuto()
    {
        H.print("Processing " + dataReqs.Length + " DataReqs...");
        foreach (var dataReq in dataReqs)
        {
            //extract the numers of all corresponding files of a resource folder
            dataReq.getSpritesPath();
            List<string> allNames = Resources.LoadAll<Sprite>(dataReq.getSpritesPath()).Select(x => x.name.ToLower()).ToList();
            // Numbers are taken from every sprite in the folder, so several sprites of one item
            // collapse to a single number.
            List<int> allNumbers = extractNumbersFromFiles(allNames);

            //get the file data for all numbers that apply to this data req
            foreach (int i in allNumbers)
            {
                //ignore placeholder icons
                if(i == 9999){continue;}

                //check if all required files per number exist
                string numberString = i.ToString("0000");

                // An item qualifies only if every search requirement matches an existing lowercase
                // sprite name, e.g. number 12 becomes "0012" and is joined as prefix + "0012" +
                // suffix; glove armor skips this check.
                bool noGo = false;
                foreach (ItemPrefabDataReq.SearchReq sr in dataReq.reqs)
                {
                    string fullName = sr.prefix.ToLower() + numberString + sr.suffix.ToLower();
                    if(!allNames.Contains(fullName) && dataReq.type != PrimaryType.GloveArmor)
                    {
                        noGo = true;
                        break;
                    }
                }
                if(noGo){continue;}

                //ignore existing ids
                bool containsMale = prefabDataListAuto.FirstOrDefault(x => x.name.Contains(dataReq.type.ToString() + "_" + numberString + "_m")) != null;
                bool containsFemale = prefabDataListAuto.FirstOrDefault(x => x.name.Contains(dataReq.type.ToString() + "_" + numberString + "_f")) != null;
                // Both entries from getPrefabData are appended whenever either the male or the
                // female name is absent from the list.
                if(!containsMale || !containsFemale)
                {
                    H.print("Adding: " + numberString + " for type: " + dataReq.type.ToString());
                    //bingo, add the number
                    List<ItemPrefabData> prefabData = prefabDataListAuto.ToList();
                    prefabData.AddRange(dataReq.getPrefabData(numberString));
                    prefabDataListAuto = prefabData.ToArray();
                }

            }
        }
        H.print("Done!");
    }

    public IEnumerator generateHandHeldIcons()
    {
        if(!Application.isPlaying)
        {
            throw new System.Exception("Please start the player first.");
        }

        if(Application.isEditor)
        {
            Application.runInBackground = true;
        }

        List<GameObject> weaponPrefabs = Resources.LoadAll<GameObject>("ItemPrefabs/HandHeld/").ToList();
        // Only prefabs with "_l_" in their name are captured.
        weaponPrefabs = weaponPrefabs.Where(x => x.name.Contains("_l_")).ToList();

        H.print("Generating icons for " + weaponPrefabs.Count + " handhelds");

        yield return null;
        foreach (GameObject prefab in weaponPrefabs)
        {
            H.print("Generating icon for " + prefab.name);

            GameObject instance = Instantiate(prefab);
            instance.transform.rotation = Quaternion.identity;

            //rotate weapon only if we are not a shield!
            if(!prefab.name.StartsWith("shield"))
            {
                // Non-shield weapons are tilted 35 degrees; shields switch to their alternative
                // view instead.
                instance.transform.Rotate(Vector3.back, 35f);
            }
            else
            {
                ShieldInScene shiscene = instance.GetComponent<ShieldInScene>();
                shiscene.showAlternativeView();
            }

            // Waits one frame so the rotation or view change is applied before the bounds are
            // read.
            yield return null;

            //the following two lines are for rotated instances
            Bounds bounds = instance.GetComponentInChildren<SpriteRenderer>().bounds;
            Camera.main.transform.position = H.putInVectorAtY(bounds.center.y, Camera.main.transform.position);
            Camera.main.transform.position = H.putInVectorAtX(bounds.center.x, Camera.main.transform.position);

            // The camera is centred on the sprite bounds and sized to their height plus a margin:
            // a height of 2 with camHHOffsetPercentage 0.1 gives 2.2 and an orthographic size of
            // 1.1.
            float heightToFit = bounds.size.y * (camHHOffsetPercentage + 1f);
            Camera.main.orthographicSize = heightToFit * 0.5f;
            yield return null;

            // The saved name drops the "_l" part, e.g. "sword_l_0003" is saved as "sword_0003".
            string hhIconName = prefab.name.Replace("_l_", "_");
            yield return StartCoroutine(Camera.main.GetComponent<ScreenRecorder>().saveHandHeldScreenshot(hhIconName));
            Destroy(instance);
            yield return null;
        }

    }

    public List<int> extractNumbersFromFiles(List<string> names)
    {
        // Each name contributes the first run of digits it contains, parsed as an int, and
        // duplicates are removed; a name with no digits makes int.Parse throw.
        return names.Select(x => int.Parse(Regex.Match(x, @"\d+").Value)).Distinct().ToList();
    }

    public IEnumerator processAllPrefabData()
    {
        if(!Application.isPlaying)
        {
            throw new System.Exception("Please start the player first.");
        }

        // Auto and custom entries are merged, then filtered to back armor only before processing.
        List<ItemPrefabData> allPrefabData = prefabDataListAuto.ToList();
        allPrefabData.AddRange(prefabDataListCustom);

        //temporary!
        allPrefabData = allPrefabData.Where(x => x.type.Equals(PrimaryType.BackArmor)).ToList();

        H.print("Processing items: " + allPrefabData.Count);

        int i = 0;
        foreach (ItemPrefabData ipd in allPrefabData)
        {
            i++;
            H.print("Processing item: " + i);
            // Blueprints are activated and a frame passes before GameObject.Find, which only finds
            // active objects.
            blueprints.SetActive(true);
            yield return null;
            GameObject bluePrint = GameObject.Find(ipd.getBlueprintName());
            GameObject copy = Instantiate(bluePrint);
            copy.GetComponent<ItemPrefab>().loadFromItemPrefabData(ipd);
            // Each copy finishes its icon-and-save coroutine before it is destroyed.
            yield return StartCoroutine(copy.GetComponent<ItemPrefab>().createIconAndSavePrefab());

            yield return null;
            Destroy(copy);
        }
    }

}

using UnityEngine;

//One world part's square ("x.y") under WorldSceneLoader: knows its grid place and which positions it holds
public class DrawWorldPart : MonoBehaviour
{
    public int x;
    public int y;

    public void Init(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    //The part holds what lies inside its "WorldPartScene" trigger less the 10 margin on each side that WorldSceneCreation added
    public bool ShouldContainGameObject(Vector3 position)
    {
        foreach (BoxCollider2D box in GetComponentsInChildren<BoxCollider2D>(true))
        {
            if (box.tag != "WorldPartScene")
            {
                continue;
            }
            Vector2 half = (box.size - new Vector2(20f, 20f)) / 2f;
            Vector3 c = box.transform.position;
            return position.x >= c.x - half.x && position.x < c.x + half.x && position.y >= c.y - half.y && position.y < c.y + half.y;
        }
        return false;
    }
}

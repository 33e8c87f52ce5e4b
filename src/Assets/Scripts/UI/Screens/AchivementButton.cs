using UnityEngine;

public class AchivementButton : MonoBehaviour
{
  public int id;
}

/*
 * Stores a health value set by resetHealth, which also makes the foreground bar as wide as the
 * background and shows the maximum as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Healthbar : MonoBehaviour
{
  public RectTransform background;
  public RectTransform foreground;
  public Text healthText;

  private int health;

  public void resetHealth(int maxHealth)
  {
    health = maxHealth;
    foreground.sizeDelta = new Vector2(background.sizeDelta.x, foreground.sizeDelta.y);
    healthText.text = maxHealth.ToString();
  }

  public bool isAlive() { return health > 0; }
}

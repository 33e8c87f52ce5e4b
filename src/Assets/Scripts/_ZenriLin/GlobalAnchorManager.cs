/*
 * Singleton that holds the player, enemy and PvP enemy start transforms.
 */
using UnityEngine;

public class GlobalAnchorManager : MonoSingleton<GlobalAnchorManager> {
  public Transform playerStartPosition;
  public Transform enemyStartPosition;
  public Transform enemyPVPStartPosition;
}

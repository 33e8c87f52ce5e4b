/*
 * Pairs an equipment name with the item slot it occupies.
 */
using System;

[Serializable]
public class FakeEquipment {
  public string equipmentName;
  public ItemSlotType itemSlotType;
}

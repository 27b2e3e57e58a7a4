  /// <summary>
  /// Five daily gift item kinds, numbered implicitly from Coins 0 to Weapon 4.
  /// </summary>
  public enum ItemDailyGiftType { Coins,Diamonds, Chest, Character, Weapon }

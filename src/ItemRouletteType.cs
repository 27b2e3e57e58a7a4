  /// <summary>
  /// Three roulette reward kinds, numbered implicitly: Coins 0, Diamonds 1, Character 2.
  /// </summary>
  public enum ItemRouletteType { Coins, Diamonds, Character   }

 /// <summary>
 /// Three states, Empty 0, Filled 1 and Upgrade 2; Empty is the default value.
 /// </summary>
 public enum StateCuberino { Empty, Filled, Upgrade}

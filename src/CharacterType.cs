/// <summary>
/// Character kinds, numbered by position: SEASON1_SLP is 0, through Frankenstein at 6.
/// </summary>
public enum CharacterType
{
    SEASON1_SLP,
    Zombie,
    Mummy,
    Vampire,
    Werewolve,
    Skeleton,
    Frankenstein
}

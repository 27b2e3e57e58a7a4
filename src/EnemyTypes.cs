/// <summary>
/// Enemy kinds, numbered by position: Basic is 0, through Special at 4.
/// </summary>
public enum EnemyTypes
{
    Basic,
    Fast,
    Big,
    Ultra,
    Special
}

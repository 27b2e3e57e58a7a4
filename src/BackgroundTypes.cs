/// <summary>
/// Declares no members, so every value of this enum, including its default 0, is unnamed.
/// </summary>
public enum BackgroundTypes
{
}

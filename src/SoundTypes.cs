/// <summary>
/// Two audio categories: Music 0 and Sound 1.
/// </summary>
public enum SoundTypes
{
  Music,
  Sound
}

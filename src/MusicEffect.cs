/// <summary>
/// Music values index MusicEffect's clips, with menumusic at 0 and gamemusic at 1; the mute key is
/// MusicOn.
/// </summary>
public enum Music { menumusic, gamemusic }

public class MusicEffect : AudioEffect<Music>
{
}

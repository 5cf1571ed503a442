/// <summary>
/// Sound values index SoundEffect's clips, with button at 0; the mute key is SoundOn.
/// </summary>
public enum Sound { button }

public class SoundEffect : AudioEffect<Sound>
{
}

/// <summary>
/// Pairs a note's sprite controller with the label showing its lyric.
/// </summary>
public class SpriteNote
{
	public MidiSpriteUICtrl	MidiSprite;
	public UILabel			Lyric;
}

// Stand-in for the game's MIDI parser: one track's notes in start order.
using System.Collections.Generic;

public class MidiTrack
{
    List<MidiNote> notes = new List<MidiNote>();

    public List<MidiNote> Notes
    {
        get { return notes; }
    }
}

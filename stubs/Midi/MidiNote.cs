// Stand-in for the game's MIDI parser: a note in ticks, with the tempo (microseconds per quarter) in force at its start.
public class MidiNote
{
    public int StartTime;
    public int Number;
    public int Duration;
    public int Tempo;

    public int EndTime
    {
        get { return StartTime + Duration; }
    }
}

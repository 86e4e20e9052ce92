// Stand-in for the game's MIDI parser: ticks per quarter note and the starting tempo (microseconds per quarter).
public class TimeSignature
{
    int quarter;
    int tempo;

    public TimeSignature(int quarter, int tempo)
    {
        this.quarter = quarter;
        this.tempo = tempo;
    }

    public int Quarter
    {
        get { return quarter; }
    }

    public int Tempo
    {
        get { return tempo; }
    }
}

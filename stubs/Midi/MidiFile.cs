// Stand-in for the game's MIDI parser (MidiFile with tracks of notes, time signature and tempo list); NAudio.Midi reads the file.
using System.Collections.Generic;
using System.IO;
using NMidi = NAudio.Midi;

public class MidiFile
{
    public class TempoEntry
    {
        public int StartTime;
        public int Tempo;
    }

    const int kDefaultTempo = 500000;

    List<MidiTrack> tracks = new List<MidiTrack>();
    TimeSignature timesig;
    public List<TempoEntry> tempoList = new List<TempoEntry>();

    public List<MidiTrack> Tracks
    {
        get { return tracks; }
    }

    public TimeSignature Time
    {
        get { return timesig; }
    }

    public MidiFile(byte[] rawdata, string filename)
    {
        NMidi.MidiFile file = new NMidi.MidiFile(new MemoryStream(rawdata, false), false);

        for (int t = 0; t < file.Tracks; t++)
        {
            foreach (NMidi.MidiEvent e in file.Events[t])
            {
                NMidi.TempoEvent tempo = e as NMidi.TempoEvent;
                if (tempo != null)
                {
                    TempoEntry entry = new TempoEntry();
                    entry.StartTime = (int)e.AbsoluteTime;
                    entry.Tempo = tempo.MicrosecondsPerQuarterNote;
                    tempoList.Add(entry);
                }
            }
        }
        tempoList.Sort((a, b) => a.StartTime.CompareTo(b.StartTime));

        for (int t = 0; t < file.Tracks; t++)
        {
            MidiTrack track = new MidiTrack();
            foreach (NMidi.MidiEvent e in file.Events[t])
            {
                if (!NMidi.MidiEvent.IsNoteOn(e))
                {
                    continue;
                }
                NMidi.NoteOnEvent on = (NMidi.NoteOnEvent)e;
                MidiNote note = new MidiNote();
                note.StartTime = (int)on.AbsoluteTime;
                note.Number = on.NoteNumber;
                note.Duration = on.OffEvent != null ? (int)(on.OffEvent.AbsoluteTime - on.AbsoluteTime) : 0;
                note.Tempo = TempoAt(note.StartTime);
                track.Notes.Add(note);
            }
            if (track.Notes.Count > 0)
            {
                tracks.Add(track);
            }
        }
        if (tracks.Count == 0)
        {
            tracks.Add(new MidiTrack());
        }

        timesig = new TimeSignature(file.DeltaTicksPerQuarterNote, tempoList.Count > 0 ? tempoList[0].Tempo : kDefaultTempo);
    }

    int TempoAt(int tick)
    {
        int tempo = kDefaultTempo;
        foreach (TempoEntry entry in tempoList)
        {
            if (entry.StartTime > tick)
            {
                break;
            }
            tempo = entry.Tempo;
        }
        return tempo;
    }
}

/*
 * Writes an AudioClip to disk as a 16-bit PCM WAV file and builds silence-trimmed copies of clips.
 * Save reserves a 44-byte zero header with CreateEmpty and streams the converted samples after it
 * with ConvertAndWrite. It then seeks back so WriteHeader can fill the header from the final
 * stream length, so that order must hold. str_Rst keeps the path of the last save and starts as a
 * not-saved message. The TrimSilence overloads read a clip's interleaved samples into a list, drop
 * quiet frames at both ends and create a new clip from what remains.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Provides saving functionality.
/// </summary>
public class SaveWav : MonoBehaviour
{

    static public string str_Rst = "not saved!";

    /// <summary>
    /// Saves the given AudioClip as a wav file in the local song folder.
    /// </summary>
    public static bool Save(string filename, AudioClip clip)
    {
        // The extension test ignores case, so "take1" becomes "take1.wav" while "TAKE1.WAV" is
        // kept as is.
        if (!filename.ToLower().EndsWith(".wav"))
        {
            filename += ".wav";
        }

        string filepath = Path.Combine(CResPathMgr.GetLocalSongPath(), filename);
        Debug.Log( filepath );

        // Make sure directory exists if user is saving to sub dir.
        Directory.CreateDirectory(Path.GetDirectoryName(filepath));

        // The using block closes the file once the header has been written after the data.
        using (FileStream fileStream = CreateEmpty(filepath))
        {

            ConvertAndWrite(fileStream, clip);

            // The header comes last because its RIFF size is taken from the stream length, which
            // is only final once all sample data is written.
            WriteHeader(fileStream, clip);

            if( null != fileStream )
                str_Rst = filepath;

        }

        // Returns true whenever no exception escapes; a failed write surfaces as an exception, not
        // as false.
        return true;
    }

    public static AudioClip TrimSilence(AudioClip clip, float min)
    {
        var samples = new float[clip.samples * clip.channels];

        clip.GetData(samples, 0);

        return TrimSilence(new List<float>(samples), min, clip.channels, clip.frequency);
    }

    public static AudioClip TrimSilence(List<float> samples, float min, int channels, int hz)
    {
        return TrimSilence(samples, min, channels, hz, false, false);
    }

    public static AudioClip TrimSilence(List<float> samples, float min, int channels, int hz, bool _3D, bool stream)
    {
        int i = 0;
        for (; i < samples.Count; i++)
        {
            if (Mathf.Abs(samples[i]) > min)
            {
                break;
            }
        }
        // Trimming starts at the frame that holds the first loud sample: with two channels and the
        // first loud value at index 7, 7 - 7 % 2 = 6 samples are removed. If nothing exceeds min,
        // i equals the count and the whole frame-aligned range is removed.
        samples.RemoveRange(0, i - i % channels);

        i = samples.Count - 1;
        // The backward scan stops at index 0 without testing it.
        for (; i > 0; i--)
        {
            if (Mathf.Abs(samples[i]) > min)
            {
                break;
            }
        }
        // Cuts fall on whole frames, so the channels stay in place.
        int end = Math.Min(samples.Count, i + channels - i % channels);
        // With two channels and the last loud value at index 5, end is 5 + 2 - 1 = 6, so indices 0
        // to 5 stay.
        samples.RemoveRange(end, samples.Count - end);

        // An all-quiet clip becomes one silent frame, so the new clip never has zero length.
        if (samples.Count == 0)
            samples.AddRange(new float[channels]);

        // Clip length is given in frames: the interleaved count divided by channels.
        var clip = AudioClip.Create("TempClip", samples.Count / channels, channels, hz, _3D, stream);
        clip.SetData(samples.ToArray(), 0);

        return clip;
    }

    /// <summary>
    /// FileMode.Create truncates any existing file, and the 44 zero bytes leave the stream
    /// positioned where the sample data begins.
    /// </summary>
    static FileStream CreateEmpty(string filepath)
    {
        FileStream fileStream = new FileStream(filepath, FileMode.Create);
        byte emptyByte = new byte();

        for (int i = 0; i < HEADER_SIZE; i++) // preparing the header
        {
            fileStream.WriteByte(emptyByte);
        }

        return fileStream;
    }

    static void ConvertAndWrite(FileStream fileStream, AudioClip clip)
    {
        int nTotal = clip.samples * clip.channels;

        int nBuffCount = nTotal;

        // The chunk is rounded down to whole frames so that each GetData offset, nOffset /
        // channels, lands on a frame boundary; with three channels the cap of 262144 becomes
        // 262143.
        if (nBuffCount > MaxBuffCount)
            nBuffCount = MaxBuffCount - MaxBuffCount % clip.channels;

        int rescaleFactor = 32767; //to convert float to Int16

        var samples = new float[nBuffCount];

        Byte[] bytesData = new Byte[nBuffCount * 2]; // a float converted to Int16 is 2 bytes

        Byte[] bytes = new Byte[2];

        int nOffset = 0;

        int nLeft = nTotal - nBuffCount;

        while (nBuffCount > 0)
        {
            clip.GetData(samples, nOffset / clip.channels);

            for( int i = 0; i < nBuffCount; i++ )
            {
                // Samples are scaled to signed 16-bit, so 1.0 becomes 32767 and -0.5 truncates to
                // -16383.
                short val = (short)(samples[i] * rescaleFactor);

                bytes = BitConverter.GetBytes(val);
                bytes.CopyTo(bytesData, i * 2);
            }
            // Only nBuffCount samples' bytes are written, so a shorter final chunk adds no stale
            // bytes.
            fileStream.Write(bytesData, 0, nBuffCount * 2);

            nOffset += nBuffCount;

            // nLeft counts samples not yet read. For 600000 samples, chunks of 262144, 262144 and
            // 75712 are written, then nBuffCount drops to 0 and the loop ends.
            if (nLeft < nBuffCount)
            {
                nBuffCount = nLeft;
                nLeft = 0;
            }
            else
            {
                nLeft -= nBuffCount;
            }


        }
    }

    /// <summary>
    /// 44 bytes is exactly what WriteHeader emits: the twelve-byte RIFF/WAVE part, the 24-byte fmt
    /// chunk and the eight-byte data chunk header.
    /// </summary>
    const int HEADER_SIZE = 44;
    /// <summary>
    /// Counted in samples, so the byte buffer holds up to 512 KB.
    /// </summary>
    static int MaxBuffCount = 256 * 1024;

    static void WriteHeader(FileStream fileStream, AudioClip clip)
    {

        int hz = clip.frequency;
        int channels = clip.channels;
        int samples = clip.samples;

        fileStream.Seek(0, SeekOrigin.Begin);

        Byte[] riff = System.Text.Encoding.UTF8.GetBytes("RIFF");
        fileStream.Write(riff, 0, 4);

        // Length is a long, so GetBytes yields eight bytes and only the first four are written;
        // the value excludes the RIFF tag and this size field.
        Byte[] chunkSize = BitConverter.GetBytes(fileStream.Length - 8);
        fileStream.Write(chunkSize, 0, 4);

        Byte[] wave = System.Text.Encoding.UTF8.GetBytes("WAVE");
        fileStream.Write(wave, 0, 4);

        Byte[] fmt = System.Text.Encoding.UTF8.GetBytes("fmt ");
        fileStream.Write(fmt, 0, 4);

        Byte[] subChunk1 = BitConverter.GetBytes(16);
        fileStream.Write(subChunk1, 0, 4);

        UInt16 audioFormat = 1; 
        Byte[] audioFormatBytes = BitConverter.GetBytes(audioFormat);
        fileStream.Write(audioFormatBytes, 0, 2);

        // channels is an int, so only the first two of its four bytes are written, matching the
        // 16-bit field.
        Byte[] numChannels = BitConverter.GetBytes(channels);
        fileStream.Write(numChannels, 0, 2);

        Byte[] sampleRate = BitConverter.GetBytes(hz);
        fileStream.Write(sampleRate, 0, 4);

        Byte[] byteRate = BitConverter.GetBytes(hz * channels * 2); // sampleRate * bytesPerSample*number of channels, here 44100*2*2
        fileStream.Write(byteRate, 0, 4);

        // One frame holds one 16-bit sample per channel, so stereo gives 4.
        UInt16 blockAlign = (ushort)(channels * 2);
        fileStream.Write(BitConverter.GetBytes(blockAlign), 0, 2);

        UInt16 bps = 16;
        Byte[] bitsPerSample = BitConverter.GetBytes(bps);
        fileStream.Write(bitsPerSample, 0, 2);

        Byte[] datastring = System.Text.Encoding.UTF8.GetBytes("data");
        fileStream.Write(datastring, 0, 4);



        // Data size in bytes; for example, one second of 44100 Hz mono gives 88200.
        Byte[] subChunk2 = BitConverter.GetBytes(samples * channels * 2);
        fileStream.Write(subChunk2, 0, 4);
    }


}

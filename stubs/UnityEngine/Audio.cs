// Stands in for the Unity engine: silent audio (clips with a length, sources whose time advances with frames).
using System;
using System.IO;

namespace UnityEngine
{
	public enum AudioType { MPEG = 13 }
	public enum FFTWindow { Rectangular = 0 }

	public sealed class AudioClip : Object
	{
		internal float m_Length;
		internal int m_Channels = 1, m_Frequency = 44100;
		float[] m_Data;

		internal static AudioClip Blank(string name) => new AudioClip { m_Name = name ?? "" };

		// The length of an MPEG or WAV file from its headers (the sound is never decoded).
		internal static float LengthOf(byte[] b)
		{
			if (b == null || b.Length < 44) return 0;
			if (b[0] == 'R' && b[1] == 'I' && b[2] == 'F' && b[3] == 'F')
			{
				int byteRate = BitConverter.ToInt32(b, 28);
				return byteRate > 0 ? (b.Length - 44) / (float)byteRate : 0;
			}
			int i = 0;
			if (b[0] == 'I' && b[1] == 'D' && b[2] == '3') i = 10 + ((b[6] & 0x7F) << 21 | (b[7] & 0x7F) << 14 | (b[8] & 0x7F) << 7 | (b[9] & 0x7F));
			int[] rates = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 };
			for (; i + 4 < b.Length; i++)
			{
				if (b[i] != 0xFF || (b[i + 1] & 0xE6) != 0xE2) continue;
				int kbps = rates[b[i + 2] >> 4];
				if (kbps == 0) continue;
				return (b.Length - i) * 8f / (kbps * 1000f);
			}
			return 0;
		}

		public float length => m_Length;
		public int samples => (int)(m_Length * m_Frequency);
		public int channels => m_Channels;
		public int frequency => m_Frequency;
		public bool GetData(float[] data, int offsetSamples)
		{
			if (m_Data != null) Array.Copy(m_Data, Math.Min(offsetSamples * m_Channels, m_Data.Length), data, 0, Math.Max(0, Math.Min(data.Length, m_Data.Length - offsetSamples * m_Channels)));
			else Array.Clear(data, 0, data.Length);
			return true;
		}
		public bool SetData(float[] data, int offsetSamples)
		{
			if (m_Data == null) m_Data = new float[samples * m_Channels];
			Array.Copy(data, 0, m_Data, offsetSamples * m_Channels, Math.Max(0, Math.Min(data.Length, m_Data.Length - offsetSamples * m_Channels)));
			return true;
		}
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { m_Name = name, m_Channels = channels, m_Frequency = frequency, m_Length = lengthSamples / (float)frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		AudioClip m_Clip;
		bool m_Playing, m_Paused;
		float m_StartTime, m_Offset;

		public AudioClip clip { get => m_Clip; set { m_Clip = value; m_Playing = false; m_Offset = 0; } }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;

		float Elapsed => m_Paused ? m_Offset : m_Offset + (Time.time - m_StartTime);
		float Length => m_Clip != null ? m_Clip.length : 0f;

		public bool isPlaying => m_Playing && !m_Paused && m_Clip != null && (loop ? Length > 0 : Elapsed < Length);
		public float time
		{
			get
			{
				if (!m_Playing || m_Clip == null) return m_Offset;
				float e = Elapsed;
				if (loop && Length > 0) return e % Length;
				return Math.Min(e, Length);
			}
			set { m_Offset = Math.Max(0, value); m_StartTime = Time.time; }
		}

		public void Play() { m_Playing = true; m_Paused = false; m_StartTime = Time.time; if (Elapsed >= Length && !loop) m_Offset = 0; }
		public void Stop() { m_Playing = false; m_Paused = false; m_Offset = 0; }
		public void Pause() { if (m_Playing && !m_Paused) { m_Offset = Elapsed; m_Paused = true; } }
		/// <summary>
		/// Does nothing here; Unity plays the clip once on this source without replacing clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		/// <summary>
		/// Both this and GetSpectrumData give only zeros here; Unity fills them from what the
		/// source is playing.
		/// </summary>
		public void GetOutputData(float[] samples, int channel) => Array.Clear(samples, 0, samples.Length);
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);
	}

	public static class AudioSettings
	{
		/// <summary>
		/// Fixed here; Unity gives the output device's rate.
		/// </summary>
		public static int outputSampleRate => 44100;
	}

	public static class Microphone
	{
		static string s_Device;
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			s_Device = deviceName ?? "";
			return AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
		}
		public static void End(string deviceName) { s_Device = null; }
		public static bool IsRecording(string deviceName) => s_Device != null;
		/// <summary>
		/// Always 0 here; Unity gives the sample position the recording has reached in its clip.
		/// </summary>
		public static int GetPosition(string deviceName) => 0;
	}
}

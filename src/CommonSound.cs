/*
 * Lazily created singleton that holds a 128-entry table of MIDI note numbers with their
 * equal-tempered frequencies and names. It is used to map a measured frequency to the nearest note
 * number or note name.
 */
using UnityEngine;

public class CommonSound
{
    public CommonSound() 
    {
        Init();
    }

    private static CommonSound m_Instance = null;

    public static CommonSound Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CommonSound();
            }
            return m_Instance;
        }
    }

    struct  PITCH_TABLE
    {
        public float fFrequency;
        public string strPitchName;
    }

    PITCH_TABLE[] m_pitch_table = new PITCH_TABLE[128];

    void Init()
    {
        for (int i = 0; i < 128; i++)
        {
            // Note 69 is 440 Hz and each step multiplies by about the twelfth root of two, so note
            // 81 is about 880 Hz and the table rises from about 8.2 Hz at note 0 to about 12.5 kHz
            // at note 127.
            m_pitch_table[i].fFrequency = 440.0f * Mathf.Pow(1.05946f, i - 69);
            m_pitch_table[i].strPitchName = GetPitchName(i);
        }
    }

    string GetPitchName(int nPitch)
    {
        int nScaleNum = 0;
        int nRemainder = 0;

        string strSeriesNum;
        string strPitchName;

        string[] strName = { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };

        nScaleNum = nPitch / 12;
        nRemainder = nPitch % 12;

        // The octave is the note number divided by 12, minus one, so note 60 gives C4 and note 69
        // gives A4.
        strSeriesNum = string.Format("{0:G}", nScaleNum - 1);
        strPitchName = strName[nRemainder] + strSeriesNum;

        return strPitchName;
    }

    public string GetPitchName(float fFrequency)
    {
        if (fFrequency < m_pitch_table[0].fFrequency || fFrequency > m_pitch_table[127].fFrequency)
        {
            return "error";
        }

        int n = 0;

        for (n = 0; n < 127; n++)
        {
            if (fFrequency >= m_pitch_table[n].fFrequency && fFrequency < m_pitch_table[n + 1].fFrequency)
            {
                // Between two neighbouring notes the nearer one wins and a tie keeps the lower, so
                // 450 Hz, between A4 at 440 Hz and A#4 at about 466 Hz, gives A4. Exactly the top
                // frequency never matches and falls through with n at 127.
                if (Mathf.Abs(fFrequency - m_pitch_table[n].fFrequency) > Mathf.Abs(fFrequency - m_pitch_table[n + 1].fFrequency))
                {
                    n++;
                }
                break;
            }
        }

        return m_pitch_table[n].strPitchName;
    }

   

    public int GetPitch(float fFrequency)
    {
        // Same search as GetPitchName, but it returns the note number, or -1 outside the table's
        // range.
        if (fFrequency < m_pitch_table[0].fFrequency || fFrequency > m_pitch_table[127].fFrequency)
        {
            return -1;
        }

        int n = 0;

        for (n = 0; n < 127; n++)
        {
            if (fFrequency >= m_pitch_table[n].fFrequency && fFrequency < m_pitch_table[n + 1].fFrequency)
            {
                if (Mathf.Abs(fFrequency - m_pitch_table[n].fFrequency) > Mathf.Abs(fFrequency - m_pitch_table[n + 1].fFrequency))
                {
                    n++;
                }
                break;
            }
        }

        return n;
    }
}

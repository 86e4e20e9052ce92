using System;

/// <summary>
/// Hardware rank of the device, read by SceneLODSys (up to 1500 is low, up to 2400 middle, from
/// 3000 antialiasing) and shown by PerformanceUI. Scored as 800 a processor core, once.
/// </summary>
public class Performance
{
    public static readonly Performance defaultPerformance = new Performance();

    int mRank = -1;

    public int getRank()
    {
        if (mRank < 0)
        {
            mRank = Environment.ProcessorCount * 800;
        }
        return mRank;
    }
}

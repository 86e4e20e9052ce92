// Stand-in for the TDR runtime's packed date-time (date in the low 32 bits, time in the high 32 bits).
namespace tsf4g_tdr_csharp
{
    public class TdrDate
    {
        public short nYear;
        public byte bMon;
        public byte bDay;
    }

    public class TdrTime
    {
        public short nHour;
        public byte bMin;
        public byte bSec;
    }

    public class TdrDateTime
    {
        public TdrDate tdrDate = new TdrDate();
        public TdrTime tdrTime = new TdrTime();

        public TdrDateTime(ulong datetime)
        {
            uint date = (uint)datetime;
            uint time = (uint)(datetime >> 32);
            tdrDate.nYear = (short)(date & 0xffff);
            tdrDate.bMon = (byte)(date >> 16);
            tdrDate.bDay = (byte)(date >> 24);
            tdrTime.nHour = (short)(time & 0xffff);
            tdrTime.bMin = (byte)(time >> 16);
            tdrTime.bSec = (byte)(time >> 24);
        }
    }
}

/*
 * Parses the logger's summary block into read-only raw values, each read with BitConverter at a
 * fixed byte offset from 2 to 26. Bytes 0 and 1 are not read, and the array must hold at least 28
 * bytes. Device converts these raw values and treats UInt16.MaxValue in ValidMeasures or MaxTemp
 * as unset.
 */
using System;

namespace Zalvalor
{
    class DeviceStats
    {
        public UInt32 Timestamp { get; }
        public UInt16 AlarmsFlag { get; }
        public UInt16 ValidMeasures { get; }
        public UInt16 MaxTemp { get; }
        public UInt16 MinTemp { get; }
        public UInt16 MaxRH { get; }
        public UInt16 MinRH { get; }
        public UInt16 AvgTemp { get; }
        public UInt16 StopCause { get; }
        public UInt16 MaxTemp2 { get; }
        public UInt16 MinTemp2 { get; }
        public UInt16 AvgTemp2 { get; }

        public DeviceStats(byte[] deviceStatsArray)
        {
            Timestamp      = BitConverter.ToUInt32(deviceStatsArray, 2);
            AlarmsFlag     = BitConverter.ToUInt16(deviceStatsArray, 6);
            ValidMeasures  = BitConverter.ToUInt16(deviceStatsArray, 8);
            // In the block each minimum comes before its maximum, the reverse of the property
            // order above.
            MinTemp        = BitConverter.ToUInt16(deviceStatsArray, 10);
            MaxTemp        = BitConverter.ToUInt16(deviceStatsArray, 12);
            MinRH          = BitConverter.ToUInt16(deviceStatsArray, 14);
            MaxRH          = BitConverter.ToUInt16(deviceStatsArray, 16);
            AvgTemp        = BitConverter.ToUInt16(deviceStatsArray, 18);
            StopCause      = BitConverter.ToUInt16(deviceStatsArray, 20);
            MinTemp2       = BitConverter.ToUInt16(deviceStatsArray, 22);
            MaxTemp2       = BitConverter.ToUInt16(deviceStatsArray, 24);
            AvgTemp2       = BitConverter.ToUInt16(deviceStatsArray, 26);
        }
    }
}

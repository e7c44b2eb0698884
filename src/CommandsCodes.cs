/*
 * One byte per request to the logger. The values are grouped by their high nibble into the blocks
 * 0x10 to 0x17, 0x20 to 0x26, 0x30 to 0x31 and 0x40 to 0x45.
 */
namespace DORDENIX
{
    /// <summary>
    /// The command byte (byte 1 of the 65-byte report) of each request FirmwareCommands sends.
    /// The logger echoes it in byte 1 of its answer.
    /// </summary>
    static class CommandsCodes
    {
        /// <summary>
        /// Each value has to match what the logger expects. Two constants with the same value could
        /// not be told apart by the echoed byte.
        /// </summary>
        public const byte GET_DEVICEID              = 0x10;
        public const byte SET_DEVICEID              = 0x11;
        public const byte GET_DEVICETYPE            = 0x12;
        public const byte GET_FWVERSION             = 0x13;
        public const byte GET_PCBREVISION           = 0x14;
        public const byte GET_COMPANY               = 0x15;
        public const byte GET_SENSORTYPE            = 0x16;
        public const byte GET_SYSTEM_STATUS         = 0x17;
        /// <summary>
        /// Read and write requests pair up on the low bit: 0x20 reads the settings and 0x21 writes
        /// them, and 0x10/0x11 and 0x22/0x23 pair the same way.
        /// </summary>
        public const byte GET_SETTINGS              = 0x20;
        public const byte WRITE_SETTINGS            = 0x21;
        public const byte GET_LOCK_SETTINGS         = 0x22;
        public const byte WRITE_LOCK_SETTINGS       = 0x23;
        public const byte GET_TIMESTAMP             = 0x24;
        public const byte SET_CURRENTTIME           = 0x25;
        public const byte GET_CAPACITY              = 0x26;
        public const byte GET_BATTERY_PERCENTAGE    = 0x30;
        public const byte GET_BATTERY_VALUE         = 0x31;
        public const byte GET_TEMPERATURES          = 0x40;
        public const byte GET_TEMPERATURES2         = 0x41;
        public const byte GET_HUMIDITIES            = 0x42;
        public const byte GET_STATS                 = 0x43;
        public const byte GET_TEMPERATUREREADING    = 0x44;
        public const byte ERASE_TEMPERATURE_MEMORY  = 0x45;
    }
}

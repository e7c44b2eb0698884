/*
 * Talks to a USB logger through a pair of Win32 file handles, using 65-byte reports in which byte
 * 0 is a zero tag, byte 1 a command code and the remaining bytes arguments or payload. Write-only
 * commands go through EP_Write. Queries go through EP_Read, which sends the request, reads one
 * reply and keeps it only when reply byte 1 echoes the command; otherwise it returns null. Bulk
 * readers page through device memory 63 bytes at a time and then reinterpret the bytes as UInt16
 * values. The constructor must run first, because it reads or assigns the device id and sizes the
 * memory buffers from the device type. Every request is built in the one shared OUTBuffer, so
 * overlapping calls on one instance would overwrite each other's request.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;
using System.Security.Principal;
using System.Resources;
using DORDENIX;

namespace Zalvalor
{
    /// <summary>
    /// Each public method builds one request in OUTBuffer and either sends it or sends it and waits
    /// for the echoed reply. Callers get null, "" or a default value instead of an exception when a
    /// transfer fails.
    /// </summary>
    class FirmwareCommands
    {
        /// <summary>
        /// Byte image of the logger's temperature memory, filled by both GETTemperatures and
        /// GETTemperatures2. It stays null when the constructor's switch matches no device type.
        /// </summary>
        private byte[] TEMPERATURES;
        private byte[] TEMPERATURES2;
        /// <summary>
        /// Allocated only for TH30K and TH20K; GETHumidities returns null when it is unset.
        /// </summary>
        private byte[] HUMIDITIES;
        /// <summary>
        /// Holds the 12 UInt16 words from the GET_DEVICEID reply, each carrying one character in
        /// its low byte. It is null when the last read failed.
        /// </summary>
        private UInt16[] DeviceIdRaw;

        SafeFileHandle WriteHandleToUSBDevice;
        SafeFileHandle ReadHandleToUSBDevice;
        /// <summary>
        /// Set to true around each transfer and cleared on every exit path of EP_Write and EP_Read;
        /// IsBusy reports it.
        /// </summary>
        private bool isBusy;
        /// <summary>
        /// Every command clears this with ClearEPBuffer before setting byte 1, so nothing from the
        /// previous request leaks into the next.
        /// </summary>
        byte[] OUTBuffer = new Byte[65];
        /// <summary>
        /// Filled by WriteFile and ReadFile; only ReadFileManagedBuffer uses the read count, to
        /// bound its copy.
        /// </summary>
        UInt32 BytesWritten = 0;
        UInt32 BytesRead = 0;
        /// <summary>
        /// GETDeviceType parses DeviceId as a number and compares it with this value. For example,
        /// an id of "150900235959" is below the threshold, so the device is treated as T8K and no
        /// type request is sent.
        /// </summary>
        public static UInt64 deviceIdWithFirmwareVersionSupport = 150901000000; // devices with that id or higher support get firmware version command, older devices T8K will just crash if send such command

        /// <summary>
        /// The order matters: DeviceIdRaw must be set before GETDeviceType runs, because
        /// GETDeviceType decides from the id whether it may query the device at all.
        /// </summary>
        public FirmwareCommands(SafeFileHandle WriteH, SafeFileHandle ReadH)
        {
            WriteHandleToUSBDevice = WriteH;
            ReadHandleToUSBDevice = ReadH;

            DeviceIdRaw = GETDeviceId();
            // Only a logger that answered with no id gets one; a failed read leaves the id alone.
            if (DeviceIdRaw != null && DeviceId == null)
            {
                // SETDeviceId writes a fresh id and reads it back into DeviceIdRaw. If that fails,
                // the instance is not created.
                if (!SETDeviceId())
                    throw new InvalidOperationException("Error setting DeviceID");
            }
            
            // A type missing from the switch leaves TEMPERATURES null. GETTemperatures then throws
            // NullReferenceException on its first line, which sits outside its try.
            switch (GETDeviceType()) {
                case DeviceType.T8K:
                case DeviceType.T8K_DRYICE:
                case DeviceType.T8K_PT100:
                case DeviceType.T8K_BT:
                    // 16384 bytes hold 8192 UInt16 samples; the 32768-byte buffers below hold
                    // 16384 samples each.
                    TEMPERATURES = new Byte[16384];
                    break;
                case DeviceType.TH30K:
                case DeviceType.TH20K:
                    TEMPERATURES = new Byte[32768];
                    HUMIDITIES = new Byte[32768];
                    break;
                case DeviceType.T_LCD:
                case DeviceType.T16K:
                    TEMPERATURES = new Byte[32768];
                    break;
            }
        }
        /// <summary>
        /// Tags byte 0 as 0 and marks bytes 1 to 64 as 0xFF, so the array must hold at least 65
        /// bytes.
        /// </summary>
        private void ClearEPBuffer(byte[] EPBuffer)
        {
            EPBuffer[0] = 0; // 0x00 TAG
            for (uint init_index = 1; init_index < 65; init_index++)
                EPBuffer[init_index] = 0xFF; //0xFF means EMPTY
        }
        /// <summary>
        /// Always sends exactly 65 bytes and returns WriteFile's result. A true result only means
        /// the report was accepted, not that the device acted on it.
        /// </summary>
        private bool EP_Write(byte[] EPBuffer)
        {
            isBusy = true;
            if (WriteFile(WriteHandleToUSBDevice, EPBuffer, 65, ref BytesWritten, IntPtr.Zero)) // WRITING TO EP
                { isBusy = false; return true; }
            else
                { isBusy = false; return false; }
        }

        /// <summary>
        /// Returns the reply array itself, so callers find their payload from index 2 onward.
        /// Failures are written to the console and yield null. For example, if the reply's byte 1
        /// differs from the request's command, the command is reported as not available and null is
        /// returned.
        /// </summary>
        private byte[] EP_Read(byte[] EPBuffer)
        {
            byte[] cmdEcho = new Byte[65];
            byte origCommand;
            String log = "";
            try
            {
                isBusy = true;
                if (EP_Write(EPBuffer))
                {
                    // The command is captured before the read, because the reply is checked
                    // against it.
                    origCommand = EPBuffer[1];
                    ClearEPBuffer(cmdEcho);
                    cmdEcho[0] = 0;

                    if (ReadFileManagedBuffer(ReadHandleToUSBDevice, cmdEcho, 65, ref BytesRead, IntPtr.Zero)) // READING FROM EP
                    { // Received response
                        // A reply whose byte 1 does not echo the request is treated as unsupported
                        // rather than as data.
                        if (cmdEcho[1] == origCommand)
                            { isBusy = false; return cmdEcho; }
                        else
                            { isBusy = false; log = String.Format("Command 0x" + origCommand.ToString("X") + " not available."); Console.WriteLine(log); }
                    }
                    else
                        { isBusy = false; log = String.Format("ReadFileManagedBuffer exception"); Console.WriteLine(log); }
                }
                else
                    { isBusy = false; log = String.Format("EP_Write error"); Console.WriteLine(log); }

            } catch (Exception ex)
                { isBusy = false; Console.WriteLine(ex.Message); }

                return null;
        }
        public Boolean IsBusy()
        {
            return isBusy;
        }

        /// <summary>
        /// Nothing is read back, so true only means the erase request was written.
        /// </summary>
        public Boolean EraseTemperatures()
        {
            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.ERASE_TEMPERATURE_MEMORY;

            return EP_Write(OUTBuffer);
        }

        /// <summary>
        /// Reads the whole TEMPERATURES buffer in 63-byte chunks. Request bytes 2 and 3 carry the
        /// chunk number, not a byte offset, and byte 4 carries the length. For a 16384-byte buffer
        /// there are 260 full chunks (16380 bytes) plus one final chunk of 4 bytes: 261 requests in
        /// all. Chunk i is copied from reply byte 2 to offset 63*i.
        /// </summary>
        public UInt16[] GETTemperatures()
        {
            UInt16[] TEMPS_ushort = new UInt16[TEMPERATURES.Length >> 1];
            byte[] INBuffer = new Byte[65];
            Int32 BytesRemains = TEMPERATURES.Length;
            UInt16 INDEX = 0;
            byte NoOfBytesInThisRun;

            try
            {
                while (BytesRemains > 0)
                {
                    if (BytesRemains > 63) NoOfBytesInThisRun = 63; else NoOfBytesInThisRun = (byte)BytesRemains;

                    ClearEPBuffer(OUTBuffer);
                    OUTBuffer[1] = CommandsCodes.GET_TEMPERATURES;

                    // Copy POINTER index value to OUTPUT BUFFER
                    System.Array.Copy(BitConverter.GetBytes(INDEX), 0, OUTBuffer, 2, 2);

                    // Copy NO OF BYTES to read to OUTPUT BUFFER
                    OUTBuffer[4] = NoOfBytesInThisRun;

                    // A failed chunk yields null, so the Array.Copy below throws
                    // ArgumentNullException. That is caught, and the whole read returns null.
                    INBuffer = EP_Read(OUTBuffer);

                    // Copy INPUT BUFFER to TEMPERATURES BUFFER
                    System.Array.Copy(INBuffer, 2, TEMPERATURES, 63 * INDEX, NoOfBytesInThisRun);

                    // The count drops by 63 even after a shorter last chunk; going to zero or
                    // below ends the loop.
                    BytesRemains -= 63;
                    INDEX += 1;
                }

                // CONVERT BYTES to UINT16
                Buffer.BlockCopy(TEMPERATURES, 0, TEMPS_ushort, 0, TEMPERATURES.Length);
                // Buffer.BlockCopy pairs bytes in machine byte order. On little-endian Windows,
                // bytes 0x34 and 0x12 become 0x1234.
                return (TEMPS_ushort);
            }
            catch (ArgumentNullException ae)
            {
                Console.WriteLine(ae.StackTrace);
                return null;
            }
            catch (Exception uae)
            {
                // Logs the buffer size and the chunk number reached, to locate where paging
                // stopped.
                Console.WriteLine(TEMPERATURES.Length);
                Console.WriteLine(INDEX);
                Console.WriteLine(uae.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Follows GETTemperatures exactly but sends GET_TEMPERATURES2. It fills the same
        /// TEMPERATURES byte buffer, so it overwrites the bytes left by an earlier GETTemperatures.
        /// Arrays already returned are separate copies and keep their values.
        /// </summary>
        public UInt16[] GETTemperatures2()
        {
            UInt16[] TEMPS_ushort = new UInt16[TEMPERATURES.Length >> 1];
            byte[] INBuffer = new Byte[65];
            Int32 BytesRemains = TEMPERATURES.Length;
            UInt16 INDEX = 0;
            byte NoOfBytesInThisRun;

            try
            {
                while (BytesRemains > 0)
                {
                    if (BytesRemains > 63) NoOfBytesInThisRun = 63; else NoOfBytesInThisRun = (byte)BytesRemains;

                    ClearEPBuffer(OUTBuffer);
                    OUTBuffer[1] = CommandsCodes.GET_TEMPERATURES2;

                    // Copy POINTER index value to OUTPUT BUFFER
                    System.Array.Copy(BitConverter.GetBytes(INDEX), 0, OUTBuffer, 2, 2);

                    // Copy NO OF BYTES to read to OUTPUT BUFFER
                    OUTBuffer[4] = NoOfBytesInThisRun;

                    INBuffer = EP_Read(OUTBuffer);

                    // Copy INPUT BUFFER to TEMPERATURES BUFFER
                    System.Array.Copy(INBuffer, 2, TEMPERATURES, 63 * INDEX, NoOfBytesInThisRun);

                    BytesRemains -= 63;
                    INDEX += 1;
                }

                // CONVERT BYTES to UINT16
                Buffer.BlockCopy(TEMPERATURES, 0, TEMPS_ushort, 0, TEMPERATURES.Length);
                return (TEMPS_ushort);
            }
            catch (ArgumentNullException ae)
            {
                Console.WriteLine(ae.StackTrace);
                return null;
            }
            catch (Exception uae)
            {
                Console.WriteLine(TEMPERATURES.Length);
                Console.WriteLine(INDEX);
                Console.WriteLine(uae.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Pages through HUMIDITIES in the same way as GETTemperatures. A 32768-byte buffer takes
        /// 520 full chunks plus one of 8 bytes, 521 requests in all.
        /// </summary>
        public UInt16[] GETHumidities()
        {
            // Returns null at once for device types that have no humidity buffer.
            if (HUMIDITIES == null) return null;
            UInt16[] HUMS_ushort = new UInt16[HUMIDITIES.Length >> 1];
            byte[] INBuffer = new Byte[65];
            Int32 BytesRemains = HUMIDITIES.Length;
            UInt16 INDEX = 0;
            byte NoOfBytesInThisRun;

            try
            {
                while (BytesRemains > 0)
                {
                    if (BytesRemains > 63) NoOfBytesInThisRun = 63; else NoOfBytesInThisRun = (byte)BytesRemains;

                    ClearEPBuffer(OUTBuffer);
                    OUTBuffer[1] = CommandsCodes.GET_HUMIDITIES;

                    // Copy POINTER index value to OUTPUT BUFFER
                    System.Array.Copy(BitConverter.GetBytes(INDEX), 0, OUTBuffer, 2, 2);

                    // Copy NO OF BYTES to read to OUTPUT BUFFER
                    OUTBuffer[4] = NoOfBytesInThisRun;

                    INBuffer = EP_Read(OUTBuffer);

                    // Copy INPUT BUFFER to HUMIDITIES BUFFER
                    System.Array.Copy(INBuffer, 2, HUMIDITIES, 63 * INDEX, NoOfBytesInThisRun);

                    BytesRemains -= 63;
                    INDEX += 1;
                }
                // CONVERT BYTES to UINT16
                Buffer.BlockCopy(HUMIDITIES, 0, HUMS_ushort, 0, HUMIDITIES.Length);
                return (HUMS_ushort);
            }
            catch (ArgumentNullException ae)
            {
                Console.WriteLine(ae.StackTrace);
                return null;
            }
            catch (Exception uae)
            {
                Console.WriteLine(uae.StackTrace);
                return null;
            }

        }

        /// <summary>
        /// Copies the caller's array from index 0 over the cleared buffer, so Settings[0] replaces
        /// the tag and Settings[1] is overwritten by the command code. An array longer than 65
        /// bytes makes Array.Copy throw.
        /// </summary>
        public bool SETSettings(byte[] Settings)
        {
            ClearEPBuffer(OUTBuffer);

            Array.Copy(Settings, OUTBuffer, Settings.Length);
            OUTBuffer[1] = CommandsCodes.WRITE_SETTINGS;

            return EP_Write(OUTBuffer);
        }

        /// <summary>
        /// Lays out LockSettings the same way as SETSettings, with byte 1 forced to the lock
        /// command.
        /// </summary>
        public Boolean SETLockSettings(byte[] LockSettings)
        {

            ClearEPBuffer(OUTBuffer);

            Array.Copy(LockSettings, OUTBuffer, LockSettings.Length);
            OUTBuffer[1] = CommandsCodes.WRITE_LOCK_SETTINGS;

            return EP_Write(OUTBuffer);
        }

        /// <summary>
        /// Sends whole seconds since 1970-01-01 UTC as a 4-byte int in bytes 2 to 5. For example,
        /// 1000000000 seconds is sent as 00 CA 9A 3B on little-endian Windows.
        /// </summary>
        public Boolean SETCurrentTime()
        {
            TimeSpan t = (DateTime.UtcNow - new DateTime(1970, 1, 1));
            int secondsSinceEpoch = (int)t.TotalSeconds;

            byte[] MY_UNIX_TS = BitConverter.GetBytes(secondsSinceEpoch);

            ClearEPBuffer(OUTBuffer);

            OUTBuffer[1] = CommandsCodes.SET_CURRENTTIME;

            for (uint tsIndex = 0; tsIndex < 4; tsIndex++)
                OUTBuffer[tsIndex + 2] = MY_UNIX_TS[tsIndex];

            return EP_Write(OUTBuffer);
        }

        /// <summary>
        /// Decodes reply bytes 2 to 64 as UTF-8 and trims NUL characters from both ends. Returns ""
        /// when there is no reply.
        /// </summary>
        public String GET_PCBRevision()
        {
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_PCBREVISION;

            INBuffer = EP_Read(OUTBuffer);

            if (INBuffer == null)
            { return ""; }

            Byte[] mtempmem = INBuffer.Skip(2).Take(63).ToArray();
            String str = Encoding.UTF8.GetString(mtempmem).Trim('\0');

            return str;
        }

        /// <summary>
        /// Decodes the reply exactly as GET_PCBRevision does, returning "" when there is no reply.
        /// </summary>
        public String GET_Company()
        {
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_COMPANY;

            INBuffer = EP_Read(OUTBuffer);

            if (INBuffer == null)
            { return ""; }

            Byte[] mtempmem = INBuffer.Skip(2).Take(63).ToArray();
            String str = Encoding.UTF8.GetString(mtempmem).Trim('\0');

            return str;
        }

        /// <summary>
        /// A null or non-numeric DeviceId makes TryParse leave deviceIdInt at 0, which is below the
        /// threshold, so such devices are reported as T8K without any request. A failed reply also
        /// gives T8K.
        /// </summary>
        public DeviceType GETDeviceType()
        {
            String known_up_to_firmware_version;
            known_up_to_firmware_version = DeviceId;
            UInt64 deviceIdInt;
            UInt64.TryParse(known_up_to_firmware_version, out deviceIdInt);
            if (deviceIdInt < deviceIdWithFirmwareVersionSupport)
            {
                return DeviceType.T8K;
            }

            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_DEVICETYPE;

            INBuffer = EP_Read(OUTBuffer);

            if (INBuffer == null)
                { return DeviceType.T8K; }

            // Reply byte 2 is cast without a check, so a value with no DeviceType member still
            // comes through.
            return (DeviceType)INBuffer[2];
        }

        /// <summary>
        /// Reads reply bytes 2 to 5 as a UInt32 in machine byte order; returns null on failure.
        /// </summary>
        public UInt32? GETTimestamp()
        {
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_TIMESTAMP;

            INBuffer = EP_Read(OUTBuffer);

            if (INBuffer == null)
                return null;

            UInt32 timestamp = BitConverter.ToUInt32(INBuffer, 2);

            return timestamp;
        }

        /// <summary>
        /// Trims only trailing NULs, and returns null rather than "" on failure, unlike
        /// GET_Company.
        /// </summary>
        public String GETSensorType()
        {
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_SENSORTYPE;

            INBuffer = EP_Read(OUTBuffer);

            if (INBuffer == null)
                { return null; }

            return Encoding.UTF8.GetString(INBuffer, 2, INBuffer.Length - 2).TrimEnd('\0');
        }

        /// <summary>
        /// A single unsigned byte, so the result lies between 0 and 255.
        /// </summary>
        public int? GETBattery_Percentage()
        {
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_BATTERY_PERCENTAGE;

            INBuffer = EP_Read(OUTBuffer);

            if (INBuffer == null)
            { return null; }

            Int32 mybattery = INBuffer[2];

            return mybattery;
        }

        /// <summary>
        /// Reads a 4-byte single-precision float from reply bytes 2 to 5.
        /// </summary>
        public float? GETBattery_Value()
        {
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_BATTERY_VALUE;

            INBuffer = EP_Read(OUTBuffer);

            if (INBuffer == null)
            { return null; }

            float mybattery = System.BitConverter.ToSingle(INBuffer, 2);

            return mybattery;
        }

        /// <summary>
        /// Returns the raw 65-byte reply, including the tag and the echoed command at bytes 0 and
        /// 1, or null on failure.
        /// </summary>
        public byte[] GETSettings()
        {
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_SETTINGS;

            INBuffer = EP_Read(OUTBuffer);

            return INBuffer;
        }

        public byte[] GETLockSettings()
        {
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_LOCK_SETTINGS;

            INBuffer = EP_Read(OUTBuffer);

            return INBuffer;
        }

        /// <summary>
        /// Reads a UInt16 from reply bytes 2 and 3; returns null on failure.
        /// </summary>
        public UInt16? GetCapacity()
        {
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_CAPACITY;

            INBuffer = EP_Read(OUTBuffer);

            if (INBuffer == null)
                return null;

            return BitConverter.ToUInt16(INBuffer, 2);
        }

        /// <summary>
        /// Returns the raw 65-byte reply, or null on failure; the caller decodes the layout.
        /// </summary>
        public byte[] GETDeviceStats()
        {
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_STATS;

            INBuffer = EP_Read(OUTBuffer);

            return INBuffer;
        }

        /// <summary>
        /// Returns the raw 65-byte reply, or null on failure; the caller decodes the layout.
        /// </summary>
        public byte[] GETTemperatureReading()
        {
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_TEMPERATUREREADING;

            INBuffer = EP_Read(OUTBuffer);

            return INBuffer;
        }

        /// <summary>
        /// Formats reply bytes 2 to 4 as dotted decimals. For example, bytes 1, 4 and 12 give
        /// "1.4.12". Returns "n.a." when there is no reply.
        /// </summary>
        public String GETFirmwareVersion()
        {
            byte[] FWVersion = new Byte[3];
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_FWVERSION;

            INBuffer = EP_Read(OUTBuffer);

            if (INBuffer == null)
            { return "n.a."; }

            for (sbyte fwIndex = 0; fwIndex < 3; fwIndex++)
            {
                FWVersion[fwIndex] = INBuffer[fwIndex + 2];
            }

            String fwversion_str = (FWVersion[0].ToString() + "." + FWVersion[1].ToString() + "." + FWVersion[2].ToString());

            return fwversion_str;
        }

        /// <summary>
        /// Reads 12 little-endian words from reply bytes 2 to 25, the same layout SETDeviceId
        /// writes.
        /// </summary>
        public UInt16[] GETDeviceId()
        {
            UInt16[] mtempMemory = new UInt16[12];
            byte[] INBuffer = new Byte[65];

            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_DEVICEID;

            INBuffer = EP_Read(OUTBuffer);

            if (INBuffer == null)
                { return null; }

            for (sbyte iplugIndex = 0; iplugIndex < 12; iplugIndex++)
            {
                mtempMemory[iplugIndex] = BitConverter.ToUInt16(INBuffer, (iplugIndex * 2) + 2);
            }

            return mtempMemory;
        }

        /// <summary>
        /// Builds the same string as DeviceId, but throws when no id has been read instead of
        /// returning null. A first word of 65535, the 0xFF fill, means the device holds no id.
        /// </summary>
        public string formatDeviceId()
        {
            String returnString = "";
            if (DeviceIdRaw == null)
                throw new NullReferenceException("DEVICE_UNKNOWN");
            if (DeviceIdRaw[0] == 65535)
                return null;
            foreach (UInt16 val in DeviceIdRaw)
            {
                char tempChar;
                // Only the low byte of each word is kept. For example, 0x0031 becomes '1'.
                tempChar = Convert.ToChar((byte)val);
                returnString = returnString + tempChar.ToString();
            }

            return returnString;
        }

        /// <summary>
        /// Returns null when the id read failed or when the first word is 65535. Otherwise it
        /// returns one character per word, 12 in all.
        /// </summary>
        public String DeviceId
        {
            get
            {
                String returnString = "";

                if (DeviceIdRaw == null)
                    return null;
                
                if (DeviceIdRaw[0] == 65535)
                    return null;

                foreach (UInt16 val in DeviceIdRaw)
                {
                    char tempChar;
                    tempChar = Convert.ToChar((byte)val);
                    returnString = returnString + tempChar.ToString();
                }

                return returnString;
            }
        }

        /// <summary>
        /// Generates a 12-character id from local time in the yyMMddHHmmss pattern. Each ASCII byte
        /// is written with a 0x00 after it, filling bytes 2 to 25 as the 12 little-endian words
        /// that GETDeviceId reads back.
        /// </summary>
        public Boolean SETDeviceId()
        {
            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.SET_DEVICEID;
            
            String deviceId = DateTime.Now.ToString("yyMMddHHmmss");
            byte[] ASCIIValues = Encoding.ASCII.GetBytes(deviceId);

            UInt16 outBufIndex = 2;
            foreach (byte val in ASCIIValues)
            {
                OUTBuffer[outBufIndex] = val;
                outBufIndex++;
                OUTBuffer[outBufIndex] = 0x00;
                outBufIndex++;
            }

            if (EP_Write(OUTBuffer))
            {
                // The id is read back so that DeviceIdRaw and DeviceId reflect the device. Success
                // only requires some reply; the value is not compared with the id that was sent.
                DeviceIdRaw = GETDeviceId();
                if (DeviceIdRaw == null)
                    return false;
                else
                    return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Casting a byte to an enum never throws, so the catch is reached only when there is no
        /// reply and INBuffer is null. In that case the status stays UNKNOWN and "none" is logged.
        /// </summary>
        public DeviceSystemStates GETSystemStatus()
        {
            DeviceSystemStates status = DeviceSystemStates.UNKNOWN;
            ClearEPBuffer(OUTBuffer);
            OUTBuffer[1] = CommandsCodes.GET_SYSTEM_STATUS;

            byte[] INBuffer = EP_Read(OUTBuffer);
            try
            {
                status = (DeviceSystemStates)INBuffer[2];
            }
            catch
            {
                Console.WriteLine("System Status returned an unexpected result: {0}", INBuffer != null ? (object)INBuffer[2] : "none");
            }
            
            return status;
        }

        /// <summary>
        /// Synchronous write with no OVERLAPPED structure; it blocks until the report is taken.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool WriteFile(
        SafeFileHandle hFile,
        byte[] lpBuffer,
        uint nNumberOfBytesToWrite,
        ref uint lpNumberOfBytesWritten,
        IntPtr lpOverlapped); // _Inout_opt_ LPOVERLAPPED lpOverlapped

        /// <summary>
        /// Takes a raw pointer, which is why reads go through ReadFileManagedBuffer.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool ReadFile(
        SafeFileHandle hFile,
        IntPtr lpBuffer,
        uint nNumberOfBytesToRead,
        ref uint lpNumberOfBytesRead,
        IntPtr lpOverlapped);

        /// <summary>
        /// Reads into an unmanaged block of the requested size, copies only the bytes actually read
        /// into INBuffer, and frees the block on every path. Any exception turns into false.
        /// </summary>
        static bool ReadFileManagedBuffer(SafeFileHandle hFile, byte[] INBuffer, uint nNumberOfBytesToRead, ref uint lpNumberOfBytesRead, IntPtr lpOverlapped)
        {
            IntPtr unmanagedPointer = IntPtr.Zero;
            try
            {

                // Allocate some unmanaged memory. The C equivalent of this code is: unmanagedPointer = malloc(NumberOfBytesToRead)
                unmanagedPointer = Marshal.AllocHGlobal((int)nNumberOfBytesToRead);

                if (ReadFile(hFile, unmanagedPointer, nNumberOfBytesToRead, ref lpNumberOfBytesRead, lpOverlapped))
                {
                    // Copy the unmanaged memory to the managed array. The C equivalent is: memcpy(INBuffer, unmanagedPointer, NumberOfBytesRead)
                    Marshal.Copy(unmanagedPointer, INBuffer, 0, (int)lpNumberOfBytesRead);

                    // Free the previously allocated memory. The C equivalent is: free(pUn)
                    Marshal.FreeHGlobal(unmanagedPointer);

                    return true;
                }
                else
                {
                    // Free the previously allocated memory. The C equivalent is: free(pUn)
                    Marshal.FreeHGlobal(unmanagedPointer);
                    return false;
                }
            }
            catch
            {
                // Frees the block only if it was allocated. The success and failure branches free
                // it before returning, and no exception follows those frees.
                if (unmanagedPointer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(unmanagedPointer);
                }

                return false;
            }
        }
    }



}

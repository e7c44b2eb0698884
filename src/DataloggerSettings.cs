/*
 * Holds a datalogger's configuration and converts it to and from the 65-byte buffers the device
 * exchanges. InitSettings parses a settings buffer into the fields and ToByteArray rebuilds one.
 * InitLockSettings and LockToByteArray do the same for a separate buffer that carries only the
 * rechargeable and dataflow flags. ApplyConfigurationSettings fills the same properties from a
 * named section of the application configuration instead. DeviceType is shared state that
 * InitSettings and ToByteArray both read to choose between one-byte and two-byte alarm thresholds,
 * so it must be set before either is called.
 */
using System;
using System.Linq;
using System.Text;
using System.Configuration;
using System.IO.Ports;
using System.Collections.Specialized;
using System.IO;

namespace Zalvalor
{
    class DataloggerSettings
    {
        /// <summary>
        /// Marker for a disabled one-byte alarm. Only its low byte, 0x80, reaches the buffer, and
        /// read back as sbyte that byte would be -128, so -128 cannot be stored as a real
        /// threshold.
        /// </summary>
        protected const Int32 ALARM_DISABLED = 128;
        /// <summary>
        /// Marker for a disabled two-byte alarm. It is Int16.MinValue, so that value cannot be
        /// stored as a real threshold in the two-byte layout.
        /// </summary>
        protected const Int16 ALARMx_DISABLED = -32768;

        protected string commentFirstRow;
        protected string commentSecondRow;
        protected Int16 alarm_max;
        protected Int16 alarm_min;
        protected UInt16 measuresNum;
        protected UInt16 samplingTime;
        protected UInt32 serialNumber;
        protected SerialGroup serialGroup;
        protected byte serialNumberPadding;
        protected byte serialNumberPaddingLength;
        protected UInt16 startDelay;
        protected SByte multiuse;
        protected SByte nopdf;
        protected TempMU tempUm;
        protected bool rechargeable;
        protected bool dataflow;
        
        /// <summary>
        /// Byte offsets into the 65-byte settings buffer. Multi-byte values are read and written
        /// with BitConverter, so they use the host's byte order. The one-byte and two-byte alarm
        /// slots both exist in every buffer, and DeviceType decides which set is used.
        /// </summary>
        const byte iUNUSED          = 0;
        const byte iCOMMAND         = 1;
        const byte iFLAG            = 2;        
        const byte iFIRST_ROW       = 3;//15 bytes
        const byte iSECOND_ROW      = 18;//15 bytes                
        const byte iCHART_FLOOR     = 33; // 1 bytes 
        const byte iCHART_LL        = 34; // 1 bytes
        const byte iCHART_L         = 35; // 1 bytes
        const byte iCHART_H         = 36; // 1 bytes
        const byte iCHART_HH        = 37; // 1 bytes
        const byte iCHART_CEILING   = 38; // 1 bytes
        const byte iCHART_MEASURENUM= 39; // 2 bytes
        const byte iCHART_SAMPLINGTIME=41;// 2 bytes
        const byte iCHART_SERIAL    = 43; // 4 bytes         
        const byte iSTART_DELAY     = 47; // 2 bytes   
        const byte iMULTIUSE        = 49; // 1 bytes 
        const byte iFAHRENHEIT      = 50; // 1 byte
        const byte iNOPDF           = 51; // 1 byte
        const byte iCHART_LLx       = 52; // 2 bytes
        const byte iCHART_Lx        = 54; // 2 bytes
        const byte iCHART_Hx        = 56; // 2 bytes
        const byte iCHART_HHx       = 58; // 2 bytes
        const byte iTZOFFSET        = 60; // 2 bytes
        /// <summary>
        /// These two offsets index the separate lock buffer handled by InitLockSettings and
        /// LockToByteArray, not the settings buffer.
        /// </summary>
        const byte iRECHARGEABLE    = 2;  // share the polarity flags
        const byte iDATAFLOW        = 3;
           
        /// <summary>
        /// Raw ASCII bytes of the two comment rows, always 15 long. InitSettings and ToByteArray
        /// replace them on every call.
        /// </summary>
        protected byte[] firstRowBytes;
        protected byte[] secondRowBytes;

        /// <summary>
        /// Section read by the most recent ApplyConfigurationSettings call. It is null if that
        /// section was not found.
        /// </summary>
        private NameValueCollection OperationalSettings;

        #region EXTENDED FIELDS

        public String PCBRevision { get; set; } = "";
        public String Company { get; set; } = "";
        /// <summary>
        /// Only whole minutes survive a round trip through the buffer, in the Int16 range.
        /// </summary>
        public TimeSpan TZOffset { get; set; } = new TimeSpan(0, 0, 0);

        /// <summary>
        /// Starts with empty comments and every alarm disabled (null), zero counts and delays, and
        /// Celsius.
        /// </summary>
        public DataloggerSettings()
        {
            commentFirstRow = "";
            commentSecondRow = "";
       
                    this.alarm_max = 65;
                    this.alarm_max = -40;
                    this.AlarmHH = null;
                    this.AlarmH = null;
                    this.AlarmL = null;
                    this.AlarmLL = null;
                
         
            this.measuresNum = 0;
            this.samplingTime = 0;
            this.serialNumber = 0;
            this.startDelay = 0;
            this.multiuse = 0;
            this.tempUm = TempMU.CELSIUS;
            this.nopdf = 0;
            this.rechargeable = false;
            firstRowBytes = new byte[System.Convert.ToInt32(15)];
            secondRowBytes = new byte[System.Convert.ToInt32(15)];
        }

        #endregion
        /// <summary>
        /// Expects exactly 65 bytes and throws otherwise. DeviceType must already be set, because
        /// it decides which alarm slots are parsed.
        /// </summary>
        protected void InitSettings(byte[] ByteBuffer)
        {
            if (ByteBuffer.Length != 65) throw new ArgumentException("ByteBuffer should be byte[65]");

            firstRowBytes = new byte[15];
            secondRowBytes = new byte[15];
            
            Array.Copy(ByteBuffer, iFIRST_ROW, firstRowBytes, 0, 15);
            Array.Copy(ByteBuffer, iSECOND_ROW, secondRowBytes, 0, 15);

            // Encoding.ASCII keeps any trailing padding spaces; the CommentFirstRow and
            // CommentSecondRow getters trim them.
            commentFirstRow = Encoding.ASCII.GetString(firstRowBytes);
            commentSecondRow = Encoding.ASCII.GetString(secondRowBytes);

            // The T8K_PT100 reads signed 16-bit thresholds from offsets 52 to 59. Every other
            // device type reads signed single bytes from offsets 34 to 37.
            if (this.DeviceType == DeviceType.T8K_PT100)
            {
              
                    Int16 A_iCHART_HH = BitConverter.ToInt16(ByteBuffer, iCHART_HHx);
                    Int16 A_iCHART_Hx = BitConverter.ToInt16(ByteBuffer, iCHART_Hx);
                    Int16 A_iCHART_Lx = BitConverter.ToInt16(ByteBuffer, iCHART_Lx);
                    Int16 A_iCHART_LLx = BitConverter.ToInt16(ByteBuffer, iCHART_LLx);
               
                 
                    // A slot equal to Int16.MinValue becomes null. For example, the bytes 0xFA
                    // 0x00 in host little-endian order give 250.
                    this.AlarmHH = A_iCHART_HH == ALARMx_DISABLED ? (int?)null : (int)A_iCHART_HH;
                    this.AlarmH = A_iCHART_Hx == ALARMx_DISABLED ? (int?)null : (int)A_iCHART_Hx;
                    this.AlarmL = A_iCHART_Lx == ALARMx_DISABLED ? (int?)null : (int)A_iCHART_Lx;
                    this.AlarmLL = A_iCHART_LLx == ALARMx_DISABLED ? (int?)null : (int)A_iCHART_LLx;
                 
            }
            else
            {
                byte A_iCHART_HH = ByteBuffer[iCHART_HH];
                byte A_iCHART_H = ByteBuffer[iCHART_H];
                byte A_iCHART_L = ByteBuffer[iCHART_L];
                byte A_iCHART_LL = ByteBuffer[iCHART_LL];

                   
                    // The raw byte is compared with 0x80 first and only then reinterpreted as
                    // signed. For example, 0x80 becomes null, 0xF6 becomes -10 and 0x19 becomes
                    // 25.
                    this.AlarmHH = A_iCHART_HH == ((byte)ALARM_DISABLED) ? (int?)null : (int)((sbyte)A_iCHART_HH);
                    this.AlarmH = A_iCHART_H == ((byte)ALARM_DISABLED) ? (int?)null : (int)((sbyte)A_iCHART_H);
                    this.AlarmL = A_iCHART_L == ((byte)ALARM_DISABLED) ? (int?)null : (int)((sbyte)A_iCHART_L);
                    this.AlarmLL = A_iCHART_LL == ((byte)ALARM_DISABLED) ? (int?)null : (int)((sbyte)A_iCHART_LL);
                  
            }

            this.measuresNum = (ushort)(BitConverter.ToUInt16(ByteBuffer, iCHART_MEASURENUM));
            this.samplingTime = (ushort)(BitConverter.ToUInt16(ByteBuffer, iCHART_SAMPLINGTIME));
            this.serialNumber = BitConverter.ToUInt32(ByteBuffer, iCHART_SERIAL);
            this.startDelay = BitConverter.ToUInt16(ByteBuffer, iSTART_DELAY); ;
            this.multiuse = (SByte)(ByteBuffer[iMULTIUSE]);
            // The raw byte is cast straight to TempMU, so a byte matching no named member still
            // produces an unnamed enum value.
            this.tempUm = (TempMU)(ByteBuffer[iFAHRENHEIT]);
            this.nopdf = (SByte)(ByteBuffer[iNOPDF]);

            // The time zone offset is a signed count of minutes. For example bytes 0x5A 0x00 give
            // 90 minutes and 0xD4 0xFE give -300.
            Int16 tzOffset = BitConverter.ToInt16(ByteBuffer, iTZOFFSET);
            this.TZOffset = new TimeSpan(0, tzOffset, 0);
        }

        /// <summary>
        /// A null buffer is ignored and leaves both flags unchanged. Any other length than 65
        /// throws. A nonzero byte at an offset reads as true.
        /// </summary>
        protected void InitLockSettings(byte[] ByteBuffer)
        {
            if (ByteBuffer == null) return;

            if (ByteBuffer.Length != 65) throw new ArgumentException("ByteBuffer should be byte[65]");

            this.rechargeable = Convert.ToBoolean(ByteBuffer[iRECHARGEABLE]);
            this.dataflow = Convert.ToBoolean(ByteBuffer[iDATAFLOW]);
        }

        /// <summary>
        /// Only checks that a file exists at the given path; the file is not opened or parsed.
        /// </summary>
        public static bool SettingsFileFound(string settingsFile)
        {
            return File.Exists(settingsFile);
        }

        /// <summary>
        /// Returns false and writes the exception to the console on any failure. Properties
        /// assigned before the failing key keep their new values. A missing section makes
        /// GetSection return null, so the first indexer call throws and the method returns false.
        /// </summary>
        public bool ApplyConfigurationSettings(string Section)
        {
            /*read from configuration file */
            try
            {
                OperationalSettings = (NameValueCollection)ConfigurationManager.GetSection(Section);

                // A missing key yields null, which Convert.ToUInt16 turns into 0. A non-numeric
                // value throws a FormatException, which ends in a false return.
                this.MeasuresNumber = Convert.ToUInt16(OperationalSettings["measures"]);
                this.SamplingTime = Convert.ToUInt16(OperationalSettings["sampling_time"]);

                // Only an empty string disables an alarm. A missing key gives null, which is not
                // "", and Convert.ToInt16(null) returns 0, so a missing alarm_hh sets a threshold
                // of 0.
                this.AlarmHH = OperationalSettings["alarm_hh"] == "" ? (int?)null : (int)Convert.ToInt16(OperationalSettings["alarm_hh"]);
                this.AlarmH = OperationalSettings["alarm_h"] == "" ? (int?)null : (int)Convert.ToInt16(OperationalSettings["alarm_h"]);
                this.AlarmL = OperationalSettings["alarm_l"] == "" ? (int?)null : (int)Convert.ToInt16(OperationalSettings["alarm_l"]);
                this.AlarmLL = OperationalSettings["alarm_ll"] == "" ? (int?)null : (int)Convert.ToInt16(OperationalSettings["alarm_ll"]);
                           
                    
                this.CommentFirstRow = OperationalSettings["txt1"] ?? "";
                this.CommentSecondRow = OperationalSettings["txt2"] ?? "";
                this.StartDelay = Convert.ToUInt16(OperationalSettings["start_delay"]);
                this.Multiuse = Convert.ToSByte(OperationalSettings["is_multiuse"]);
                this.TempMU = (TempMU)Convert.ToSByte(OperationalSettings["temp_mu"]);
                this.NoPdf = Convert.ToSByte(OperationalSettings["no_pdf"]);
                this.Rechargeable = Convert.ToSByte(OperationalSettings["is_rechargeable"]) == 0 ? false : true;
                this.Dataflow = Convert.ToSByte(OperationalSettings["dataflow"]) == 0 ? false : true;
                // The time zone offset is not configurable here; it is always reset to zero.
                this.TZOffset = new TimeSpan(0, 0, 0);
            }
            catch (ConfigurationErrorsException ex)
            {
                Console.WriteLine(ex);
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
            return true;
        }

        public DeviceType DeviceType { get; set; }
        public UInt16 MeasuresNumber
        {
            get
            {
                return measuresNum;
            }
            set
            {
                measuresNum = value;
            }
        }

        public UInt32 SerialNumber
        {
            get
            {
                return serialNumber;
            }
            set
            {
                serialNumber = value;
            }
        }

        public SerialGroup SerialGroup
        {
            get
            {
                return serialGroup;
            }
            set
            {
                serialGroup = value;
            }
        }

        public byte SerialNumberPadding
        {
            get
            {
                return serialNumberPadding;
            }
            set
            {
                serialNumberPadding = value;
            }
        }

        public byte SerialNumberPaddingLength
        {
            get
            {
                return serialNumberPaddingLength;
            }
            set
            {
                serialNumberPaddingLength = value;
            }
        }
        public UInt16 SamplingTime
        {
            get
            {
                return samplingTime;
            }
            set
            {
                samplingTime = value;
            }
        }

        public Int32? AlarmHH { get; set; }
        public Int32? AlarmH { get; set; }
        public Int32? AlarmL { get; set; }
        public Int32? AlarmLL { get; set; }
       
        /// <summary>
        /// The getter trims, but ToByteArray reads the untrimmed field.
        /// </summary>
        public string CommentFirstRow
        {
            get
            {
                return commentFirstRow.Trim();
            }
            set
            {
                commentFirstRow = value;
            }
        }

        public string CommentSecondRow
        {
            get
            {
                return commentSecondRow.Trim();
            }
            set
            {
                commentSecondRow = value;
            }
        }

        public UInt16 StartDelay
        {
            get
            {
                return startDelay;
            }
            set
            {
                startDelay = value;
            }
        }

        public SByte Multiuse
        {
            get
            {
                return multiuse;
            }
            set
            {
                multiuse = value;
            }
        }

        public TempMU TempMU
        {
            get
            {
                return tempUm;
            }
            set
            {
                tempUm = value;
            }
        }

        public SByte NoPdf
        {
            get
            {
                return nopdf;
            }
            set
            {
                nopdf = value;
            }
        }

        public bool Rechargeable
        {
            get
            {
                return rechargeable;
            }
            set
            {
                rechargeable = value;
            }
        }

        public bool Dataflow
        {
            get
            {
                return dataflow;
            }
            set
            {
                dataflow = value;
            }
        }

        /// <summary>
        /// Builds the 65-byte settings buffer. Bytes 0 to 2 stay zero. If an exception occurs, it
        /// is written to the console and the partly filled buffer is still returned.
        /// </summary>
        public byte[] ToByteArray()
        {
            byte[] toBytes = new byte[65]; 
            try
            {
                toBytes[iUNUSED] = 0;
                toBytes[iCOMMAND] = 0;
                toBytes[iFLAG] = 0;
                // Pads with spaces, then cuts to exactly 15 characters. For example, "Hello" gains
                // 10 spaces, and a 20-character comment loses its last 5. Encoding.ASCII writes
                // '?' for each non-ASCII character, so the result stays 15 bytes.
                string txt1 = (this.commentFirstRow + "               ").Substring(0, 15);
                string txt2 = (this.commentSecondRow + "               ").Substring(0, 15);
                firstRowBytes = Encoding.ASCII.GetBytes(txt1);
                
                for (uint i = 0; i < 15; i++)
                    toBytes[iFIRST_ROW + i] = Convert.ToByte(firstRowBytes[i]);

                secondRowBytes = Encoding.ASCII.GetBytes(txt2);

                for (uint i = 0; i < 15; i++)
                    toBytes[iSECOND_ROW + i] = Convert.ToByte(secondRowBytes[i]);

         
                { // default values
                    // Every alarm slot in both layouts starts disabled. The layout this device
                    // type does not use therefore always carries the disabled markers.
                    toBytes[iCHART_HH] = BitConverter.GetBytes(ALARM_DISABLED)[0];
                    toBytes[iCHART_H] = BitConverter.GetBytes(ALARM_DISABLED)[0];
                    toBytes[iCHART_L] = BitConverter.GetBytes(ALARM_DISABLED)[0];
                    toBytes[iCHART_LL] = BitConverter.GetBytes(ALARM_DISABLED)[0];

                    toBytes[iCHART_HHx] = BitConverter.GetBytes(ALARMx_DISABLED)[0];
                    toBytes[iCHART_HHx + 1] = BitConverter.GetBytes(ALARMx_DISABLED)[1];
                    toBytes[iCHART_Hx] = BitConverter.GetBytes(ALARMx_DISABLED)[0];
                    toBytes[iCHART_Hx + 1] = BitConverter.GetBytes(ALARMx_DISABLED)[1];
                    toBytes[iCHART_Lx] = BitConverter.GetBytes(ALARMx_DISABLED)[0];
                    toBytes[iCHART_Lx + 1] = BitConverter.GetBytes(ALARMx_DISABLED)[1];
                    toBytes[iCHART_LLx] = BitConverter.GetBytes(ALARMx_DISABLED)[0];
                    toBytes[iCHART_LLx + 1] = BitConverter.GetBytes(ALARMx_DISABLED)[1];
                }
               
              
                
                // Only non-null alarms overwrite their default slot, and only the slots matching
                // DeviceType are touched.
                if (this.DeviceType == DeviceType.T8K_PT100)
                {
                    if (AlarmHH.HasValue)
                    {
                        // Only the two low bytes of the Int32 are kept, so the stored value wraps
                        // outside the Int16 range. For example, 250 is written as 0xFA 0x00 on a
                        // little-endian host.
                        toBytes[iCHART_HHx] = BitConverter.GetBytes(AlarmHH.Value)[0];
                        toBytes[iCHART_HHx + 1] = BitConverter.GetBytes(AlarmHH.Value)[1];
                    }
                    if (AlarmH.HasValue)
                    {
                        toBytes[iCHART_Hx] = BitConverter.GetBytes(AlarmH.Value)[0];
                        toBytes[iCHART_Hx + 1] = BitConverter.GetBytes(AlarmH.Value)[1];
                    }
                    if (AlarmL.HasValue)
                    {
                        toBytes[iCHART_Lx] = BitConverter.GetBytes(AlarmL.Value)[0];
                        toBytes[iCHART_Lx + 1] = BitConverter.GetBytes(AlarmL.Value)[1];
                    }
                    if (AlarmLL.HasValue)
                    {
                        toBytes[iCHART_LLx] = BitConverter.GetBytes(AlarmLL.Value)[0];
                        toBytes[iCHART_LLx + 1] = BitConverter.GetBytes(AlarmLL.Value)[1];
                    }
                }
                else
                {
                    // Only the low byte is kept. For example, -10 as an Int32 gives 0xF6, which
                    // InitSettings reads back as -10.
                    if (AlarmHH.HasValue)
                        toBytes[iCHART_HH] = BitConverter.GetBytes(AlarmHH.Value)[0];
                    if (AlarmH.HasValue)
                        toBytes[iCHART_H] = BitConverter.GetBytes(AlarmH.Value)[0];
                    if (AlarmL.HasValue)
                        toBytes[iCHART_L] = BitConverter.GetBytes(AlarmL.Value)[0];
                    if (AlarmLL.HasValue)
                        toBytes[iCHART_LL] = BitConverter.GetBytes(AlarmLL.Value)[0];
                }

                // The two bytes are written in BitConverter (host) order, the same order
                // InitSettings uses when reading them.
                toBytes[iCHART_MEASURENUM] = BitConverter.GetBytes(this.measuresNum)[0];
                toBytes[iCHART_MEASURENUM + 1] = BitConverter.GetBytes(this.measuresNum)[1];

                toBytes[iCHART_SAMPLINGTIME] = BitConverter.GetBytes(this.samplingTime)[0];
                toBytes[iCHART_SAMPLINGTIME + 1] = BitConverter.GetBytes(this.samplingTime)[1];

                toBytes[iCHART_SERIAL] = BitConverter.GetBytes(this.serialNumber)[0];
                toBytes[iCHART_SERIAL + 1] = BitConverter.GetBytes(this.serialNumber)[1];
                toBytes[iCHART_SERIAL + 2] = BitConverter.GetBytes(this.serialNumber)[2];
                toBytes[iCHART_SERIAL + 3] = BitConverter.GetBytes(this.serialNumber)[3];

                toBytes[iSTART_DELAY] = BitConverter.GetBytes(this.startDelay)[0];
                toBytes[iSTART_DELAY + 1] = BitConverter.GetBytes(this.startDelay)[1];

                toBytes[iMULTIUSE] = BitConverter.GetBytes(this.multiuse)[0];
                toBytes[iFAHRENHEIT] = BitConverter.GetBytes((SByte)(this.tempUm))[0];
                toBytes[iNOPDF] = BitConverter.GetBytes(this.nopdf)[0];

                // Whole minutes only, stored signed. For example 1 h 30 m is written as 90, that
                // is bytes 0x5A 0x00.
                Int16 tzOffset = (short)this.TZOffset.TotalMinutes;
                // The cast truncates any fractional minutes toward zero, so 90.5 minutes is
                // written as 90.
                toBytes[iTZOFFSET] = BitConverter.GetBytes(tzOffset)[0];
                toBytes[iTZOFFSET + 1] = BitConverter.GetBytes(tzOffset)[1];

                return toBytes;
            }
            catch (Exception ex)
            {
                // Writes only the message. The caller still receives a buffer that may hold
                // defaults or zeros in the fields not yet written.
                Console.Write(ex.Message);
                return toBytes;
            }

        }
        /// <summary>
        /// Every byte except the two flag offsets is zero, and each flag is written as 1 or 0.
        /// </summary>
        public byte [] LockToByteArray()
        {
            byte[] toBytes = new byte[65];
            try
            {
                toBytes[iRECHARGEABLE] = Convert.ToByte(this.rechargeable);
                toBytes[iDATAFLOW] = Convert.ToByte(this.dataflow);
                return toBytes;
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
                return toBytes;
            }

        }
    }
}

/*
 * Reads a temperature or temperature-and-humidity data logger through a FirmwareCommands object,
 * converts its raw 16-bit readings into degrees and percent, and formats them as text. The
 * constructor calls Refresh, which fills the cached fields: identity, settings and battery, and,
 * only when the logger reports STOPPED, the raw arrays, the Records list and the min and max
 * values. The getters and the two Output methods read those caches, so they reflect the last
 * Refresh. GetHumanReadableTemperature and GetHumidity choose a per-model formula from DeviceType.
 * SaveSettings writes settings back and erases the stored readings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace Zalvalor
{
    class Device : DataloggerSettings
    {
        protected enum MeasureType
        {
            TEMP,
            HUMIDITY
        }
        /// <summary>
        /// Source of all readings and target of all settings; both Refresh and SaveSettings go
        /// through it.
        /// </summary>
        private FirmwareCommands firmware;

        /// <summary>
        /// Parsed summary block; only read while deviceStatsArray is non-null.
        /// </summary>
        private DeviceStats stats;

        /// <summary>
        /// Slots equal to UInt16.MaxValue count as empty.
        /// </summary>
        protected UInt16[] Temp_16bArray;       // This array contains measure ADC value stored in device
        protected UInt16[] Temp2_16bArray;      // This array contains measure ADC value stored in device
        protected UInt16[] Humidity16bArray; //This array contains measure ADC value stored in device

        /// <summary>
        /// Null when the logger returns no summary block; Refresh then falls back to scanning the
        /// raw temperature array.
        /// </summary>
        private byte[] deviceStatsArray;
        public List<Record> Records { get; private set; }

        private float[] hrTemperatures;             // This array contains human readable temp measure ( in float).
        private float[] hrTemperatures2;            // This array contains human readable temp measure ( in float).
        private float[] hrHumidities;               // This array contains human readable humidity measure ( in float).

        /// <summary>
        /// Number of used slots counted from the start; it sizes the hr arrays and bounds every
        /// loop over them.
        /// </summary>
        private UInt16 validMeasuresNum;

        /// <summary>
        /// Null until computed; reset on each Refresh and left null when the device is not STOPPED
        /// or has no readings.
        /// </summary>
        float? maxTemp = null;
        float? maxRH = null;
        float? minTemp = null;
        float? minRH = null;
        float? maxTemp2 = null;
        float? minTemp2 = null;
        
        private float? batValue;
        private int? batPerc;

        /// <summary>
        /// Start of recording as Unix seconds; FirstLog is derived from it.
        /// </summary>
        UInt32 timeStamp;
        private UInt16? capacity = null;

        private string deviceId;
        private String fwVersion = null;

        String sensorType = null;

        private DeviceSystemStates systemStatus;
		
		/// <summary>
		/// Construction talks to the hardware at once; a failed read leaves SystemStatus UNKNOWN
		/// instead of throwing.
		/// </summary>
		public Device(FirmwareCommands firmware) : base()
		{
            this.firmware = firmware;
            Refresh();
        }

        public void Refresh()
        {
            try
            {
                deviceId = firmware.DeviceId;

                //Support to firmware version and company is available only for devices with deviceId > FirmwareCommands.deviceIdWithFirmwareVersionSupport
                UInt64 tmpDeviceId;
                // A non-numeric id skips these extra queries, so those properties keep whatever
                // values they already had.
                if (UInt64.TryParse(deviceId, out tmpDeviceId))
                {
                    if (tmpDeviceId > FirmwareCommands.deviceIdWithFirmwareVersionSupport)
                    {
                        fwVersion = firmware.GETFirmwareVersion();
                        PCBRevision = firmware.GET_PCBRevision();
                        Company = firmware.GET_Company();
                        sensorType = firmware.GETSensorType();
                        DeviceType = firmware.GETDeviceType();
                    }
                }

                // Runs after DeviceType may have been updated above, because the alarm limits
                // depend on it.
                SetAlarmsRange();

                systemStatus = firmware.GETSystemStatus();

                InitSettings(firmware.GETSettings());
                InitLockSettings(firmware.GETLockSettings());
                capacity = firmware.GetCapacity();

                batValue = firmware.GETBattery_Value();
                batPerc = firmware.GETBattery_Percentage();

                // When the logger reports no capacity, TH30K gets 15000 and T8K gets 8000; other
                // models keep null.
                if (capacity == null)
                {
                    if (DeviceType == DeviceType.TH30K)
                        capacity = 15000;

                    if (DeviceType == DeviceType.T8K)
                        capacity = 8000;
                }

                // Clearing the caches first means a device that is not STOPPED exposes no readings
                // or extremes left over from an earlier call.
                hrTemperatures = null;
                hrHumidities = null;
                maxTemp = minTemp = maxRH = minRH = maxTemp2 = minTemp2 = null;

                if (systemStatus == DeviceSystemStates.STOPPED)
                {
                    this.Temp_16bArray = firmware.GETTemperatures();
                    this.Temp2_16bArray = firmware.GETTemperatures2();

                    deviceStatsArray = new byte[64];
                    deviceStatsArray = firmware.GETDeviceStats();

                    //If device recording was not stoppend using USB connection the info device stats have zeroed, use the backward method to calculate human readable temperature
                    if (deviceStatsArray != null)
                    {
                        this.stats = new DeviceStats(deviceStatsArray);

                        this.timeStamp = this.stats.Timestamp;
                        this.validMeasuresNum = this.stats.ValidMeasures;
                        // UInt16.MaxValue means the field is unset, so the count is found by
                        // scanning for the first empty slot. Example: slots 0 to 2 hold readings
                        // and slot 3 is 0xFFFF, giving 3. The count never exceeds measuresNum.
                        if (validMeasuresNum == UInt16.MaxValue)
                        {
                            validMeasuresNum = 0;
                            while (validMeasuresNum < measuresNum && Temp_16bArray[validMeasuresNum] != UInt16.MaxValue)
                                validMeasuresNum++;
                        }
                    }
                    else
                    {
                        // Without a summary block the start time is rebuilt from two 16-bit words
                        // in the temperature array, with the high word at index 8177 and the low
                        // word at 8176.
                        this.timeStamp = (UInt32)(this.Temp_16bArray[8177] << 16) | (this.Temp_16bArray[8176]);

                        //Same above ( device recording stopped with USB connected )
                        validMeasuresNum = 0;
                        while (validMeasuresNum < measuresNum && Temp_16bArray[validMeasuresNum] != UInt16.MaxValue)
                            validMeasuresNum++;
                    }

                    // FirstLog keeps DateTimeKind.Utc. Each record time is FirstLog plus i *
                    // samplingTime seconds; for example, with samplingTime 60 the record at i = 3
                    // is 180 s later.
                    FirstLog = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(timeStamp);

                    hrTemperatures = new float[validMeasuresNum];
                    hrTemperatures2 = new float[validMeasuresNum];
                    hrHumidities = new float[validMeasuresNum];

                    // Humidity and second-sensor arrays can be null on models without that
                    // channel; the loop checks each one before use.
                    this.Humidity16bArray = firmware.GETHumidities();
                    this.Records = new List<Record>();
                    for (UInt16 i = 0; i < validMeasuresNum; i++)
                    {
                        // An empty slot inside the counted range gets no Record and keeps 0 in the
                        // hr arrays, so Records can be shorter than validMeasuresNum.
                        if (Temp_16bArray[i] != UInt16.MaxValue)
                        {
                            var r = new Record(FirstLog.AddSeconds(i * samplingTime));
                            hrTemperatures[i] = GetHumanReadableTemperature(this.Temp_16bArray[i]);
                            r.Temp = hrTemperatures[i];
                            if (this.Temp2_16bArray != null)
                            {
                                hrTemperatures2[i] = GetHumanReadableTemperature(this.Temp2_16bArray[i]);
                            }
                            if (Humidity16bArray != null)
                            {
                                hrHumidities[i] = GetHumidity(Humidity16bArray[i]);
                                r.Humidity = hrHumidities[i];
                            }
                            Records.Add(r);
                        }
                    }
                    // Recalculate stats
                    if (deviceStatsArray != null && stats.MaxTemp != UInt16.MaxValue)
                    {
                        maxTemp = GetHumanReadableTemperature(stats.MaxTemp);
                        minTemp = GetHumanReadableTemperature(stats.MinTemp);
                        if (this.Temp2_16bArray != null)
                        {
                            maxTemp2 = GetHumanReadableTemperature(this.stats.MaxTemp2);
                            minTemp2 = GetHumanReadableTemperature(this.stats.MinTemp2);
                        }
                        if (Humidity16bArray != null)
                        {
                            maxRH = GetHumidity(stats.MaxRH);
                            minRH = GetHumidity(stats.MinRH);
                        }
                    }
                    else
                    {
                        // Comparing a float with a null float? yields false, so the == null test
                        // seeds the first value; with zero readings the extremes stay null.
                        for (UInt16 i = 0; i < validMeasuresNum; i++)
                        {
                            if (hrTemperatures[i] > maxTemp || maxTemp == null) maxTemp = hrTemperatures[i];
                            if (hrTemperatures[i] < minTemp || minTemp == null) minTemp = hrTemperatures[i];
                        }

                        if (this.Humidity16bArray != null)
                        {
                            for (UInt16 i = 0; i < validMeasuresNum; i++)
                            {
                                if (hrHumidities[i] > maxRH || maxRH == null) maxRH = hrHumidities[i];
                                if (hrHumidities[i] < minRH || minRH == null) minRH = hrHumidities[i];
                            }
                        }

                        if (this.Temp2_16bArray != null)
                        {
                            for (UInt16 i = 0; i < validMeasuresNum; i++)
                            {
                                if (hrTemperatures2[i] > maxTemp2 || maxTemp2 == null) maxTemp2 = hrTemperatures2[i];
                                if (hrTemperatures2[i] < minTemp2 || minTemp2 == null) minTemp2 = hrTemperatures2[i];
                            }
                        }
                    }
                }     
            }
            catch (Exception e)
            {
                // The exception is only written to the console; fields already assigned earlier in
                // this call keep their new values.
                Console.WriteLine(e.ToString());
                // A logger that could not be read in full is reported as unknown, so no caller
                // acts on its missing data.
                systemStatus = DeviceSystemStates.UNKNOWN;
            }
        }

        //Return human readable temperature (in Temperature Measurement Unit Settings)
        public float HrTemperature(int i)
        {
            // Throws when the last Refresh loaded no readings, since the array is then null; valid
            // indexes run from 0 to ValidMeasuresNum() - 1.
            return hrTemperatures[i];
        }

        public float HrTemperature2(int i)
        {
            // Refresh allocates this array even without a second sensor and leaves it unfilled, so
            // such devices return 0.
            return hrTemperatures2[i];
        }

        /*--------------------------------
         *       SETTER METHODS   
         *--------------------------------*/

        public void SaveSettings()
        {
            // A device without an id is first assigned one; the cached id changes only when that
            // assignment succeeds.
            if (DeviceId == null)
            {
                if (firmware.SETDeviceId())
                    deviceId = firmware.DeviceId;
            }

            uint? devTs;
            devTs = firmware.GETTimestamp();

            // Lock settings, clock and settings are sent in this order, and then the stored
            // readings are erased, so any data still needed must be exported before calling this.
            firmware.SETLockSettings(LockToByteArray());
            firmware.SETCurrentTime();
            firmware.SETSettings(ToByteArray());
            firmware.EraseTemperatures();

            // Blocks the calling thread for 500 ms before returning.
            System.Threading.Thread.Sleep(500);
        }
       
        /*
         * --------------------------------
         * GETTER METHODS
         * --------------------------------
         */
        public DateTime FirstLog { get; private set; }

        /// <summary>
        /// Based on the raw array, so this is false until a Refresh of a STOPPED device returns
        /// second-sensor data.
        /// </summary>
        public Boolean hasSecondSensor { get { return Temp2_16bArray != null; } }

        /// <summary>
        /// Decided by model, not by whether humidity data was read: true only for TH30K and TH20K.
        /// </summary>
        public Boolean hasHumidity()
        {
            Boolean hasHum = false;
            switch (DeviceType)
            {
                case DeviceType.TH30K:
                case DeviceType.TH20K:
                    hasHum = true;
                    break;
                default:
                    hasHum = false;
                    break;
            }
            return hasHum;
        }

        public DeviceSystemStates SystemStatus { get { return systemStatus; } }

        /// <summary>
        /// Null when no readings were loaded.
        /// </summary>
        public float? Max() { return maxTemp; }
        public float? Min() { return minTemp; }

        public float? MinRH() { return minRH; }
        public float? MaxRH() { return maxRH; }

        public float? MaxT2 { get { return maxTemp2; } }
        public float? MinT2 { get { return minTemp2; } }

        public UInt16 ValidMeasuresNum() { return validMeasuresNum; }
        public UInt32 Timestamp() { return timeStamp; }
        /// <summary>
        /// The result is wrapped in a nullable but is never null; an unloaded array throws.
        /// </summary>
        public float? Value(UInt16 i) { return hrTemperatures[i]; }

        public float? BatteryValue { get { return batValue; } }
        public int? BatteryPercentage { get { return batPerc; } }

        public Boolean isMultiuse()
        {
            // Only the value 1 counts as multiuse.
            return (multiuse == 1);
        }

        public String DeviceId { get { return deviceId; } }

        public String FirmwareVersion()
        {
            return fwVersion;
        }

        public Int16 Alarm_max { get { return alarm_max; } }
        public Int16 Alarm_min { get { return alarm_min; } }

        /// <summary>
        /// Applies F = C * 1.8 + 32 when FAHRENHEIT is requested, so 25 becomes 77; for other units
        /// the stored values are returned unchanged. Empty slots appear as 0.
        /// </summary>
        public List<float> GetTemperatureList(TempMU mu)
        {

            List<float> list = new List<float>();

            float temp;
            for(UInt16 i=0; i<validMeasuresNum; i++)
            {
                temp = hrTemperatures[i];
                if(mu == TempMU.FAHRENHEIT)
                {
                    temp = (((temp) * 1.8f) + 32);
                }
                list.Add(temp);
            }

            return list;
        }

        /// <summary>
        /// Same conversion for the second sensor; without one the list holds ValidMeasuresNum()
        /// zeros.
        /// </summary>
        public List<float> GetTemperature2List(TempMU mu)
        {

            List<float> list = new List<float>();

            float temp;
            for (UInt16 i = 0; i < validMeasuresNum; i++)
            {
                temp = hrTemperatures2[i];
                if (mu == TempMU.FAHRENHEIT)
                {
                    temp = (((temp) * 1.8f) + 32);
                }
                list.Add(temp);
            }

            return list;
        }

        /// <summary>
        /// Returns validMeasuresNum values; models without humidity give zeros.
        /// </summary>
        public List<float> GetHumidityList()
        {

            List<float> list = new List<float>();
            for (UInt16 i = 0; i < validMeasuresNum; i++)
            {
                list.Add(hrHumidities[i]);
            }

            return list;
        }



        /// <summary>
        /// Builds a model code from "IP", then M for multiuse or S otherwise, then a type suffix; a
        /// multiuse TH30K gives "IPMH30". A type not listed adds no suffix.
        /// </summary>
        public String GetDeviceDescription()
        {
            var s = "IP";
            s += isMultiuse() ? "M" : "S";
            if (DeviceType == DeviceType.T8K || DeviceType == DeviceType.T_LCD) s += "T8";
            if (DeviceType == DeviceType.TH30K) s += "H30";
            if (DeviceType == DeviceType.TH20K) s += "H20";
            if (DeviceType == DeviceType.T16K) s += "T16";
            if (DeviceType == DeviceType.T8K_DRYICE) s += "T8.ICE";
            if (DeviceType == DeviceType.T8K_BT) s += "T8.BT";
            if (DeviceType == DeviceType.T8K_PT100) s += "T.PT100";

            // Reads the second decimal digit of the serial number and adds ".B" when bit 1 of that
            // digit is set (digits 2, 3, 6, 7); serial 12345 gives ".B". A non-digit leaves ty at
            // 0.
            if (SerialNumber != 0)
            {
                UInt16 ty;
                UInt16.TryParse(SerialNumber.ToString().Substring(1, 1), out ty);
                Boolean sensor = ((ty & 0x02) >> 1) == 1;

                if (sensor) s += ".B";
            }

            return s;
        }

        /// <summary>
        /// Alarm limits by model: PT100 from -200 to 200, dry ice from -80 to 65, and all others
        /// from -40 to 65.
        /// </summary>
        private void SetAlarmsRange()
        {
            switch (DeviceType)
            {
                case DeviceType.T8K_PT100:
                    this.alarm_max = 200;
                    this.alarm_min = -200;
                    break;
                case DeviceType.T8K_DRYICE:
                    this.alarm_max = 65;
                    this.alarm_min = -80;
                    break;
                default:
                    this.alarm_max = 65;
                    this.alarm_min = -40;
                    break;
            }
        }

        /// <summary>
        /// Models not listed use the MCP9808P decoder; the decimal result is narrowed to float at
        /// the end.
        /// </summary>
        public float GetHumanReadableTemperature(UInt16 sensorData)
        {
            Decimal sensorTemp;

            switch (DeviceType)
            {
                case DeviceType.T8K:
                case DeviceType.T_LCD:
                    sensorTemp = Sensor_MCP9808P(sensorData);
                    break;
                case DeviceType.TH30K:
                case DeviceType.TH20K:
                    sensorTemp = Sensor_SHT21(MeasureType.TEMP, sensorData);
                    break;
                case DeviceType.T8K_PT100:
                    sensorTemp = Sensor_Max31865(sensorData);
                    break;
                case DeviceType.T8K_DRYICE:
                    sensorTemp = Sensor_NTC(sensorData);
                    break;
                default:
                    sensorTemp = Sensor_MCP9808P(sensorData);
                    break;
            }

            return (float)sensorTemp;
        }

        /// <summary>
        /// Only TH30K and TH20K decode humidity; other models return 0.
        /// </summary>
        public float GetHumidity(UInt16 sensorData)
        {
            Decimal humidity = 0;

            switch (DeviceType)
            {
                case DeviceType.TH30K:
                case DeviceType.TH20K:
                    humidity = Sensor_SHT21(MeasureType.HUMIDITY, sensorData);
                    break;
            }
            return (float)humidity;
        }

        /// <summary>
        /// Keeps the low 13 bits and uses bit 12 as the sign: high byte * 16 + low byte / 16, minus
        /// 256 when the sign bit is set. Example: 0x0190 gives 16 + 9 = 25.0; 0x1FF0 gives 240 + 15
        /// - 256 = -1.0.
        /// </summary>
        protected Decimal Sensor_MCP9808P(UInt16 sensorData)
        {
            sensorData = (UInt16)(sensorData & 0x1FFF);
            Decimal sensorTemp;
            byte[] array = BitConverter.GetBytes(sensorData);
            if ((sensorData >> 12) > 0)
            {
                array[1] = (byte)(array[1] & 0x0F);
                sensorTemp = ((Decimal)(array[1] << 4)) + ((Decimal)(array[0]) / 16) - 256;
            }
            else
            {
                sensorTemp = ((Decimal)(array[1] << 4)) + ((Decimal)(array[0]) / 16);
            }
            return sensorTemp;
        }

        /// <summary>
        /// Linear scaling of the raw value over 65536 steps. Example: 32768 gives -46.85 + 87.86 =
        /// 41.01 for TEMP and -6 + 62.5 = 56.5 for HUMIDITY.
        /// </summary>
        protected Decimal Sensor_SHT21(MeasureType mt, UInt16 sensorData)
        {
            Decimal humanReadable = 0;
            switch (mt)
            {
                case MeasureType.TEMP:
                    humanReadable = -46.85m + (175.72m * ((Decimal)sensorData / 65536));
                    break;

                case MeasureType.HUMIDITY:
                    humanReadable = -6 + 125 * ((Decimal)sensorData / 65536);
                    break;
            }

            return humanReadable;
        }

        protected Decimal Sensor_Max31865(UInt16  sensorData)
        {
            Decimal sensorTemp = 0;            
            // Same as raw / 64 - 256: 16384 gives 0 and 17024 gives 10.
            sensorTemp = (Decimal)sensorData / 2 / 32 - 256;      //conversion: value/2: MSB 8 value. /32: 5 value 
                       
            return sensorTemp;
        }

        protected Decimal Sensor_NTC(UInt16 sensorData)
        {
            Decimal sensorTemp;
            // The upper 12 bits form the whole part and the low 4 bits, divided by 10, are added
            // to it; 0x0805 gives 128 + 0.5 = 128.5.
            Decimal decimalPart  = (Decimal)(sensorData & 0x000F);
            Decimal bien  = (Decimal)(sensorData>>4);
            Decimal value = bien + decimalPart / 10;

            Decimal R = 470000;
            Decimal R25 = 10000;
            Decimal valuePrec = 4096;
            Decimal firstDiv = R / R25;
            Double T25 = 3892;
            // The value is set against 4096 to form a ratio, which is scaled by R / R25; the
            // natural log of the result goes into the final expression, and 273.15 is subtracted
            // at the end.
            Decimal secondDiv = valuePrec - value;
            Decimal thirdDiv = value / secondDiv;
            Decimal fourthDiv = firstDiv * thirdDiv;
            Double valuen = Math.Log((double)fourthDiv);
            sensorTemp = (Decimal)((298.15 * T25) / (298.15 * valuen + T25) - 273.15);

            return sensorTemp;
        }
        
        public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
        {
            // Unix timestamp is seconds past epoch
            System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            // Unlike FirstLog, which stays in UTC, the result is converted to the machine's local
            // time.
            dtDateTime = dtDateTime.AddSeconds(unixTimeStamp).ToLocalTime();
            return dtDateTime;
        }

        public string AlertToString(SByte alertValue)
        {
            SByte notSet = -128;
            // -128 marks an unset alert and maps to null; any other value becomes its decimal
            // text.
            return alertValue == notSet ? null : alertValue.ToString();
        }

        public UInt16 GetMaxReadings()
        {
            // Fixed reading limits by model; any type not listed gets 8000.
            switch (this.DeviceType)
            {
                case DeviceType.T16K:
                    return 16000;
                case DeviceType.TH30K:
                    return 15000;
                case DeviceType.TH20K:
                    return 10000;
                default:
                    return 8000;
            }
        }

        public string OutputForUpload()
        {
            // Builds newline-separated key=value lines from the cached fields; null battery values
            // print as empty text.
            string s = "";

            s += String.Format("devicetype={0}\n", DeviceType.ToString());
            s += String.Format("deviceid={0}\n", deviceId);

            s += String.Format("prefix={0}\n", serialGroup.ToString());
            s += String.Format("serial={0}\n", serialNumber);

            s += String.Format("timestamp={0}\n", timeStamp);

            s += String.Format("measuresnum={0}\n", measuresNum);
            s += String.Format("validmeasuresnum={0}\n", validMeasuresNum);
            s += String.Format("samplingtime={0}\n", samplingTime);

            s += String.Format("alert_hh={0}\n", AlarmHH);
            s += String.Format("alert_h={0}\n", AlarmH);

            s += String.Format("alert_l={0}\n", AlarmL);
            s += String.Format("alert_ll={0}\n", AlarmLL);

            s += String.Format("startdelay={0}\n", startDelay);

            s += String.Format("multiuse={0}\n", multiuse);
            // The unit enum is written as its integer value.
            s += String.Format("fahrenheit={0}\n", (int)tempUm);

            s += String.Format("nopdf={0}\n", (int)nopdf);
            s += String.Format("txt1={0}\n", CommentFirstRow);
            s += String.Format("txt2={0}\n", CommentSecondRow);

            s += String.Format("batPerc={0}\n", BatteryPercentage);
            s += String.Format("batVal={0}\n", BatteryValue);
            s += String.Format("pcbRev={0}\n", PCBRevision);
            s += String.Format("company={0}\n", Company.ToLower());

            // Each reading is followed by "$", including the last, for example "temp=21.5$22$".
            // With no readings loaded the line is just "temp=".
            s += "temp=";
            if (hrTemperatures != null)
            {
                for (int i = 0; i < hrTemperatures.Length; i++)
                {
                    s += String.Format("{0}$", hrTemperatures[i].ToString());
                }
            }
            s += "\n";
            // The rh line appears only for humidity models and holds no values when no readings
            // were loaded.
            if (hasHumidity())
            {
                s += "rh=";
                if (hrHumidities != null)
                {
                    for (int i = 0; i < hrHumidities.Length; i++)
                    {
                        s += String.Format("{0}$", hrHumidities[i].ToString());
                    }
                }
                s += "\n";
            }
            return s;
        }

        public string OutputForDataflow()
        {
            // Same layout as OutputForUpload but with different key names, an added device_status
            // line and no company line.
            string s = "";

            s += String.Format("device_status={0}\n", SystemStatus.ToString());
            s += String.Format("device_type={0}\n", DeviceType.ToString());
            s += String.Format("production_id={0}\n", deviceId);

            s += String.Format("prefix={0}\n", serialGroup.ToString());
            s += String.Format("serial={0}\n", serialNumber);

            s += String.Format("timestamp={0}\n", timeStamp);

            s += String.Format("measures={0}\n", measuresNum);
            s += String.Format("used_measures={0}\n", validMeasuresNum);
            s += String.Format("sampling_time={0}\n", samplingTime);

            s += String.Format("alert_hh={0}\n", AlarmHH);
            s += String.Format("alert_h={0}\n", AlarmH);

            s += String.Format("alert_l={0}\n", AlarmL);
            s += String.Format("alert_ll={0}\n", AlarmLL);

            s += String.Format("start_delay={0}\n", startDelay);

            s += String.Format("is_multiuse={0}\n", multiuse);
            s += String.Format("temp_mu={0}\n", (int)tempUm);

            s += String.Format("nopdf={0}\n", (int)nopdf);
            s += String.Format("txt1={0}\n", CommentFirstRow);
            s += String.Format("txt2={0}\n", CommentSecondRow);

            s += String.Format("batPerc={0}\n", BatteryPercentage);
            s += String.Format("batVal={0}\n", BatteryValue);
            s += String.Format("pcbRev={0}\n", PCBRevision);

            s += "temp=";
            if (hrTemperatures != null)
            {
                for (int i = 0; i < hrTemperatures.Length; i++)
                {
                    s += String.Format("{0}$", hrTemperatures[i].ToString());
                }
            }
            s += "\n";
            if (hasHumidity())
            {
                s += "rh=";
                if (hrHumidities != null)
                {
                    for (int i = 0; i < hrHumidities.Length; i++)
                    {
                        s += String.Format("{0}$", hrHumidities[i].ToString());
                    }
                }
                s += "\n";
            }
            return s;
        }
    }
}

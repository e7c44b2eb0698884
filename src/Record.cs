/*
 * Holds one logged sample: a timestamp with an optional temperature and humidity. Values a
 * constructor does not set stay null.
 */
using System;
using System.IO.Ports;
using Microsoft.Win32.SafeHandles;
using System.Windows.Forms.DataVisualization.Charting;
using System.Resources;

namespace Zalvalor
{
    class Record
    {
        public Record(System.DateTime datetime)
        {
            Datetime = datetime;
        }

        public Record(System.DateTime datetime, double temp)
        {
            Datetime = datetime;
            Temp = temp;
        }

        public Record(System.DateTime datetime, double temp, double humidity)
        {
            Datetime = datetime;
            Temp = temp;
            Humidity = humidity;
        }

        /// <summary>
        /// Null when the record was built without a temperature; likewise for Humidity.
        /// </summary>
        public double? Temp { get; set; }
        public double? Humidity { get; set; }
        public System.DateTime Datetime { get; set; }

    }
}

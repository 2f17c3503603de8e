/*
 * Extends SerialPort with one method that polls the meter and turns its reply into a MeasureUnit.
 * ReadData writes an empty line, waits one second, blocks until 14 bytes have arrived, and decodes
 * them as ASCII. It then reads fixed positions of the trimmed frame: characters 0–1 choose the
 * type, character 3 the sign, characters 4–8 the digits and characters 9–12 the unit prefix. The
 * port must already be open, or the first write throws.
 */
using System;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Threading;

namespace MAS345_GUI
{
    public class MasSerialPort : SerialPort
    {
        //Mode continous or one shot
        public bool ContinousMode;
        //reads data from serial device and returns MeasureUnit
        public MeasureUnit ReadData()
        {
            DateTime Time;
            MeasureType Type;
            double Value;
            double ValueFactor = 1;
            Byte[] buffer = new Byte[14];
            String Received = "";

            // WriteLine("") sends only the port's NewLine string as the request, and the
            // one-second pause comes before any read.
            WriteLine("");
            Thread.Sleep(1000);
            // A single Read may return fewer than 14 bytes, so it reads until all 14 are in.
            int Count = 0;
            // Read waits up to ReadTimeout, which is infinite unless set, so a meter that sends
            // fewer than 14 bytes blocks this call.
            while (Count < buffer.Length)
            {
                Count += Read(buffer, Count, buffer.Length - Count);
            }

            //parse serial frame
            Received = Encoding.ASCII.GetString(buffer).Trim();

            // Substring throws ArgumentOutOfRangeException if the trimmed frame is shorter than 13
            // characters; any other unit text, such as plain "V", leaves ValueFactor at 1.
            switch(Received.Substring(9,4).TrimStart())
            {
                case "mV":
                case "mA":
                    // ValueFactor carries both the scale factor and the sign, for example "kOhm"
                    // with '-' gives -1000.
                    ValueFactor = 1e-3;
                    break;
                case "MOhm":
                    ValueFactor = 1e6;
                    break;
                case "kOhm":
                    ValueFactor = 1e3;
                    break;
            }

            // Only a '-' at position 3 flips the sign; any other character leaves the value
            // positive.
            if (Received.Substring(3,1).Equals("-"))
            {
                ValueFactor *= -1;
            }

            // The timestamp is taken after the frame arrives, so it is at least one second after
            // the request.
            Time = DateTime.Now;
            switch (Received.Substring(0, 2))
            {
                case "AC":
                    // A final 'A' marks current; any other last character counts as voltage.
                    if (Received[Received.Length - 1].Equals('A'))
                    {
                        Type = MeasureType.AcCurrent;
                    }
                    else
                    {
                        Type = MeasureType.AcVoltage;
                    }
                    break;
                case "DC":
                    if (Received[Received.Length - 1].Equals('A'))
                    {
                        Type = MeasureType.DcCurrent;
                    }
                    else
                    {
                        Type = MeasureType.DcVoltage;
                    }
                    break;
                case "OH":
                    Type = MeasureType.Resistance;
                    break;
                case "DI":
                    Type = MeasureType.Diode;
                    break;
                case "TE":
                    Type = MeasureType.Temperature;
                    break;
                case "CA":
                    Type = MeasureType.Capacity;
                    break;
                // Any unmatched prefix, including a garbled frame, becomes hFe, never Unknown.
                default:
                    Type = MeasureType.hFe;
                    break;
            }

            try
            {
                // The digits sit in characters 4–8; the styles allow a decimal point but no sign
                // or whitespace, hence the Trim, and invariant info fixes '.' as separator.
                Value = Double.Parse(Received.Substring(4, 5).Trim(), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            catch
            {
                // Every parse failure surfaces as InvalidDataException, without the original
                // exception.
                throw new System.IO.InvalidDataException();
            }
            // For example, digits "1.234" with "kOhm" and '-' give -1234.
            Value *= ValueFactor;
            return new MeasureUnit(Time, Type, Value);
        }
    }
}

/*
 * Defines the record for one meter reading: its time, MeasureType and value in base units. Unit
 * and ScaledValueWithUnit derive display text from the type and value on each read.
 * MeasureListItem copies a reading and adds a user comment and colour, starting as empty text and
 * white. Both classes are marked Serializable.
 */
using System;
using System.Linq;

namespace MAS345_GUI
{
    //Describes the measurement
    public enum MeasureType
    {
        /// <summary>
        /// Unknown is first, so default(MeasureType) is Unknown; ReadData never returns it.
        /// </summary>
        Unknown,
        AcCurrent,
        AcVoltage,
        DcCurrent,
        DcVoltage,
        Resistance,
        Diode,
        Temperature,
        Capacity,
        hFe
    }

    //Unit for one measurement event
    [Serializable()]
    public class MeasureUnit
    {
        //time of measurement
        public DateTime Time { get; set; }
        //type of measurement
        public MeasureType Type { get; set; }
        /// <summary>
        /// Holds base units as returned by ReadData, already scaled and signed, for example ohms
        /// rather than kiloohms.
        /// </summary>
        public double Value;
        //returns unit of measurement based on MeasureType
        public string Unit
        {
            get
            {
                // Unknown and hFe match none of the checks and yield an empty string.
                string result = "";
                if ((Type == MeasureType.AcCurrent) || (Type == MeasureType.DcCurrent))
                {
                    result = "A";
                }
                if ((Type == MeasureType.AcVoltage) || (Type == MeasureType.DcVoltage) || (Type == MeasureType.Diode))
                {
                    result = "V";
                }
                if (Type == MeasureType.Temperature)
                {
                    result = "˚C";
                }
                if (Type == MeasureType.Capacity)
                {
                    result = "nF";
                }
                if (Type == MeasureType.Resistance)
                {
                    result = "Ω";
                }
                return result;
            }
        }
        //returns value with unit, ie. Value=1001.0123 Unit=V => result=1.0010123 kV
        public string ScaledValueWithUnit
        {
            get
            {
                string result = "";
                // Only values of 1000 or more are scaled, and only to "k": 1500 Ω gives "1.5 kΩ",
                // 2e6 Ω gives "2000 kΩ", and -1500 stays "-1500 V"; ToString uses the current
                // culture.
                if (Value >= 1000.0)
                    result = (Value / 1000).ToString()+" k"+Unit;
                else
                    result = Value.ToString()+" "+Unit;
                return result;
            }
        }
        public MeasureUnit(DateTime NewTime, MeasureType NewType, double NewValue)
        {
            Time = NewTime;
            Type = NewType;
            Value = NewValue;
        }
        //Copy constructor
        public MeasureUnit(MeasureUnit TheOther) : this(TheOther.Time,TheOther.Type,TheOther.Value)
        {

        }
        /// <summary>
        /// Leaves Time at DateTime.MinValue, Type at Unknown and Value at 0; only subclasses can
        /// call it.
        /// </summary>
        protected MeasureUnit()
        {
        }
    }

    //Wraps MeasureUnit with annotations from user
    [Serializable()]
    public class MeasureListItem : MeasureUnit
    {
        //comment typed by user
        public string ItemComment { get; set; }
        /// <summary>
        /// Starts as White from the constructor.
        /// </summary>
        public System.Drawing.Color ItemColor { get; set; }
        /// <summary>
        /// Time, Type and Value are value types, so later changes to the source reading don't reach
        /// this item.
        /// </summary>
        public MeasureListItem(MeasureUnit TheOther): base(TheOther)
        {
            ItemComment = "";
            ItemColor = System.Drawing.Color.White;
        }
    }
}

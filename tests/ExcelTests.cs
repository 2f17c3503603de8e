/*
 * Checks that ExportToExcel writes a header and one row per reading, in list order. The Excel
 * Application here keeps the cells it is given, and when ScreenUpdating goes back on it writes the
 * sheet name and then each row, tab-separated, to standard output. The test therefore captures
 * Console.Out around the export, and the header is the second output line.
 */
using System;
using System.IO;
using Xunit;

namespace MAS345_GUI.Tests
{
    public class ExcelTests
    {
        //the sheet holds the header and a row per reading
        [Fact]
        public void ExportWritesEveryReading()
        {
            var Output = new StringWriter();
            var Saved = Console.Out;
            using (var Form = new MainForm())
            {
                Form.Readings.Add(new MeasureListItem(new MeasureUnit(DateTime.Now, MeasureType.Resistance, 2000)) { ItemComment = "probe A" });
                Form.Readings.Add(new MeasureListItem(new MeasureUnit(DateTime.Now, MeasureType.DcVoltage, -5)));
                Console.SetOut(Output);
                try
                {
                    Form.ExportToExcel();
                }
                finally
                {
                    Console.SetOut(Saved);
                }
            }
            var Lines = Output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal("Time\tType\tValue\tComment", Lines[1]);
            Assert.EndsWith("\tResistance\t2 kΩ\tprobe A", Lines[2]);
            // The reading without a comment still ends in a tab, since its empty fourth cell is
            // joined too.
            Assert.EndsWith("\tDcVoltage\t-5 V\t", Lines[3]);
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

//forms are made one at a time: Mono's Windows Forms hangs when threads make them at once
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MAS345_GUI.Tests
{
    public class MeterTests
    {
        //repository root, from tests/bin/Debug/net48
        internal static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        //the window's port, with the meter's line settings, reads each kind of frame
        [Fact]
        public void ReadDataParsesMeterFrames()
        {
            var Link = Path.Combine(Path.GetTempPath(), "mas345-test");
            File.Delete(Link);
            var Meter = Process.Start("python3", $"{Root}/stubs/meter.py {Link} \"DC -1.234   V\" \"DC  12.34  mV\" \"OH  1.500kOhm\" \"AC  0.123  mA\" \"DC   O.L    V\"");
            try
            {
                while (!File.Exists(Link))
                    Thread.Sleep(100);
                using (var Form = new MainForm())
                {
                    var Port = Form.Port;
                    Port.PortName = Link;
                    Port.Open();
                    foreach (var (Type, Value) in new[] { (MeasureType.DcVoltage, -1.234), (MeasureType.DcVoltage, 0.01234), (MeasureType.Resistance, 1500), (MeasureType.AcCurrent, 0.000123) })
                    {
                        var Reading = Port.ReadData();
                        Assert.Equal(Type, Reading.Type);
                        Assert.Equal(Value, Reading.Value, 9);
                    }
                    Assert.Throws<InvalidDataException>(() => Port.ReadData());
                }
            }
            finally
            {
                Meter.Kill();
            }
        }
    }
}

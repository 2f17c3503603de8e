/*
 * Drives GraphLabel through three mixes of settings, changed in memory only, and checks the
 * bracketed suffix each time: none when all are off, then comment and time, then date and time.
 */
using System;
using MAS345_GUI.Properties;
using Xunit;

namespace MAS345_GUI.Tests
{
    public class GraphTests
    {
        //labels carry the comment, date and time as the settings ask
        [Fact]
        public void LabelsFollowSettings()
        {
            var Time = new DateTime(2026, 12, 13, 21, 45, 2);
            var Item = new MeasureListItem(new MeasureUnit(Time, MeasureType.Resistance, 1500)) { ItemComment = "probe A" };
            Settings.Default.GraphShowComment = Settings.Default.GraphShowDate = Settings.Default.GraphShowTime = false;
            Assert.Equal(Item.ScaledValueWithUnit, MainForm.GraphLabel(Item));
            Settings.Default.GraphShowComment = Settings.Default.GraphShowTime = true;
            Assert.Equal(Item.ScaledValueWithUnit + " (probe A, 21:45:02)", MainForm.GraphLabel(Item));
            Settings.Default.GraphShowDate = true;
            // An empty comment is dropped even with GraphShowComment on, so only date and time
            // remain.
            Item.ItemComment = "";
            Assert.Equal(Item.ScaledValueWithUnit + " (" + Time.ToShortDateString() + ", 21:45:02)", MainForm.GraphLabel(Item));
        }
    }
}

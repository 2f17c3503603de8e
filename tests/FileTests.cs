/*
 * Round-trips one reading through SaveList and OpenList on a temp file, using a second form so the
 * values can only come from the file. It then checks that opening a file that is not a saved list
 * throws and keeps the loaded list.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace MAS345_GUI.Tests
{
    public class FileTests
    {
        //a saved list opens again whole; a file that isn't a list leaves the list as it was
        [Fact]
        public void SavedListOpensAgain()
        {
            var FileName = Path.GetTempFileName();
            var Item = new MeasureListItem(new MeasureUnit(new DateTime(2026, 12, 13, 21, 45, 2), MeasureType.Resistance, 1500)) { ItemComment = "probe A", ItemColor = Color.Red };
            using (var Form = new MainForm())
            {
                Form.Readings.Add(Item);
                Form.SaveList(FileName);
            }
            using (var Form = new MainForm())
            {
                Form.OpenList(FileName);
                var Opened = Assert.Single(Form.Readings);
                Assert.Equal((Item.Time, Item.Type, Item.Value, Item.ItemComment, Item.ItemColor), (Opened.Time, Opened.Type, Opened.Value, Opened.ItemComment, Opened.ItemColor));
                File.WriteAllText(FileName, "not a list");
                Assert.ThrowsAny<Exception>(() => Form.OpenList(FileName));
                // The same instance shows Readings was not replaced, because the failure comes
                // before the assignment in OpenList.
                Assert.Same(Opened, Assert.Single(Form.Readings));
            }
        }
    }
}

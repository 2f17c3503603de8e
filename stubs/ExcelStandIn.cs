// Stand-in for Excel, a host program with no COM here: one sheet that keeps the cells it is given
// and, when ScreenUpdating is turned back on, writes its name and rows, tab-separated, to standard
// output. `new Application()` makes one (its CoClass).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class ExcelStandIn : Application, Workbooks, Workbook, _Worksheet, Range
    {
        SortedDictionary<int, SortedDictionary<int, object>> Rows = new SortedDictionary<int, SortedDictionary<int, object>>();
        bool Updating = true;

        public bool ScreenUpdating
        {
            get { return Updating; }
            set
            {
                if (value && !Updating)
                {
                    Console.WriteLine(Name);
                    foreach (var Row in Rows.Values)
                        Console.WriteLine(string.Join("\t", Row.Values));
                }
                Updating = value;
            }
        }
        public bool Visible { get; set; }
        public Workbooks Workbooks => this;
        public Workbook Add(object Template) => this;
        public object ActiveSheet => this;
        public Range Cells => this;
        public string Name { get; set; }
        public Range this[object Cell1, object Cell2] => this;
        public Range Columns => this;
        public object AutoFit() => true;
        public IEnumerator GetEnumerator() => new[] { this }.GetEnumerator();

        object Range.this[object RowIndex, object ColumnIndex]
        {
            get { return Rows[(int)RowIndex][(int)ColumnIndex]; }
            set
            {
                if (!Rows.ContainsKey((int)RowIndex))
                    Rows[(int)RowIndex] = new SortedDictionary<int, object>();
                Rows[(int)RowIndex][(int)ColumnIndex] = value;
            }
        }
    }
}

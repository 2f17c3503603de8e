/*
 * Reads a serial multimeter into one binding list, shown as an editable grid and as a point graph.
 * Start runs the BackgroundWorker, whose DoWork loop calls Port.ReadData off the UI thread and
 * hands each result or exception to ReportProgress. The progress handler then runs on the UI
 * thread, adds an item with the current comment and colour, and repaints the graph. Readings is
 * shared by the grid, graph, save, open and Excel export, and OpenList swaps in a new list, so the
 * grid is bound again after it. Graph labels follow application settings, read on each paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using MAS345_GUI.Properties;
using Excel = Microsoft.Office.Interop.Excel;

namespace MAS345_GUI
{
    //Main window: connects to the meter, takes readings, lists and graphs them
    public class MainForm : Form
    {
        //readings shown in the grid and the graph
        internal BindingList<MeasureListItem> Readings = new BindingList<MeasureListItem>();
        //line settings of the meter
        internal MasSerialPort Port = new MasSerialPort { BaudRate = 600, DataBits = 7, Parity = Parity.None, StopBits = StopBits.Two, DtrEnable = true, RtsEnable = false, ReadTimeout = 3000 };
        /// <summary>
        /// ReportProgress needs WorkerReportsProgress; it is how readings and errors reach the UI
        /// thread.
        /// </summary>
        BackgroundWorker Worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        ComboBox PortBox = new ComboBox();
        Button ConnectButton = new Button { Text = "Connect" };
        CheckBox ContinousBox = new CheckBox { Text = "Continuous mode", AutoSize = true };
        Button StartButton = new Button { Text = "Start", Enabled = false };
        TextBox CommentBox = new TextBox { Width = 150 };
        Button ColorButton = new Button { Text = "Colour", BackColor = Color.White };
        Label ValueLabel = new Label { Font = new Font(FontFamily.GenericSansSerif, 24), AutoSize = true };
        Label TypeLabel = new Label { AutoSize = true };
        DataGridView Grid = new DataGridView { Dock = DockStyle.Fill };
        Panel Graph = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
        ToolStripStatusLabel Status = new ToolStripStatusLabel();

        public MainForm()
        {
            Text = "MAS-345";
            Size = new Size(1000, 600);
            PortBox.Items.AddRange(SerialPort.GetPortNames());
            var Bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            Bar.Controls.AddRange(new Control[] { PortBox, ConnectButton, ContinousBox, StartButton, new Label { Text = "Comment:", AutoSize = true }, CommentBox, ColorButton, ValueLabel, TypeLabel });
            var StatusBar = new StatusStrip();
            StatusBar.Items.Add(Status);
            var Split = new SplitContainer { Dock = DockStyle.Fill };
            Split.Panel1.Controls.Add(Grid);
            Split.Panel2.Controls.Add(Graph);
            var Menu = new MenuStrip();
            var FileMenu = new ToolStripMenuItem("File");
            FileMenu.DropDownItems.Add("Open…", null, (s, e) => RunFileJob(new OpenFileDialog(), OpenList));
            FileMenu.DropDownItems.Add("Save…", null, (s, e) => RunFileJob(new SaveFileDialog(), SaveList));
            FileMenu.DropDownItems.Add("Export to Excel", null, (s, e) => Try(ExportToExcel));
            var GraphMenu = new ToolStripMenuItem("Graph");
            var HelpMenu = new ToolStripMenuItem("Help");
            HelpMenu.DropDownItems.Add("About", null, (s, e) => ShowAbout());
            Menu.Items.AddRange(new[] { FileMenu, GraphMenu, HelpMenu });
            // Docking runs in reverse z-order, so Split, added first, is docked last and fills
            // what the bar, status strip and menu leave.
            Controls.AddRange(new Control[] { Split, Bar, StatusBar, Menu });
            Split.SplitterDistance = 450;

            //each label item flips its setting, kept for the next start
            foreach (var Name in new[] { "Comment", "Date", "Time" })
            {
                // Each setting is named GraphShow plus the item's text, e.g. GraphShowDate for
                // Date, the same bool settings GraphLabel reads.
                var Item = new ToolStripMenuItem(Name) { CheckOnClick = true, Checked = (bool)Settings.Default["GraphShow" + Name] };
                Item.CheckedChanged += (s, e) =>
                {
                    Settings.Default["GraphShow" + Name] = Item.Checked;
                    //Mono saves a string setting left at its default as empty
                    Settings.Default.LicenseUrl = Settings.Default.LicenseUrl;
                    Settings.Default.Save();
                    Graph.Invalidate();
                };
                GraphMenu.DropDownItems.Add(Item);
            }
            Graph.Paint += (s, e) => DrawGraph(e.Graphics);

            // Binding to the list makes each Add in the progress handler appear as a new row.
            Grid.DataSource = Readings;
            //only the comment is edited, each row has its item's colour
            Grid.DataBindingComplete += (s, e) =>
            {
                // Runs after every bind, including OpenList's rebind, so the new columns get the
                // same read-only and hidden settings.
                foreach (DataGridViewColumn Column in Grid.Columns)
                    Column.ReadOnly = Column.DataPropertyName != "ItemComment";
                Grid.Columns["ItemColor"].Visible = false;
            };
            // Indexing Readings by row matches only while the grid is bound to this same list;
            // OpenList rebinds after replacing it.
            Grid.CellFormatting += (s, e) => e.CellStyle.BackColor = Readings[e.RowIndex].ItemColor;
            Grid.CellValueChanged += (s, e) => Graph.Invalidate();

            ConnectButton.Click += (s, e) =>
            {
                // Disconnect asks the read loop to stop, then closes the port; the loop only sees
                // the request after its current ReadData returns or fails.
                if (Port.IsOpen)
                {
                    Worker.CancelAsync();
                    Port.Close();
                    Status.Text = "Disconnected";
                }
                else
                {
                    try
                    {
                        Port.PortName = PortBox.Text;
                        Port.Open();
                        Status.Text = "Connected to " + Port.PortName;
                    }
                    catch (Exception Ex)
                    {
                        Status.Text = "Cannot open " + PortBox.Text + ": " + Ex.Message;
                    }
                }
                // Both branches end here, so the button text and Start's enabled state follow the
                // port's real state, including after a failed open.
                ConnectButton.Text = Port.IsOpen ? "Disconnect" : "Connect";
                StartButton.Enabled = Port.IsOpen;
            };
            // The port's flag drives the DoWork loop, so unticking the box mid-run ends the loop
            // after the current reading.
            ContinousBox.CheckedChanged += (s, e) => Port.ContinousMode = ContinousBox.Checked;
            ColorButton.Click += (s, e) =>
            {
                using (var Dialog = new ColorDialog { Color = ColorButton.BackColor })
                    if (Dialog.ShowDialog() == DialogResult.OK)
                        ColorButton.BackColor = Dialog.Color;
            };

            //one reading, or readings until Stop in continuous mode
            StartButton.Click += (s, e) =>
            {
                // The same button is Stop while a run is going; CancelAsync only sets a flag, so
                // the text goes back to Start in RunWorkerCompleted once the loop ends.
                if (Worker.IsBusy)
                {
                    Worker.CancelAsync();
                    return;
                }
                StartButton.Text = "Stop";
                Worker.RunWorkerAsync();
            };
            Worker.DoWork += (s, e) =>
            {
                // Do-while takes a single reading when continuous mode is off; in continuous mode
                // it repeats until cancelled or the flag is cleared, checking only between reads,
                // so a Stop waits for the current read.
                do
                {
                    try
                    {
                        // Errors go out as the progress state instead of being thrown, so one bad
                        // frame neither ends a continuous run nor is lost.
                        Worker.ReportProgress(0, Port.ReadData());
                    }
                    catch (Exception Ex)
                    {
                        Worker.ReportProgress(0, Ex);
                    }
                } while (Port.ContinousMode && !Worker.CancellationPending);
            };
            Worker.ProgressChanged += (s, e) =>
            {
                // UserState holds either a MeasureUnit or an Exception; an error only updates the
                // status bar and adds no row.
                if (e.UserState is Exception Ex)
                {
                    Status.Text = "Reading failed: " + Ex.GetType().Name + " " + Ex.Message;
                    return;
                }
                // Comment and colour are read when each reading arrives, so changes made during a
                // continuous run apply to the next readings.
                var Item = new MeasureListItem((MeasureUnit)e.UserState) { ItemComment = CommentBox.Text, ItemColor = ColorButton.BackColor };
                Readings.Add(Item);
                ValueLabel.Text = Item.ScaledValueWithUnit;
                TypeLabel.Text = Item.Type.ToString();
                Status.Text = "Reading at " + Item.Time;
                Graph.Invalidate();
            };
            Worker.RunWorkerCompleted += (s, e) => StartButton.Text = "Start";
        }

        //asks for a file and runs Job on it
        void RunFileJob(FileDialog Dialog, Action<string> Job)
        {
            // The using disposes the dialog even on Cancel; the job runs inside Try, so a failing
            // save or open ends in a message box.
            using (Dialog)
                if (Dialog.ShowDialog() == DialogResult.OK)
                    Try(() => Job(Dialog.FileName));
        }

        //runs Job, showing a failure in a message box
        void Try(Action Job)
        {
            try
            {
                Job();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, Text);
            }
        }

        //writes the whole list to FileName
        internal void SaveList(string FileName)
        {
            // A List copy is serialized rather than the BindingList, and OpenList casts back to
            // that same List type.
            using (var Stream = File.Create(FileName))
                new BinaryFormatter().Serialize(Stream, Readings.ToList());
        }

        //replaces the list with the one saved in FileName
        internal void OpenList(string FileName)
        {
            // Deserialize and the cast both run before Readings is assigned, so a file that fails
            // either leaves the old list and grid in place.
            using (var Stream = File.OpenRead(FileName))
                Readings = new BindingList<MeasureListItem>((List<MeasureListItem>)new BinaryFormatter().Deserialize(Stream));
            Grid.DataSource = Readings;
            Graph.Invalidate();
        }

        //shows the program's name, version, git build and links
        void ShowAbout()
        {
            var Assembly = typeof(MainForm).Assembly;
            // Reads the commit id the build stamps into the assembly; only its first 8 characters
            // are shown.
            var Build = ((AssemblyGitBuild)Attribute.GetCustomAttribute(Assembly, typeof(AssemblyGitBuild))).gitBuild;
            var Box = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Box.Controls.Add(new Label { Text = "MAS345_GUI " + Assembly.GetName().Version + ", build " + Build.Substring(0, 8), AutoSize = true });
            foreach (var (Name, Url) in new[] { ("Source", Settings.Default.GitHubUrl), ("Home page", Settings.Default.HomePageUrl), ("Licence", Settings.Default.LicenseUrl) })
            {
                var Link = new LinkLabel { Text = Name + ": " + Url, AutoSize = true };
                Link.LinkClicked += (s, e) =>
                {
                    try
                    {
                        //Mono 6.8 finds no browser for a bare URL: xdg-open hands it on
                        Process.Start("xdg-open", Url);
                    }
                    catch (Exception Ex)
                    {
                        MessageBox.Show("No browser could be started: " + Ex.Message, Text);
                    }
                };
                Box.Controls.Add(Link);
            }
            using (var About = new Form { Text = "About MAS345_GUI", Size = new Size(450, 160) })
            {
                About.Controls.Add(Box);
                About.ShowDialog(this);
            }
        }

        //writes the list to a new Excel sheet, a row per reading
        internal void ExportToExcel()
        {
            var App = new Excel.Application();
            App.ScreenUpdating = false;
            var Sheet = (Excel._Worksheet)App.Workbooks.Add(Type.Missing).ActiveSheet;
            App.Visible = true;
            Sheet.Name = "MAS-345";
            var Header = new[] { "Time", "Type", "Value", "Comment" };
            for (int Column = 1; Column <= Header.Length; Column++)
                Sheet.Cells[1, Column] = Header[Column - 1];
            // Row 1 is the header, so reading i goes to row i + 2: with 2 readings, rows 2 and 3
            // are filled and the AutoFit range is A1:D3.
            for (int Row = 2; Row <= Readings.Count + 1; Row++)
            {
                var Item = Readings[Row - 2];
                Sheet.Cells[Row, 1] = Item.Time.ToString();
                Sheet.Cells[Row, 2] = Item.Type.ToString();
                Sheet.Cells[Row, 3] = Item.ScaledValueWithUnit;
                Sheet.Cells[Row, 4] = Item.ItemComment;
            }
            Sheet["A1", "D" + (Readings.Count + 1)].Columns.AutoFit();
            App.ScreenUpdating = true;
        }

        //draws the readings of the newest reading's type, each in its colour and labelled
        void DrawGraph(Graphics Canvas)
        {
            if (Readings.Count == 0)
                return;
            var Newest = Readings[Readings.Count - 1];
            // Only readings of the newest type share one scale; Newest is among them, so Points is
            // never empty.
            var Points = Readings.Where(Item => Item.Type == Newest.Type).ToList();
            // Range is clamped to 1e-12 so equal values don't divide by zero; such points all sit
            // at the bottom.
            double Min = Points.Min(Item => Item.Value), Range = Math.Max(Points.Max(Item => Item.Value) - Min, 1e-12);
            Canvas.DrawString(Newest.Type + " [" + Newest.Unit + "]", Font, Brushes.Black, 10, 10);
            for (int i = 0; i < Points.Count; i++)
            {
                // Points spread evenly from X = 20 to Width - 280, leaving room on the right for
                // labels; width 500 with 3 points gives X = 20, 120, 220, and a single point sits
                // at 20.
                float X = 20 + i * (Graph.Width - 300f) / Math.Max(Points.Count - 1, 1);
                // The highest value maps to Y = 40 and the lowest to Height - 40: with height 480
                // and values 1, 2, 3, value 3 lands at 40, 2 at 240 and 1 at 440.
                float Y = 40 + (float)((1 - (Points[i].Value - Min) / Range) * (Graph.Height - 80));
                using (var Brush = new SolidBrush(Points[i].ItemColor))
                    Canvas.FillEllipse(Brush, X - 5, Y - 5, 10, 10);
                Canvas.DrawEllipse(Pens.Black, X - 5, Y - 5, 10, 10);
                Canvas.DrawString(GraphLabel(Points[i]), Font, Brushes.Black, X + 8, Y - 7);
            }
        }

        //value with unit, then the comment, date and time that the settings ask for
        internal static string GraphLabel(MeasureListItem Item)
        {
            // Notes keep the order comment, date, time; an empty comment is left out even when
            // comments are on, and with no notes no brackets are added.
            var Notes = new List<string>();
            if (Settings.Default.GraphShowComment && !string.IsNullOrEmpty(Item.ItemComment))
                Notes.Add(Item.ItemComment);
            if (Settings.Default.GraphShowDate)
                Notes.Add(Item.Time.ToShortDateString());
            if (Settings.Default.GraphShowTime)
                Notes.Add(Item.Time.ToString("HH:mm:ss"));
            return Item.ScaledValueWithUnit + (Notes.Count > 0 ? " (" + string.Join(", ", Notes) + ")" : "");
        }
    }
}

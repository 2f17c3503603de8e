using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace MAS345_GUI
{
    //Main window: connects to the meter, takes readings and lists them
    public class MainForm : Form
    {
        //readings shown in the grid
        internal BindingList<MeasureListItem> Readings = new BindingList<MeasureListItem>();
        //line settings of the meter
        internal MasSerialPort Port = new MasSerialPort { BaudRate = 600, DataBits = 7, Parity = Parity.None, StopBits = StopBits.Two, DtrEnable = true, RtsEnable = false, ReadTimeout = 3000 };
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
            Controls.AddRange(new Control[] { Grid, Bar, StatusBar });

            Grid.DataSource = Readings;
            //only the comment is edited, each row has its item's colour
            Grid.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn Column in Grid.Columns)
                    Column.ReadOnly = Column.DataPropertyName != "ItemComment";
                Grid.Columns["ItemColor"].Visible = false;
            };
            Grid.CellFormatting += (s, e) => e.CellStyle.BackColor = Readings[e.RowIndex].ItemColor;

            ConnectButton.Click += (s, e) =>
            {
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
                ConnectButton.Text = Port.IsOpen ? "Disconnect" : "Connect";
                StartButton.Enabled = Port.IsOpen;
            };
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
                do
                {
                    try
                    {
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
                if (e.UserState is Exception Ex)
                {
                    Status.Text = "Reading failed: " + Ex.GetType().Name + " " + Ex.Message;
                    return;
                }
                var Item = new MeasureListItem((MeasureUnit)e.UserState) { ItemComment = CommentBox.Text, ItemColor = ColorButton.BackColor };
                Readings.Add(Item);
                ValueLabel.Text = Item.ScaledValueWithUnit;
                TypeLabel.Text = Item.Type.ToString();
                Status.Text = "Reading at " + Item.Time;
            };
            Worker.RunWorkerCompleted += (s, e) => StartButton.Text = "Start";
        }
    }
}

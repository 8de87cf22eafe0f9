/*
 * Drives MainForm by control and handler names to check the serial ports it lists from Plug and
 * Play entity lines, the port and language choices kept for the next start, clearing phone boxes,
 * Bluetooth pairing against a device table and the Ctrl+F12 log window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxvoNor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainFormTests
{
    /// <summary>
    /// Each line is a Caption, a tab and a PNPDeviceID, as in the WMI_PNP_TABLE file; BT5 names the
    /// serial-port service GUID and BT9 another one, yet both are expected in the list.
    /// </summary>
    public const string USB3 = "Silicon Labs CP210x USB to UART Bridge (COM3)\tUSB\\VID_10C4&PID_EA60\\0001";
    public const string BT5 = "Standard Serial over Bluetooth link (COM5)\tBTHENUM\\{00001101-0000-1000-8000-00805F9B34FB}_LOCALMFG&0002\\7&2A1F";
    const string BT9 = "BT Port (COM9)\tBTHENUM\\{0000110E-0000-1000-8000-00805F9B34FB}_0001";
    const string OTHER = "Communications Port (COM1)\tACPI\\PNP0501\\1";
    const string NO_COM = "Silicon Labs CP210x USB to UART Bridge\tUSB\\VID_10C4&PID_EA60\\0002";

    static string[] Captions(MainForm form)
    {
        return Ui.Get<ComboBox>(form, "portCombo").Items.Cast<object>().Select(o => o.ToString()).ToArray();
    }

    [Fact]
    public void StartListsTheMatchedPortsAndFallsBackToAutomatic()
    {
        MainForm form = Ui.Start(USB3, OTHER, BT5, NO_COM, BT9);
        Assert.Equal(new[] { "Automatic", "COM3 (USB)", "COM5 (Bluetooth)", "COM9 (Bluetooth)" }, Captions(form));
        // COM9 is chosen, but a start listing only COM3 cannot restore it, so index 0, Automatic,
        // is expected.
        Ui.Get<ComboBox>(form, "portCombo").SelectedIndex = 3;

        ComboBox restarted = Ui.Get<ComboBox>(Ui.Start(USB3), "portCombo");
        Assert.Equal(0, restarted.SelectedIndex);
    }

    [Fact]
    public void PortChoiceIsKeptForTheNextStart()
    {
        Ui.Get<ComboBox>(Ui.Start(USB3, BT5), "portCombo").SelectedIndex = 2;
        Assert.Equal("COM5 (Bluetooth)", Ui.Get<ComboBox>(Ui.Start(USB3, BT5), "portCombo").SelectedItem.ToString());
        // Setting Automatic back keeps the saved COM5 from carrying into later tests.
        Ui.Get<ComboBox>(Ui.Start(USB3, BT5), "portCombo").SelectedIndex = 0;
    }

    [Fact]
    public void LanguageMenuChangesEveryLabelAndIsKept()
    {
        MainForm form = Ui.Start(USB3);
        try
        {
            Ui.Get<ToolStripMenuItem>(form, "frenchMenu").PerformClick();
            Assert.Equal("Lire", Ui.Get<Button>(form, "readButton").Text);
            Assert.Equal("Ecrire Téléphone 1", Ui.Get<Button>(form, "write1").Text);
            Assert.Equal("Fichier", Ui.Get<ToolStripMenuItem>(form, "fileMenu").Text);
            Assert.Equal("Automatique", Captions(form)[0]);

            Ui.Get<ToolStripMenuItem>(form, "spanishMenu").PerformClick();
            MainForm restarted = Ui.Start(USB3);
            Assert.Equal("Leer", Ui.Get<Button>(restarted, "readButton").Text);
            Assert.Equal("Teléfono 2", Ui.Get<Label>(restarted, "phone2_label").Text);
            Assert.True(Ui.Get<ToolStripMenuItem>(restarted, "spanishMenu").Checked);
        }
        finally
        {
            // The language carries over too, so English is restored even if an assertion fails;
            // the last check shows the first form relabels as well.
            Ui.Get<ToolStripMenuItem>(form, "englishMenu").PerformClick();
        }
        Assert.Equal("Read", Ui.Get<Button>(form, "readButton").Text);
    }

    [Fact]
    public void ClearEmptiesEachPhoneBox()
    {
        MainForm form = Ui.Start(USB3);
        foreach (string n in new[] { "1", "2" })
        {
            // Handler names count phones from 1, box names from 0.
            TextBox box = Ui.Get<TextBox>(form, n == "1" ? "phone0_box" : "phone1_box");
            box.Text = "0612345678";
            box.BackColor = Color.Red;
            Ui.Click(form, "clear" + n + "_Click");
            Assert.Equal("", box.Text);
            Assert.Equal(Color.White, box.BackColor);
        }
    }

    /// <summary>
    /// Rows give a table line (address, name, PIN, paired, serial), the expected message and the
    /// table afterwards: the unpaired RT100 is renamed RT100-V8, paired and given its serial
    /// service, which shows the form's PIN is 1234, as the stub pairs only on an exact PIN match.
    /// </summary>
    [Theory]
    [InlineData(null, "Error|No bluetooth module found", null)]
    [InlineData("AB12\tRT100\t1234\tno\toff", "Success|Device successfully paired !", "AB12\tRT100-V8\t1234\tyes\ton")]
    [InlineData("AB12\tRT100-V8\t1234\tyes\ton", "Error|This device is already paired", "AB12\tRT100-V8\t1234\tyes\ton")]
    [InlineData("AB12\tHeadset\t0000\tno\toff", "Error|Pairing error", "AB12\tHeadset\t0000\tno\toff")]
    public void BluetoothPairsTheChosenDevice(string device, string message, string after)
    {
        // A null table removes BLUETOOTH_DEVICES, so the stub reports no radio.
        string table = null;
        if (device != null)
        {
            table = Path.GetTempFileName();
            File.WriteAllLines(table, new[] { device });
        }
        Environment.SetEnvironmentVariable("BLUETOOTH_DEVICES", table);
        MainForm form = Ui.Start(USB3);
        var seen = Ui.Dialogs(() => Ui.Click(form, "bluetoothToolStripMenuItem_Click"), f => f.DialogResult = DialogResult.OK);
        Assert.Equal(new[] { message }, seen);
        if (after != null)
            Assert.Equal(new[] { after }, File.ReadAllLines(table));
    }

    [Fact]
    public void CtrlF12ShowsTheLog()
    {
        MainForm form = Ui.Start(USB3);
        Ui.Click(form, "clear2_Click");
        Ui.Call(form, "MainForm_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.F12));
        // Single also demands exactly one open log window; closing it before the checks keeps a
        // failed assertion from leaving it open for later tests.
        Form log = Application.OpenForms.OfType<Logger>().Single();
        string[] lines = Ui.Get<TextBox>(log, "textBox1").Lines;
        log.Close();
        Assert.Contains(lines, line => line.StartsWith("preferred: "));
        // The clear click made just before opening the log should be its last line.
        Assert.Equal("click: clear phone 2", lines.Last());
    }
}

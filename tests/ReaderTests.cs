/*
 * Runs MainForm against a SimulatedReader on COM3, configured with the Reader stub's command-line
 * options, through reads, read errors, reader updates and phone writes; Log is searched for lines
 * the Reader stub prints to standard error.
 */
using System.Drawing;
using System.Windows.Forms;
using IxvoNor;
using Xunit;

public class ReaderTests
{
    const string FOUND = "|found a transponder in reader memory";
    const string READY = "|Reader is ready to write, you can disconnect it from the computer";

    static MainForm Start(int port, params string[] pnpEntities)
    {
        MainForm form = Ui.Start(pnpEntities);
        Ui.Get<ComboBox>(form, "portCombo").SelectedIndex = port;
        return form;
    }

    static string Box(MainForm form, string name)
    {
        // Phones come back padded with spaces to 16 characters, hence the trimming.
        return Ui.Get<TextBox>(form, name).Text.TrimEnd();
    }

    static string[] Read(MainForm form)
    {
        return Ui.Dialogs(() => Ui.Click(form, "readButton_Click")).ToArray();
    }

    /// <summary>
    /// Port 1 names COM3 directly; port 0 leaves Automatic, with a Bluetooth COM5 also listed, and
    /// the reader is still expected to be found.
    /// </summary>
    [Theory]
    [InlineData(1)]
    [InlineData(0)]
    public void ReadShowsTheTransponderOnTheChosenPortOrTheFoundOne(int port)
    {
        using (new SimulatedReader("COM3", SimulatedReader.TAG))
        {
            MainForm form = Start(port, MainFormTests.USB3, MainFormTests.BT5);
            Assert.Equal(new[] { FOUND }, Read(form));
            Assert.Equal("773", Box(form, "country_box"));
            Assert.Equal("004294967297", Box(form, "uid_box"));
            Assert.Equal("0612345678", Box(form, "phone0_box"));
            Assert.Equal("+33612345678", Box(form, "phone1_box"));
        }
    }

    /// <summary>
    /// The Reader stub sends the FDX-B block for every status, never the phone block, and with
    /// --bad-phones no UID block either, yet uid_box is expected the same each time, so it comes
    /// from the FDX-B block.
    /// </summary>
    [Theory]
    [InlineData("--bad-phones")]
    [InlineData("--bad-uid")]
    [InlineData("--bad-phones --bad-uid")]
    public void ReadWithoutThePhoneBlockShowsTheIdentityAlone(string status)
    {
        using (new SimulatedReader("COM3", SimulatedReader.TAG + " " + status))
        {
            MainForm form = Start(1, MainFormTests.USB3);
            Assert.Equal(new[] { FOUND }, Read(form));
            Assert.Equal("004294967297", Box(form, "uid_box"));
            Assert.Equal("", Box(form, "phone0_box") + Box(form, "phone1_box"));
        }
    }

    /// <summary>
    /// Empty options give a reader without a transponder, which answers the read with 0x7E; null
    /// creates no reader, as using accepts null; port 0 with no entities lists only Automatic.
    /// </summary>
    [Theory]
    [InlineData("", 1, "Error|No transponder found")]
    [InlineData(null, 1, "Error|No reader found")]
    [InlineData(null, 0, "Error|Error, no serial port found. Please connect RT100v8 and turn it on ...")]
    public void ReadErrorsAreReported(string options, int port, string message)
    {
        using (options == null ? null : new SimulatedReader("COM3", options))
        {
            MainForm form = port == 0 ? Start(0) : Start(port, MainFormTests.USB3);
            Assert.Equal(new[] { message }, Read(form));
        }
    }

    [Fact]
    public void AnOtherApplicationIsUpdatedBeforeTheNextRead()
    {
        using (SimulatedReader reader = new SimulatedReader("COM3", "--app 1 1 " + SimulatedReader.TAG))
        {
            MainForm form = Start(1, MainFormTests.USB3);
            // Starting as application 1 version 1, the reader is updated with four slices instead
            // of being read; the next read then finds the transponder.
            Assert.Equal(new[] { "Success|Reader has been updated, please scan a transponder again" }, Read(form));
            Assert.Contains("unlock after 4 slices", reader.Log);
            Assert.Equal(new[] { FOUND }, Read(form));
        }
    }

    [Fact]
    public void AnUpdateWithAFailedSliceIsReportedAFailure()
    {
        // Slice 2 is answered 0x7E instead of 130, and the unlock is logged after 2 slices: the
        // form stops sending at the failed slice but still unlocks.
        using (SimulatedReader reader = new SimulatedReader("COM3", "--app 1 1 --bad-slice 2 " + SimulatedReader.TAG))
        {
            Assert.Equal(new[] { "Error|Failed to update" }, Read(Start(1, MainFormTests.USB3)));
            Assert.Contains("unlock after 2 slices", reader.Log);
        }
    }

    [Fact]
    public void WriteNeedsAReadFirst()
    {
        MainForm form = Start(1, MainFormTests.USB3);
        Ui.Get<TextBox>(form, "phone0_box").Text = "0611";
        Assert.Equal(new[] { "Error|You need to read a transponder first" }, Ui.Dialogs(() => Ui.Click(form, "write1_Click")));
    }

    [Fact]
    public void WrittenPhonesReachTheTransponder()
    {
        using (SimulatedReader reader = new SimulatedReader("COM3", SimulatedReader.TAG))
        {
            MainForm form = Start(1, MainFormTests.USB3);
            Read(form);
            TextBox phone0 = Ui.Get<TextBox>(form, "phone0_box"), phone1 = Ui.Get<TextBox>(form, "phone1_box");

            // Position 7 may not hold '+', as PhoneNumberTests checks, so only phone1 turns red
            // and no write reaches the reader.
            phone1.Text = "0612 34+5";
            Assert.Equal(new[] { "Error|Bad value" }, Ui.Dialogs(() => Ui.Click(form, "write_both_Click")));
            Assert.Equal(Color.Red, phone1.BackColor);
            Assert.Equal(Color.White, phone0.BackColor);
            Assert.DoesNotContain("write", reader.Log);

            // Empty means a filler 0600; after re-reading, only the written boxes are checked,
            // since the other box shows what the transponder already held.
            foreach (string[] step in new[] { new[] { "write1_Click", "0611", "" }, new[] { "write2_Click", "", "0622" }, new[] { "write_both_Click", "+3363", "0644" } })
            {
                phone0.Text = step[1] == "" ? "0600" : step[1];
                phone1.Text = step[2] == "" ? "0600" : step[2];
                Assert.Equal(new[] { READY }, Ui.Dialogs(() => Ui.Click(form, step[0])));
                Assert.Equal(new[] { FOUND }, Read(form));
                if (step[1] != "")
                    Assert.Equal(step[1], Box(form, "phone0_box"));
                if (step[2] != "")
                    Assert.Equal(step[2], Box(form, "phone1_box"));
            }
            // write_both uses the 16-byte selector 2, which the Reader stub logs as phone 1+2.
            Assert.Contains("write: phone 1+2", reader.Log);
        }
    }
}

using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace IxvoNor
{
    public partial class ApplicationLoader : Form
    {
        private const byte CMD_LOCK = 0;
        private const byte CMD_LOAD_SLICE = 1;
        private const byte CMD_UNLOCK = 2;
        private const int ANS_LOCK = 129;
        private const int ANS_LOAD_SLICE = 130;
        private const int ANS_UNLOCK = 131;

        public RTComm comm;
        public int res = -1;

        public ApplicationLoader()
        {
            InitializeComponent();
        }

        private void ApplicationLoader_Shown(object sender, EventArgs e)
        {
            send();
        }

        public void send()
        {
            byte[] app = IxvoNor.Properties.Resources.VM14_torsavik;
            byte[] cmd_unlock = { CMD_UNLOCK };
            MemoryStream buffer;

            buffer = new MemoryStream();
            buffer.WriteByte(CMD_LOCK);
            buffer.Write(app, 0, 16);
            comm.send_raw_command(buffer.ToArray());

            richTextBox1.AppendText("sending application ...\n");

            // ask application to lock itself into flash memory now
            int answer = comm.ReadByte();
            if (answer != ANS_LOCK)
            {
                richTextBox1.AppendText(answer + "\n");
                richTextBox1.AppendText("error, lock command failed ...\n");
                Thread.Sleep(1000);
                Close();
                // The form is closed after a one-second pause so the error stays readable; res is
                // left at -1.
                return;
            }

            int start = Environment.TickCount;

            richTextBox1.AppendText("reader is locked, starting to send bytes ...\n");
            // The image is a 16-byte header, sent with the lock command, followed by 80-byte
            // slices. Integer division: a 16 + 800 + 30 byte image gives 10 slices.
            int slices = (app.Length - 16) / 80;
            // One extra step beyond the slice count is kept for the unlock reply, so the bar fills
            // completely only after a successful unlock.
            progressBar1.Maximum = slices + 1;
            bool failed = false;
            for (int i = 0; i < slices; i++)
            {
                buffer = new MemoryStream();
                buffer.WriteByte(CMD_LOAD_SLICE);
                buffer.Write(app, 16 + 80 * i, 80);
                comm.send_raw_command(buffer.ToArray());
                answer = comm.ReadByte();
                if (answer != ANS_LOAD_SLICE)
                {
                    richTextBox1.AppendText("error, load slice command failed ...\n");
                    // After a failed slice the unlock is still sent, so the reader is never left
                    // in the locked state by this method, but the update is not reported a success.
                    failed = true;
                    break;
                }
                progressBar1.Value = i + 1;
            }

            // Taken before the unlock, so the reported time covers only the lock reply and the
            // slices.
            int ulck = Environment.TickCount;

            // ask application to unlock itself by rebooting
            richTextBox1.AppendText("unlocking application ... ");
            comm.send_raw_command(cmd_unlock);
            answer = comm.ReadByte();
            if (answer == ANS_UNLOCK && !failed)
            {
                progressBar1.Value = progressBar1.Maximum;
                richTextBox1.AppendText("success.\n");

                richTextBox1.AppendText("Took " + (ulck - start) + " ms.\n");

                // Callers read this field after the form closes: 0 means every slice and the
                // unlock were acknowledged, and it keeps its initial -1 on any failure.
                this.res = 0;
            }
            else
            {
                richTextBox1.AppendText("error.\n");
            }

            Thread.Sleep(1000);
            Close();
        }
    }
}

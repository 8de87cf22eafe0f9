/*
 * Reads and writes a tag's identity and two stored phone numbers through a reader on a serial
 * port, in a localized WinForms window. A read opens the chosen port, or tries the detected ports
 * in priority order, and checks that the reader runs the expected application, uploading it if
 * not. It then decodes the returned identity bytes and phone numbers into the text boxes. The
 * bytes from the last read are kept in m_fdxb and m_uid, and every write sends them back with the
 * edited numbers. So a read must succeed before any write is allowed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Management;
using IxvoNor.Properties;

using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

using System.Diagnostics;
using System.Drawing;
using System.Threading;

namespace IxvoNor
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// When true, each phone is shown as a fixed 7-character prefix box plus a 9-character
		/// number box, and written with that prefix put back in front.
		/// </summary>
		public static bool FRENCH_MODE = false;
		/// <summary>
		/// Background colour that also acts as state: a phone box with this colour holds a number
		/// read with a prefix other than "   +330", and writing it is refused until the user clears
		/// or re-enters it.
		/// </summary>
		public static Color DISABLED_COLOR = Color.LightGray;

		/// <summary>
		/// Compared with the id and version reported by the reader after each ping; any mismatch
		/// triggers an application upload instead of the requested operation.
		/// </summary>
		const int TORSAVIK_APPLICATION_ID = 2;
		const int TORSAVIK_APPLICATION_VERSION = 4;

		// res:
		const int SUCCESS				= 0;
		const int ERROR_OPENING_PORT	= 1;
		const int ERROR_NO_READER_FOUND	= 2;
		const int ERROR_NO_TRANSPONDER_FOUND = 3;
		/// <summary>
		/// Used when the user has already been told the outcome by a dialog (application update, or
		/// the ready-to-write prompt), so the caller shows no further message.
		/// </summary>
		const int FAILED_BUT_SILENT		= 4;
		const int ERROR_UNKNOWN			= 5;
		const int ERROR_UNEXPECTED_ANSWER = 6;

		// operation result
		byte[] m_uid;
		/// <summary>
		/// Left null until a read returns a known status, so do_write can refuse to write before a
		/// read has succeeded.
		/// </summary>
		byte[] m_fdxb;

		// main
		public void init()
		{
			// Lang must be set up before setLanguage and updateCombo look up any text.
			Lang.init();

			int lg = Settings.Default.Language;
			setLanguage(lg);
			updateCombo();

			// The saved port is matched by caption; if nothing matches, for example after the
			// automatic entry's caption changed with the language, the fallback below selects
			// index 0, which is the automatic entry as well.
			string pref = Settings.Default.Serial;
			Logger.log("preferred: " + pref);
			int sel = -1;
			for(int i=0; i< this.portCombo.Items.Count; i++)
			{
				PortInfo pi = (PortInfo) this.portCombo.Items[i];
				if(pi.caption == pref)
				{
					sel = i;
					break;
				}
			}
			if(sel != -1)
			{
				this.portCombo.SelectedIndex = sel;
			}
			else
			{
				// Index 0 always exists because updateCombo always inserts the automatic entry
				// first; setting it also fires portCombo_SelectedIndexChanged, which saves the
				// choice again.
				this.portCombo.SelectedIndex = 0;
			}

			reset_boxes();
			if (FRENCH_MODE)
			{
				phone0_prefix.Visible = true;
				phone1_prefix.Visible = true;
				phone0_box.MaxLength = 9;
				phone1_box.MaxLength = 9;
				Text += " (France)";
			}
			else
			{
				// Outside French mode the prefix boxes are hidden and each number box takes their
				// place and width: at the designer sizes the box moves from x=98 to x=17 and grows
				// from 120 to 202 pixels.
				phone0_prefix.Visible = false;
				phone1_prefix.Visible = false;
				phone0_box.Location = phone0_prefix.Location;
				phone0_box.Width += phone0_prefix.Width;
				phone1_box.Location = phone1_prefix.Location;
				phone1_box.Width += phone1_prefix.Width;
			}
			// Lets the form see Ctrl+F12 in MainForm_KeyDown even while a text box has focus.
			this.KeyPreview = true;
		}

		public MainForm()
		{
			InitializeComponent();
			try
			{
				// A failure here is logged and reported, but the form is still shown, possibly
				// with an empty port list.
				this.init();
			}
			catch(Exception e)
			{
				Logger.log("init failed: "+e.Message +", " + e.StackTrace);
				MessageBox.Show("Error: Initialization failed.");
			}
		}

		// methods
		private void reset_boxes()
		{
			this.country_box.Clear();
			this.uid_box.Clear();
			this.phone0_box.Clear();
			this.phone1_box.Clear();
		}

		private void updateCombo()
		{
			// Rebuilds the list from scratch: index 0 is a placeholder meaning "search all ports",
			// followed by every detected port.
			PortInfo[] ports = RTComm.getPorts();
			portCombo.Items.Clear();
			PortInfo pi = new PortInfo();
			pi.caption = Lang.get(Lang.AUTOMATIC);
			portCombo.Items.Add(pi);
			foreach (PortInfo p in ports)
			{
				portCombo.Items.Add(p);
			}
		}

		// language
		public void setLanguage(int index)
		{
			Lang.setLanguage(index);
			
			fileMenu.Text = Lang.get(Lang.MENU_FILE);
			exitMenu.Text = Lang.get(Lang.MENU_EXIT);
			languageMenu.Text = Lang.get(Lang.MENU_LANGUAGE);

			// During init the combo is still empty, so this runs only on later language changes;
			// the entry is replaced rather than edited so the combo box redraws its text.
			if (portCombo.Items.Count > 0)
			{
				PortInfo pi = new PortInfo();
				pi.caption = Lang.get(Lang.AUTOMATIC);
				portCombo.Items[0] = pi;
			}

			identificationLabel.Text = Lang.get(Lang.IDENTIFICATION);
			phone1_label.Text = Lang.get(Lang.PHONE1);
			phone2_label.Text = Lang.get(Lang.PHONE2);
			configurationBox.Text = Lang.get(Lang.CONFIGURATION);
			readButton.Text = Lang.get(Lang.READ);
			write1.Text = Lang.get(Lang.WRITE) + " " + Lang.get(Lang.PHONE1);
			write2.Text = Lang.get(Lang.WRITE) + " " + Lang.get(Lang.PHONE2);

			clear1.Text = Lang.get(Lang.CLEAR);
			clear2.Text = Lang.get(Lang.CLEAR);
			write_both.Text = Lang.get(Lang.WRITE_PHONES);

			// Menu indices 0, 1 and 2 match the values passed by the three language menu handlers
			// and stored in settings.
			englishMenu.Checked = (index == 0);
			frenchMenu.Checked = (index == 1);
			spanishMenu.Checked = (index == 2);

			Settings.Default.Language = index;
			Settings.Default.Save();
		}

		// display
		private void display_fdxb(byte[] fdxb)
		{
			// uid
			long uid = 0;
			// The identifier is 38 bits: the low 6 bits of byte 4 above bytes 3..0. Its maximum,
			// 274877906943, has exactly 12 digits, so the format below always gives a fixed width.
			uid |= ((long)(fdxb[4]) << 32) & 0x0000003F00000000;
			uid |= ((long)(fdxb[3]) << 24) & 0x00000000FF000000;
			uid |= ((long)(fdxb[2]) << 16) & 0x0000000000FF0000;
			uid |= ((long)(fdxb[1]) << 8) & 0x000000000000FF00;
			uid |= (long)(fdxb[0]) & 0x00000000000000FF;
			uid_box.Text = String.Format("{0:000000000000}", uid);

			// country
			int country = ((fdxb[5] << 2) | ((fdxb[4] >> 6) & 0x03));
			// The country is 10 bits, byte 5 above the top two bits of byte 4. Example:
			// byte5=0x3E, byte4=0xC1 gives 62<<2 | 3 = 251, shown "251"; values up to 1023 can use
			// four digits.
			country_box.Text = String.Format("{0:000}", country);
		}

		private void display_phones(byte[]buffer)
		{
			// The buffer holds two 8-byte encoded phones, the first at offset 0 and the second at
			// offset 8.
			string phone0 = PhoneNumber.read_from(buffer, 0);
			string phone1 = PhoneNumber.read_from(buffer, 8);
			if (FRENCH_MODE)
			{
				// Splits the decoded text into a 7-character prefix and a 9-character number;
				// Substring throws if the decoded string is shorter than 16 characters.
				phone0_prefix.Text = phone0.Substring(0, 7);
				phone0_box.Text = phone0.Substring(7, 9);

				phone1_prefix.Text = phone1.Substring(0, 7);
				phone1_box.Text = phone1.Substring(7, 9);

				// Only the default prefix leaves the box editable; any other prefix greys the box
				// so the number cannot be written back under the fixed prefix.
				phone0_box.BackColor = (phone0_prefix.Text == "   +330") ? Color.White : DISABLED_COLOR;
				phone1_box.BackColor = (phone1_prefix.Text == "   +330") ? Color.White : DISABLED_COLOR;
			}
			else
			{
				phone0_box.Text = phone0;
				phone1_box.Text = phone1;
			}
		}

		// menus
		void exitMenu_Click(object sender, EventArgs e)
		{
			Close();
		}

		// phones
		private void tel1_box_Enter(object sender, EventArgs e)
		{
			if (FRENCH_MODE)
			{
				// Entering a greyed box discards the foreign number and resets the prefix, so the
				// user starts a new number under the default prefix.
				if (phone0_box.BackColor == DISABLED_COLOR)
				{
					phone0_prefix.Text = "   +330";
					phone0_box.Clear();
				}
			}
			phone0_box.BackColor = Color.White;
		}

		private void tel2_box_Enter(object sender, EventArgs e)
		{
			if (FRENCH_MODE)
			{
				if (phone1_box.BackColor == DISABLED_COLOR)
				{
					phone1_prefix.Text = "   +330";
					phone1_box.Clear();
				}
			}
			phone1_box.BackColor = Color.White;
		}

		private void clear1_Click(object sender, EventArgs e)
		{
			Logger.log("click: clear phone 1");
			if (FRENCH_MODE)
			{
				// Unlike entering the box, clearing resets the prefix only when the box was
				// greyed; the box is cleared and made editable in every case.
				if (phone0_box.BackColor == DISABLED_COLOR)
				{
					phone0_prefix.Text = "   +330"; 
				}
			}
			phone0_box.Clear();
			phone0_box.BackColor = Color.White;
		}

		private void clear2_Click(object sender, EventArgs e)
		{
			Logger.log("click: clear phone 2");
			if (FRENCH_MODE)
			{
				if (phone1_box.BackColor == DISABLED_COLOR)
				{
					phone1_prefix.Text = "   +330";
				}
			}
			phone1_box.Clear();
			phone1_box.BackColor = Color.White;
		}

		// language menu
		void englishMenu_Click(object sender, EventArgs e)
		{
			setLanguage(0);
		}

		void frenchMenu_Click(object sender, EventArgs e)
		{
			setLanguage(1);
		}

		void spanishMenu_Click(object sender, EventArgs e)
		{
			setLanguage(2);
		}

		// read & write
		private void send_application(RTComm comm)
		{
			// Runs as a modal dialog on the already opened connection; the caller closes the port
			// only after this returns.
			ApplicationLoader al = new ApplicationLoader();
			al.Text = Lang.get(Lang.APP_UPDATING);
			al.StartPosition = FormStartPosition.CenterParent;
			al.comm = comm;

			al.ShowDialog();
			// A result of 0 is taken as a successful upload; any other value is reported as an
			// update error.
			if (al.res==0)
			{
				MessageBox.Show(Lang.get(Lang.APP_UPDATED), Lang.get(Lang.SUCCESS));
			}
			else 
			{
                MessageBox.Show(Lang.get(Lang.APP_UPDATE_ERROR), Lang.get(Lang.ERROR));				
			}
		}

		// validation
		private int check_phone(TextBox box)
		{
			// Trailing spaces are removed from the box itself, so the text that is later
			// serialized is the trimmed one.
			box.Text = box.Text.TrimEnd();
			char[] cs = box.Text.ToCharArray();
			// Each character is checked against its position; the first invalid one turns the box
			// red and stops. Empty text passes.
			for(int i=0; i<cs.Length; i++)
			{
				if(!PhoneNumber.is_valid_char(i, cs[i]))
				{
					box.BackColor = Color.Red;
					return(1);
				}
			}
			box.BackColor = Color.White;
			return 0;
		}

		private int check_values()
		{
			int res = 0; 
			// Bitwise OR rather than a short-circuit, so both boxes are validated and coloured
			// even when the first one fails.
			res |= check_phone(phone0_box);
			res |= check_phone(phone1_box);
			return res;
		}

		// on port
		// res = 0 if read ok
		// res = 1 if error opening port
		// res = 2 if no reader found
		// res = 3 if no transpoder found
		// res = 4 if application has been updated

		private int send_read_on(string pname)
		{
			Logger.log("read: port = " +  pname);
			int res = ERROR_UNKNOWN;
			// Each attempt uses a new connection that is closed on every return path after a
			// successful open.
			RTComm comm = new RTComm();
			if (!comm.open(pname))
			{
				Logger.log("read: open failed");   
				return ERROR_OPENING_PORT;
			}

			if (!comm.ping(TORSAVIK_APPLICATION_ID))
			{
				Logger.log("read: ping failed");   
				comm.close();
				return ERROR_NO_READER_FOUND;
			}
			AppInfo ai = comm.get_loaded_application();
			if (ai == null || ((ai.id != TORSAVIK_APPLICATION_ID) || (ai.version != TORSAVIK_APPLICATION_VERSION)))
			{
				Logger.log("read: bad application -> updating ...");   
				this.send_application(comm);
				comm.close();
				return FAILED_BUT_SILENT;
			}
			Logger.log("read: sending command");   
			try
			{
				comm.send_command(new byte[] { 0x00 });
				// Cleared before the reply is read, so an exception or a non-success status leaves
				// writes blocked until a new read succeeds.
				m_fdxb = null;
				int value = comm.ReadByte();
				Logger.log("read: received = " + value.ToString("X2"));
				if (value == 0x10) // ALL ok. incl. UID + phones
				{
					m_fdxb = new byte[8];
					byte[] phones = new byte[16];
					m_uid = new byte[4];
					// The pause lets the payload arrive before it is read. The payload order is 8
					// identity bytes, then 16 phone bytes, then 4 UID bytes.
					Thread.Sleep(750);
					comm.Read(m_fdxb, 0, m_fdxb.Length);
					comm.Read(phones, 0, phones.Length);
					comm.Read(m_uid, 0, m_uid.Length);
					display_fdxb(m_fdxb);
					display_phones(phones);
					res = SUCCESS;
				}
				else if (value == 0x11) // phones bad, uid ok
				{
					// With bad phones only the identity block follows; m_uid is left null and a
					// later write sends four zero bytes in its place.
					m_fdxb = new byte[8];
					m_uid = null;
					Thread.Sleep(750);
					comm.Read(m_fdxb, 0, m_fdxb.Length);
					reset_boxes();
					display_fdxb(m_fdxb);
					res = SUCCESS;
				}
				else if (value == 0x12) // phones ok, but reading UID failed !!!
				{
					// Here the UID block follows the identity bytes directly, with no phone block
					// between them; the phone boxes stay empty.
					m_fdxb = new byte[8];
					m_uid = new byte[4];
					Thread.Sleep(750);
					comm.Read(m_fdxb, 0, m_fdxb.Length);
					comm.Read(m_uid, 0, m_uid.Length);
					reset_boxes();
					display_fdxb(m_fdxb);
					res = SUCCESS;
				}
				else if (value == 0x13) // phones and UID bad
				{
					m_fdxb = new byte[8];
					m_uid = null;
					Thread.Sleep(750);
					comm.Read(m_fdxb, 0, m_fdxb.Length);
					reset_boxes();
					display_fdxb(m_fdxb);
					res = SUCCESS;
				}
				else if (value == 0x7E)
				{
					// No identity bytes are read for this or any other status, so m_fdxb stays
					// null.
					res = ERROR_NO_TRANSPONDER_FOUND;
				}
				else
				{
					res = ERROR_UNEXPECTED_ANSWER;
				}
			}
			catch(Exception e)
			{
				// Any exception leaves res as ERROR_UNKNOWN; the port is still closed below.
				Logger.log("read: got an exception : " + e.Message +", " + e.StackTrace);
			}
			comm.close();
			return (res);
		}

		// event handlers
		private void readButton_Click(object sender, EventArgs e)
		{
			Logger.log("click: read");
			int res = 0;

			Cursor = Cursors.WaitCursor;
            reset_boxes();
            
			// Index 0 is the automatic entry added by updateCombo.
			if(portCombo.SelectedIndex == 0) // automatic search
			{
				PortInfo[] ports = RTComm.getPorts();
				if(ports.Length == 0)
				{
					MessageBox.Show(Lang.get(Lang.ERROR_NO_PORT), Lang.get(Lang.ERROR));
					Cursor = Cursors.Default;
					return;
				}

				// sort the list:
				List<PortInfo> l = new List<PortInfo>();

				// highest prio is wired:
				foreach (PortInfo _p in ports)
				{
					// Ports are tried wired first, then USB, then Bluetooth. The Contains checks
					// keep a port listed once when it matches several rules, and a port that
					// matches none of them is never tried.
					if (_p.wired && !l.Contains(_p))
					{
						l.Add(_p);
					}				
				}

				// next is USB:
				foreach (PortInfo _p in ports)
				{
					if (_p.bus == Bus.USB && !l.Contains(_p))
					{
						l.Add(_p);
					}
				}

				// then is bluetooth:
				foreach (PortInfo _p in ports)
				{
					if ((_p.bus == Bus.Bluetooth) && !l.Contains(_p))
					{
						l.Add(_p);
					}
				}

				// we test on each port the phone reader 
				foreach (PortInfo p in l)
				{
					// Only open and ping failures move on to the next port; any other result,
					// including a missing transponder, means a reader answered there, so the
					// search stops. If every port fails, res holds the last port's error.
					res = send_read_on(p.name);

					// we stop if not an error "port cannot be opened", "the reader was not found"
					if (res != ERROR_OPENING_PORT && res != ERROR_NO_READER_FOUND)
					{
						// Marks the answering port with the flag the first pass sorts on.
						p.wired = true;
						break;
					}
				}
			}
			else // use on the selected port
			{
				PortInfo p = (PortInfo)portCombo.SelectedItem;
				res = send_read_on(p.name);
			}

			Logger.log("read: res = " + res);
			// Clears any partly filled boxes, for example the identity already shown before an
			// exception.
			if(res != SUCCESS)
			{
				reset_boxes();
			}

			if (res == SUCCESS)
			{
                System.Media.SystemSounds.Asterisk.Play();
				MessageBox.Show(Lang.get(Lang.FOUND_IN_MEMORY));
			}
			else if (res == ERROR_NO_TRANSPONDER_FOUND)
			{
				System.Media.SystemSounds.Hand.Play();
				MessageBox.Show(Lang.get(Lang.ERROR_NO_TRANSPONDER), Lang.get(Lang.ERROR));
			}
			else if (res == ERROR_UNEXPECTED_ANSWER)
			{
				System.Media.SystemSounds.Hand.Play();
				MessageBox.Show(Lang.get(Lang.ERROR_UNEXPECTED_ANSWER), Lang.get(Lang.ERROR));
			}
			else if (res == ERROR_UNKNOWN)
			{
				System.Media.SystemSounds.Hand.Play();
				MessageBox.Show(Lang.get(Lang.ERROR_UNKNOWN), Lang.get(Lang.ERROR));
			}
			else if (res != FAILED_BUT_SILENT)
			{
				// Reached for opening and reader-not-found errors.
				System.Media.SystemSounds.Hand.Play();
				MessageBox.Show(Lang.get(Lang.ERROR_NO_READER), Lang.get(Lang.ERROR));
			}
				
			Cursor = Cursors.Default;
		}

		private void write1_Click(object sender, EventArgs e)
		{
			Logger.log("click: write phone 1");
			if (FRENCH_MODE && phone0_box.BackColor == DISABLED_COLOR)
			{
				MessageBox.Show("Numéro français requis !", Lang.get(Lang.ERROR));
				return;
			}
			if (check_phone(phone0_box) != 0)
			{
				MessageBox.Show(Lang.get(Lang.BAD_VALUE), Lang.get(Lang.ERROR));
				return;
			}
			do_write(0);
		}

		private void write2_Click(object sender, EventArgs e)
		{
			Logger.log("click: write phone 2");
			if (FRENCH_MODE && phone1_box.BackColor == DISABLED_COLOR)
			{
				MessageBox.Show("Numéro français requis !", Lang.get(Lang.ERROR));
				return;
			}
			if (check_phone(phone1_box) != 0)
			{
				MessageBox.Show(Lang.get(Lang.BAD_VALUE), Lang.get(Lang.ERROR));
				return;
			}
			do_write(1);
		}

		private byte[] phone_serialize(int no)
		{
			byte[] cmd = null;
			// In French mode the fixed prefix is put back so the string has the full 16-character
			// form that display_phones splits. Example: "612345678" becomes "   +330612345678".
			string tel0 = (FRENCH_MODE) ? "   +330" + phone0_box.Text : phone0_box.Text;
			string tel1 = (FRENCH_MODE) ? "   +330" + phone1_box.Text : phone1_box.Text;
			// The first byte selects the target: 0 for phone 1, 1 for phone 2, 2 for both. Each
			// phone takes 8 bytes after it, so a single phone gives 9 bytes and both give 17.
			if (no == 0)
			{
				cmd = new byte[9];
				cmd[0] = 0x00;
				PhoneNumber.write_to(tel0, cmd, 1);
			}
			else if (no == 1)
			{
				cmd = new byte[9];
				cmd[0] = 0x01;
				PhoneNumber.write_to(tel1, cmd, 1);
			}
			else if (no == 2)
			{
				cmd = new byte[17];
				cmd[0] = 0x02;
				PhoneNumber.write_to(tel0, cmd, 1);
				PhoneNumber.write_to(tel1, cmd, 9);
			}
			// Stays null for any number other than 0, 1 or 2.
			return (cmd);
		}

		// read & write
		// res = 0 if read ok
		// res = 1 if error opening port
		// res = 2 if no reader found
		// res = 3 if no transpoder found
		// res = 4 if application has been updated
		private int send_write_on(string pname, int no)
		{
			Logger.log("write: port = " + pname + ", no = " + no);
			int res = ERROR_UNKNOWN;
			RTComm comm = new RTComm();
			if (!comm.open(pname))
			{
				Logger.log("write: open failed");
				return ERROR_OPENING_PORT;
			}

			if (!comm.ping(TORSAVIK_APPLICATION_ID))
			{
				Logger.log("write: ping failed");
				comm.close();
				return ERROR_NO_READER_FOUND;
			}
			AppInfo ai = comm.get_loaded_application();
			if (ai == null || ((ai.id != TORSAVIK_APPLICATION_ID) || (ai.version != TORSAVIK_APPLICATION_VERSION)))
			{
				Logger.log("write: bad application -> updating ...");
				this.send_application(comm);
				comm.close();
				return FAILED_BUT_SILENT;
			}
			Logger.log("write: sending command");
			try
			{
				// The frame is one command byte, the phone block, 4 UID bytes and the 8 identity
				// bytes from the last read. For example, writing phone 1 sends 1+9+4+8 = 22 bytes,
				// and writing both sends 30.
				byte[] phone = this.phone_serialize(no);
				byte[] uid = m_uid;
				// When the last read gave no usable UID, four zero bytes keep the frame length
				// fixed.
				if (uid == null) uid = new byte[4];
				MemoryStream ms = new MemoryStream();
				ms.WriteByte(0x0C);
				ms.Write(phone, 0, phone.Length);
				ms.Write(uid, 0, uid.Length);
				ms.Write(m_fdxb, 0, m_fdxb.Length);
				comm.send_command(ms.ToArray());
				int value = comm.ReadByte();
				// This reply only means the reader is waiting for the tag; the prompt informs the
				// user, and the silent result keeps do_write from showing a second message.
				if (value == 0x80)
				{
					MessageBox.Show(Lang.get(Lang.READY_TO_WRITE));
					res = FAILED_BUT_SILENT;
				}
				else
				{
					res = ERROR_UNEXPECTED_ANSWER;
				}
			}
			catch (Exception e)
			{
				Logger.log("write: got an exception : " + e.Message +", " + e.StackTrace);
			}
			comm.close();
			return (res);
		}

		// event handler
		private void do_write(int no)
		{
			int res = 0;
			// Writes reuse the identity and UID from the last successful read, so they are refused
			// until one exists.
			if (m_fdxb == null)
			{
				MessageBox.Show(Lang.get(Lang.ERROR_PLEASE_READ_FIRST), Lang.get(Lang.ERROR));
				return;
			}
			Cursor = Cursors.WaitCursor;

			// Port selection and fallback work exactly as in readButton_Click, calling
			// send_write_on with the same target number.
			if (portCombo.SelectedIndex == 0) // automatic search
			{
				PortInfo[] ports = RTComm.getPorts();
				if (ports.Length == 0)
				{
					MessageBox.Show(Lang.get(Lang.ERROR_NO_PORT), Lang.get(Lang.ERROR));
					Cursor = Cursors.Default;
					return;
				}

				// sort the list:
				List<PortInfo> l = new List<PortInfo>();

				// highest prio is wired:
				foreach (PortInfo _p in ports)
				{
					if (_p.wired && !l.Contains(_p))
					{
						l.Add(_p);
					}
				}

				// next is USB:
				foreach (PortInfo _p in ports)
				{
					if (_p.bus == Bus.USB && !l.Contains(_p))
					{
						l.Add(_p);
					}
				}

				// then is bluetooth:
				foreach (PortInfo _p in ports)
				{
					if ((_p.bus == Bus.Bluetooth) && !l.Contains(_p))
					{
						l.Add(_p);
					}
				}

				// we test on each port the phone reader 
				foreach (PortInfo p in l)
				{
					res = send_write_on(p.name, no);

					// we stop if not an error "port cannot be opened", "the reader was not found"
					if (res != ERROR_OPENING_PORT && res != ERROR_NO_READER_FOUND)
					{
						p.wired = true;
						break;
					}
				}
			}
			else // use on the selected port
			{
				PortInfo p = (PortInfo)portCombo.SelectedItem;
				res = send_write_on(p.name, no);
			}

			Logger.log("write: res = " + res);

			if (res == SUCCESS)
			{
                System.Media.SystemSounds.Asterisk.Play();
                MessageBox.Show(Lang.get(Lang.SUCCESS));
			}
			else if (res == ERROR_NO_TRANSPONDER_FOUND)
			{
                System.Media.SystemSounds.Hand.Play();
                MessageBox.Show(Lang.get(Lang.ERROR_NO_TRANSPONDER), Lang.get(Lang.ERROR));
			}
			else if (res == ERROR_UNEXPECTED_ANSWER)
			{
				System.Media.SystemSounds.Hand.Play();
				MessageBox.Show(Lang.get(Lang.ERROR_UNEXPECTED_ANSWER), Lang.get(Lang.ERROR));
			}
			else if (res == ERROR_UNKNOWN)
			{
				System.Media.SystemSounds.Hand.Play();
				MessageBox.Show(Lang.get(Lang.ERROR_UNKNOWN), Lang.get(Lang.ERROR));
			}
			else if (res != FAILED_BUT_SILENT)
			{
                System.Media.SystemSounds.Hand.Play();
                MessageBox.Show(Lang.get(Lang.ERROR_NO_READER), Lang.get(Lang.ERROR));
			}
				
			Cursor = Cursors.Default;
		}

		private void write_both_Click(object sender, EventArgs e)
		{
			Logger.log("click: write phone 1 + 2");
			// A greyed box holds a number under another prefix, which cannot be written back while
			// the default prefix is fixed.
			if (FRENCH_MODE && phone0_box.BackColor == DISABLED_COLOR)
			{
				MessageBox.Show("Numéro français requis !", Lang.get(Lang.ERROR));
				return;
			}
			if (FRENCH_MODE && phone1_box.BackColor == DISABLED_COLOR)
			{
				MessageBox.Show("Numéro français requis !", Lang.get(Lang.ERROR));
				return;
			}
			// Both boxes are validated before anything is sent, so a bad second number also blocks
			// the first.
			if (check_values() != 0)
			{
				MessageBox.Show(Lang.get(Lang.BAD_VALUE), Lang.get(Lang.ERROR));
				return;
			}
			do_write(2);
		}

		// port selection
		private void portCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Saves the caption that init matches against at the next start.
			PortInfo p = (PortInfo)portCombo.SelectedItem;
			Settings.Default.Serial = p.caption;
			Settings.Default.Save();
		}

		private void bluetoothToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// A null primary radio means no usable Bluetooth adapter, so no dialog is shown.
			BluetoothRadio radio = BluetoothRadio.PrimaryRadio;
			if (radio == null)
			{
				MessageBox.Show(Lang.get(Lang.BT_OFF), Lang.get(Lang.ERROR));
				return;
			}

			 InTheHand.Windows.Forms.SelectBluetoothDeviceDialog dialog = new InTheHand.Windows.Forms.SelectBluetoothDeviceDialog();
			 DialogResult res = dialog.ShowDialog(this);
			 if (res != DialogResult.OK)
			 {
				 return;
			 }

			 BluetoothDeviceInfo devinfo = dialog.SelectedDevice;


			 Console.WriteLine("name: " + devinfo.DeviceName);
			 Console.WriteLine("paired: " + devinfo.Authenticated);
			 Console.WriteLine("address: " + devinfo.DeviceAddress);
			 Cursor = Cursors.WaitCursor;
			 // Only unpaired devices are paired; after pairing, the device gets a new display name
			 // and its serial port service is enabled so it can appear as a port.
			 if(!devinfo.Authenticated)
			 {
				bool pairing = BluetoothSecurity.PairRequest(devinfo.DeviceAddress, "1234");
				Console.WriteLine("pairing: " + pairing);
				 if (pairing)
				 {
					 devinfo.DeviceName = "RT100-V8";
					 devinfo.Update();
					 devinfo.SetServiceState(BluetoothService.SerialPort, true, true);
					 Cursor = Cursors.Default;
					 MessageBox.Show(Lang.get(Lang.BT_OK), Lang.get(Lang.SUCCESS));
				 }
				 else
				 {
					 Cursor = Cursors.Default;
					 MessageBox.Show(Lang.get(Lang.BT_PAIRING_ERROR), Lang.get(Lang.ERROR));
				 }
			 }
			 else
			{
				// An already paired device is reported under the error caption and left unchanged.
				Cursor = Cursors.Default;
				MessageBox.Show(Lang.get(Lang.BT_ALREADY_PAIRED), Lang.get(Lang.ERROR));
			}
		}

		private void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			// DEBUG
			if (e.Control && (e.KeyCode == Keys.F12))
			{
				// Ctrl+F12 opens a window showing the log written by Logger.log.
				Logger log = new Logger();
				log.Show();
			}
		}
	}
}

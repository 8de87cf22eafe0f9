namespace IxvoNor
{
	partial class MainForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.bluetoothToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.exitMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.languageMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.englishMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.frenchMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.spanishMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.identificationLabel = new System.Windows.Forms.Label();
			this.uid_box = new System.Windows.Forms.TextBox();
			this.country_box = new System.Windows.Forms.TextBox();
			this.phone1_label = new System.Windows.Forms.Label();
			this.phone0_box = new System.Windows.Forms.TextBox();
			this.phone1_box = new System.Windows.Forms.TextBox();
			this.phone2_label = new System.Windows.Forms.Label();
			this.configurationBox = new System.Windows.Forms.GroupBox();
			this.portCombo = new System.Windows.Forms.ComboBox();
			this.readButton = new System.Windows.Forms.Button();
			this.write1 = new System.Windows.Forms.Button();
			this.write2 = new System.Windows.Forms.Button();
			this.clear1 = new System.Windows.Forms.Button();
			this.clear2 = new System.Windows.Forms.Button();
			this.write_both = new System.Windows.Forms.Button();
			this.phone0_prefix = new System.Windows.Forms.TextBox();
			this.phone1_prefix = new System.Windows.Forms.TextBox();
			this.menuStrip1.SuspendLayout();
			this.configurationBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.languageMenu});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(624, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileMenu
			// 
			this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bluetoothToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitMenu});
			this.fileMenu.Name = "fileMenu";
			this.fileMenu.Size = new System.Drawing.Size(37, 20);
			this.fileMenu.Text = "File";
			// 
			// bluetoothToolStripMenuItem
			// 
			this.bluetoothToolStripMenuItem.Name = "bluetoothToolStripMenuItem";
			this.bluetoothToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
			this.bluetoothToolStripMenuItem.Text = "Bluetooth";
			this.bluetoothToolStripMenuItem.Click += new System.EventHandler(this.bluetoothToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(123, 6);
			// 
			// exitMenu
			// 
			this.exitMenu.Name = "exitMenu";
			this.exitMenu.Size = new System.Drawing.Size(126, 22);
			this.exitMenu.Text = "Exit";
			this.exitMenu.Click += new System.EventHandler(this.exitMenu_Click);
			// 
			// languageMenu
			// 
			this.languageMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishMenu,
            this.frenchMenu,
            this.spanishMenu});
			this.languageMenu.Name = "languageMenu";
			this.languageMenu.Size = new System.Drawing.Size(71, 20);
			this.languageMenu.Text = "Language";
			// 
			// englishMenu
			// 
			this.englishMenu.Name = "englishMenu";
			this.englishMenu.Size = new System.Drawing.Size(117, 22);
			this.englishMenu.Text = "English";
			this.englishMenu.Click += new System.EventHandler(this.englishMenu_Click);
			// 
			// frenchMenu
			// 
			this.frenchMenu.Name = "frenchMenu";
			this.frenchMenu.Size = new System.Drawing.Size(117, 22);
			this.frenchMenu.Text = "Français";
			this.frenchMenu.Click += new System.EventHandler(this.frenchMenu_Click);
			// 
			// spanishMenu
			// 
			this.spanishMenu.Name = "spanishMenu";
			this.spanishMenu.Size = new System.Drawing.Size(117, 22);
			this.spanishMenu.Text = "Español";
			this.spanishMenu.Click += new System.EventHandler(this.spanishMenu_Click);
			// 
			// identificationLabel
			// 
			this.identificationLabel.AutoSize = true;
			this.identificationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.identificationLabel.Location = new System.Drawing.Point(13, 58);
			this.identificationLabel.Name = "identificationLabel";
			this.identificationLabel.Size = new System.Drawing.Size(113, 24);
			this.identificationLabel.TabIndex = 1;
			this.identificationLabel.Text = "Identification";
			// 
			// uid_box
			// 
			this.uid_box.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uid_box.Location = new System.Drawing.Point(66, 85);
			this.uid_box.Name = "uid_box";
			this.uid_box.ReadOnly = true;
			this.uid_box.Size = new System.Drawing.Size(152, 29);
			this.uid_box.TabIndex = 6;
			this.uid_box.TabStop = false;
			this.uid_box.Text = "000000000000";
			// 
			// country_box
			// 
			this.country_box.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.country_box.Location = new System.Drawing.Point(17, 85);
			this.country_box.Name = "country_box";
			this.country_box.ReadOnly = true;
			this.country_box.Size = new System.Drawing.Size(43, 29);
			this.country_box.TabIndex = 5;
			this.country_box.TabStop = false;
			this.country_box.Text = "000";
			// 
			// phone1_label
			// 
			this.phone1_label.AutoSize = true;
			this.phone1_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.phone1_label.Location = new System.Drawing.Point(13, 143);
			this.phone1_label.Name = "phone1_label";
			this.phone1_label.Size = new System.Drawing.Size(81, 24);
			this.phone1_label.TabIndex = 7;
			this.phone1_label.Text = "Phone 1";
			// 
			// phone0_box
			// 
			this.phone0_box.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.phone0_box.Location = new System.Drawing.Point(98, 170);
			this.phone0_box.MaxLength = 16;
			this.phone0_box.Name = "phone0_box";
			this.phone0_box.Size = new System.Drawing.Size(120, 29);
			this.phone0_box.TabIndex = 8;
			this.phone0_box.Text = "0123456789012345";
			this.phone0_box.Enter += new System.EventHandler(this.tel1_box_Enter);
			// 
			// phone1_box
			// 
			this.phone1_box.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.phone1_box.Location = new System.Drawing.Point(98, 232);
			this.phone1_box.MaxLength = 16;
			this.phone1_box.Name = "phone1_box";
			this.phone1_box.Size = new System.Drawing.Size(120, 29);
			this.phone1_box.TabIndex = 10;
			this.phone1_box.Text = "123456789";
			this.phone1_box.Enter += new System.EventHandler(this.tel2_box_Enter);
			// 
			// phone2_label
			// 
			this.phone2_label.AutoSize = true;
			this.phone2_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.phone2_label.Location = new System.Drawing.Point(13, 205);
			this.phone2_label.Name = "phone2_label";
			this.phone2_label.Size = new System.Drawing.Size(81, 24);
			this.phone2_label.TabIndex = 9;
			this.phone2_label.Text = "Phone 2";
			// 
			// configurationBox
			// 
			this.configurationBox.Controls.Add(this.portCombo);
			this.configurationBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.configurationBox.Location = new System.Drawing.Point(383, 359);
			this.configurationBox.Name = "configurationBox";
			this.configurationBox.Size = new System.Drawing.Size(229, 71);
			this.configurationBox.TabIndex = 15;
			this.configurationBox.TabStop = false;
			this.configurationBox.Text = "Configuration";
			// 
			// portCombo
			// 
			this.portCombo.DisplayMember = "Yes";
			this.portCombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.portCombo.FormattingEnabled = true;
			this.portCombo.Location = new System.Drawing.Point(6, 28);
			this.portCombo.Name = "portCombo";
			this.portCombo.Size = new System.Drawing.Size(217, 32);
			this.portCombo.TabIndex = 9;
			this.portCombo.TabStop = false;
			this.portCombo.SelectedIndexChanged += new System.EventHandler(this.portCombo_SelectedIndexChanged);
			// 
			// readButton
			// 
			this.readButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.readButton.Location = new System.Drawing.Point(17, 386);
			this.readButton.Name = "readButton";
			this.readButton.Size = new System.Drawing.Size(150, 44);
			this.readButton.TabIndex = 14;
			this.readButton.Text = "Read";
			this.readButton.UseVisualStyleBackColor = true;
			this.readButton.Click += new System.EventHandler(this.readButton_Click);
			// 
			// write1
			// 
			this.write1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.write1.Location = new System.Drawing.Point(329, 170);
			this.write1.Name = "write1";
			this.write1.Size = new System.Drawing.Size(176, 29);
			this.write1.TabIndex = 16;
			this.write1.Text = "Write Phone 1";
			this.write1.UseVisualStyleBackColor = true;
			this.write1.Click += new System.EventHandler(this.write1_Click);
			// 
			// write2
			// 
			this.write2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.write2.Location = new System.Drawing.Point(329, 232);
			this.write2.Name = "write2";
			this.write2.Size = new System.Drawing.Size(176, 29);
			this.write2.TabIndex = 17;
			this.write2.Text = "Write Phone 2";
			this.write2.UseVisualStyleBackColor = true;
			this.write2.Click += new System.EventHandler(this.write2_Click);
			// 
			// clear1
			// 
			this.clear1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.clear1.Location = new System.Drawing.Point(222, 170);
			this.clear1.Name = "clear1";
			this.clear1.Size = new System.Drawing.Size(100, 29);
			this.clear1.TabIndex = 18;
			this.clear1.Text = "Clear";
			this.clear1.UseVisualStyleBackColor = true;
			this.clear1.Click += new System.EventHandler(this.clear1_Click);
			// 
			// clear2
			// 
			this.clear2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.clear2.Location = new System.Drawing.Point(222, 232);
			this.clear2.Name = "clear2";
			this.clear2.Size = new System.Drawing.Size(100, 29);
			this.clear2.TabIndex = 19;
			this.clear2.Text = "Clear";
			this.clear2.UseVisualStyleBackColor = true;
			this.clear2.Click += new System.EventHandler(this.clear2_Click);
			// 
			// write_both
			// 
			this.write_both.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.write_both.Location = new System.Drawing.Point(222, 291);
			this.write_both.Name = "write_both";
			this.write_both.Size = new System.Drawing.Size(283, 29);
			this.write_both.TabIndex = 20;
			this.write_both.Text = "Write Phones 1 + 2";
			this.write_both.UseVisualStyleBackColor = true;
			this.write_both.Click += new System.EventHandler(this.write_both_Click);
			// 
			// phone0_prefix
			// 
			this.phone0_prefix.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.phone0_prefix.Location = new System.Drawing.Point(17, 170);
			this.phone0_prefix.Name = "phone0_prefix";
			this.phone0_prefix.ReadOnly = true;
			this.phone0_prefix.Size = new System.Drawing.Size(82, 29);
			this.phone0_prefix.TabIndex = 21;
			this.phone0_prefix.TabStop = false;
			this.phone0_prefix.Text = "+330";
			this.phone0_prefix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// phone1_prefix
			// 
			this.phone1_prefix.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.phone1_prefix.Location = new System.Drawing.Point(17, 232);
			this.phone1_prefix.Name = "phone1_prefix";
			this.phone1_prefix.ReadOnly = true;
			this.phone1_prefix.Size = new System.Drawing.Size(82, 29);
			this.phone1_prefix.TabIndex = 22;
			this.phone1_prefix.TabStop = false;
			this.phone1_prefix.Text = "+330";
			this.phone1_prefix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(624, 442);
			this.Controls.Add(this.phone1_prefix);
			this.Controls.Add(this.phone0_prefix);
			this.Controls.Add(this.write_both);
			this.Controls.Add(this.clear2);
			this.Controls.Add(this.clear1);
			this.Controls.Add(this.write2);
			this.Controls.Add(this.write1);
			this.Controls.Add(this.configurationBox);
			this.Controls.Add(this.readButton);
			this.Controls.Add(this.phone1_box);
			this.Controls.Add(this.phone2_label);
			this.Controls.Add(this.phone0_box);
			this.Controls.Add(this.phone1_label);
			this.Controls.Add(this.uid_box);
			this.Controls.Add(this.country_box);
			this.Controls.Add(this.identificationLabel);
			this.Controls.Add(this.menuStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "Torsavik - Phone. Version 1.07";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.configurationBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileMenu;
		private System.Windows.Forms.ToolStripMenuItem exitMenu;
		private System.Windows.Forms.Label identificationLabel;
		private System.Windows.Forms.TextBox uid_box;
		private System.Windows.Forms.TextBox country_box;
		private System.Windows.Forms.Label phone1_label;
		private System.Windows.Forms.TextBox phone0_box;
		private System.Windows.Forms.TextBox phone1_box;
		private System.Windows.Forms.Label phone2_label;
		private System.Windows.Forms.GroupBox configurationBox;
		private System.Windows.Forms.ComboBox portCombo;
		private System.Windows.Forms.Button readButton;
		private System.Windows.Forms.Button write1;
		private System.Windows.Forms.Button write2;
		private System.Windows.Forms.ToolStripMenuItem languageMenu;
		private System.Windows.Forms.ToolStripMenuItem englishMenu;
		private System.Windows.Forms.ToolStripMenuItem frenchMenu;
		private System.Windows.Forms.ToolStripMenuItem spanishMenu;
		private System.Windows.Forms.Button clear1;
		private System.Windows.Forms.Button clear2;
        private System.Windows.Forms.Button write_both;
		private System.Windows.Forms.TextBox phone0_prefix;
		private System.Windows.Forms.TextBox phone1_prefix;
		private System.Windows.Forms.ToolStripMenuItem bluetoothToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
	}
}

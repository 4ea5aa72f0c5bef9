namespace BelbeTec
{
    partial class FormInstallation
    {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelButtons = new System.Windows.Forms.Panel();
            this.labelID = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panelX = new System.Windows.Forms.Panel();
            this.tabControlX = new System.Windows.Forms.TabControl();
            this.tabPageSoftware = new System.Windows.Forms.TabPage();
            this.comboBoxTyp = new System.Windows.Forms.ComboBox();
            this.comboBoxVersion = new System.Windows.Forms.ComboBox();
            this.comboBoxSoftware = new System.Windows.Forms.ComboBox();
            this.comboBoxPublisher = new System.Windows.Forms.ComboBox();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelSoftware = new System.Windows.Forms.Label();
            this.labelPublisher = new System.Windows.Forms.Label();
            this.labelTyp = new System.Windows.Forms.Label();
            this.tabPageScript = new System.Windows.Forms.TabPage();
            this.textBoxParameter = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxScripts = new System.Windows.Forms.ComboBox();
            this.labelScript = new System.Windows.Forms.Label();
            this.checkBoxUninstall = new System.Windows.Forms.CheckBox();
            this.tabPageUser = new System.Windows.Forms.TabPage();
            this.textBoxPasswort = new System.Windows.Forms.TextBox();
            this.comboBoxUser = new System.Windows.Forms.ComboBox();
            this.labelPasswort = new System.Windows.Forms.Label();
            this.labelUser = new System.Windows.Forms.Label();
            this.comboBoxDomains = new System.Windows.Forms.ComboBox();
            this.labelDomain = new System.Windows.Forms.Label();
            this.tabPageMessage = new System.Windows.Forms.TabPage();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.comboBoxMessageOption = new System.Windows.Forms.ComboBox();
            this.labelMessageOption = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            this.tabPageRules = new System.Windows.Forms.TabPage();
            this.listBoxRules = new System.Windows.Forms.ListBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.panelButtons.SuspendLayout();
            this.panelX.SuspendLayout();
            this.tabControlX.SuspendLayout();
            this.tabPageSoftware.SuspendLayout();
            this.tabPageScript.SuspendLayout();
            this.tabPageUser.SuspendLayout();
            this.tabPageMessage.SuspendLayout();
            this.tabPageRules.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.labelID);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonSave);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 207);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(639, 50);
            this.panelButtons.TabIndex = 0;
            // 
            // labelID
            // 
            this.labelID.AutoSize = true;
            this.labelID.Location = new System.Drawing.Point(246, 14);
            this.labelID.Name = "labelID";
            this.labelID.Size = new System.Drawing.Size(0, 13);
            this.labelID.TabIndex = 21;
            this.labelID.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(174)))), ((int)(((byte)(236)))));
            this.buttonCancel.FlatAppearance.BorderSize = 2;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(95, 14);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(83, 25);
            this.buttonCancel.TabIndex = 20;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(174)))), ((int)(((byte)(236)))));
            this.buttonSave.FlatAppearance.BorderSize = 2;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSave.Location = new System.Drawing.Point(14, 14);
            this.buttonSave.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(69, 25);
            this.buttonSave.TabIndex = 19;
            this.buttonSave.Text = "Speichern";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // panelX
            // 
            this.panelX.Controls.Add(this.tabControlX);
            this.panelX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelX.Location = new System.Drawing.Point(0, 0);
            this.panelX.Name = "panelX";
            this.panelX.Size = new System.Drawing.Size(639, 207);
            this.panelX.TabIndex = 1;
            // 
            // tabControlX
            // 
            this.tabControlX.Controls.Add(this.tabPageSoftware);
            this.tabControlX.Controls.Add(this.tabPageScript);
            this.tabControlX.Controls.Add(this.tabPageUser);
            this.tabControlX.Controls.Add(this.tabPageMessage);
            this.tabControlX.Controls.Add(this.tabPageRules);
            this.tabControlX.ItemSize = new System.Drawing.Size(100, 18);
            this.tabControlX.Location = new System.Drawing.Point(12, 12);
            this.tabControlX.Name = "tabControlX";
            this.tabControlX.SelectedIndex = 0;
            this.tabControlX.Size = new System.Drawing.Size(612, 193);
            this.tabControlX.TabIndex = 1;
            // 
            // tabPageSoftware
            // 
            this.tabPageSoftware.Controls.Add(this.comboBoxTyp);
            this.tabPageSoftware.Controls.Add(this.comboBoxVersion);
            this.tabPageSoftware.Controls.Add(this.comboBoxSoftware);
            this.tabPageSoftware.Controls.Add(this.comboBoxPublisher);
            this.tabPageSoftware.Controls.Add(this.labelVersion);
            this.tabPageSoftware.Controls.Add(this.labelSoftware);
            this.tabPageSoftware.Controls.Add(this.labelPublisher);
            this.tabPageSoftware.Controls.Add(this.labelTyp);
            this.tabPageSoftware.Location = new System.Drawing.Point(4, 22);
            this.tabPageSoftware.Name = "tabPageSoftware";
            this.tabPageSoftware.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSoftware.Size = new System.Drawing.Size(604, 167);
            this.tabPageSoftware.TabIndex = 0;
            this.tabPageSoftware.Text = "Software";
            this.tabPageSoftware.UseVisualStyleBackColor = true;
            // 
            // comboBoxTyp
            // 
            this.comboBoxTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTyp.FormattingEnabled = true;
            this.comboBoxTyp.Items.AddRange(new object[] {
            "Update",
            "Installation",
            "Deinstallation"});
            this.comboBoxTyp.Location = new System.Drawing.Point(117, 27);
            this.comboBoxTyp.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxTyp.Name = "comboBoxTyp";
            this.comboBoxTyp.Size = new System.Drawing.Size(450, 21);
            this.comboBoxTyp.TabIndex = 6;
            this.comboBoxTyp.SelectedIndexChanged += new System.EventHandler(this.comboBoxTyp_SelectedIndexChanged);
            // 
            // comboBoxVersion
            // 
            this.comboBoxVersion.FormattingEnabled = true;
            this.comboBoxVersion.Location = new System.Drawing.Point(117, 110);
            this.comboBoxVersion.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxVersion.Name = "comboBoxVersion";
            this.comboBoxVersion.Size = new System.Drawing.Size(450, 21);
            this.comboBoxVersion.TabIndex = 12;
            // 
            // comboBoxSoftware
            // 
            this.comboBoxSoftware.FormattingEnabled = true;
            this.comboBoxSoftware.Location = new System.Drawing.Point(117, 81);
            this.comboBoxSoftware.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxSoftware.Name = "comboBoxSoftware";
            this.comboBoxSoftware.Size = new System.Drawing.Size(450, 21);
            this.comboBoxSoftware.TabIndex = 10;
            this.comboBoxSoftware.SelectedIndexChanged += new System.EventHandler(this.comboBoxSoftware_SelectedIndexChanged);
            // 
            // comboBoxPublisher
            // 
            this.comboBoxPublisher.FormattingEnabled = true;
            this.comboBoxPublisher.Location = new System.Drawing.Point(117, 54);
            this.comboBoxPublisher.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxPublisher.Name = "comboBoxPublisher";
            this.comboBoxPublisher.Size = new System.Drawing.Size(450, 21);
            this.comboBoxPublisher.TabIndex = 8;
            this.comboBoxPublisher.SelectedIndexChanged += new System.EventHandler(this.comboBoxPublisher_SelectedIndexChanged);
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(30, 114);
            this.labelVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(42, 13);
            this.labelVersion.TabIndex = 13;
            this.labelVersion.Text = "Version";
            // 
            // labelSoftware
            // 
            this.labelSoftware.AutoSize = true;
            this.labelSoftware.Location = new System.Drawing.Point(30, 86);
            this.labelSoftware.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSoftware.Name = "labelSoftware";
            this.labelSoftware.Size = new System.Drawing.Size(49, 13);
            this.labelSoftware.TabIndex = 11;
            this.labelSoftware.Text = "Software";
            // 
            // labelPublisher
            // 
            this.labelPublisher.AutoSize = true;
            this.labelPublisher.Location = new System.Drawing.Point(30, 58);
            this.labelPublisher.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPublisher.Name = "labelPublisher";
            this.labelPublisher.Size = new System.Drawing.Size(51, 13);
            this.labelPublisher.TabIndex = 9;
            this.labelPublisher.Text = "Hersteller";
            // 
            // labelTyp
            // 
            this.labelTyp.AutoSize = true;
            this.labelTyp.Location = new System.Drawing.Point(30, 30);
            this.labelTyp.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTyp.Name = "labelTyp";
            this.labelTyp.Size = new System.Drawing.Size(25, 13);
            this.labelTyp.TabIndex = 7;
            this.labelTyp.Text = "Typ";
            // 
            // tabPageScript
            // 
            this.tabPageScript.Controls.Add(this.textBoxParameter);
            this.tabPageScript.Controls.Add(this.label1);
            this.tabPageScript.Controls.Add(this.comboBoxScripts);
            this.tabPageScript.Controls.Add(this.labelScript);
            this.tabPageScript.Controls.Add(this.checkBoxUninstall);
            this.tabPageScript.Location = new System.Drawing.Point(4, 22);
            this.tabPageScript.Name = "tabPageScript";
            this.tabPageScript.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageScript.Size = new System.Drawing.Size(604, 167);
            this.tabPageScript.TabIndex = 1;
            this.tabPageScript.Text = "Skript";
            this.tabPageScript.UseVisualStyleBackColor = true;
            // 
            // textBoxParameter
            // 
            this.textBoxParameter.Location = new System.Drawing.Point(138, 83);
            this.textBoxParameter.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxParameter.Name = "textBoxParameter";
            this.textBoxParameter.Size = new System.Drawing.Size(429, 20);
            this.textBoxParameter.TabIndex = 41;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 86);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 42;
            this.label1.Text = "Skript Parameter";
            // 
            // comboBoxScripts
            // 
            this.comboBoxScripts.FormattingEnabled = true;
            this.comboBoxScripts.Location = new System.Drawing.Point(138, 55);
            this.comboBoxScripts.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxScripts.Name = "comboBoxScripts";
            this.comboBoxScripts.Size = new System.Drawing.Size(429, 21);
            this.comboBoxScripts.TabIndex = 40;
            // 
            // labelScript
            // 
            this.labelScript.AutoSize = true;
            this.labelScript.Location = new System.Drawing.Point(30, 58);
            this.labelScript.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelScript.Name = "labelScript";
            this.labelScript.Size = new System.Drawing.Size(34, 13);
            this.labelScript.TabIndex = 39;
            this.labelScript.Text = "Skript";
            // 
            // checkBoxUninstall
            // 
            this.checkBoxUninstall.AutoSize = true;
            this.checkBoxUninstall.Enabled = false;
            this.checkBoxUninstall.Location = new System.Drawing.Point(138, 30);
            this.checkBoxUninstall.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxUninstall.Name = "checkBoxUninstall";
            this.checkBoxUninstall.Size = new System.Drawing.Size(155, 17);
            this.checkBoxUninstall.TabIndex = 15;
            this.checkBoxUninstall.Text = "Uninstall- String verwenden";
            this.checkBoxUninstall.UseVisualStyleBackColor = true;
            this.checkBoxUninstall.CheckedChanged += new System.EventHandler(this.checkBoxUninstall_CheckedChanged);
            // 
            // tabPageUser
            // 
            this.tabPageUser.Controls.Add(this.textBoxPasswort);
            this.tabPageUser.Controls.Add(this.comboBoxUser);
            this.tabPageUser.Controls.Add(this.labelPasswort);
            this.tabPageUser.Controls.Add(this.labelUser);
            this.tabPageUser.Controls.Add(this.comboBoxDomains);
            this.tabPageUser.Controls.Add(this.labelDomain);
            this.tabPageUser.Location = new System.Drawing.Point(4, 22);
            this.tabPageUser.Name = "tabPageUser";
            this.tabPageUser.Size = new System.Drawing.Size(604, 167);
            this.tabPageUser.TabIndex = 2;
            this.tabPageUser.Text = "Ausführen als";
            this.tabPageUser.UseVisualStyleBackColor = true;
            // 
            // textBoxPasswort
            // 
            this.textBoxPasswort.Location = new System.Drawing.Point(117, 81);
            this.textBoxPasswort.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxPasswort.Name = "textBoxPasswort";
            this.textBoxPasswort.PasswordChar = '*';
            this.textBoxPasswort.Size = new System.Drawing.Size(450, 20);
            this.textBoxPasswort.TabIndex = 27;
            // 
            // comboBoxUser
            // 
            this.comboBoxUser.FormattingEnabled = true;
            this.comboBoxUser.Location = new System.Drawing.Point(117, 54);
            this.comboBoxUser.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxUser.Name = "comboBoxUser";
            this.comboBoxUser.Size = new System.Drawing.Size(450, 21);
            this.comboBoxUser.TabIndex = 26;
            // 
            // labelPasswort
            // 
            this.labelPasswort.AutoSize = true;
            this.labelPasswort.Location = new System.Drawing.Point(30, 86);
            this.labelPasswort.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPasswort.Name = "labelPasswort";
            this.labelPasswort.Size = new System.Drawing.Size(50, 13);
            this.labelPasswort.TabIndex = 29;
            this.labelPasswort.Text = "Passwort";
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.Location = new System.Drawing.Point(30, 58);
            this.labelUser.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(29, 13);
            this.labelUser.TabIndex = 28;
            this.labelUser.Text = "User";
            // 
            // comboBoxDomains
            // 
            this.comboBoxDomains.FormattingEnabled = true;
            this.comboBoxDomains.Location = new System.Drawing.Point(117, 27);
            this.comboBoxDomains.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxDomains.Name = "comboBoxDomains";
            this.comboBoxDomains.Size = new System.Drawing.Size(450, 21);
            this.comboBoxDomains.TabIndex = 25;
            // 
            // labelDomain
            // 
            this.labelDomain.AutoSize = true;
            this.labelDomain.Location = new System.Drawing.Point(30, 30);
            this.labelDomain.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDomain.Name = "labelDomain";
            this.labelDomain.Size = new System.Drawing.Size(43, 13);
            this.labelDomain.TabIndex = 24;
            this.labelDomain.Text = "Domain";
            // 
            // tabPageMessage
            // 
            this.tabPageMessage.Controls.Add(this.textBoxMessage);
            this.tabPageMessage.Controls.Add(this.comboBoxMessageOption);
            this.tabPageMessage.Controls.Add(this.labelMessageOption);
            this.tabPageMessage.Controls.Add(this.labelMessage);
            this.tabPageMessage.Location = new System.Drawing.Point(4, 22);
            this.tabPageMessage.Name = "tabPageMessage";
            this.tabPageMessage.Size = new System.Drawing.Size(604, 167);
            this.tabPageMessage.TabIndex = 3;
            this.tabPageMessage.Text = "Nachricht";
            this.tabPageMessage.UseVisualStyleBackColor = true;
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.Location = new System.Drawing.Point(138, 27);
            this.textBoxMessage.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.Size = new System.Drawing.Size(429, 20);
            this.textBoxMessage.TabIndex = 29;
            // 
            // comboBoxMessageOption
            // 
            this.comboBoxMessageOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMessageOption.FormattingEnabled = true;
            this.comboBoxMessageOption.Items.AddRange(new object[] {
            "0 - keine Nachricht anzeigen",
            "1 - Nachricht aus dem Feld Message anzeigen",
            "2 - Nachricht und Anwendungsinformationen anzeigen"});
            this.comboBoxMessageOption.Location = new System.Drawing.Point(138, 54);
            this.comboBoxMessageOption.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxMessageOption.Name = "comboBoxMessageOption";
            this.comboBoxMessageOption.Size = new System.Drawing.Size(429, 21);
            this.comboBoxMessageOption.TabIndex = 30;
            // 
            // labelMessageOption
            // 
            this.labelMessageOption.AutoSize = true;
            this.labelMessageOption.Location = new System.Drawing.Point(30, 58);
            this.labelMessageOption.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMessageOption.Name = "labelMessageOption";
            this.labelMessageOption.Size = new System.Drawing.Size(94, 13);
            this.labelMessageOption.TabIndex = 32;
            this.labelMessageOption.Text = "Nachrichtenoption";
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(30, 30);
            this.labelMessage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(53, 13);
            this.labelMessage.TabIndex = 31;
            this.labelMessage.Text = "Nachricht";
            // 
            // tabPageRules
            // 
            this.tabPageRules.Controls.Add(this.listBoxRules);
            this.tabPageRules.Controls.Add(this.buttonRemove);
            this.tabPageRules.Controls.Add(this.buttonAdd);
            this.tabPageRules.Location = new System.Drawing.Point(4, 22);
            this.tabPageRules.Name = "tabPageRules";
            this.tabPageRules.Size = new System.Drawing.Size(604, 167);
            this.tabPageRules.TabIndex = 4;
            this.tabPageRules.Text = "Regeln";
            this.tabPageRules.UseVisualStyleBackColor = true;
            // 
            // listBoxRules
            // 
            this.listBoxRules.FormattingEnabled = true;
            this.listBoxRules.Location = new System.Drawing.Point(30, 47);
            this.listBoxRules.Name = "listBoxRules";
            this.listBoxRules.Size = new System.Drawing.Size(543, 108);
            this.listBoxRules.TabIndex = 17;

            // 
            // buttonRemove
            // 
            this.buttonRemove.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(174)))), ((int)(((byte)(236)))));
            this.buttonRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRemove.Location = new System.Drawing.Point(127, 16);
            this.buttonRemove.Margin = new System.Windows.Forms.Padding(2);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(78, 25);
            this.buttonRemove.TabIndex = 16;
            this.buttonRemove.Text = "Entfernen";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(174)))), ((int)(((byte)(236)))));
            this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAdd.Location = new System.Drawing.Point(30, 15);
            this.buttonAdd.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(77, 26);
            this.buttonAdd.TabIndex = 15;
            this.buttonAdd.Text = "Hinzufügen";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // FormInstallation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 257);
            this.ControlBox = false;
            this.Controls.Add(this.panelX);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormInstallation";
            this.ShowInTaskbar = false;
            this.Text = "Installationsanweisung";
            this.Activated += new System.EventHandler(this.FormInstallation_Activated);
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.panelX.ResumeLayout(false);
            this.tabControlX.ResumeLayout(false);
            this.tabPageSoftware.ResumeLayout(false);
            this.tabPageSoftware.PerformLayout();
            this.tabPageScript.ResumeLayout(false);
            this.tabPageScript.PerformLayout();
            this.tabPageUser.ResumeLayout(false);
            this.tabPageUser.PerformLayout();
            this.tabPageMessage.ResumeLayout(false);
            this.tabPageMessage.PerformLayout();
            this.tabPageRules.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Panel panelX;
        private System.Windows.Forms.TabControl tabControlX;
        private System.Windows.Forms.TabPage tabPageSoftware;
        private System.Windows.Forms.ComboBox comboBoxTyp;
        private System.Windows.Forms.ComboBox comboBoxVersion;
        private System.Windows.Forms.ComboBox comboBoxSoftware;
        private System.Windows.Forms.ComboBox comboBoxPublisher;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelSoftware;
        private System.Windows.Forms.Label labelPublisher;
        private System.Windows.Forms.Label labelTyp;
        private System.Windows.Forms.TabPage tabPageScript;
        private System.Windows.Forms.TextBox textBoxParameter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxScripts;
        private System.Windows.Forms.Label labelScript;
        private System.Windows.Forms.CheckBox checkBoxUninstall;
        private System.Windows.Forms.TabPage tabPageUser;
        private System.Windows.Forms.TextBox textBoxPasswort;
        private System.Windows.Forms.ComboBox comboBoxUser;
        private System.Windows.Forms.Label labelPasswort;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.ComboBox comboBoxDomains;
        private System.Windows.Forms.Label labelDomain;
        private System.Windows.Forms.TabPage tabPageMessage;
        private System.Windows.Forms.TextBox textBoxMessage;
        private System.Windows.Forms.ComboBox comboBoxMessageOption;
        private System.Windows.Forms.Label labelMessageOption;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.TabPage tabPageRules;
        private System.Windows.Forms.ListBox listBoxRules;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Label labelID;

    }
}

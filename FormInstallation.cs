/*
 * Edits one installation instruction in a dialog. The caller fills the lists from Program.myDB
 * with LoadDefaults, optionally prefills them from an Installation with LoadInstallation, shows
 * the form, and then reads the outcome with isInstallation and getInstallation. Choosing a
 * publisher reloads the software list, and choosing software reloads the versions. The type
 * selection controls the uninstall checkbox, which in turn locks the script box. Save closes the
 * form only when ValidateErrors and then ValidateWarnings both pass. Rules come from a FormRules
 * dialog, and each Application rule that is added updates RuleSoftware, which is handed to the
 * next FormRules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace BelbeTec
{
    public partial class FormInstallation : Form
    {
        private Installation myInst = new Installation();
        private FormRules frmRule;
        private Script myScript = new Script();
        /// <summary>
        /// Set only by the Cancel button. A successful Save closes the form with this still false,
        /// so isInstallation reports true.
        /// </summary>
        private bool cancel = false;
        /// <summary>
        /// Software name taken from the last newly added Application rule, with a trailing space
        /// kept, and passed to FormRules.FillRules. It stays empty after LoadInstallation because
        /// loaded rules do not go through setRuleSoftware.
        /// </summary>
        private string RuleSoftware = "";

        public FormInstallation()
        {
            InitializeComponent();
        }

        private void FormInstallation_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the text before the items, so a value typed against the old list does not survive
        /// the reload. Items are added in ArrayList order.
        /// </summary>
        private void UpdateCombo(ComboBox C, System.Collections.ArrayList A)
        {
            C.Text = string.Empty;
            C.Items.Clear();
            for (int i = 0; i < A.Count; i++)
            {
                C.Items.Add(A[i]);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            cancel = true;
            this.Close();
        }

        private void comboBoxPublisher_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Queries with the publisher box's Text, which is the selected item at this point.
            UpdateCombo(comboBoxSoftware, Program.myDB.GetAllSoftwareByPublisher(comboBoxPublisher.Text));
        }

        private void comboBoxSoftware_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Versions are looked up by software text and publisher text together.
            UpdateCombo(comboBoxVersion, Program.myDB.GetAllVersions(comboBoxSoftware.Text, comboBoxPublisher.Text));
        }

        private void comboBoxTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only "Deinstallation" enables the checkbox. Any other type also unchecks it, and if
            // it was checked, CheckedChanged then clears and re-enables the script box.
            if (comboBoxTyp.Text == "Deinstallation")
            {
                checkBoxUninstall.Enabled = true;
            }
            else
            {
                checkBoxUninstall.Enabled = false;
                checkBoxUninstall.Checked = false;
            }

        }

        private void checkBoxUninstall_CheckedChanged(object sender, EventArgs e)
        {
            // Checking puts the placeholder "[UninstallString]" into the script box and locks it.
            // Unchecking empties the box and discards any script that was there before.
            if (checkBoxUninstall.Checked)
            {
                comboBoxScripts.Text = "[UninstallString]";
                comboBoxScripts.Enabled = false;
            }
            else
            {
                comboBoxScripts.Text = "";
                comboBoxScripts.Enabled = true;
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // A new FormRules is created for each click. It receives the remembered software and
            // the rules already listed. ShowDialog blocks, so the selections are read only after
            // it closes. The form is disposed here because a dialog shown with ShowDialog is not
            // disposed on close.
            frmRule = new FormRules();
			frmRule.FillRules(RuleSoftware, listBoxRules.Items);
            frmRule.ShowDialog();
            foreach (string x in frmRule.GetSelectedRules())
            {
                // Rules already in the list are skipped. setRuleSoftware runs once per new rule,
                // so the last Application rule in the selection decides RuleSoftware.
                if (!listBoxRules.Items.Contains(x)) {
					setRuleSoftware(x);
					listBoxRules.Items.Add(x); 
				}
            }
            frmRule.Dispose();
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {    
            if (listBoxRules.SelectedItem != null)
            { 
                // Removes by string value, which takes out the first equal entry in the list.
                listBoxRules.Items.Remove(listBoxRules.SelectedItem.ToString());
            }
        }



        public bool isInstallation()
        {
            if (cancel) {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Reads every field as text at the time of the call, so call it after the dialog closes
        /// but before the form is disposed. ID is the hidden labelID, which is empty unless
        /// LoadInstallation set it. The argument order must match the parameters of
        /// FormToInstallation.
        /// </summary>
        public Installation getInstallation() 
        {
            Installation result = new Installation();
            string Script = comboBoxScripts.Text;
            string Domains = comboBoxDomains.Text;
            string User = comboBoxUser.Text;
            string Passwort = textBoxPasswort.Text;
            string Message = textBoxMessage.Text;
            string MessageOption = comboBoxMessageOption.Text;
            string Software = comboBoxSoftware.Text;
            string Publisher = comboBoxPublisher.Text;
            string Version = comboBoxVersion.Text;
            string ID = labelID.Text;
            string Typ = comboBoxTyp.Text;
            string Parameter = textBoxParameter.Text;

            result.FormToInstallation(Script,Domains, User, Passwort, Message, MessageOption, Software, Publisher, Version,ID,Typ,getRuleList(),Parameter);

            return result;        
        }

        private ArrayList getRuleList()
        {
            ArrayList result = new ArrayList();
            foreach(string row in listBoxRules.Items)
            {
                result.Add(row);
            }

            return result;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {

            // Because && short-circuits, the warning dialogs appear only once the required fields
            // are filled. ValidateWarnings may also rewrite the script text.
            if (ValidateErrors() && ValidateWarnings())
            {
                this.Close();
            } 

        }

        /// <summary>
        /// Call this before LoadInstallation. UpdateCombo blanks the combo texts that
        /// LoadInstallation sets, and LoadInstallation appends rules without clearing the list
        /// first.
        /// </summary>
        public void LoadDefaults()
        {
            UpdateCombo(comboBoxPublisher, Program.myDB.GetAllPublisher());
            UpdateCombo(comboBoxScripts, Program.myDB.GetAllScripts());
            UpdateCombo(comboBoxDomains, Program.myDB.GetAllDomains());
            UpdateCombo(comboBoxUser, Program.myDB.GetAllInstallUserNames());
            listBoxRules.Items.Clear();
        }

        public void LoadInstallation(Installation myInst)
        {
            Cryptography C = new Cryptography();

            // Only the first row is used, and columns are read by position: 0 script, 1 domain, 2
            // user, 3 password, 4 message, 5 message option, 6 software, 7 publisher, 8 version, 9
            // ID, 10 type, 11 parameter.
            if (myInst.Installations.Rows.Count > 0) {
                comboBoxScripts.Text = myInst.Installations.Rows[0].ItemArray[0].ToString();
                if (comboBoxScripts.Text == "[UninstallString]")
                {
                    // Setting the check state fires CheckedChanged even though the checkbox is
                    // still disabled, which rewrites the script text and locks the box.
                    checkBoxUninstall.CheckState = CheckState.Checked;
                }
                comboBoxDomains.Text = myInst.Installations.Rows[0].ItemArray[1].ToString();
                comboBoxUser.Text = myInst.Installations.Rows[0].ItemArray[2].ToString();
                // The stored password is decrypted through Cryptography with the database before
                // it is shown.
                textBoxPasswort.Text = C.DeCrypt(myInst.Installations.Rows[0].ItemArray[3].ToString(), Program.myDB);
                textBoxMessage.Text = myInst.Installations.Rows[0].ItemArray[4].ToString();
                comboBoxMessageOption.Text = myInst.Installations.Rows[0].ItemArray[5].ToString();
                // The publisher is set before the software, and the software before the version.
                // Setting Text to a listed value selects it, which fires SelectedIndexChanged, and
                // that reload would blank a field that was already filled.
                comboBoxPublisher.Text = myInst.Installations.Rows[0].ItemArray[7].ToString();
                comboBoxSoftware.Text = myInst.Installations.Rows[0].ItemArray[6].ToString();
                comboBoxVersion.Text = myInst.Installations.Rows[0].ItemArray[8].ToString();
                labelID.Text = myInst.Installations.Rows[0].ItemArray[9].ToString();
                comboBoxTyp.Text = myInst.Installations.Rows[0].ItemArray[10].ToString();
                textBoxParameter.Text = myInst.Installations.Rows[0].ItemArray[11].ToString();

                string sRule;

                for (int i = 0; i < myInst.Rules.Rows.Count; i++)
                {
                    // Each rule is rebuilt as its first three columns joined by single spaces, the
                    // same format that setRuleSoftware splits.
                    sRule = myInst.Rules.Rows[i].ItemArray[0].ToString() + " " + myInst.Rules.Rows[i].ItemArray[1].ToString() + " " + myInst.Rules.Rows[i].ItemArray[2].ToString();
                    listBoxRules.Items.Add(sRule);
                }
            }

        }

        private Boolean ValidateErrors()
        {
            ArrayList FailedInputs = new ArrayList();

            string msg = "";

            if (comboBoxTyp.Text == "") FailedInputs.Add("Typ");
            if (comboBoxPublisher.Text == "") FailedInputs.Add("Hersteller");
            if (comboBoxSoftware.Text == "") FailedInputs.Add("Software");
            // Version may stay empty only for the type "Deinstallation".
            if (comboBoxTyp.Text != "Deinstallation" && comboBoxVersion.Text == "") FailedInputs.Add("Version");
            if (comboBoxScripts.Text == "") FailedInputs.Add("Skript");
            if (comboBoxMessageOption.Text == "") FailedInputs.Add("Nachrichtenoption");

            if (FailedInputs.Count == 0) return true;

            // Joins the missing field names with ", ". For example, an empty type and an empty
            // software box give "Typ, Software".
            for (int f = 0; f < FailedInputs.Count; f++)
            {
                msg = msg  + FailedInputs[f];
                if (f != FailedInputs.Count - 1) { msg = msg + ", "; };
            }
            msg = "Die folgenden Felder dürfen nicht leer sein: " + msg;
            MessageBox.Show(msg, "Pflichtfelder müssen ausgefüllt werden!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        private Boolean ValidateWarnings()
        {
            string msg;
        
            // All three empty asks the user to confirm running as the local user. A domain or
            // password without a user is an error. A user without a domain, or with a domain but
            // no password, asks for confirmation. Every prompt defaults to No, and each rejection
            // switches to the user tab.
            if ((comboBoxDomains.Text == "") & (comboBoxUser.Text == "") & (textBoxPasswort.Text == ""))
            {
                msg = "Es wurden keine Benutzerinformationen angegeben. Damit wird das Skript mit dem lokal angemeldeten Benutzer ausgeführt. ";
                msg = msg + "Möchten Sie diese Installationsanweisung so wirklich speichern?"; 
                if (MessageBox.Show(msg, "Warnung", MessageBoxButtons.YesNo , MessageBoxIcon.Warning , MessageBoxDefaultButton.Button2) == DialogResult.No)
                    { tabControlX.SelectTab(tabPageUser); return false; }
                 
            }
            else
            {
                if (comboBoxUser.Text == "") 
                { 
                    msg = "Wenn Benutzerinformationen angegeben werden muss auch der Benutzername ausgefüllt sein.";
                    MessageBox.Show(msg, "Pflichtfelder müssen ausgefüllt werden!", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                    tabControlX.SelectTab(tabPageUser);
                    return false; 
                }
                else
                {
                    if (comboBoxDomains.Text == "")
                    {
                        msg = "Es wurde keine Domäne angegeben. Der angegebene Benutzer muss dann lokal existieren. ";
                        msg = msg + "Möchten Sie diese Installationsanweisung so wirklich speichern?";
                        if (MessageBox.Show(msg, "Warnung", MessageBoxButtons.YesNo , MessageBoxIcon.Warning , MessageBoxDefaultButton.Button2) == DialogResult.No)
                            { tabControlX.SelectTab(tabPageUser); return false; }
                    }
                    else
                    {
                        if (textBoxPasswort.Text == "")
                        {
                            msg = "Es wurde keine Passwort angegeben. Sie sollten keinen Benutzer ohne Passwort verwenden. ";
                            msg = msg + "Möchten Sie diese Installationsanweisung so wirklich speichern?";
                            if (MessageBox.Show(msg, "Warnung", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No) 
                                { tabControlX.SelectTab(tabPageUser); return false; }
                        }
                    }
               }
            }

            // Script validation replaces the box text with the checked script, whether or not it
            // passes. A failure also switches to the script tab, so the form stays open.
            myScript.setScript(comboBoxScripts.Text);
            if (!myScript.Validate())
            {
                tabControlX.SelectTab(tabPageScript);
                comboBoxScripts.Text = myScript.getResultScript();
                return false;
            }
            else
            {
                comboBoxScripts.Text = myScript.getResultScript();
            }

            // With no rules the user must confirm, and the prompt defaults to No.
            if (listBoxRules.Items.Count == 0)
            {
                msg = "Es wurden keine Regeln angegeben. Damit wird diese Installation auf alle Systeme angewandt. ";
                msg = msg + "Möchten Sie diese Installationsanweisung so wirklich speichern?";
                if (MessageBox.Show(msg, "Warnung", MessageBoxButtons.YesNo , MessageBoxIcon.Warning , MessageBoxDefaultButton.Button2) == DialogResult.No)
                    { tabControlX.SelectTab(tabPageRules); return false; }
            }

            return true;
        }

		private void setRuleSoftware(string Rule)
		{
			// Splits on single spaces. Only rules whose first word is "Application" change
			// RuleSoftware, and words from index 2 onward are concatenated, each followed by a
			// space. For example, "Application X Office Suite" gives "Office Suite ".
			string [] ruleToArray = Rule.Split(' ');
			if (ruleToArray[0] == "Application") 
			{
				string software = "";
				for (int i = 2; i < ruleToArray.Count<string>(); i++) 
				{
					software += ruleToArray[i] +  " ";	
				}
				RuleSoftware = software;
			}
		}

        private Boolean ValidateScript(string script)
        {
            return true;

        }
    }
}

/*
 * Runs a dialog for picking rules for one software. FillRules lists the known rules from
 * Program.myDB except those already in use. Choosing a type fills the value box with candidates
 * from the DB. After the dialog closes, GetSelectedRules returns the highlighted rules plus at
 * most one new rule built from the three boxes, but only if the dialog ended with OK.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace BelbeTec
{
    public partial class FormRules : Form
    {
        /// <summary>
        /// Set by FillRules and used for the AppVersion value list, so FillRules should run before
        /// a type is chosen.
        /// </summary>
        private string Software = "";

        public FormRules()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bekannte Regeln für die Software anbieten, ohne die Regeln, die die Installationsanweisung schon hat
        /// </summary>
        public void FillRules(string RuleSoftware, ListBox.ObjectCollection UsedRules)
        {
            Software = RuleSoftware.Trim();
            foreach (string Rule in Program.myDB.GetAllRules(Software))
            {
                // Contains compares the strings by equality, so a rule that differs from a used
                // one only by spacing is still offered.
                if (!UsedRules.Contains(Rule))
                {
                    listBoxRules.Items.Add(Rule);
                }
            }
        }

        private void comboBoxTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            ArrayList Values = new ArrayList();
            if (comboBoxTyp.Text == "OS")
            {
                Values = Program.myDB.GetAllOS();
            }
            if (comboBoxTyp.Text == "Group")
            {
                Values = Program.myDB.GetAllGroupNames();
            }
            if (comboBoxTyp.Text == "Application")
            {
                Values = Program.myDB.GetAllApplications("");
            }
            if (comboBoxTyp.Text == "AppVersion")
            {
                Values = Program.myDB.GetAllVersions(Software, "");
            }

            // Both the text and the items are cleared so a value from the previous type is not
            // kept. The value box still accepts typed text.
            comboBoxValue.Text = string.Empty;
            comboBoxValue.Items.Clear();
            foreach (string Value in Values)
            {
                comboBoxValue.Items.Add(Value);
            }
        }

        /// <summary>
        /// Gewählte Regeln und die neue Regel als "Typ Operator Wert"
        /// </summary>
        public ArrayList GetSelectedRules()
        {
            ArrayList result = new ArrayList();
            // Cancel, or any result other than OK, gives an empty list.
            if (this.DialogResult != DialogResult.OK)
            {
                return result;
            }

            foreach (string Rule in listBoxRules.SelectedItems)
            {
                result.Add(Rule);
            }

            // A new rule is added only when all three parts are filled in, and it comes after the
            // selected rules. Example: "Group", "<>" and " Lab " give "Group <> Lab".
            if (comboBoxTyp.Text != "" && comboBoxOperator.Text != "" && comboBoxValue.Text.Trim() != "")
            {
                result.Add(comboBoxTyp.Text + " " + comboBoxOperator.Text + " " + comboBoxValue.Text.Trim());
            }
            return result;
        }
    }
}

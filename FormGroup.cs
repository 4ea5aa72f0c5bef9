/*
 * Dialog for creating or editing a group. The constructor lists every hostname from the database
 * as a checkable item, and LoadGroup fills in an existing group. After the dialog returns OK, the
 * caller reads the entries back through GetGroup.
 */
using System;
using System.Windows.Forms;

namespace BelbeTec
{
    public partial class FormGroup : Form
    {
        public FormGroup()
        {
            InitializeComponent();
            foreach (string Hostname in Program.myDB.GetAllHostnames())
            {
                checkedListBoxMembers.Items.Add(Hostname);
            }
        }

        public void LoadGroup(string GroupName)
        {
            textBoxName.Text = GroupName;
            // While editing, the group name stays fixed, so only the description and the members
            // can change.
            textBoxName.ReadOnly = true;
            textBoxDescription.Text = Program.myDB.GetGroupDescription(GroupName);
            foreach (string Hostname in Program.myDB.GetAllClientsByGroup(GroupName))
            {
                // Each member must already be in the list filled by the constructor; otherwise
                // IndexOf returns -1 and SetItemChecked throws.
                checkedListBoxMembers.SetItemChecked(checkedListBoxMembers.Items.IndexOf(Hostname), true);
            }
        }

        public Group GetGroup()
        {
            Group result = new Group();
            result.GroupName = textBoxName.Text;
            result.GroupDescription = textBoxDescription.Text;
            foreach (string Hostname in checkedListBoxMembers.CheckedItems)
            {
                result.MemberHostnames.Add(Hostname);
            }
            return result;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (textBoxName.Text == "")
            {
                MessageBox.Show("Die folgenden Felder dürfen nicht leer sein: Name", "Pflichtfelder müssen ausgefüllt werden!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Setting DialogResult closes the modal dialog, so with an empty name the dialog stays
            // open.
            this.DialogResult = DialogResult.OK;
        }
    }
}

/*
 * Runs the main admin window: on load it shows the login dialog and then opens view 1, and the
 * view menu switches between four views of the same tree. Each view change records ClientMode,
 * ticks the matching menu item, enables only the menus that fit that view and rebuilds the tree
 * from Program.myDB. Selecting a node fills the info label and the two grids, depending on the
 * view and on the node's depth. Every save or delete on installations, groups and clients goes the
 * same way: build a message with Program.myCom, send it through SendToServer, apply the same
 * object to Program.myDB, then rebuild the tree with FillTree.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace BelbeTec
{
    public partial class FormMain : Form
    {
        private Admin_Client_UI myUI = new Admin_Client_UI();
        /// <summary>
        /// FillTree, GetSelectedNode and the menu enabling all compare against this value, so it
        /// must only take the view numbers 1 to 4 that SetClientMode handles.
        /// </summary>
        private int ClientMode = 1;

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            FormLogin frmLogin = new FormLogin();
            if (frmLogin.ShowDialog() != DialogResult.OK)
            {
                Program.Exit();
            }
            frmLogin.Dispose();
            // The tree is filled for the first time here, after the login dialog has closed.
            SetClientMode(1);
        }

        private void beendenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Program.Exit();
        }

        private void ansichtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each view menu item stores its view number in Tag. The same Tag is compared in
            // SetClientMode to tick exactly that item; Convert.ToInt32 turns a null Tag into 0,
            // which matches no view.
            SetClientMode(Convert.ToInt32(((ToolStripMenuItem)sender).Tag));
        }

        /// <summary>
        /// Ansicht wechseln: 1 Clients nach Gruppen, 2 Anwendungen, 3 Installationen, 4 Benutzer
        /// </summary>
        private void SetClientMode(int NewClientMode)
        {
            ClientMode = NewClientMode;
            myUI.SetClientMode(ClientMode);
            foreach (ToolStripMenuItem item in ansichtToolStripMenuItem.DropDownItems)
            {
                item.Checked = Convert.ToInt32(item.Tag) == ClientMode;
            }
            // The enabled menus match the node levels their handlers check: installation nodes
            // exist in view 3, group nodes in view 1, and client nodes in views 1 and 4.
            installationToolStripMenuItem.Enabled = ClientMode == 3;
            gruppeToolStripMenuItem.Enabled = ClientMode == 1;
            clientToolStripMenuItem.Enabled = ClientMode == 1 || ClientMode == 4;
            // FillTree runs last, so the tree is rebuilt for the view that was just stored.
            FillTree();
        }

        /// <summary>
        /// Builds the tree for the current view. A ClientMode outside 1 to 4 leaves the old nodes
        /// in place. The label and both grids are cleared because they belonged to the previous
        /// selection.
        /// </summary>
        private void FillTree()
        {
            if (ClientMode == 1)
            {
                Program.myDB.GetAllGroups_TreeView(treeViewMain);
            }
            if (ClientMode == 2)
            {
                Program.myDB.GetAllApplications_TreeView(treeViewMain);
            }
            if (ClientMode == 3)
            {
                Program.myDB.GetAllInstallations_TreeView(treeViewMain, true);
            }
            if (ClientMode == 4)
            {
                Program.myDB.GetAllUsers_TreeView(treeViewMain);
            }
            // Needs at least one root node from the DB call; with an empty tree, Nodes[0] throws.
            treeViewMain.Nodes[0].Expand();
            labelInfo.Text = "";
            dataGridViewTop.DataSource = null;
            dataGridViewBottom.DataSource = null;
            myUI.SetTreeNode(treeViewMain);
        }

        private void treeViewMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // myUI sees the new selection before the label and grids are refilled.
            myUI.ClickTreeView(treeViewMain);

            labelInfo.Text = e.Node.Text;
            dataGridViewTop.DataSource = null;
            dataGridViewBottom.DataSource = null;

            // A node at depth 2 in view 1 or 4 is a client hostname, for example root, then a
            // group, then the client. That hostname is used to load the client's applications into
            // the top grid and its installation infos into the bottom grid.
            if (GetSelectedNode(2, 1, 4) != "")
            {
                Client myClient = Program.myDB.GetClientByHostname(e.Node.Text);
                dataGridViewTop.DataSource = Program.myDB.GetApplicationsByClient(myClient);
                dataGridViewBottom.DataSource = Program.myDB.GetInstallationInfosByClient(myClient);
            }
            else if (GetSelectedNode(1, 1, 1) != "")
            {
                labelInfo.Text = e.Node.Text + ": " + Program.myDB.GetGroupDescription(e.Node.Text);
            }
            else if (ClientMode == 2)
            {
                // Walks from the selected node up to the root and stores each node's text at index
                // Level-1. Example: selecting "X" at level 3 under "Y" (level 2) under "Z" (level
                // 1) gives {"Z","Y","X"}; selecting "Z" gives {"Z","",""}; selecting the root
                // leaves all three empty.
                string[] Levels = { "", "", "" };
                for (TreeNode n = e.Node; n.Level > 0; n = n.Parent)
                {
                    Levels[n.Level - 1] = n.Text;
                }
                dataGridViewTop.DataSource = Program.myDB.GetAllApplicationTable(Levels[0], Levels[1], Levels[2]);
            }
            else if (GetSelectedNode(1, 3, 3) != "")
            {
                // In view 3 a level-1 node's text is an installation string. It is resolved to an
                // installation first, and that installation's infos fill the top grid.
                dataGridViewTop.DataSource = Program.myDB.GetInstallationInfosByInstallationID(Program.myDB.GetInstallationByInstallationString(e.Node.Text, true));
            }
        }

        /// <summary>
        /// Text des gewählten Knotens, wenn er auf der Ebene Level einer der beiden Ansichten liegt, sonst ""
        /// </summary>
        private string GetSelectedNode(int Level, int Mode1, int Mode2)
        {
            // Inside AfterSelect this is the node just selected. Because "" stands for no match, a
            // matching node with empty text cannot be told apart from no selection.
            TreeNode Node = treeViewMain.SelectedNode;
            if (Node != null && Node.Level == Level && (ClientMode == Mode1 || ClientMode == Mode2))
            {
                return Node.Text;
            }
            return "";
        }

        private void SendToServer(string Message)
        {
            // The callers update the local DB after this call whatever Send returned.
            if (!Program.myAdmin.Send(Message))
            {
                Program.myAdmin.SendFail();
            }
        }

        #region Installationen
        private void installationNeuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // null means a new installation, so the form shows only its defaults.
            EditInstallation(null);
        }

        private void installationBearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetSelectedNode(1, 3, 3) != "")
            {
                EditInstallation(Program.myDB.GetInstallationByInstallationString(GetSelectedNode(1, 3, 3), true));
            }
        }

        private void installationLoeschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetSelectedNode(1, 3, 3) != "")
            {
                // Deletion goes through the same save path with delete set, so both the server
                // message and the local DB update carry the flag.
                Installation myInst = Program.myDB.GetInstallationByInstallationString(GetSelectedNode(1, 3, 3), true);
                myInst.delete = true;
                SaveInstallation(myInst);
            }
        }

        private void EditInstallation(Installation myInst)
        {
            FormInstallation frmInst = new FormInstallation();
            frmInst.LoadDefaults();
            if (myInst != null)
            {
                // Loaded after LoadDefaults, so the stored installation's values are applied on
                // top of the defaults.
                frmInst.LoadInstallation(myInst);
            }
            frmInst.ShowDialog();
            // The dialog result is not checked; isInstallation alone decides whether anything is
            // saved.
            if (frmInst.isInstallation())
            {
                SaveInstallation(frmInst.getInstallation());
            }
            frmInst.Dispose();
        }

        private void SaveInstallation(Installation myInst)
        {
            SendToServer(Program.myCom.SendInstallation(myInst));
            Program.myDB.UpdateInstallation(myInst);
            // The installation string goes to myUI before FillTree, whose last step hands the
            // rebuilt tree to myUI.
            myUI.SetLevel(new ArrayList { myInst.GetInstallationString() });
            FillTree();
        }
        #endregion

        #region Gruppen
        private void gruppeNeuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditGroup(new FormGroup());
        }

        private void gruppeBearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetSelectedNode(1, 1, 1) != "")
            {
                FormGroup frmGroup = new FormGroup();
                frmGroup.LoadGroup(GetSelectedNode(1, 1, 1));
                EditGroup(frmGroup);
            }
        }

        private void gruppeLoeschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetSelectedNode(1, 1, 1) != "")
            {
                // For a delete, a Group carrying only the selected name and the delete flag is
                // enough.
                Group myGroup = new Group();
                myGroup.GroupName = GetSelectedNode(1, 1, 1);
                myGroup.delete = true;
                SaveGroup(myGroup);
            }
        }

        private void EditGroup(FormGroup frmGroup)
        {
            // Only OK saves; any other result just disposes the form.
            if (frmGroup.ShowDialog() == DialogResult.OK)
            {
                SaveGroup(frmGroup.GetGroup());
            }
            frmGroup.Dispose();
        }

        private void SaveGroup(Group myGroup)
        {
            SendToServer(Program.myCom.SendGroup(myGroup));
            Program.myDB.UpdateGroup(myGroup);
            FillTree();
        }
        #endregion

        #region Client
        /// <summary>
        /// One handler serves every client action menu item and tells them apart by comparing
        /// sender with each item.
        /// </summary>
        private void clientActionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetSelectedNode(2, 1, 4) == "")
            {
                return;
            }
            Client myClient = Program.myDB.GetClientByHostname(GetSelectedNode(2, 1, 4));
            // Any exception from an action is logged with code FormMain-0001 at level 9 and shown
            // to the user, so a failed action never leaves this handler.
            try
            {
                if (sender == einschaltenToolStripMenuItem) { myClient.ActionPowerON(); }
                if (sender == ausschaltenToolStripMenuItem) { myClient.ActionPowerOFF(); }
                if (sender == neustartenToolStripMenuItem) { myClient.ActionReboot(); }
                if (sender == remotedesktopToolStripMenuItem) { myClient.ActionRemoteDesktop(); }
                if (sender == laufwerkToolStripMenuItem) { myClient.ActionDrive(); }
                if (sender == computerverwaltungToolStripMenuItem) { myClient.ActionManagement(); }
                if (sender == pingToolStripMenuItem) { myClient.ActionPing(); }
                if (sender == agentLogToolStripMenuItem)
                {
                    // The agent log replaces the top grid, and the bottom grid is cleared because
                    // it no longer matches.
                    dataGridViewTop.DataSource = myClient.ActionBelbeTecLog();
                    dataGridViewBottom.DataSource = null;
                }
            }
            catch (Exception ex)
            {
                Program.myAdminDB.Log("Fehler: FormMain-0001 Fehler bei der Aktion für " + myClient.Hostname + ": " + ex.Message, 9);
                MessageBox.Show("Die Aktion für " + myClient.Hostname + " konnte nicht ausgeführt werden: " + ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void clientLoeschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetSelectedNode(2, 1, 4) != "")
            {
                Client myClient = Program.myDB.GetClientByHostname(GetSelectedNode(2, 1, 4));
                // Follows the same order as the other saves: message to the server, then the local
                // DB, then a tree rebuild.
                myClient.delete = true;
                SendToServer(Program.myCom.SendClientInformations(myClient));
                Program.myDB.UpdateClient(myClient);
                FillTree();
            }
        }
        #endregion
    }
}

/*
 * Remembers, for each of four client modes, which tree path the user last selected, and restores
 * it on a TreeView. ClickTreeView stores the selected node's path below the root as node texts in
 * the current mode's list. SetTreeNode walks the first root's children to select that path again,
 * and SetLevel replaces a stored path directly. SelectionInProgress keeps a restore from being
 * recorded as a new click.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace BelbeTec
{
    class Admin_Client_UI
    {
        public string SetClientMode(int NewClientMode)
        {
            // Switches which of the four stored paths the other methods use; the returned string
            // is always empty.
            ClientMode = NewClientMode;
            return "";
        }

        public ArrayList TreeViewPositionClients = new ArrayList();
        public ArrayList TreeViewPositionApps = new ArrayList();
        public ArrayList TreeViewPositionInstallation = new ArrayList();
        public ArrayList TreeViewPositionUser = new ArrayList();

        /// <summary>
        /// Modes 1 to 4 map to the Clients, Apps, Installation and User paths; with any other value
        /// the methods neither store nor restore a path.
        /// </summary>
        private int ClientMode = 1;
        /// <summary>
        /// True while SetTreeNode changes the selection, so ClickTreeView calls made during that
        /// time don't overwrite the saved path.
        /// </summary>
        private bool SelectionInProgress = false;

        public void ClickTreeView(TreeView X)
        {
            if (!SelectionInProgress)
            {
                ArrayList al = new ArrayList();

           

                // The path starts below the root: selecting "Firefox" under "Mozilla" (level 2)
                // stores ["Mozilla", "Firefox"]. Level 0 and levels deeper than 3 store an empty
                // list.
                if (X.SelectedNode.Level == 1)
                {
                    al.Add(X.SelectedNode.Text);
                }

                if (X.SelectedNode.Level == 2)
                {
                    al.Add(X.SelectedNode.Parent.Text);
                    al.Add(X.SelectedNode.Text);
                }

                if (X.SelectedNode.Level == 3)
                {
                    al.Add(X.SelectedNode.Parent.Parent.Text);
                    al.Add(X.SelectedNode.Parent.Text);
                    al.Add(X.SelectedNode.Text);
                }

                if (ClientMode == 1)
                {
                    TreeViewPositionClients = al;
                }

                if (ClientMode == 2)
                {
                    TreeViewPositionApps = al;
                }

                if (ClientMode == 3)
                {
                    TreeViewPositionInstallation = al;
                }
                                    
                if (ClientMode == 4)
                {
                    TreeViewPositionUser = al;
                }
            }

        }


        public void SetTreeNode(TreeView X)
        {
            SelectionInProgress = true;
            string SearchValue;
            string vglNode;
          
            ArrayList Positions = new ArrayList();

            if (ClientMode == 1)
            {
                Positions = TreeViewPositionClients;
            }
            if (ClientMode == 2)
            {
                Positions = TreeViewPositionApps;
            }
            if (ClientMode == 3)
            {
                Positions = TreeViewPositionInstallation;
            }
            if (ClientMode == 4)
            {
                Positions = TreeViewPositionUser;
            }

            // Matching starts at the children of the first root node and compares texts exactly,
            // stopping at the first match on each level. If a deeper part isn't found, the deepest
            // matching ancestor stays selected.
            if (Positions.Count > 0)
            {
                foreach (TreeNode n in X.Nodes[0].Nodes)
                {
                    SearchValue = Positions[0].ToString();
                    vglNode = n.Text;
                    if (vglNode == SearchValue)
                    {
                        X.SelectedNode = n;
                        if (Positions.Count == 1)
                        {
                            break;
                        }
                        else
                        {
                            // Intermediate nodes are expanded so that the child selected next
                            // becomes visible.
                            X.SelectedNode.Expand();
                            foreach (TreeNode n2 in X.SelectedNode.Nodes)
                            {
                                SearchValue = Positions[1].ToString();
                                vglNode = n2.Text;
                                if (vglNode == SearchValue)
                                {
                                    X.SelectedNode = n2;
                                    if (Positions.Count == 2)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        X.SelectedNode.Expand();
                                        foreach (TreeNode n3 in X.SelectedNode.Nodes)
                                        {
                                            SearchValue = Positions[2].ToString();
                                            vglNode = n3.Text;
                                            if (vglNode == SearchValue)
                                            {
                                                X.SelectedNode = n3;
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }

                            }

                            break;
                        }
                    }
                }

                // Focuses the tree, but only when a path was stored for the current mode.
                X.Select();
            }

            SelectionInProgress = false;

        }


        /// <summary>
        /// Replaces the current mode's stored path with the given list itself, not a copy, so later
        /// changes to that list show up here.
        /// </summary>
        public void SetLevel(ArrayList Level)
        {
            if (ClientMode == 1)
            {
                TreeViewPositionClients = Level;
            }
            if (ClientMode == 2)
            {
                TreeViewPositionApps = Level;
            }
            if (ClientMode == 3)
            {
                TreeViewPositionInstallation = Level;
            }
            if (ClientMode == 4)
            {
                TreeViewPositionUser = Level;
            }
        }
    }
}

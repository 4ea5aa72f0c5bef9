namespace BelbeTec
{
    partial class FormMain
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
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ansichtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clientsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.anwendungenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installationenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.benutzerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installationNeuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installationBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installationLoeschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gruppeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gruppeNeuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gruppeBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gruppeLoeschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.einschaltenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ausschaltenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.neustartenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.remotedesktopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.laufwerkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.computerverwaltungToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.agentLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clientLoeschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.treeViewMain = new System.Windows.Forms.TreeView();
            this.splitContainerTables = new System.Windows.Forms.SplitContainer();
            this.dataGridViewTop = new System.Windows.Forms.DataGridView();
            this.dataGridViewBottom = new System.Windows.Forms.DataGridView();
            this.labelInfo = new System.Windows.Forms.Label();
            this.menuStripMain.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.splitContainerTables.Panel1.SuspendLayout();
            this.splitContainerTables.Panel2.SuspendLayout();
            this.splitContainerTables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBottom)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateiToolStripMenuItem,
            this.ansichtToolStripMenuItem,
            this.installationToolStripMenuItem,
            this.gruppeToolStripMenuItem,
            this.clientToolStripMenuItem});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(984, 24);
            this.menuStripMain.TabIndex = 0;
            // 
            // dateiToolStripMenuItem
            // 
            this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.beendenToolStripMenuItem});
            this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            this.dateiToolStripMenuItem.Text = "Datei";
            // 
            // beendenToolStripMenuItem
            // 
            this.beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
            this.beendenToolStripMenuItem.Text = "Beenden";
            this.beendenToolStripMenuItem.Click += new System.EventHandler(this.beendenToolStripMenuItem_Click);
            // 
            // ansichtToolStripMenuItem
            // 
            this.ansichtToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clientsToolStripMenuItem,
            this.anwendungenToolStripMenuItem,
            this.installationenToolStripMenuItem,
            this.benutzerToolStripMenuItem});
            this.ansichtToolStripMenuItem.Name = "ansichtToolStripMenuItem";
            this.ansichtToolStripMenuItem.Text = "Ansicht";
            // 
            // clientsToolStripMenuItem
            // 
            this.clientsToolStripMenuItem.Name = "clientsToolStripMenuItem";
            this.clientsToolStripMenuItem.Tag = "1";
            this.clientsToolStripMenuItem.Text = "Clients";
            this.clientsToolStripMenuItem.Click += new System.EventHandler(this.ansichtToolStripMenuItem_Click);
            // 
            // anwendungenToolStripMenuItem
            // 
            this.anwendungenToolStripMenuItem.Name = "anwendungenToolStripMenuItem";
            this.anwendungenToolStripMenuItem.Tag = "2";
            this.anwendungenToolStripMenuItem.Text = "Anwendungen";
            this.anwendungenToolStripMenuItem.Click += new System.EventHandler(this.ansichtToolStripMenuItem_Click);
            // 
            // installationenToolStripMenuItem
            // 
            this.installationenToolStripMenuItem.Name = "installationenToolStripMenuItem";
            this.installationenToolStripMenuItem.Tag = "3";
            this.installationenToolStripMenuItem.Text = "Installationen";
            this.installationenToolStripMenuItem.Click += new System.EventHandler(this.ansichtToolStripMenuItem_Click);
            // 
            // benutzerToolStripMenuItem
            // 
            this.benutzerToolStripMenuItem.Name = "benutzerToolStripMenuItem";
            this.benutzerToolStripMenuItem.Tag = "4";
            this.benutzerToolStripMenuItem.Text = "Benutzer";
            this.benutzerToolStripMenuItem.Click += new System.EventHandler(this.ansichtToolStripMenuItem_Click);
            // 
            // installationToolStripMenuItem
            // 
            this.installationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.installationNeuToolStripMenuItem,
            this.installationBearbeitenToolStripMenuItem,
            this.installationLoeschenToolStripMenuItem});
            this.installationToolStripMenuItem.Name = "installationToolStripMenuItem";
            this.installationToolStripMenuItem.Text = "Installation";
            // 
            // installationNeuToolStripMenuItem
            // 
            this.installationNeuToolStripMenuItem.Name = "installationNeuToolStripMenuItem";
            this.installationNeuToolStripMenuItem.Text = "Neu";
            this.installationNeuToolStripMenuItem.Click += new System.EventHandler(this.installationNeuToolStripMenuItem_Click);
            // 
            // installationBearbeitenToolStripMenuItem
            // 
            this.installationBearbeitenToolStripMenuItem.Name = "installationBearbeitenToolStripMenuItem";
            this.installationBearbeitenToolStripMenuItem.Text = "Bearbeiten";
            this.installationBearbeitenToolStripMenuItem.Click += new System.EventHandler(this.installationBearbeitenToolStripMenuItem_Click);
            // 
            // installationLoeschenToolStripMenuItem
            // 
            this.installationLoeschenToolStripMenuItem.Name = "installationLoeschenToolStripMenuItem";
            this.installationLoeschenToolStripMenuItem.Text = "Löschen";
            this.installationLoeschenToolStripMenuItem.Click += new System.EventHandler(this.installationLoeschenToolStripMenuItem_Click);
            // 
            // gruppeToolStripMenuItem
            // 
            this.gruppeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gruppeNeuToolStripMenuItem,
            this.gruppeBearbeitenToolStripMenuItem,
            this.gruppeLoeschenToolStripMenuItem});
            this.gruppeToolStripMenuItem.Name = "gruppeToolStripMenuItem";
            this.gruppeToolStripMenuItem.Text = "Gruppe";
            // 
            // gruppeNeuToolStripMenuItem
            // 
            this.gruppeNeuToolStripMenuItem.Name = "gruppeNeuToolStripMenuItem";
            this.gruppeNeuToolStripMenuItem.Text = "Neu";
            this.gruppeNeuToolStripMenuItem.Click += new System.EventHandler(this.gruppeNeuToolStripMenuItem_Click);
            // 
            // gruppeBearbeitenToolStripMenuItem
            // 
            this.gruppeBearbeitenToolStripMenuItem.Name = "gruppeBearbeitenToolStripMenuItem";
            this.gruppeBearbeitenToolStripMenuItem.Text = "Bearbeiten";
            this.gruppeBearbeitenToolStripMenuItem.Click += new System.EventHandler(this.gruppeBearbeitenToolStripMenuItem_Click);
            // 
            // gruppeLoeschenToolStripMenuItem
            // 
            this.gruppeLoeschenToolStripMenuItem.Name = "gruppeLoeschenToolStripMenuItem";
            this.gruppeLoeschenToolStripMenuItem.Text = "Löschen";
            this.gruppeLoeschenToolStripMenuItem.Click += new System.EventHandler(this.gruppeLoeschenToolStripMenuItem_Click);
            // 
            // clientToolStripMenuItem
            // 
            this.clientToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.einschaltenToolStripMenuItem,
            this.ausschaltenToolStripMenuItem,
            this.neustartenToolStripMenuItem,
            this.remotedesktopToolStripMenuItem,
            this.laufwerkToolStripMenuItem,
            this.computerverwaltungToolStripMenuItem,
            this.pingToolStripMenuItem,
            this.agentLogToolStripMenuItem,
            this.clientLoeschenToolStripMenuItem});
            this.clientToolStripMenuItem.Name = "clientToolStripMenuItem";
            this.clientToolStripMenuItem.Text = "Client";
            // 
            // einschaltenToolStripMenuItem
            // 
            this.einschaltenToolStripMenuItem.Name = "einschaltenToolStripMenuItem";
            this.einschaltenToolStripMenuItem.Text = "Einschalten";
            this.einschaltenToolStripMenuItem.Click += new System.EventHandler(this.clientActionToolStripMenuItem_Click);
            // 
            // ausschaltenToolStripMenuItem
            // 
            this.ausschaltenToolStripMenuItem.Name = "ausschaltenToolStripMenuItem";
            this.ausschaltenToolStripMenuItem.Text = "Ausschalten";
            this.ausschaltenToolStripMenuItem.Click += new System.EventHandler(this.clientActionToolStripMenuItem_Click);
            // 
            // neustartenToolStripMenuItem
            // 
            this.neustartenToolStripMenuItem.Name = "neustartenToolStripMenuItem";
            this.neustartenToolStripMenuItem.Text = "Neustarten";
            this.neustartenToolStripMenuItem.Click += new System.EventHandler(this.clientActionToolStripMenuItem_Click);
            // 
            // remotedesktopToolStripMenuItem
            // 
            this.remotedesktopToolStripMenuItem.Name = "remotedesktopToolStripMenuItem";
            this.remotedesktopToolStripMenuItem.Text = "Remotedesktop";
            this.remotedesktopToolStripMenuItem.Click += new System.EventHandler(this.clientActionToolStripMenuItem_Click);
            // 
            // laufwerkToolStripMenuItem
            // 
            this.laufwerkToolStripMenuItem.Name = "laufwerkToolStripMenuItem";
            this.laufwerkToolStripMenuItem.Text = "Laufwerk C$";
            this.laufwerkToolStripMenuItem.Click += new System.EventHandler(this.clientActionToolStripMenuItem_Click);
            // 
            // computerverwaltungToolStripMenuItem
            // 
            this.computerverwaltungToolStripMenuItem.Name = "computerverwaltungToolStripMenuItem";
            this.computerverwaltungToolStripMenuItem.Text = "Computerverwaltung";
            this.computerverwaltungToolStripMenuItem.Click += new System.EventHandler(this.clientActionToolStripMenuItem_Click);
            // 
            // pingToolStripMenuItem
            // 
            this.pingToolStripMenuItem.Name = "pingToolStripMenuItem";
            this.pingToolStripMenuItem.Text = "Ping";
            this.pingToolStripMenuItem.Click += new System.EventHandler(this.clientActionToolStripMenuItem_Click);
            // 
            // agentLogToolStripMenuItem
            // 
            this.agentLogToolStripMenuItem.Name = "agentLogToolStripMenuItem";
            this.agentLogToolStripMenuItem.Text = "Agent-Log";
            this.agentLogToolStripMenuItem.Click += new System.EventHandler(this.clientActionToolStripMenuItem_Click);
            // 
            // clientLoeschenToolStripMenuItem
            // 
            this.clientLoeschenToolStripMenuItem.Name = "clientLoeschenToolStripMenuItem";
            this.clientLoeschenToolStripMenuItem.Text = "Löschen";
            this.clientLoeschenToolStripMenuItem.Click += new System.EventHandler(this.clientLoeschenToolStripMenuItem_Click);
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 24);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Panel1.Controls.Add(this.treeViewMain);
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerTables);
            this.splitContainerMain.Panel2.Controls.Add(this.labelInfo);
            this.splitContainerMain.Size = new System.Drawing.Size(984, 537);
            this.splitContainerMain.SplitterDistance = 300;
            this.splitContainerMain.TabIndex = 1;
            // 
            // treeViewMain
            // 
            this.treeViewMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewMain.HideSelection = false;
            this.treeViewMain.Location = new System.Drawing.Point(0, 0);
            this.treeViewMain.Name = "treeViewMain";
            this.treeViewMain.Size = new System.Drawing.Size(300, 537);
            this.treeViewMain.TabIndex = 0;
            this.treeViewMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewMain_AfterSelect);
            // 
            // splitContainerTables
            // 
            this.splitContainerTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTables.Location = new System.Drawing.Point(0, 25);
            this.splitContainerTables.Name = "splitContainerTables";
            this.splitContainerTables.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerTables.Panel1.Controls.Add(this.dataGridViewTop);
            this.splitContainerTables.Panel2.Controls.Add(this.dataGridViewBottom);
            this.splitContainerTables.Size = new System.Drawing.Size(680, 512);
            this.splitContainerTables.SplitterDistance = 300;
            this.splitContainerTables.TabIndex = 1;
            // 
            // dataGridViewTop
            // 
            this.dataGridViewTop.AllowUserToAddRows = false;
            this.dataGridViewTop.AllowUserToDeleteRows = false;
            this.dataGridViewTop.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewTop.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewTop.Name = "dataGridViewTop";
            this.dataGridViewTop.ReadOnly = true;
            this.dataGridViewTop.Size = new System.Drawing.Size(680, 300);
            this.dataGridViewTop.TabIndex = 0;
            // 
            // dataGridViewBottom
            // 
            this.dataGridViewBottom.AllowUserToAddRows = false;
            this.dataGridViewBottom.AllowUserToDeleteRows = false;
            this.dataGridViewBottom.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewBottom.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewBottom.Name = "dataGridViewBottom";
            this.dataGridViewBottom.ReadOnly = true;
            this.dataGridViewBottom.Size = new System.Drawing.Size(680, 300);
            this.dataGridViewBottom.TabIndex = 0;
            // 
            // labelInfo
            // 
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelInfo.Location = new System.Drawing.Point(0, 0);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Padding = new System.Windows.Forms.Padding(3);
            this.labelInfo.Size = new System.Drawing.Size(680, 25);
            this.labelInfo.TabIndex = 0;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 561);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.menuStripMain);
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "FormMain";
            this.Text = "BelbeTec Administrator";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerTables.Panel1.ResumeLayout(false);
            this.splitContainerTables.Panel2.ResumeLayout(false);
            this.splitContainerTables.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBottom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem dateiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem beendenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ansichtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clientsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem anwendungenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installationenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem benutzerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installationNeuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installationBearbeitenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installationLoeschenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gruppeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gruppeNeuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gruppeBearbeitenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gruppeLoeschenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clientToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem einschaltenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ausschaltenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem neustartenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem remotedesktopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem laufwerkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem computerverwaltungToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem agentLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clientLoeschenToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.TreeView treeViewMain;
        private System.Windows.Forms.SplitContainer splitContainerTables;
        private System.Windows.Forms.DataGridView dataGridViewTop;
        private System.Windows.Forms.DataGridView dataGridViewBottom;
        private System.Windows.Forms.Label labelInfo;
    }
}

namespace BelbeTec
{
    partial class FormRules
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
            this.labelRules = new System.Windows.Forms.Label();
            this.listBoxRules = new System.Windows.Forms.ListBox();
            this.labelNewRule = new System.Windows.Forms.Label();
            this.comboBoxTyp = new System.Windows.Forms.ComboBox();
            this.comboBoxOperator = new System.Windows.Forms.ComboBox();
            this.comboBoxValue = new System.Windows.Forms.ComboBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelRules
            // 
            this.labelRules.AutoSize = true;
            this.labelRules.Location = new System.Drawing.Point(20, 15);
            this.labelRules.Name = "labelRules";
            this.labelRules.Size = new System.Drawing.Size(90, 13);
            this.labelRules.TabIndex = 0;
            this.labelRules.Text = "Bekannte Regeln";
            // 
            // listBoxRules
            // 
            this.listBoxRules.Location = new System.Drawing.Point(20, 35);
            this.listBoxRules.Name = "listBoxRules";
            this.listBoxRules.Size = new System.Drawing.Size(460, 134);
            this.listBoxRules.TabIndex = 1;
            this.listBoxRules.FormattingEnabled = true;
            this.listBoxRules.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // labelNewRule
            // 
            this.labelNewRule.AutoSize = true;
            this.labelNewRule.Location = new System.Drawing.Point(20, 182);
            this.labelNewRule.Name = "labelNewRule";
            this.labelNewRule.Size = new System.Drawing.Size(150, 13);
            this.labelNewRule.TabIndex = 2;
            this.labelNewRule.Text = "Neue Regel: Typ Operator Wert";
            // 
            // comboBoxTyp
            // 
            this.comboBoxTyp.Location = new System.Drawing.Point(20, 202);
            this.comboBoxTyp.Name = "comboBoxTyp";
            this.comboBoxTyp.Size = new System.Drawing.Size(110, 21);
            this.comboBoxTyp.TabIndex = 3;
            this.comboBoxTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTyp.FormattingEnabled = true;
            this.comboBoxTyp.Items.AddRange(new object[] {
            "OS",
            "Group",
            "Application",
            "AppVersion"});
            this.comboBoxTyp.SelectedIndexChanged += new System.EventHandler(this.comboBoxTyp_SelectedIndexChanged);
            // 
            // comboBoxOperator
            // 
            this.comboBoxOperator.Location = new System.Drawing.Point(140, 202);
            this.comboBoxOperator.Name = "comboBoxOperator";
            this.comboBoxOperator.Size = new System.Drawing.Size(90, 21);
            this.comboBoxOperator.TabIndex = 4;
            this.comboBoxOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperator.FormattingEnabled = true;
            this.comboBoxOperator.Items.AddRange(new object[] {
            "=",
            "<>",
            "contains",
            "wildcard",
            "<",
            ">"});
            // 
            // comboBoxValue
            // 
            this.comboBoxValue.Location = new System.Drawing.Point(240, 202);
            this.comboBoxValue.Name = "comboBoxValue";
            this.comboBoxValue.Size = new System.Drawing.Size(240, 21);
            this.comboBoxValue.TabIndex = 5;
            this.comboBoxValue.FormattingEnabled = true;
            // 
            // buttonSave
            // 
            this.buttonSave.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(174)))), ((int)(((byte)(236)))));
            this.buttonSave.FlatAppearance.BorderSize = 2;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.Location = new System.Drawing.Point(20, 250);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(83, 25);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Text = "Übernehmen";
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSave.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(174)))), ((int)(((byte)(236)))));
            this.buttonCancel.FlatAppearance.BorderSize = 2;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(115, 250);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(83, 25);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormRules
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 315);
            this.ControlBox = false;
            this.Controls.Add(this.labelRules);
            this.Controls.Add(this.listBoxRules);
            this.Controls.Add(this.labelNewRule);
            this.Controls.Add(this.comboBoxTyp);
            this.Controls.Add(this.comboBoxOperator);
            this.Controls.Add(this.comboBoxValue);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormRules";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Regeln";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelRules;
        private System.Windows.Forms.ListBox listBoxRules;
        private System.Windows.Forms.Label labelNewRule;
        private System.Windows.Forms.ComboBox comboBoxTyp;
        private System.Windows.Forms.ComboBox comboBoxOperator;
        private System.Windows.Forms.ComboBox comboBoxValue;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
    }
}

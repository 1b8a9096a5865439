namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.KeyboardExtensionPlugin
{
    partial class KeyboardSetupForm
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
            this._communicationPanel = new System.Windows.Forms.Panel();
            this._keyMapGrid = new System.Windows.Forms.DataGridView();
            this._keyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._actionColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._joystickGroupBox = new System.Windows.Forms.GroupBox();
            this._flipTiltCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this._panTiltSensitivityUpDown = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this._zoomSensitivityUpDown = new System.Windows.Forms.NumericUpDown();
            this._licenseGroupBox = new System.Windows.Forms.GroupBox();
            this._licenseTextBox = new System.Windows.Forms.TextBox();
            this._resetButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._keyMapGrid)).BeginInit();
            this._joystickGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panTiltSensitivityUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomSensitivityUpDown)).BeginInit();
            this._licenseGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _communicationPanel
            // 
            this._communicationPanel.Location = new System.Drawing.Point(8, 8);
            this._communicationPanel.Name = "_communicationPanel";
            this._communicationPanel.Size = new System.Drawing.Size(570, 115);
            this._communicationPanel.TabIndex = 0;
            // 
            // _keyMapGrid
            // 
            this._keyMapGrid.AllowUserToAddRows = false;
            this._keyMapGrid.AllowUserToDeleteRows = false;
            this._keyMapGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._keyColumn,
            this._actionColumn});
            this._keyMapGrid.Location = new System.Drawing.Point(12, 129);
            this._keyMapGrid.Name = "_keyMapGrid";
            this._keyMapGrid.RowHeadersVisible = false;
            this._keyMapGrid.Size = new System.Drawing.Size(563, 250);
            this._keyMapGrid.TabIndex = 1;
            // 
            // _keyColumn
            // 
            this._keyColumn.HeaderText = "Key";
            this._keyColumn.Name = "_keyColumn";
            this._keyColumn.ReadOnly = true;
            this._keyColumn.Width = 160;
            // 
            // _actionColumn
            // 
            this._actionColumn.HeaderText = "Action";
            this._actionColumn.Name = "_actionColumn";
            this._actionColumn.Width = 380;
            // 
            // _joystickGroupBox
            // 
            this._joystickGroupBox.Controls.Add(this._flipTiltCheckBox);
            this._joystickGroupBox.Controls.Add(this.label1);
            this._joystickGroupBox.Controls.Add(this._panTiltSensitivityUpDown);
            this._joystickGroupBox.Controls.Add(this.label2);
            this._joystickGroupBox.Controls.Add(this._zoomSensitivityUpDown);
            this._joystickGroupBox.Location = new System.Drawing.Point(12, 385);
            this._joystickGroupBox.Name = "_joystickGroupBox";
            this._joystickGroupBox.Size = new System.Drawing.Size(563, 50);
            this._joystickGroupBox.TabIndex = 2;
            this._joystickGroupBox.TabStop = false;
            this._joystickGroupBox.Text = "Joystick";
            // 
            // _flipTiltCheckBox
            // 
            this._flipTiltCheckBox.AutoSize = true;
            this._flipTiltCheckBox.Location = new System.Drawing.Point(9, 20);
            this._flipTiltCheckBox.Name = "_flipTiltCheckBox";
            this._flipTiltCheckBox.Size = new System.Drawing.Size(60, 17);
            this._flipTiltCheckBox.TabIndex = 0;
            this._flipTiltCheckBox.Text = "&Flip tilt";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(110, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Pan/tilt sensitivity:";
            // 
            // _panTiltSensitivityUpDown
            // 
            this._panTiltSensitivityUpDown.Location = new System.Drawing.Point(230, 19);
            this._panTiltSensitivityUpDown.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this._panTiltSensitivityUpDown.Name = "_panTiltSensitivityUpDown";
            this._panTiltSensitivityUpDown.Size = new System.Drawing.Size(60, 20);
            this._panTiltSensitivityUpDown.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(320, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Zoom sensitivity:";
            // 
            // _zoomSensitivityUpDown
            // 
            this._zoomSensitivityUpDown.Location = new System.Drawing.Point(425, 19);
            this._zoomSensitivityUpDown.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this._zoomSensitivityUpDown.Name = "_zoomSensitivityUpDown";
            this._zoomSensitivityUpDown.Size = new System.Drawing.Size(60, 20);
            this._zoomSensitivityUpDown.TabIndex = 4;
            // 
            // _licenseGroupBox
            // 
            this._licenseGroupBox.Controls.Add(this._licenseTextBox);
            this._licenseGroupBox.Location = new System.Drawing.Point(12, 441);
            this._licenseGroupBox.Name = "_licenseGroupBox";
            this._licenseGroupBox.Size = new System.Drawing.Size(563, 105);
            this._licenseGroupBox.TabIndex = 3;
            this._licenseGroupBox.TabStop = false;
            this._licenseGroupBox.Text = "Licence";
            // 
            // _licenseTextBox
            // 
            this._licenseTextBox.Location = new System.Drawing.Point(9, 19);
            this._licenseTextBox.Multiline = true;
            this._licenseTextBox.Name = "_licenseTextBox";
            this._licenseTextBox.ReadOnly = true;
            this._licenseTextBox.Size = new System.Drawing.Size(545, 78);
            this._licenseTextBox.TabIndex = 0;
            // 
            // _resetButton
            // 
            this._resetButton.Location = new System.Drawing.Point(12, 555);
            this._resetButton.Name = "_resetButton";
            this._resetButton.Size = new System.Drawing.Size(120, 23);
            this._resetButton.TabIndex = 4;
            this._resetButton.Text = "&Reset to default";
            this._resetButton.Click += new System.EventHandler(this._resetButton_Click);
            // 
            // _okButton
            // 
            this._okButton.Location = new System.Drawing.Point(419, 555);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 5;
            this._okButton.Text = "OK";
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(500, 555);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 6;
            this._cancelButton.Text = "Cancel";
            // 
            // KeyboardSetupForm
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(587, 588);
            this.Controls.Add(this._communicationPanel);
            this.Controls.Add(this._keyMapGrid);
            this.Controls.Add(this._joystickGroupBox);
            this.Controls.Add(this._licenseGroupBox);
            this.Controls.Add(this._resetButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KeyboardSetupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this._keyMapGrid)).EndInit();
            this._joystickGroupBox.ResumeLayout(false);
            this._joystickGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panTiltSensitivityUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomSensitivityUpDown)).EndInit();
            this._licenseGroupBox.ResumeLayout(false);
            this._licenseGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel _communicationPanel;
        private System.Windows.Forms.DataGridView _keyMapGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn _keyColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn _actionColumn;
        private System.Windows.Forms.GroupBox _joystickGroupBox;
        private System.Windows.Forms.CheckBox _flipTiltCheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown _panTiltSensitivityUpDown;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown _zoomSensitivityUpDown;
        private System.Windows.Forms.GroupBox _licenseGroupBox;
        private System.Windows.Forms.TextBox _licenseTextBox;
        private System.Windows.Forms.Button _resetButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
    }
}

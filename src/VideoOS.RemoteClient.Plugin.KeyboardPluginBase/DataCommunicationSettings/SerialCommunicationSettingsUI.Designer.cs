namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings
{
    partial class SerialCommunicationSettingsUI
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

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label10 = new System.Windows.Forms.Label();
            this._databitsComboBox = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this._baudComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this._stopBitComboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this._parityComboBox = new System.Windows.Forms.ComboBox();
            this._portComboBox = new System.Windows.Forms.ComboBox();
            this._handshakeComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(5, 63);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(52, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Data bits:";
            // 
            // _databitsComboBox
            // 
            this._databitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._databitsComboBox.ItemHeight = 13;
            this._databitsComboBox.Location = new System.Drawing.Point(9, 80);
            this._databitsComboBox.Name = "_databitsComboBox";
            this._databitsComboBox.Size = new System.Drawing.Size(168, 21);
            this._databitsComboBox.TabIndex = 5;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(194, 21);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(35, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "&Baud:";
            // 
            // _baudComboBox
            // 
            this._baudComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._baudComboBox.ItemHeight = 13;
            this._baudComboBox.Location = new System.Drawing.Point(195, 38);
            this._baudComboBox.Name = "_baudComboBox";
            this._baudComboBox.Size = new System.Drawing.Size(168, 21);
            this._baudComboBox.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(194, 65);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(46, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "&Stop bit:";
            // 
            // _stopBitComboBox
            // 
            this._stopBitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._stopBitComboBox.ItemHeight = 13;
            this._stopBitComboBox.Location = new System.Drawing.Point(196, 81);
            this._stopBitComboBox.Name = "_stopBitComboBox";
            this._stopBitComboBox.Size = new System.Drawing.Size(168, 21);
            this._stopBitComboBox.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(378, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(36, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "P&arity:";
            // 
            // _parityComboBox
            // 
            this._parityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._parityComboBox.ItemHeight = 13;
            this._parityComboBox.Location = new System.Drawing.Point(381, 36);
            this._parityComboBox.Name = "_parityComboBox";
            this._parityComboBox.Size = new System.Drawing.Size(168, 21);
            this._parityComboBox.TabIndex = 13;
            // 
            // _portComboBox
            // 
            this._portComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._portComboBox.ItemHeight = 13;
            this._portComboBox.Location = new System.Drawing.Point(9, 38);
            this._portComboBox.Name = "_portComboBox";
            this._portComboBox.Size = new System.Drawing.Size(168, 21);
            this._portComboBox.TabIndex = 17;
            // 
            // _handshakeComboBox
            // 
            this._handshakeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._handshakeComboBox.ItemHeight = 13;
            this._handshakeComboBox.Location = new System.Drawing.Point(381, 79);
            this._handshakeComboBox.Name = "_handshakeComboBox";
            this._handshakeComboBox.Size = new System.Drawing.Size(168, 21);
            this._handshakeComboBox.TabIndex = 15;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(378, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "Handshake:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(6, 21);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 13);
            this.label8.TabIndex = 18;
            this.label8.Text = "COM Port:";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this._handshakeComboBox);
            this.groupBox3.Controls.Add(this._portComboBox);
            this.groupBox3.Controls.Add(this._parityComboBox);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this._stopBitComboBox);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this._baudComboBox);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this._databitsComboBox);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Location = new System.Drawing.Point(4, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(563, 109);
            this.groupBox3.TabIndex = 21;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Keyboard Communication";
            // 
            // SerialCommunicationSettingsUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Name = "SerialCommunicationSettingsUI";
            this.Size = new System.Drawing.Size(570, 115);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox _databitsComboBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox _baudComboBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox _stopBitComboBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox _parityComboBox;
        private System.Windows.Forms.ComboBox _portComboBox;
        private System.Windows.Forms.ComboBox _handshakeComboBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox3;
    }
}

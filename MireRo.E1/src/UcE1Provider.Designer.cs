namespace MireRo.E1
{
    partial class UcE1Provider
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
            this.txtProviderName = new System.Windows.Forms.TextBox();
            this.lblChannelName = new System.Windows.Forms.Label();
            this.lblChannel = new System.Windows.Forms.Label();
            this.txtE1 = new System.Windows.Forms.TextBox();
            this.cbE1Protocol = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // txtProviderName
            // 
            this.txtProviderName.Location = new System.Drawing.Point(118, 0);
            this.txtProviderName.MaxLength = 50;
            this.txtProviderName.Name = "txtProviderName";
            this.txtProviderName.Size = new System.Drawing.Size(201, 20);
            this.txtProviderName.TabIndex = 1;
            this.txtProviderName.TextChanged += new System.EventHandler(this.txtProviderName_TextChanged);
            // 
            // lblChannelName
            // 
            this.lblChannelName.AutoSize = true;
            this.lblChannelName.Location = new System.Drawing.Point(76, 4);
            this.lblChannelName.Name = "lblChannelName";
            this.lblChannelName.Size = new System.Drawing.Size(35, 13);
            this.lblChannelName.TabIndex = 1;
            this.lblChannelName.Text = "Nome";
            // 
            // lblChannel
            // 
            this.lblChannel.AutoSize = true;
            this.lblChannel.Location = new System.Drawing.Point(3, 4);
            this.lblChannel.Name = "lblChannel";
            this.lblChannel.Size = new System.Drawing.Size(20, 13);
            this.lblChannel.TabIndex = 4;
            this.lblChannel.Text = "E1";
            // 
            // txtE1
            // 
            this.txtE1.Location = new System.Drawing.Point(28, 0);
            this.txtE1.Name = "txtE1";
            this.txtE1.ReadOnly = true;
            this.txtE1.Size = new System.Drawing.Size(28, 20);
            this.txtE1.TabIndex = 0;
            // 
            // cbE1Protocol
            // 
            this.cbE1Protocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbE1Protocol.FormattingEnabled = true;
            this.cbE1Protocol.Items.AddRange(new object[] {
            "R2D MFC",
            "ISDN PRI"});
            this.cbE1Protocol.Location = new System.Drawing.Point(324, 0);
            this.cbE1Protocol.Name = "cbE1Protocol";
            this.cbE1Protocol.Size = new System.Drawing.Size(74, 21);
            this.cbE1Protocol.TabIndex = 5;
            // 
            // UcE1Provider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbE1Protocol);
            this.Controls.Add(this.lblChannel);
            this.Controls.Add(this.txtE1);
            this.Controls.Add(this.lblChannelName);
            this.Controls.Add(this.txtProviderName);
            this.Name = "UcE1Provider";
            this.Size = new System.Drawing.Size(400, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtProviderName;
        private System.Windows.Forms.Label lblChannelName;
        private System.Windows.Forms.Label lblChannel;
        private System.Windows.Forms.TextBox txtE1;
        private System.Windows.Forms.ComboBox cbE1Protocol;
    }
}

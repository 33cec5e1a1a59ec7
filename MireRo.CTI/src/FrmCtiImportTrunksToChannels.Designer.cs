namespace MireRo.CTI {
    partial class FrmCtiImportTrunksToChannels {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCtiImportTrunksToChannels));
            this.flpUcTrunksToChannels = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnChannelsSelect = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // flpUcTrunksToChannels
            // 
            this.flpUcTrunksToChannels.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpUcTrunksToChannels.AutoScroll = true;
            this.flpUcTrunksToChannels.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpUcTrunksToChannels.Location = new System.Drawing.Point(11, 54);
            this.flpUcTrunksToChannels.Name = "flpUcTrunksToChannels";
            this.flpUcTrunksToChannels.Size = new System.Drawing.Size(713, 394);
            this.flpUcTrunksToChannels.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(9, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(605, 28);
            this.label1.TabIndex = 1;
            this.label1.Text = "É necessário relacionar os canais dos gravadores com os troncos conectado à PABX. Os gravadores já devem ter sido configurados no MireRo.";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.Location = new System.Drawing.Point(397, 459);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(83, 27);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Fechar";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Location = new System.Drawing.Point(254, 459);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(83, 27);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Salvar";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnChannelsSelect
            // 
            this.btnChannelsSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnChannelsSelect.Location = new System.Drawing.Point(620, 9);
            this.btnChannelsSelect.Name = "btnChannelsSelect";
            this.btnChannelsSelect.Size = new System.Drawing.Size(105, 27);
            this.btnChannelsSelect.TabIndex = 7;
            this.btnChannelsSelect.Text = "Selecionar canais";
            this.btnChannelsSelect.UseVisualStyleBackColor = true;
            this.btnChannelsSelect.Click += new System.EventHandler(this.btnChannelsSelect_Click);
            // 
            // FrmCtiImportTrunksToChannels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(734, 494);
            this.Controls.Add(this.btnChannelsSelect);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.flpUcTrunksToChannels);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(700, 532);
            this.Name = "FrmCtiImportTrunksToChannels";
            this.Text = "Relação de Canais x Troncos";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flpUcTrunksToChannels;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnChannelsSelect;
    }
}

namespace MireRo.CTI
{
    partial class UcTrunkToChannel
    {
        /// <summary> 
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Designer de Componentes

        /// <summary> 
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblProvider = new System.Windows.Forms.Label();
            this.txtProvider = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.txtChannelNumber = new System.Windows.Forms.TextBox();
            this.txtTrunkID = new System.Windows.Forms.TextBox();
            this.txtTrunkType = new System.Windows.Forms.TextBox();
            this.lblChannelNumber = new System.Windows.Forms.Label();
            this.lblTrunkID = new System.Windows.Forms.Label();
            this.lblTrunkType = new System.Windows.Forms.Label();
            this.lblChannelName = new System.Windows.Forms.Label();
            this.txtChannelName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lblTrunkName = new System.Windows.Forms.Label();
            this.txtTrunkName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblProvider
            // 
            this.lblProvider.AutoSize = true;
            this.lblProvider.Location = new System.Drawing.Point(0, 0);
            this.lblProvider.Name = "lblProvider";
            this.lblProvider.Size = new System.Drawing.Size(42, 13);
            this.lblProvider.TabIndex = 0;
            this.lblProvider.Text = "Módulo";
            // 
            // txtProvider
            // 
            this.txtProvider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtProvider.Location = new System.Drawing.Point(0, 15);
            this.txtProvider.Margin = new System.Windows.Forms.Padding(0);
            this.txtProvider.MaxLength = 50;
            this.txtProvider.Name = "txtProvider";
            this.txtProvider.ReadOnly = true;
            this.txtProvider.Size = new System.Drawing.Size(127, 20);
            this.txtProvider.TabIndex = 1;
            // 
            // txtChannelNumber
            // 
            this.txtChannelNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtChannelNumber.Location = new System.Drawing.Point(133, 15);
            this.txtChannelNumber.Margin = new System.Windows.Forms.Padding(0);
            this.txtChannelNumber.MaxLength = 15;
            this.txtChannelNumber.Name = "txtChannelNumber";
            this.txtChannelNumber.ReadOnly = true;
            this.txtChannelNumber.Size = new System.Drawing.Size(50, 20);
            this.txtChannelNumber.TabIndex = 2;
            // 
            // txtTrunkID
            // 
            this.txtTrunkID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtTrunkID.Location = new System.Drawing.Point(362, 15);
            this.txtTrunkID.Margin = new System.Windows.Forms.Padding(0);
            this.txtTrunkID.MaxLength = 7;
            this.txtTrunkID.Name = "txtTrunkID";
            this.txtTrunkID.Size = new System.Drawing.Size(55, 20);
            this.txtTrunkID.TabIndex = 3;
            // 
            // txtTrunkType
            // 
            this.txtTrunkType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtTrunkType.Location = new System.Drawing.Point(423, 15);
            this.txtTrunkType.Margin = new System.Windows.Forms.Padding(0);
            this.txtTrunkType.MaxLength = 30;
            this.txtTrunkType.Name = "txtTrunkType";
            this.txtTrunkType.Size = new System.Drawing.Size(127, 20);
            this.txtTrunkType.TabIndex = 4;
            // 
            // lblChannelNumber
            // 
            this.lblChannelNumber.AutoSize = true;
            this.lblChannelNumber.Location = new System.Drawing.Point(133, 0);
            this.lblChannelNumber.Name = "lblChannelNumber";
            this.lblChannelNumber.Size = new System.Drawing.Size(49, 13);
            this.lblChannelNumber.TabIndex = 5;
            this.lblChannelNumber.Text = "Canal Nº";
            // 
            // lblTrunkID
            // 
            this.lblTrunkID.AutoSize = true;
            this.lblTrunkID.Location = new System.Drawing.Point(361, 0);
            this.lblTrunkID.Name = "lblTrunkID";
            this.lblTrunkID.Size = new System.Drawing.Size(55, 13);
            this.lblTrunkID.TabIndex = 6;
            this.lblTrunkID.Text = "ID Tronco";
            // 
            // lblTrunkType
            // 
            this.lblTrunkType.AutoSize = true;
            this.lblTrunkType.Location = new System.Drawing.Point(422, 0);
            this.lblTrunkType.Name = "lblTrunkType";
            this.lblTrunkType.Size = new System.Drawing.Size(80, 13);
            this.lblTrunkType.TabIndex = 7;
            this.lblTrunkType.Text = "Tipo do Tronco";
            // 
            // lblChannelName
            // 
            this.lblChannelName.AutoSize = true;
            this.lblChannelName.Location = new System.Drawing.Point(188, 0);
            this.lblChannelName.Name = "lblChannelName";
            this.lblChannelName.Size = new System.Drawing.Size(80, 13);
            this.lblChannelName.TabIndex = 9;
            this.lblChannelName.Text = "Nome do Canal";
            // 
            // txtChannelName
            // 
            this.txtChannelName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtChannelName.Location = new System.Drawing.Point(189, 15);
            this.txtChannelName.Margin = new System.Windows.Forms.Padding(0);
            this.txtChannelName.MaxLength = 35;
            this.txtChannelName.Name = "txtChannelName";
            this.txtChannelName.ReadOnly = true;
            this.txtChannelName.Size = new System.Drawing.Size(142, 20);
            this.txtChannelName.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(337, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(19, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "-->";
            // 
            // lblTrunkName
            // 
            this.lblTrunkName.AutoSize = true;
            this.lblTrunkName.Location = new System.Drawing.Point(556, 0);
            this.lblTrunkName.Name = "lblTrunkName";
            this.lblTrunkName.Size = new System.Drawing.Size(87, 13);
            this.lblTrunkName.TabIndex = 12;
            this.lblTrunkName.Text = "Nome do Tronco";
            // 
            // txtTrunkName
            // 
            this.txtTrunkName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtTrunkName.Location = new System.Drawing.Point(557, 15);
            this.txtTrunkName.Margin = new System.Windows.Forms.Padding(0);
            this.txtTrunkName.MaxLength = 50;
            this.txtTrunkName.Name = "txtTrunkName";
            this.txtTrunkName.Size = new System.Drawing.Size(127, 20);
            this.txtTrunkName.TabIndex = 11;
            // 
            // UcTrunkToChannel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.lblTrunkName);
            this.Controls.Add(this.txtTrunkName);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblChannelName);
            this.Controls.Add(this.txtChannelName);
            this.Controls.Add(this.lblTrunkType);
            this.Controls.Add(this.lblTrunkID);
            this.Controls.Add(this.lblChannelNumber);
            this.Controls.Add(this.txtTrunkType);
            this.Controls.Add(this.txtTrunkID);
            this.Controls.Add(this.txtChannelNumber);
            this.Controls.Add(this.txtProvider);
            this.Controls.Add(this.lblProvider);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UcTrunkToChannel";
            this.Size = new System.Drawing.Size(684, 38);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblProvider;
        private System.Windows.Forms.TextBox txtProvider;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox txtChannelNumber;
        private System.Windows.Forms.TextBox txtTrunkID;
        private System.Windows.Forms.TextBox txtTrunkType;
        private System.Windows.Forms.Label lblChannelNumber;
        private System.Windows.Forms.Label lblTrunkID;
        private System.Windows.Forms.Label lblTrunkType;
        private System.Windows.Forms.Label lblChannelName;
        private System.Windows.Forms.TextBox txtChannelName;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblTrunkName;
        private System.Windows.Forms.TextBox txtTrunkName;
    }
}

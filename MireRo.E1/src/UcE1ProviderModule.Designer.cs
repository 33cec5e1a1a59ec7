namespace MireRo.E1
{
    partial class UcE1ProviderModule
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

        #region Component Designer generated code

        /// <summary> 
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblE1ProviderName = new System.Windows.Forms.Label();
            this.lblE1Number = new System.Windows.Forms.Label();
            this.pbConnectionStatus = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pbConnectionStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // lblE1ProviderName
            // 
            this.lblE1ProviderName.AutoSize = true;
            this.lblE1ProviderName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblE1ProviderName.Location = new System.Drawing.Point(3, 20);
            this.lblE1ProviderName.Name = "lblE1ProviderName";
            this.lblE1ProviderName.Size = new System.Drawing.Size(57, 12);
            this.lblE1ProviderName.TabIndex = 1;
            this.lblE1ProviderName.Text = "Gravador E1";
            // 
            // lblE1Number
            // 
            this.lblE1Number.AutoSize = true;
            this.lblE1Number.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblE1Number.Location = new System.Drawing.Point(3, 2);
            this.lblE1Number.Name = "lblE1Number";
            this.lblE1Number.Size = new System.Drawing.Size(16, 12);
            this.lblE1Number.TabIndex = 4;
            this.lblE1Number.Text = "E1";
            // 
            // pbConnectionStatus
            // 
            this.pbConnectionStatus.Image = global::MireRo.E1.Properties.Resources.gravadorDesconectado13x13;
            this.pbConnectionStatus.Location = new System.Drawing.Point(172, 2);
            this.pbConnectionStatus.Name = "pbConnectionStatus";
            this.pbConnectionStatus.Size = new System.Drawing.Size(13, 13);
            this.pbConnectionStatus.TabIndex = 5;
            this.pbConnectionStatus.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(1, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(189, 1);
            this.panel1.TabIndex = 6;
            // 
            // UcE1ProviderModule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pbConnectionStatus);
            this.Controls.Add(this.lblE1Number);
            this.Controls.Add(this.lblE1ProviderName);
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.Name = "UcE1ProviderModule";
            this.Size = new System.Drawing.Size(191, 35);
            ((System.ComponentModel.ISupportInitialize)(this.pbConnectionStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblE1ProviderName;
        private System.Windows.Forms.Label lblE1Number;
        private System.Windows.Forms.PictureBox pbConnectionStatus;
        private System.Windows.Forms.Panel panel1;
        private int _providerID;
        public int ProviderID
        {
            get { return _providerID; }
            set { _providerID = value; }
        }
        private short _e1Number;
        public short ProviderNumber
        {
            get { return _e1Number; }
            set { _e1Number = value; }
        }

        public string ProviderName
        {
            get { return lblE1ProviderName.Text; }
            set { lblE1ProviderName.Text = value; }
        }
    }
}

/*
 * Runs a fixed-size activation dialog over an ActivationController built from the given data
 * access. The user types a serial number, which is validated before a contra-key is generated into
 * a read-only box. The user then enters an activation key, which is validated and passed to the
 * controller; success closes the form. Each step reports failure in a message box and leaves the
 * form open.
 */
using MireRo.Driver.DataAccess;
using MireRo.Resources;
using System;
using System.Windows.Forms;

namespace MireRo.Security
{
	public class FrmSoftwareActivation : Form
	{
		#region Componentes
			private System.Windows.Forms.TextBox txtSerialNumber;
			private System.Windows.Forms.Button btnGetContraKey;
			private System.Windows.Forms.TextBox txtContraKey;
			private System.Windows.Forms.TextBox txtActivationKey;
			private System.Windows.Forms.GroupBox gbActivationKey;
			private System.Windows.Forms.GroupBox gbActivation;
			private System.Windows.Forms.GroupBox gbSerialNumber;
			private System.Windows.Forms.GroupBox gbContraKey;
			private System.Windows.Forms.Button btnActivate;
			private System.Windows.Forms.Button btnClose;
			private System.ComponentModel.IContainer components = null;
		#endregion

		#region Propriedades

			private ActivationController ActivationControllerAccess { get; set; }
			/// <summary>
			/// Set only in the constructor, so it keeps the state from when the form was built,
			/// even after a successful activation here.
			/// </summary>
			public bool IsSoftwareActive { get; private set; }
		#endregion

		#region Métodos Criados

			#region Construtores

				public FrmSoftwareActivation(IDAL dataAccess)
				{
					InitializeComponent();
					
					this.ActivationControllerAccess = new ActivationController(dataAccess);

					IsSoftwareActive = this.ActivationControllerAccess.IsSoftwareActive;
				}
			#endregion

			#region Eventos
				private void txtSerialNumber_TextChanged(object sender, EventArgs e)
				{
					// Any non-empty text enables contra-key generation; clearing the box disables
					// it again.
					btnGetContraKey.Enabled = txtSerialNumber.TextLength > 0;
				}
				private void txtActivationKey_TextChanged(object sender, EventArgs e)
				{
					// The designer starts this button disabled, so activation needs at least one
					// typed character.
					btnActivate.Enabled = txtActivationKey.TextLength > 0;
				}

				private void btnGetContraKey_Click(object sender, EventArgs e)
				{
					string SerialNumber = txtSerialNumber.Text;

					// An invalid serial only shows a warning and leaves any earlier contra-key in
					// place.
					if (!ActivationControllerAccess.ValidateEncryptedKey(ActivationController.KeyTypeOptions.SerialNumber, SerialNumber))
                    {
						Utils.GetMessageBox("Número de Série inválido.", "Falha", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
                    else
                    {
						txtContraKey.Text = ActivationControllerAccess.GetContraKey(SerialNumber);
					}
				}

				private void btnActivate_Click(object sender, EventArgs e)
				{
					string ActivationKey = txtActivationKey.Text;

					// The key's format is checked first; ActivateSoftware runs only on keys that
					// pass.
					if (!ActivationControllerAccess.ValidateEncryptedKey(ActivationController.KeyTypeOptions.Key, ActivationKey))
                    {
						Utils.GetMessageBox("Chave de Ativação inválida.", "Falha", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
                    else
                    {
						if (!ActivationControllerAccess.ActivateSoftware(ActivationKey))
                        {
                            Utils.GetMessageBox(string.Format("Falha ao ativar o {0}. Contate o suporte da Northwind", Texts.DefaultTitle), "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
						else
						{
							Utils.GetMessageBox(Utils.GetDefaultTitle(null) + " ativado com sucesso!", "Sucesso", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

							// Closing happens only after the success message is dismissed.
							Close();
						}
					}
				}
				private void FrmSoftwareActivation_Load(object sender, EventArgs e)
				{
					this.txtSerialNumber.Focus();

					Icon = Icons.Default;

					// Runs the designer title "Ativação" through the shared title helper.
					Text = Utils.GetDefaultTitle(Text);
				}

			#endregion

			#region Métodos Gerados Pelo Designer
				protected override void Dispose(bool disposing)
				{
					if (disposing && (this.components != null))
					{
						this.components.Dispose();
					}

					base.Dispose(disposing);
				}

				/// <summary>
				/// btnClose is also the CancelButton, so pressing Esc closes the dialog with
				/// DialogResult.Cancel.
				/// </summary>
				private void InitializeComponent()
				{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSoftwareActivation));
			this.txtSerialNumber = new TextBox();
			this.btnGetContraKey = new Button();
			this.txtContraKey = new TextBox();
			this.txtActivationKey = new TextBox();
			this.gbActivationKey = new GroupBox();
			this.btnActivate = new Button();
			this.gbActivation = new GroupBox();
			this.gbSerialNumber = new GroupBox();
			this.gbContraKey = new GroupBox();
			this.btnClose = new Button();
			gbActivationKey.SuspendLayout();
			gbActivation.SuspendLayout();
			gbSerialNumber.SuspendLayout();
			gbContraKey.SuspendLayout();
			SuspendLayout();
			// 
			// txtSerialNumber
			// 
			this.txtSerialNumber.CharacterCasing = CharacterCasing.Upper;
			this.txtSerialNumber.Location = new System.Drawing.Point(12, 19);
			this.txtSerialNumber.MaxLength = 10;
			this.txtSerialNumber.Name = "txtSerialNumber";
			this.txtSerialNumber.Size = new System.Drawing.Size(80, 20);
			this.txtSerialNumber.TabIndex = 0;
			this.txtSerialNumber.TextChanged += new EventHandler(txtSerialNumber_TextChanged);
			// 
			// btnGetContraKey
			// 
			this.btnGetContraKey.Location = new System.Drawing.Point(115, 11);
			this.btnGetContraKey.Name = "btnGetContraKey";
			this.btnGetContraKey.Size = new System.Drawing.Size(80, 37);
			this.btnGetContraKey.TabIndex = 1;
			this.btnGetContraKey.Text = "Gerar Contra-Chave";
			this.btnGetContraKey.UseVisualStyleBackColor = true;
			this.btnGetContraKey.Click += new System.EventHandler(this.btnGetContraKey_Click);
			// 
			// txtContraKey
			// 
			this.txtContraKey.Location = new System.Drawing.Point(12, 21);
			this.txtContraKey.MaxLength = 16;
			this.txtContraKey.Name = "txtContraKey";
			this.txtContraKey.ReadOnly = true;
			this.txtContraKey.Size = new System.Drawing.Size(108, 20);
			this.txtContraKey.TabIndex = 0;
			// 
			// txtActivationKey
			// 
			this.txtActivationKey.CharacterCasing = CharacterCasing.Upper;
			this.txtActivationKey.Location = new System.Drawing.Point(12, 25);
			this.txtActivationKey.MaxLength = 30;
			this.txtActivationKey.Name = "txtActivationKey";
			this.txtActivationKey.Size = new System.Drawing.Size(126, 20);
			this.txtActivationKey.TabIndex = 0;
			this.txtActivationKey.TextChanged += new EventHandler(txtActivationKey_TextChanged);
			// 
			// gbActivationKey
			// 
			this.gbActivationKey.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.gbActivationKey.Controls.Add(this.btnActivate);
			this.gbActivationKey.Controls.Add(this.txtActivationKey);
			this.gbActivationKey.Location = new System.Drawing.Point(10, 128);
			this.gbActivationKey.Name = "gbActivationKey";
			this.gbActivationKey.Size = new System.Drawing.Size(207, 61);
			this.gbActivationKey.TabIndex = 7;
			this.gbActivationKey.TabStop = false;
			this.gbActivationKey.Text = "Chave de Ativação";
			// 
			// btnActivate
			// 
			this.btnActivate.Enabled = false;
			this.btnActivate.Location = new System.Drawing.Point(147, 16);
			this.btnActivate.Name = "btnActivate";
			this.btnActivate.Size = new System.Drawing.Size(48, 37);
			this.btnActivate.TabIndex = 1;
			this.btnActivate.Text = "Ativar";
			this.btnActivate.UseVisualStyleBackColor = true;
			this.btnActivate.Click += new EventHandler(this.btnActivate_Click);
			// 
			// gbActivation
			// 
			this.gbActivation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gbActivation.Controls.Add(this.gbSerialNumber);
			this.gbActivation.Controls.Add(this.gbContraKey);
			this.gbActivation.Controls.Add(this.gbActivationKey);
			this.gbActivation.Location = new System.Drawing.Point(6, 0);
			this.gbActivation.Name = "gbActivation";
			this.gbActivation.Size = new System.Drawing.Size(227, 209);
			this.gbActivation.TabIndex = 8;
			this.gbActivation.TabStop = false;
			// 
			// gbSerialNumber
			// 
			this.gbSerialNumber.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.gbSerialNumber.Controls.Add(this.txtSerialNumber);
			this.gbSerialNumber.Controls.Add(this.btnGetContraKey);
			this.gbSerialNumber.Location = new System.Drawing.Point(10, 12);
			this.gbSerialNumber.Name = "gbSerialNumber";
			this.gbSerialNumber.Size = new System.Drawing.Size(207, 53);
			this.gbSerialNumber.TabIndex = 9;
			this.gbSerialNumber.TabStop = false;
			this.gbSerialNumber.Text = "Número de Série";
			// 
			// gbContraKey
			// 
			this.gbContraKey.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.gbContraKey.Controls.Add(this.txtContraKey);
			this.gbContraKey.Location = new System.Drawing.Point(10, 70);
			this.gbContraKey.Name = "gbContraKey";
			this.gbContraKey.Size = new System.Drawing.Size(207, 53);
			this.gbContraKey.TabIndex = 8;
			this.gbContraKey.TabStop = false;
			this.gbContraKey.Text = "Contra Chave";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(82, 219);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 26);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Fechar";
			this.btnClose.UseVisualStyleBackColor = true;
			// 
			// FrmSoftwareActivation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(239, 255);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.gbActivation);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.Name = "FrmSoftwareActivation";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Ativação";
			this.Load += new EventHandler(FrmSoftwareActivation_Load);
			gbActivationKey.ResumeLayout(false);
			gbActivationKey.PerformLayout();
			gbActivation.ResumeLayout(false);
			gbSerialNumber.ResumeLayout(false);
			gbSerialNumber.PerformLayout();
			gbContraKey.ResumeLayout(false);
			gbContraKey.PerformLayout();
			ResumeLayout(false);
				}

			#endregion
			#endregion
	}
}

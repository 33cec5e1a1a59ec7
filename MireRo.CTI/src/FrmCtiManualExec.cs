/*
 * Lets an operator start a one-off retroactive import of past calls. The form gathers a folder of
 * call records, a starting call ID and a record index, and hands them to
 * CtiController.StartRetroactiveCti together with the import ID given at construction. The folder
 * can be typed in or chosen through a folder browser. The Load handler fills the three boxes from
 * stored import settings only when _ctiImport holds an import with a positive ID, and only
 * LoadCtiImportSettings assigns that field, so it has to run before the form loads.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.Resources;
using Utils = MireRo.Resources.Utils;

namespace MireRo.CTI
{
    public class FrmCtiManualExec : Form
    {
        /// <summary>
        /// Data layer passed in by the caller, used both to read the import settings and to build
        /// the CtiController for a run.
        /// </summary>
        private IDAL DataAccess { get; set; }
        private CtiImport _ctiImport;
        private CtiImportSettings _ctiImportSettings;
        /// <summary>
        /// Import that settings are read for and that the manual run targets; it is fixed for the
        /// form's lifetime.
        /// </summary>
        private int _ctiImportID;
        private GroupBox gbCti;
        private Button btnClose;
        private Button btnCtiManualExec;
        private Label lblTicketsPath;
        private TextBox txtTicketsPath;
        private Label lblInitialCallID;
        private TextBox txtInitialCallID;
        private ToolTip toolTip;
        private Label lblStartIndex;
        private TextBox txtStartIndex;
        private Button btnOpenDialog;
        private ProgressBar progressBar;
        private IContainer components = null;

        /// <summary>
        /// The controls are built first, so they exist before any handler runs. Both import objects
        /// start null until LoadCtiImportSettings fills them.
        /// </summary>
        public FrmCtiManualExec(IDAL dataAccess, int ctiImportID)
        {
            InitializeComponent();
            DataAccess = dataAccess;
            _ctiImport = null;
            _ctiImportSettings = null;
            _ctiImportID = ctiImportID;
        }

        private void FrmCtiConfig_Load(object sender, EventArgs e)
        {
            LoadToolTips();

            // With no loaded import, or an ID of zero or less, the boxes keep the values set in
            // InitializeComponent.
            if (LoadCtiImportSettings(_ctiImportID) && _ctiImport != null && _ctiImport.ID > 0 && _ctiImportSettings != null)
            {
                txtTicketsPath.Text = _ctiImportSettings.ConnectionString;
                txtInitialCallID.Text = _ctiImportSettings.Prefix;
                txtStartIndex.Text = _ctiImportSettings.User;
            }
        }

        /// <summary>
        /// Reads the import and then its settings for the given ID and returns true. If the database
        /// reports an error, it logs it, shows an error box and returns false. If the second read
        /// fails, _ctiImport keeps the value from the first. Other exception types are not caught
        /// and reach the caller.
        /// </summary>
        private bool LoadCtiImportSettings(int ctiImportID)
        {
            try
            {
                _ctiImport = DataAccess.GetImport(ctiImportID);
                _ctiImportSettings = DataAccess.GetImportSettings(ctiImportID);

                return true;
            }
            catch (System.Data.Common.DbException exception)
            {
                Logger.Error(exception,
                    "LoadCtiImportSettings");
                Utils.GetMessageBox("Erro ao carregar as configurações do CTI.", "CTI",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        private void LoadToolTips()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Prefixo do nome do arquivo de bilhetes. Se é \"TicketCollector.xml\",");
            sb.AppendLine("por exemplo, o prefixo é \"TicketCollector\"");

            toolTip.SetToolTip(txtInitialCallID, sb.ToString());
        }

        /// <summary>
        /// OpenFolderDialog returns null on cancel, in which case any path already typed is kept.
        /// </summary>
        private void btnOpenDialog_Click(object sender, EventArgs e)
        {
            string selectedPath = OpenFolderDialog();

            if (!string.IsNullOrWhiteSpace(selectedPath))
            {
                txtTicketsPath.Text = selectedPath;
            }
        }

        /// <summary>
        /// Returns the chosen folder, or null when the dialog closes with anything but OK. The
        /// dialog is disposed before returning either way.
        /// </summary>
        private static string OpenFolderDialog()
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                folderDialog.ShowNewFolderButton = true;
                folderDialog.RootFolder = Environment.SpecialFolder.MyComputer;
                DialogResult result = folderDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    return folderDialog.SelectedPath;
                }
            }

            return null;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Does nothing, and shows no message, while any of the three boxes is blank. Text is
        /// trimmed before parsing, so "  15 " becomes 15. Non-numeric text or values outside the
        /// Int32 range also make it return without a message.
        /// </summary>
        private void btnCtiManualExec_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(txtStartIndex.Text))
            {
                return;
            }

            if (String.IsNullOrWhiteSpace(txtTicketsPath.Text))
            {
                return;
            }

            if (String.IsNullOrWhiteSpace(txtInitialCallID.Text))
            {
                return;
            }

            int initialCallID;
            int startIndex;
            if (!int.TryParse(txtInitialCallID.Text.Trim(), out initialCallID) || !int.TryParse(txtStartIndex.Text.Trim(), out startIndex))
            {
                return;
            }

            // A new controller is created on each click. The path is passed as typed, without
            // trimming.
            CtiController ctiController = new CtiController(DataAccess);
            ctiController.StartRetroactiveCti(_ctiImportID, initialCallID, startIndex, txtTicketsPath.Text);
            ctiController = null;
        }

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCtiManualExec));
            this.gbCti = new System.Windows.Forms.GroupBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnOpenDialog = new System.Windows.Forms.Button();
            this.lblInitialCallID = new System.Windows.Forms.Label();
            this.lblStartIndex = new System.Windows.Forms.Label();
            this.btnCtiManualExec = new System.Windows.Forms.Button();
            this.txtStartIndex = new System.Windows.Forms.TextBox();
            this.txtInitialCallID = new System.Windows.Forms.TextBox();
            this.lblTicketsPath = new System.Windows.Forms.Label();
            this.txtTicketsPath = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gbCti.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbCti
            // 
            this.gbCti.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCti.Controls.Add(this.progressBar);
            this.gbCti.Controls.Add(this.btnOpenDialog);
            this.gbCti.Controls.Add(this.lblInitialCallID);
            this.gbCti.Controls.Add(this.lblStartIndex);
            this.gbCti.Controls.Add(this.btnCtiManualExec);
            this.gbCti.Controls.Add(this.txtStartIndex);
            this.gbCti.Controls.Add(this.txtInitialCallID);
            this.gbCti.Controls.Add(this.lblTicketsPath);
            this.gbCti.Controls.Add(this.txtTicketsPath);
            this.gbCti.Location = new System.Drawing.Point(8, 2);
            this.gbCti.Name = "gbCti";
            this.gbCti.Size = new System.Drawing.Size(416, 140);
            this.gbCti.TabIndex = 0;
            this.gbCti.TabStop = false;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBar.Location = new System.Drawing.Point(13, 106);
            this.progressBar.Maximum = 10000;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(393, 23);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 22;
            // 
            // btnOpenDialog
            // 
            this.btnOpenDialog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenDialog.Location = new System.Drawing.Point(379, 40);
            this.btnOpenDialog.Name = "btnOpenDialog";
            this.btnOpenDialog.Size = new System.Drawing.Size(27, 21);
            this.btnOpenDialog.TabIndex = 21;
            this.btnOpenDialog.Text = "...";
            this.btnOpenDialog.UseVisualStyleBackColor = true;
            this.btnOpenDialog.Click += new System.EventHandler(this.btnOpenDialog_Click);
            // 
            // lblInitialCallID
            // 
            this.lblInitialCallID.AutoSize = true;
            this.lblInitialCallID.Location = new System.Drawing.Point(10, 19);
            this.lblInitialCallID.Name = "lblInitialCallID";
            this.lblInitialCallID.Size = new System.Drawing.Size(99, 13);
            this.lblInitialCallID.TabIndex = 9;
            this.lblInitialCallID.Text = "ID da ligação inicial";
            // 
            // lblStartIndex
            // 
            this.lblStartIndex.AutoSize = true;
            this.lblStartIndex.Location = new System.Drawing.Point(10, 71);
            this.lblStartIndex.Name = "lblStartIndex";
            this.lblStartIndex.Size = new System.Drawing.Size(138, 13);
            this.lblStartIndex.TabIndex = 17;
            this.lblStartIndex.Text = "Índice do bilhete no arquivo";
            // 
            // btnCtiManualExec
            // 
            this.btnCtiManualExec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCtiManualExec.Location = new System.Drawing.Point(289, 68);
            this.btnCtiManualExec.Name = "btnCtiManualExec";
            this.btnCtiManualExec.Size = new System.Drawing.Size(117, 29);
            this.btnCtiManualExec.TabIndex = 1;
            this.btnCtiManualExec.Text = "Executar Integração";
            this.btnCtiManualExec.UseVisualStyleBackColor = true;
            this.btnCtiManualExec.Click += new System.EventHandler(this.btnCtiManualExec_Click);
            // 
            // txtStartIndex
            // 
            this.txtStartIndex.Location = new System.Drawing.Point(149, 68);
            this.txtStartIndex.Name = "txtStartIndex";
            this.txtStartIndex.Size = new System.Drawing.Size(70, 20);
            this.txtStartIndex.TabIndex = 18;
            this.txtStartIndex.Text = "0";
            // 
            // txtInitialCallID
            // 
            this.txtInitialCallID.Location = new System.Drawing.Point(149, 16);
            this.txtInitialCallID.Name = "txtInitialCallID";
            this.txtInitialCallID.Size = new System.Drawing.Size(70, 20);
            this.txtInitialCallID.TabIndex = 11;
            this.txtInitialCallID.Text = "2736";
            // 
            // lblTicketsPath
            // 
            this.lblTicketsPath.AutoSize = true;
            this.lblTicketsPath.Location = new System.Drawing.Point(10, 45);
            this.lblTicketsPath.Name = "lblTicketsPath";
            this.lblTicketsPath.Size = new System.Drawing.Size(107, 13);
            this.lblTicketsPath.TabIndex = 15;
            this.lblTicketsPath.Text = "Caminho dos bilhetes";
            // 
            // txtTicketsPath
            // 
            this.txtTicketsPath.Location = new System.Drawing.Point(149, 42);
            this.txtTicketsPath.Name = "txtTicketsPath";
            this.txtTicketsPath.Size = new System.Drawing.Size(224, 20);
            this.txtTicketsPath.TabIndex = 16;
            this.txtTicketsPath.Text = "D:\\Projetos\\MireRo\\CTI\\Centrais\\Alcatel-Lucent\\Teste Cliente\\Bilhetes";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(179, 154);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(72, 27);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Fechar";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmCtiManualExec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 193);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gbCti);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmCtiManualExec";
            this.Text = "Execução Manual da Integração";
            this.Load += new System.EventHandler(this.FrmCtiConfig_Load);
            this.gbCti.ResumeLayout(false);
            this.gbCti.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

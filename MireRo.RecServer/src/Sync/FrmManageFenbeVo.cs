/*
 * Runs a Windows Forms dialog that creates or edits one FenbeVo server record, either as the
 * parent or as a filial, in a WindowMode chosen by the constructor. On a parent host, Save checks
 * the password rules and writes straight through IDAL (SaveParentOnParent or SaveFilialOnParent).
 * On a filial host, TestConnection must succeed first: it calls the parent's IMgService, points
 * the linked server at the parent, and logs in by name and password to fill ParentFenbeVo and
 * FilialFenbeVoFromParent. SaveParentOnFilial and SaveFilialOnFilial then write those records
 * locally, and SetNewFenbeVoIdOnDb rewrites IDs across tables. TextChanged handlers strip
 * characters and set IsEditing, which enables Save, while SetSyncSchedule computes the next sync
 * date and SetFormOptions sizes the window for the mode.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using MireRo.ContractsWCF;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.Resources;
using Utils = MireRo.Resources.Utils;
using System.Text.RegularExpressions;

namespace MireRo.RecServer.Sync
{
    using System.ComponentModel;
    using System.Configuration;

    /// <summary>
    /// Tela de Cadastro dos bancos de Dados
    /// </summary>
    public class FrmManageFenbeVo : Form
    {
        #region REGEX RULES
        /// <summary>
        /// Character class of everything not allowed in a name; Regex.Replace with it deletes those
        /// characters, so "Loja #1" becomes "Loja 1".
        /// </summary>
        private const string REGEX_NAME_RULE = @"[^a-zA-Z0-9 _\-]"; 
        /// <summary>
        /// Matches any non-digit; the ID and port boxes strip these, so "14a3" becomes "143".
        /// </summary>
        private const string REGEX_NUMBERS_RULE = @"[^0-9]"; // para validar números inteiros
        /// <summary>
        /// Characters outside this set are removed from the password box; the class already lists
        /// both letter cases, so it is applied with RegexOptions.None.
        /// </summary>
        private const string REGEX_PASSWORD_RULE = @"[^a-zA-Z0-9 @#!=,:;_\-\$\+\.\*\?]"; 
        /// <summary>
        /// Allows letters, digits, underscore, slash, percent, hyphen and dot only; a colon is
        /// stripped, so "srv:1433" becomes "srv1433" and the port must go in its own box.
        /// </summary>
        private const string REGEX_ADDRESS_RULE = @"[^a-zA-Z0-9_/%\-\.]"; 
        #endregion

        /// <summary>
        /// Set once per constructor; Save and SetFormOptions use it to choose parent-side or
        /// filial-side writes and layout.
        /// </summary>
        private readonly bool _thisServerIsParent;
        /// <summary>
        /// These exact strings are matched literally by GetDayValue, SetSyncSchedule,
        /// ValidateSyncSchedule and the combo handler, so renaming an entry means changing those
        /// case labels too; LoadWeekOptions selects index 0.
        /// </summary>
        private readonly string[] _weekOptions = new [] {"Todos os Dias", "Dias da Semana", "Domingo", "Segunda", "Terça", "Quarta", "Quinta", "Sexta", "Sábado", "Horas", "Minutos" };

        // Variáveis Privadas
        private WindowMode WinMode;
        private bool _isEditing;

        // Controles do Designer
        private Label lblPassword;
        private Label lblConfirmPassword;
        private Label lblName;
        private Button btnSave;
        private GroupBox gbFenbeVoDetails;
        private Label lblFenbeVoID;
        private Button btnClose;
        private Label lblDatabasePort;
        private Label lblAddress;
        private Label lblSyncSchedTime;
        private ComboBox cmbSyncSchedOption;
        private Label lblSyncSchedOption;
        private GroupBox gbSchedSync;
        private ToolTip toolTip;
        private Button btnTestConnection;
        private Label lblMgServicePort;
        private Label lblSyncSchedHourMin;
        private Label lblSyncNextSync;
        private DateTimePicker dtpSyncNextRun;
        private NumericUpDown nudSyncSchedTime;
        private GroupBox gbIdentification;
        private GroupBox gbConectivity;
        private FlowLayoutPanel flpContent;
        public TextBox txtName;
        public TextBox txtPassword;
        public TextBox txtConfirmPassword;
        public TextBox txtFenbeVoID;
        public TextBox txtDatabasePort;
        public TextBox txtAddress;
        public DateTimePicker dtpSyncSchedTime;
        public TextBox txtMgServicePort;
        public TextBox txtMessages;

        // Propriedades
        private IDAL DataAccess { get; set; }
        /// <summary>
        /// The record being edited; LoadFenbeVo(true) and SaveFilialOnFilial can replace the whole
        /// object, so do not keep references to it across a save.
        /// </summary>
        public FenbeVo FenbeVo { get; private set; }
        /// <summary>
        /// Filled by a successful TestConnection; SaveParentOnFilial throws when it is still null,
        /// so on a filial host the connection test must come before saving.
        /// </summary>
        private FenbeVo ParentFenbeVo { get; set; }
        /// <summary>
        /// Filial record returned by the parent login; set to null when the login returns a parent
        /// record or when the user closes without saving.
        /// </summary>
        private FenbeVo FilialFenbeVoFromParent { get; set; }
        /// <summary>
        /// The setter also enables or disables btnSave, so every validator that assigns IsEditing
        /// toggles the Save button as a side effect.
        /// </summary>
        private bool IsEditing
        {
            get
            {
                return this._isEditing;
            }
            set
            {
                this._isEditing = value;
                this.btnSave.Enabled = IsEditing;
            }
        }

        #region Construtores

        /// <summary>
        /// Construtor para a janela de Adição e Edição do servidor
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="thisServerIsParent"></param>
        /// <param name="fenbeVo"></param>
        public FrmManageFenbeVo(IDAL dataAccess, bool thisServerIsParent, FenbeVo fenbeVo)
        {
            // Must run first: LoadWeekOptions fills the combo, and LoadFenbeVo writes into
            // controls that InitializeComponent creates.
            this.InitializeComponent();
            this.LoadWeekOptions();

            this._thisServerIsParent = thisServerIsParent;

            this.DataAccess = dataAccess;

            if (fenbeVo == null)
            {
                this.WinMode = WindowMode.NewFilial;
                this.FenbeVo = new FenbeVo
                {
                    FenbeVoID = 0, IsParent = thisServerIsParent, 
                };
            }
            else
            {
                this.WinMode = WindowMode.EditFilial;
                this.FenbeVo = fenbeVo;
                this.LoadFenbeVo(false);
            }
        }

        /// <summary>
        /// Construtor para a janela de Configuração e Cadastro do servidor
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="thisServerIsParent"></param>
        /// <param name="fenbeVoID"></param>
        public FrmManageFenbeVo(IDAL dataAccess, bool thisServerIsParent, int fenbeVoID = 0)
        {
            this.InitializeComponent();
            this.LoadWeekOptions();

            this.DataAccess = dataAccess;
            this._thisServerIsParent = thisServerIsParent;

            // cria o server
            this.FenbeVo = new FenbeVo { FenbeVoID = fenbeVoID };

            // verifica se é Pai / Filial pela existência de configuração no banco
            this.LoadFenbeVo(true);

            // Filling the text boxes in LoadFenbeVo fires the TextChanged validators, which set
            // IsEditing; this resets it so Save starts disabled.
            this.IsEditing = false;

            // LoadFenbeVo replaced FenbeVo with the GetFenbeVo result; null means no row exists
            // for that ID.
            if (this.FenbeVo == null)
            {
                this.WinMode = WindowMode.NewFilial;
                this.FenbeVo = new FenbeVo { FenbeVoID = fenbeVoID };
            }
            else if (this.FenbeVo.IsParent && this.FenbeVo.FenbeVoID == 0)
            {
                // A parent row still holding ID 0 gets a real ID through Save, which for NewParent
                // calls SaveParentOnParent only when _thisServerIsParent is true.
                this.WinMode = WindowMode.NewParent;
                // inicializa a senha do pai with default pass
                this.txtPassword.Text = "CHANGE_ME_0000";
                // Both boxes get the same value so the confirmation check in
                // ValidateNewPasswordOnParent passes during the Save call made from this
                // constructor.
                this.txtConfirmPassword.Text = "CHANGE_ME_0000";
                // grava o pai com senha em banco de dados
                this.Save();
            }
            else if (this.FenbeVo.IsParent)
            {
                // A parent record with an ID already assigned is only edited.
                this.WinMode = WindowMode.EditParent;
                
            }
            else
            {
                // An existing record that is not a parent is handled as a filial edit.
                this.WinMode = WindowMode.EditFilial;
            }
        }

        /// <summary>
        /// Construtor para a tela de alteração do Server remoto a partir da Filial
        /// </summary>
        /// <param name="fenbeVo"></param>
        /// <param name="dataAccess"></param>
        public FrmManageFenbeVo(IDAL dataAccess, FenbeVo fenbeVo)
        {
            this.InitializeComponent();
            this.LoadWeekOptions();

            this.DataAccess = dataAccess;
            this.WinMode = WindowMode.EditFilial;
            this.FenbeVo = fenbeVo;
            this._thisServerIsParent = false;
            this.LoadFenbeVo(false);
            this.IsEditing = false;

            // Filial records keep the schedule that LoadFenbeVo loaded.
            if (!this.FenbeVo.IsParent) return;

            this.cmbSyncSchedOption.SelectedItem = "Dias da Semana";
            // Today's date plus 12:00; only the time part matters to SetSyncSchedule.
            this.dtpSyncSchedTime.Value = DateTime.Now.Date.Add(new TimeSpan(12, 00, 00));
            this.FenbeVo.IsParent = false;
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Checks the parent in three stages (WCF file service, remote SQL connection string, name
        /// and password login) and reports each one in txtMessages. It returns true only when the
        /// login succeeds; then ParentFenbeVo is loaded and IsEditing enables Save. The test button
        /// is disabled here and turned back on by the address and port TextChanged handlers.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                this.btnTestConnection.Enabled = false;
                this.SetMessage("Iniciando teste...");

                // create wcf service
                string address = this.txtAddress.Text;
                // An empty or non-numeric port box makes Convert.ToInt32 throw a FormatException;
                // the general catch below reports it as a failed test.
                int wcfPort = Convert.ToInt32(this.txtMgServicePort.Text);
                int sqlPort = Convert.ToInt32(this.txtDatabasePort.Text);

                // UtilWCF builds the channel factory for the typed address and service port; an
                // unreachable endpoint surfaces as EndpointNotFoundException on the first call.
                ChannelFactory<IMgService> factory = UtilWCF<IMgService>.CreateService(address, wcfPort);
                IMgService channelService = factory.CreateChannel();

                // A non-empty user name from the service is what counts as the file service being
                // OK in the message below.
                string userName = channelService.GetDataBaseUsername();
                string password = channelService.GetDataBasePassword();

                // The factory is closed before the database stage; later stages go through
                // DataAccess instead.
                factory.Close();
                this.SetMessage("Serviço de arquivos: " + (!string.IsNullOrEmpty(userName) ? "OK" : "Falhou"));

                // SQL Server "host,port" form, e.g. address "srv" and port 1433 give "srv,1433",
                // passed on as the linked server address.
                string linkedServerAdress = string.Format(@"{0},{1}", address, sqlPort);

                // teste a conexão da nova Filial com a base de dados do Pai
                this.DataAccess.SetMgLinkedServerAddress(linkedServerAdress);

                // conect database
                try
                {
                    // The connection string comes from the application config by name; only a
                    // SqlException while building DALSqlServer is reported as a database failure
                    // here, while other exceptions reach the outer catches.
                    var connectionString = ConfigurationManager.ConnectionStrings["SqlServerRemoteConnectionString"].ConnectionString;

                    var dalSql = new DAL.DALSqlServer(connectionString);

                    this.SetMessage("Banco de Dados: OK");
                }
                catch (SqlException sqlEx)
                {
                    Logger.Error(sqlEx, "TestRemoteConnection");
                    this.SetMessage("Não foi possível acessar o Banco de Dados. Verifique o IP, Porta e as rotas de rede.");
                    return false;
                }

                // valida dados de login da Filial e recupera informações
                bool isLoggedFilial = this.TestFilialFenbeVoLogin();

                // recupera informações do Pai com base no Linked Server
                if (isLoggedFilial)
                {
                    // Read through the linked server set above, and marked IsOwn = false because
                    // it belongs to the remote parent, not this host.
                    this.ParentFenbeVo = this.DataAccess.GetParentFenbeVoFromLinkedServer();
                    this.ParentFenbeVo.IsOwn = false;
                    // A successful test is what enables Save on a filial host.
                    this.IsEditing = true;
                    return true;
                }
            }
            catch (EndpointNotFoundException exWCF)
            {
                // Raised when the WCF service cannot be reached at the given address and port.
                Logger.Error(exWCF, "TestConnection");
                this.SetMessage("Não foi possível conectar ao " + Utils.GetDefaultTitle(null) + "Service. Verifique o IP, Porta, as rotas de rede e se o serviço foi iniciado no servidor Pai.");
            }
            catch (SqlException sqlEx)
            {
                Logger.Error(sqlEx, "TestConnection");
                this.SetMessage("Falha ao acessar o Banco de Dados. Tente novamente.");
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "TestConnection");
                this.SetMessage("Não foi possível testar a conexão.");
            }

            // Reached on every caught failure and when the login in TestFilialFenbeVoLogin fails.
            return false;
        } 

        /// <summary>
        /// Returns null and leaves the box untouched for the host's own parent record. Otherwise it
        /// removes characters outside REGEX_ADDRESS_RULE, moves the caret to the end and sets
        /// IsEditing to whether any text remains; a non-null argument first replaces the box text.
        /// </summary>
        public string ValidateTxtAddress(string address = null)
        {
            // FenbeVo pai local
            // parar não pode alterar o Address e a porta pois não tem utilidade
            if (this.FenbeVo.IsParent && this.FenbeVo.IsOwn)
                return null;
            
            if (address != null)
                this.txtAddress.Text = address;
                
            this.txtAddress.Text = Regex.Replace(this.txtAddress.Text, REGEX_ADDRESS_RULE, "", RegexOptions.IgnoreCase);

            // Replacing Text moves the caret to the start, so it is put back at the end for
            // continued typing.
            this.txtAddress.SelectionStart = this.txtAddress.Text.Length;
            this.txtAddress.ScrollToCaret();

            this.IsEditing = !string.IsNullOrEmpty(this.txtAddress.Text);
            
            return this.txtAddress.Text;
        }

        /// <summary>
        /// Strips disallowed characters and sets IsEditing to whether the name differs from the
        /// stored one, e.g. stored "Loja 1" and typed "Loja 12" enables Save, and typing back to
        /// "Loja 1" disables it.
        /// </summary>
        public string ValidateTxtName(string name = null)
        {
            if (name != null)
                this.txtName.Text = name;

            bool match = Regex.IsMatch(this.txtName.Text, REGEX_NAME_RULE, RegexOptions.IgnoreCase);
            this.txtName.Text = Regex.Replace(this.txtName.Text, REGEX_NAME_RULE, "", RegexOptions.IgnoreCase);

            this.IsEditing = this.txtName.Text != this.FenbeVo.Name;

            // When nothing was removed the caret stays where the user left it.
            if (!match)
                return this.txtName.Text;

            this.txtName.SelectionStart = this.txtName.Text.Length;
            this.txtName.ScrollToCaret();

            return this.txtName.Text;
        }

        /// <summary>
        /// Strips characters outside REGEX_PASSWORD_RULE from txtPassword;
        /// txtConfirmPassword_TextChanged also calls this, so typing in the confirmation box
        /// re-checks txtPassword and sets IsEditing from it.
        /// </summary>
        public string ValidateTxtPassword(string password = null)
        {
            if (password != null)
                this.txtPassword.Text = password;

            bool match = Regex.IsMatch(this.txtPassword.Text, REGEX_PASSWORD_RULE, RegexOptions.None);
            this.txtPassword.Text = Regex.Replace(this.txtPassword.Text, REGEX_PASSWORD_RULE, "", RegexOptions.None);

            // Any non-empty password enables Save; the length and content rules are checked only
            // at save time by ValidateNewPasswordOnParent.
            this.IsEditing = !string.IsNullOrEmpty(this.txtPassword.Text);
            
            if (!match)
                return this.txtPassword.Text;

            this.txtPassword.SelectionStart = this.txtPassword.Text.Length;
            this.txtPassword.ScrollToCaret();

            return this.txtPassword.Text;
        }

        /// <summary>
        /// Save in database and return true if save ok
        /// </summary>
        /// <returns></returns>
        public bool SaveFilialWithWindowClosed()
        {
            bool res;
            try
            {
                this.SaveParentOnFilial();

                // An ID of 0 or 1 forces the insert branch of SaveFilialOnFilial, which adds
                // FilialFenbeVoFromParent instead of updating.
                if (this.FenbeVo.FenbeVoID < 2)
                    WinMode = WindowMode.NewFilial;

                // local opt actions
                res = this.SaveFilialOnFilial();
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "ManageFenbeVo.Save");
                return false;
            }

            // After the first successful insert the form switches to edit mode and re-applies the
            // layout, which makes the schedule group visible on a filial host.
            if (this.WinMode == WindowMode.NewFilial)
            {
                this.WinMode = WindowMode.EditFilial;
                this.SetFormOptions();
            }

            // Runs when res is false as well; only an exception returns before Save is disabled.
            this.btnSave.Enabled = false;
            this.IsEditing = false;
            
            return res;
        }

        /// <summary>
        /// First changes the default FenbeVoID value on all tables to the new ID, then rewrites
        /// existing rows from the old ID to the new one.
        /// </summary>
        public void SetNewFenbeVoIdOnDb(int fenbeVoID, int newFenbeVoID)
        {
            DataAccess.UpdateFenbeVoIdDefaultValueOnAllTables(newFenbeVoID);
            DataAccess.UpdateFenbeVoIdOnAllTables(fenbeVoID, newFenbeVoID);
        }

        #endregion

        #region Métodos Privados

        #region Core

        /// <summary>
        /// With fromDb true, re-reads the record by the current FenbeVoID and returns early when
        /// none exists, leaving the controls as they are. It then copies every field into the
        /// controls; SQL and other errors show a message box and close the form.
        /// </summary>
        private void LoadFenbeVo(bool fromDb = false)
        {
            try
            {
                // get from db
                if (fromDb)
                    this.FenbeVo = this.DataAccess.GetFenbeVo(this.FenbeVo.FenbeVoID);

                // A null result is how the ID constructor detects that no record exists.
                if (this.FenbeVo == null)
                    return;
            }
            catch (SqlException sqlEx)
            {
                Logger.Error(sqlEx, "LoadFenbeVo");
                Utils.GetMessageBox("Não foi possível carregar o Server do Banco de Dados.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "LoadFenbeVo");
                Utils.GetMessageBox("Ocorreu um erro ao carregar o Server.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }

            this.txtFenbeVoID.Text = this.FenbeVo.FenbeVoID.ToString();
            this.txtName.Text = this.FenbeVo.Name;
            // A null address is shown as an empty box.
            this.txtAddress.Text = this.FenbeVo.Address ?? "";
            this.txtDatabasePort.Text = this.FenbeVo.DatabasePort.ToString();
            this.txtMgServicePort.Text = this.FenbeVo.MgServicePort.ToString();

            // Assigning these fires the password validator, which sets IsEditing; constructors
            // reset it afterwards.
            this.txtPassword.Text = this.FenbeVo.Password;
            this.txtConfirmPassword.Text = this.FenbeVo.Password;

            // Selects an entry only when ScheduleType equals one of the _weekOptions strings.
            this.cmbSyncSchedOption.SelectedItem = this.FenbeVo.ScheduleType;
            // Clamped to the designer minimum of 5, so a stored 0 shows as 5.
            this.nudSyncSchedTime.Value = this.FenbeVo.ScheduleValue < this.nudSyncSchedTime.Minimum ? this.nudSyncSchedTime.Minimum : this.FenbeVo.ScheduleValue;

            var dtSyncRun = DateTime.Now;
            // DateTime.MaxValue marks a record with no scheduled run (set for a new parent), and
            // it is also beyond dtpSyncSchedTime's MaxDate of 2100-12-31, so the current time is
            // shown instead.
            if (this.FenbeVo.DtRunSync != DateTime.MaxValue)
                dtSyncRun = this.FenbeVo.DtRunSync;

            this.dtpSyncNextRun.Value = dtSyncRun;
            this.dtpSyncSchedTime.Value = dtSyncRun;
        }

        /// <summary>
        /// Requires a non-blank name, then dispatches on WinMode and host role. Parent modes write
        /// only when this host is the parent. Filial modes go to SaveFilialOnParent on a parent
        /// host, or, on a filial host, replace the parent record (for a new filial only) and then
        /// save the filial's own record. Any exception, including those rethrown by the filial
        /// saves, returns false.
        /// </summary>
        private bool Save()
        {
            if (string.IsNullOrWhiteSpace(this.txtName.Text))
            {
                Utils.GetMessageBox("Preencha o campo nome do servidor.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            try
            {
                // Stored trimmed; SaveParentOnParent's duplicate check compares this trimmed
                // value.
                this.FenbeVo.Name = this.txtName.Text.Trim();

                switch (this.WinMode)
                {
                    // pai remoto apenas deve ser adicionado
                    case WindowMode.NewParent:
                    case WindowMode.EditParent:
                        
                        // gravar informações em Remoto
                        if (this._thisServerIsParent)
                        {
                            // A failed password check or duplicate name keeps the form open; the
                            // reason is already in txtMessages.
                            if (!this.SaveParentOnParent())
                                return false;
                        }

                        break;

                    case WindowMode.NewFilial:
                    case WindowMode.EditFilial:

                        if (this._thisServerIsParent)
                        {
                            if (!this.SaveFilialOnParent())
                                return false;
                        }
                        else
                        {
                            // Only the first save of a new filial replaces the local parent
                            // record; later edits keep it.
                            if (this.WinMode == WindowMode.NewFilial)
                                // Adiciona o Pai em banco de dados
                                this.SaveParentOnFilial();

                            // Adiciona o a Filial em banco de dados
                            var res = this.SaveFilialOnFilial();
                            if (!res)
                                return false;
                        }
                        break;
                }

                // A new filial switches to edit mode and re-lays out without touching btnSave;
                // other modes just disable Save until the next change.
                if (this.WinMode == WindowMode.NewFilial)
                {
                    this.WinMode = WindowMode.EditFilial;
                    this.SetFormOptions();
                }
                else
                {
                    this.btnSave.Enabled = false;
                    this.IsEditing = false;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "ManageFenbeVo.Save");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Trims both boxes, then returns false on the first rule that fails, with its message: at
        /// least 8 characters, at least one digit and one letter, and equal to the confirmation.
        /// E.g. "abcd1234" passes and "abcdefgh" fails the digit rule.
        /// </summary>
        private bool ValidateNewPasswordOnParent()
        {
            string password = this.txtPassword.Text.Trim();
            string confirmPass = this.txtConfirmPassword.Text.Trim();

            if (password.Length < 8)
            {
                this.SetMessage("A senha deve conter no mínimo 8 caracteres com números e letras.");
                return false;
            }

            if (!Regex.IsMatch(password, @"[0-9]") || !Regex.IsMatch(password, @"[a-zA-Z]"))
            {
                this.SetMessage("A senha deve conter letras e números.");
                return false;
            }

            if (password != confirmPass)
            {
                this.SetMessage("Senha e a confirmação devem ser iguais.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Used on the parent host to add or update a filial record after the password rules pass.
        /// A new filial gets the highest existing ID plus one, e.g. IDs 1, 2 and 5 give 6; an empty
        /// list makes Max throw, which the general catch reports. An edit updates the record in
        /// place.
        /// </summary>
        private bool SaveFilialOnParent()
        {
            if (!ValidateNewPasswordOnParent())
                return false;

            try
            {
                this.FenbeVo.Name = this.txtName.Text.Trim();
                this.FenbeVo.Password = this.txtPassword.Text;
                
                if (this.WinMode == WindowMode.NewFilial)
                {
                    // get a valid FenbeVoID
                    List<FenbeVo> listFenbeVos = this.DataAccess.GetFenbeVos();
                    var maxValue = listFenbeVos.Select(x => x.FenbeVoID).Max();
                    this.FenbeVo.FenbeVoID = maxValue += 1;

                    // AddFenbeVo's return is taken as the stored ID; zero or below counts as
                    // failure and keeps the form in NewFilial mode.
                    this.FenbeVo.FenbeVoID = this.DataAccess.AddFenbeVo(this.FenbeVo);
                    this.SetMessage(this.FenbeVo.FenbeVoID > 0 ? "Adicionado com sucesso." : "Não foi possível adicionar o novo Server. Tente novamente.");
                    if (this.FenbeVo.FenbeVoID <= 0)
                        return false;
                    this.IsEditing = false;
                }
                else if (this.WinMode == WindowMode.EditFilial)
                {
                    // The update passes -1 as the second argument, as the EditParent branch does;
                    // a result of zero or below is reported as failure.
                    int res = this.DataAccess.UpdateFenbeVo(this.FenbeVo, -1);
                    this.SetMessage(res > 0 ? "Atualizado com sucesso." : "Não foi possível atualizar os dados do Server. Tente novamente.");
                    if (res <= 0)
                        return false;
                }
            }
            catch (SqlException sqlEx)
            {
                Logger.Error(sqlEx, "SaveParent");
                this.SetMessage("Ocorreu um erro com o banco de dados.");
                return false;
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "SaveFilial");
                this.SetMessage("Não foi possível salvar as alterações.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves the host's own parent record after the password rules and a unique-name check
        /// pass. A new parent gets the highest ID plus one, retags every table from ID 0, is
        /// re-read and moves to EditParent; an edit just updates name and password.
        /// </summary>
        private bool SaveParentOnParent()
        {
            if (!this.ValidateNewPasswordOnParent())
                return false;

            try
            {
                this.FenbeVo.Name = this.txtName.Text.Trim();

                var listFenbeVos = this.DataAccess.GetFenbeVos();

                // somente Filials remotas 
                if (listFenbeVos.Any(x => x.Name == this.FenbeVo.Name && x.FenbeVoID != this.FenbeVo.FenbeVoID))
                {
                    this.SetMessage("Não pode existir dois Servers com o mesmo nome.");
                    return false;
                }

                // Configuração local do Pai
                if (this.WinMode == WindowMode.NewParent)
                {
                    // MaxValue marks "no scheduled run", which LoadFenbeVo later shows as the
                    // current time.
                    this.FenbeVo.DtRunSync = DateTime.MaxValue;
                    this.FenbeVo.Password = this.txtPassword.Text;

                    // An empty list gives ID 1; IDs 1 and 3 give 4.
                    int maxValue = listFenbeVos.Count < 1 ? 0 : listFenbeVos.Select(x => x.FenbeVoID).Max();
                    maxValue++;

                    // if has a local MgSer with ID = 0 
                    int res;

                    // A "0" in the ID box means the row loaded by the ID constructor still has ID
                    // 0, so that row is updated to the new ID instead of inserting a second one.
                    if (this.txtFenbeVoID.Text.Trim() == "0" && this.WinMode == WindowMode.NewParent)
                    {
                        res = this.DataAccess.UpdateFenbeVo(this.FenbeVo, maxValue);
                        this.FenbeVo.FenbeVoID = maxValue;
                    }
                    else
                    {
                        this.FenbeVo.FenbeVoID = maxValue ;
                        res = this.DataAccess.AddFenbeVo(this.FenbeVo);
                    }

                    this.SetMessage(res > 0 ? string.Format("{0} adicionado com sucesso.", Texts.DefaultTitle) : "Não foi possível adicionar o novo Server. Tente novamente.");
                    if (res <= 0)
                        return false;

                    // Setar IDs em todas as tabelas se servidor novo
                    this.SetNewFenbeVoIdOnDb(0, maxValue);

                    // carrega novamente do db
                    this.LoadFenbeVo(true);
                    // Reloading first makes FenbeVo match the stored row, so later saves take the
                    // EditParent update branch.
                    this.WinMode = WindowMode.EditParent;
                }
                else if (this.WinMode == WindowMode.EditParent)
                {
                    this.FenbeVo.Password = this.txtPassword.Text;
                    int res = this.DataAccess.UpdateFenbeVo(this.FenbeVo, -1);
                    this.SetMessage(res > 0 ? "Atualizado com sucesso." : "Não foi possível atualizar os dados do Server. Tente novamente.");
                    if (res <= 0)
                        return false;
                }
            }
            catch (SqlException sqlEx)
            {
                Logger.Error(sqlEx, "SaveParent");
                this.SetMessage("Ocorreu um erro com o banco de dados.");
                return false;
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "SaveParent");
                this.SetMessage("Não foi possível salvar as alterações.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inserts the parent with the highest ID plus one and no scheduled run, re-reads the
        /// record from GetFenbeVo() with no argument, then retags tables from the previous highest
        /// ID to the loaded record's ID; only a negative insert result counts as failure.
        /// </summary>
        [Obsolete]
        private bool SaveNewParentOnParent(List<FenbeVo> listFenbeVos)
        {
            try
            {
                int maxValue = listFenbeVos.Count < 1 ? 0 : listFenbeVos.Select(x => x.FenbeVoID).Max();
                this.FenbeVo.FenbeVoID = maxValue + 1;
                this.FenbeVo.DtRunSync = DateTime.MaxValue;
                this.FenbeVo.Password = this.txtPassword.Text;

                int res = this.DataAccess.AddFenbeVo(this.FenbeVo);

                if (res < 0)
                    return false;

                // update default fenbevos
                this.FenbeVo = this.DataAccess.GetFenbeVo();

                // Setar IDs em todas as tabelas se servidor novo
                this.SetNewFenbeVoIdOnDb(maxValue, this.FenbeVo.FenbeVoID);

                return true;
            }
            catch (SqlException sqlEx)
            {
                Logger.Error(sqlEx, "SaveParent");
                this.SetMessage("Ocorreu um erro com o banco de dados.");
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "SaveParent");
                this.SetMessage("Não foi possível cadastrar o servidor Pai.");
            }

            return false;
        }

        /// <summary>
        /// Runs on a filial host. A new filial inserts the record obtained from the parent login,
        /// retags local rows from the current ID to the parent-assigned one and adopts that record.
        /// An edit copies the controls into FenbeVo and computes the next run before updating.
        /// Every exception is logged, reported and rethrown for Save or SaveFilialWithWindowClosed
        /// to catch.
        /// </summary>
        private bool SaveFilialOnFilial()
        {
            try
            {
                int res = -1;

                if (this.WinMode == WindowMode.NewFilial)
                {
                    // Needs FilialFenbeVoFromParent from a successful TestConnection login; a null
                    // value here throws and is rethrown.
                    res = this.DataAccess.AddFenbeVo(this.FilialFenbeVoFromParent);

                    // Only a successful insert retags rows and replaces FenbeVo; on failure the
                    // form keeps the old object.
                    if (res > 0)
                    {
                        // svr id only from parent
                        // flag in all tables your server on tables
                        this.DataAccess.UpdateFenbeVoIdOnAllTables(this.FenbeVo.FenbeVoID, this.FilialFenbeVoFromParent.FenbeVoID);

                        // upadte local object with parent new id
                        this.FenbeVo = this.FilialFenbeVoFromParent;
                    }
                }
                else if (this.WinMode == WindowMode.EditFilial)
                {
                    // Fails only when no schedule option is selected; the message asks the user to
                    // configure it.
                    bool isValidated = this.ValidateSyncSchedule();
                    if (!isValidated)
                        return false;

                    // save current fenbevoid to locate on LinkedServerDs
                    var tmpFenbeVoID = Convert.ToInt32(this.txtFenbeVoID.Text);

                    // do not update some information
                    this.FenbeVo.Address = this.txtAddress.Text;
                    this.FenbeVo.MgServicePort = Convert.ToInt32(this.txtMgServicePort.Text);
                    this.FenbeVo.DatabasePort = Convert.ToInt32(this.txtDatabasePort.Text);
                    this.FenbeVo.Password = this.txtPassword.Text;
                    // can update some information on remote mgserer
                    this.FenbeVo.Name = this.txtName.Text;
                    // Safe to dereference only because ValidateSyncSchedule above returned true,
                    // which requires a selected option.
                    this.FenbeVo.ScheduleType = this.cmbSyncSchedOption.SelectedItem.ToString();
                    // Fits Int16 because the control's range is 5 to 5000.
                    this.FenbeVo.ScheduleValue = Convert.ToInt16(this.nudSyncSchedTime.Value);
                    // SetSyncSchedule also writes the computed date into dtpSyncNextRun.
                    this.FenbeVo.DtRunSync = this.SetSyncSchedule();
                    this.FenbeVo.IsParent = false;

                    // saving remote and local (linked) server information
                    res = this.DataAccess.UpdateFenbeVo(this.FenbeVo, tmpFenbeVoID);

                    // Sync FenbeVo to a valid db
                    var svrNewID = this.FenbeVo.FenbeVoID;
                    // The object ID is set back to the box ID; when the two differed before and
                    // the update succeeded, rows are retagged between them.
                    this.FenbeVo.FenbeVoID = tmpFenbeVoID; // to find local fenbevo to update his id ( set to a real id )
                    if (res > 0 && svrNewID != tmpFenbeVoID)
                    {
                        this.SetNewFenbeVoIdOnDb(svrNewID, tmpFenbeVoID); // vai ficar lento se tiver muitos registros em mais de um dbs
                        // reset fenbevo id to locate on linkedserverrds and display on UI
                        this.FenbeVo.FenbeVoID = tmpFenbeVoID;
                    }
                }

                if (res > 0)
                {
                    this.SetMessage("Alterações salvas com sucesso.");

                    // A new filial gets a second line asking the user to schedule the sync, since
                    // the schedule group is only enabled after the switch to edit mode.
                    if (this.WinMode == WindowMode.NewFilial)
                        this.SetMessage("Agende a sincronização.*");

                    return true;
                }
                else
                {
                    // Earlier lines are cleared so only the failure message remains visible.
                    this.txtMessages.Text = string.Empty;
                    this.SetMessage("Não foi possível salvar as alterações.");
                }
            }
            catch (SqlException sqlEx)
            {
                Logger.Error(sqlEx, "SaveFilial");
                this.SetMessage("Ocorreu um erro com o banco de dados ao salvar as informações.");
                throw;
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "SaveFilial");
                this.SetMessage("Não foi possível salvar as alterações.");
                throw;
            }

            return false;
        }

        /// <summary>
        /// Replaces the local parent: deletes the existing parent rows, then inserts ParentFenbeVo.
        /// It throws when no connection test has loaded the parent, and rethrows every error after
        /// logging, so callers must catch.
        /// </summary>
        private void SaveParentOnFilial()
        {
            var isDeletedParent = false;

            try
            {
                if (this.ParentFenbeVo == null)
                    throw new InvalidOperationException("O servidor Pai não foi carregado: teste a conexão.");

                this.DataAccess.DeleteFenbeVosParent();

                isDeletedParent = true;

                this.DataAccess.AddFenbeVo(this.ParentFenbeVo);
            }
            catch (SqlException sqlEx)
            {
                Logger.Error(sqlEx, "SaveFilial");
                // isDeletedParent tells which step failed: false means the delete, true means the
                // insert after it.
                this.SetMessage(isDeletedParent ? "Falha com o banco de dados ao cadastrar o servidor Pai." : "Falha com o banco de dados ao remover o servidor Pai.");
                throw;
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "SaveFilial");
                this.SetMessage("Não foi possível salvar as alterações.");
                throw;
            }
        }

        #endregion

        #region Sync

        /// <summary>
        /// Called in every constructor right after InitializeComponent and before FenbeVo is
        /// assigned; the combo handler's null check on FenbeVo covers any event raised here.
        /// </summary>
        private void LoadWeekOptions()
        {
            this.cmbSyncSchedOption.Items.AddRange(this._weekOptions);
            this.cmbSyncSchedOption.SelectedIndex = 0;
        }

        private static int GetDayValue(string schedOption)
        {
            switch (schedOption)
            {
                case "Domingo":
                    return 0;
                case "Segunda":
                    return 1;
                case "Terça":
                    return 2;
                case "Quarta":
                    return 3;
                case "Quinta":
                    return 4;
                case "Sexta":
                    return 5;
                case "Sábado":
                    return 6;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// With the combo in DropDownList style the selection can only be one of _weekOptions or
        /// none; Convert.ToString(null) gives an empty string, which fails the Contains check.
        /// </summary>
        private bool ValidateSyncSchedule()
        {
            var selectedOption = Convert.ToString(this.cmbSyncSchedOption.SelectedItem);

            if (!this._weekOptions.Contains(selectedOption))
            {
                this.SetMessage("Configure o agendamento da sincronização.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Computes the next sync time from the selected option, the time picker and the numeric
        /// interval. It shows the result in dtpSyncNextRun and returns it to be stored as
        /// DtRunSync. Day-based options end at the chosen clock time on a date found by adding
        /// `add` days to today. "Horas" and "Minutos" count from now.
        /// </summary>
        private DateTime SetSyncSchedule()
        {
            var selectedOption = Convert.ToString(this.cmbSyncSchedOption.SelectedItem);

            var dtNow = DateTime.Now;
            // Uses the same 0 to 6 numbering as GetDayValue, so the two can be compared directly.
            int intWeekDay = (int) dtNow.DayOfWeek;
            int intSchedWeekDay = GetDayValue(selectedOption);
            var add = 0;
            var numeric = Convert.ToInt16(this.nudSyncSchedTime.Value);

            // Today's date at the chosen clock time; the weekday case below leaves it unchanged
            // and the final block adds the day offset.
            var newDtTime = dtNow.Date.Add(this.dtpSyncSchedTime.Value.TimeOfDay);

            switch (selectedOption)
            {
                // Setting the scheduled weekday to today lets the final block keep today when the
                // chosen time is still ahead.
                case "Todos os Dias":
                    add = 1;
                    intSchedWeekDay = (int) dtNow.DayOfWeek;
                    break;
                case "Dias da Semana":
                    // Friday adds 3 and Saturday adds 2 to reach Monday; every other day, Sunday
                    // included, adds 1.
                    switch (intWeekDay)
                    {
                        case 5: // Sexta
                            add = 3; // vai para segunda
                            break;
                        case 6: // Sábado
                            add = 2; // vai para segunda
                            break;
                        default:
                            add = 1;
                            break;
                    }
                    break;
                case "Domingo":
                case "Segunda":
                case "Terça":
                case "Quarta":
                case "Quinta":
                case "Sexta":
                case "Sábado":
                    // Counts days forward until the weekday matches when the chosen day is not
                    // today or today's time has passed. E.g. Wednesday (3) with "Sexta" (5) gives
                    // add = 2; Wednesday 14:00 with "Quarta" at 12:00 loops to add = 7.
                    if (newDtTime < dtNow || intSchedWeekDay != intWeekDay)
                    {
                        DateTime nextDay;
                        do
                        {
                            add++;
                            nextDay = dtNow.AddDays(add);
                        } 
                        while ((int)nextDay.DayOfWeek != intSchedWeekDay);
                    }
                    break;
                // Relative to now, e.g. 10 "Minutos" at 14:05 gives 14:15 today.
                case "Horas":
                    newDtTime = dtNow.AddHours(numeric);
                    break;
                case "Minutos":
                    newDtTime = dtNow.AddMinutes(numeric);
                    break;
            }

            if (!string.IsNullOrWhiteSpace(selectedOption) && selectedOption != "Horas" && selectedOption != "Minutos")
            {
                var newSchedTime = newDtTime.Date.Add(this.dtpSyncSchedTime.Value.TimeOfDay);

                var dtWeekDay = newSchedTime.TimeOfDay > dtNow.TimeOfDay && intSchedWeekDay == intWeekDay && newSchedTime.DayOfYear == dtNow.DayOfYear
                    ? newSchedTime
                    : newSchedTime.AddDays(newSchedTime.DayOfYear - dtNow.DayOfYear + add);
                newDtTime = dtWeekDay;
            }

            // dtpSyncNextRun is disabled in the designer; this is its only writer.
            this.dtpSyncNextRun.Value = newDtTime;
            return newDtTime;
        }

        #endregion

        /// <summary>
        /// Clears size limits, starts from a height of 523 and shows groups by mode. Each hidden
        /// group removes its height plus a 7-pixel gap, and min and max size are then locked to the
        /// result. Parent modes show both password boxes and hide connectivity and schedule. On a
        /// filial host, NewFilial keeps the schedule group disabled until the first save, and
        /// EditFilial hides the confirmation box and shows the schedule.
        /// </summary>
        private void SetFormOptions()
        {
            this.MinimumSize = new Size(0, 0);
            this.MaximumSize = new Size(0, 0);
            this.Height = 523;

            switch (this.WinMode)
            {
                case WindowMode.NewParent:
                case WindowMode.EditParent:
                    this.txtPassword.Visible = true;
                    this.lblPassword.Visible = true;
                    this.lblConfirmPassword.Visible = true;
                    this.txtConfirmPassword.Visible = true;
                    this.txtFenbeVoID.Enabled = false;
                    this.gbSchedSync.Visible = false;
                    this.gbConectivity.Visible = false;

                    break;

                case WindowMode.NewFilial:
                    // Quando é Pai e configurando uma Filial
                    if (this._thisServerIsParent)
                    {
                        this.gbSchedSync.Visible = false;
                        this.gbConectivity.Visible = false;
                        this.lblConfirmPassword.Visible = true;
                        this.txtConfirmPassword.Visible = true;
                    }

                    this.txtFenbeVoID.Enabled = false;
                    this.gbSchedSync.Enabled = false;
                    break;

                case WindowMode.EditFilial:
                    if (this._thisServerIsParent)
                    {
                        this.gbSchedSync.Visible = false;
                        this.gbConectivity.Visible = false;
                        this.lblConfirmPassword.Visible = true;
                        this.txtConfirmPassword.Visible = true;
                        this.txtFenbeVoID.Enabled = false;
                    }
                    else
                    {
                        this.lblConfirmPassword.Visible = false;
                        this.txtConfirmPassword.Visible = false;

                        // A schedule group that was hidden adds its height plus the gap, so the
                        // window grows when a filial moves from new to edit.
                        if (!this.gbSchedSync.Visible)
                            this.Height += this.gbSchedSync.Height + 7;

                        this.gbSchedSync.Visible = true;
                        this.gbSchedSync.Enabled = true;
                    }
                    break;
            }

            // E.g. in a parent mode both groups are hidden: 523 - (129 + 7) - (106 + 7) = 274.
            if (!this.gbConectivity.Visible)
                this.Height -= this.gbConectivity.Height + 7;

            if (!this.gbSchedSync.Visible)
                this.Height -= this.gbSchedSync.Height + 7;

            // Equal minimum and maximum sizes keep the user from resizing the window.
            this.MinimumSize = new Size(this.Width, this.Height);
            this.MaximumSize = new Size(this.Width, this.Height);
        }

        /// <summary>
        /// Appends one line; txtMessages_TextChanged then scrolls so the newest line stays visible.
        /// </summary>
        private void SetMessage(string message)
        {
            this.txtMessages.Text += message + Environment.NewLine;
        }

        /// <summary>
        /// Requires a non-blank name and password, then asks the parent for the record matching
        /// them and rejects parent records. On success it marks the record IsOwn, shows its ID in
        /// the box and overwrites its address and ports with the values typed here, so the record
        /// saved locally keeps this form's connection values. An empty port box throws, which
        /// TestConnection catches.
        /// </summary>
        private bool TestFilialFenbeVoLogin()
        {
            var name = txtName.Text;
            var password = txtPassword.Text;

            // testa
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(password))
            {
                this.SetMessage("Nome e/ou Senha inválidos. Login não testado.");
                return false;
            }

            // Read through the linked server that TestConnection pointed at the parent.
            this.FilialFenbeVoFromParent = this.DataAccess.GetFenbeVoFromParent(name, password);

            // não permite alterar o Pai por aqui
            if (this.FilialFenbeVoFromParent != null && this.FilialFenbeVoFromParent.IsParent)
                this.FilialFenbeVoFromParent = null;

            if (this.FilialFenbeVoFromParent == null)
            {
                this.SetMessage("Não foi possível fazer login com o nome e senha informados.");
                return false;
            }

            this.SetMessage("Nome e Senha: OK - Informações carregadas.");
            this.FilialFenbeVoFromParent.IsOwn = true;

            // carrega informações
            // not editable information
            this.txtFenbeVoID.Text = this.FilialFenbeVoFromParent.FenbeVoID.ToString();
            this.FilialFenbeVoFromParent.Address = this.txtAddress.Text;
            this.FilialFenbeVoFromParent.MgServicePort = Convert.ToInt32(this.txtMgServicePort.Text);
            this.FilialFenbeVoFromParent.DatabasePort = Convert.ToInt32(this.txtDatabasePort.Text);

            return true;
        }
        #endregion

        #region Monitor de Eventos

        /// <summary>
        /// The result is ignored here; success or the reason for failure is already shown in
        /// txtMessages.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            this.Save();
        }

        /// <summary>
        /// Asks only when there are unsaved changes: Yes closes only when Save returns true, No
        /// drops the login result and closes, and Cancel leaves the form open.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (this.IsEditing)
            {
                switch (Utils.GetMessageBox("Deseja salvar as alterações?", "Confirmação", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        if (this.Save())
                            this.Close();
                        break;
                    case DialogResult.No:
                        this.FilialFenbeVoFromParent = null;
                        this.Close();
                        break;
                    case DialogResult.Cancel:
                        break;
                }
            }
            else
            {
                this.Close();
            }
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            this.ValidateTxtName(null);
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            this.ValidateTxtPassword(null);
        }

        private void txtConfirmPassword_TextChanged(object sender, EventArgs e)
        {
            // Both password boxes share one validator, which always reads txtPassword.
            this.ValidateTxtPassword(null);
        }

        /// <summary>
        /// Ignored for the host's own parent and when nothing is selected. "Horas" and "Minutos"
        /// enable the numeric interval and disable the time picker; every other option does the
        /// reverse. The next run is then recomputed and Save enabled. The null check on FenbeVo
        /// matters because LoadWeekOptions runs before any record is assigned.
        /// </summary>
        private void cmbSyncSchedOption_SelectedValueChanged(object sender, EventArgs e)
        {
            // parar não alterar opções
            if (this.FenbeVo != null
                    && this.FenbeVo.IsParent 
                    && this.FenbeVo.IsOwn)
                return;

            if (this.cmbSyncSchedOption.SelectedItem == null)
                return;

            var item = this.cmbSyncSchedOption.SelectedItem.ToString();

            switch (item)
            {
                case "Horas":
                case "Minutos":
                    this.lblSyncSchedHourMin.Enabled = true;
                    this.nudSyncSchedTime.Enabled = true;
                    this.lblSyncSchedTime.Enabled = false;
                    this.dtpSyncSchedTime.Enabled = false;
                    break;
                default:
                    this.lblSyncSchedHourMin.Enabled = false;
                    this.nudSyncSchedTime.Enabled = false;
                    this.lblSyncSchedTime.Enabled = true;
                    this.dtpSyncSchedTime.Enabled = true;
                    break;
            }

            this.SetSyncSchedule();

            this.IsEditing = true;
        }

        /// <summary>
        /// Changing the clock time recomputes the next run and marks the form as changed, except
        /// for the host's own parent record.
        /// </summary>
        private void dtpSyncSchedTime_ValueChanged(object sender, EventArgs e)
        {
            // parar não alterar opções
            if (this.FenbeVo.IsParent && this.FenbeVo.IsOwn)
                return;

            this.SetSyncSchedule();
            this.IsEditing = true;
        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            this.TestConnection();
        }

        /// <summary>
        /// In filial modes the test button needs a non-blank address.
        /// </summary>
        private void txtAddress_TextChanged(object sender, EventArgs e)
        {
            if (this.WinMode == WindowMode.NewFilial || this.WinMode == WindowMode.EditFilial)
                this.btnTestConnection.Enabled = !string.IsNullOrWhiteSpace(this.txtAddress.Text);
        }

        private void txtFenbeVoID_TextChanged(object sender, EventArgs e)
        {
            // Keeps only digits; the box is disabled in the designer, so this mainly cleans values
            // set from code.
            this.txtFenbeVoID.Text = Regex.Replace(this.txtFenbeVoID.Text, REGEX_NUMBERS_RULE, "");
        }

        /// <summary>
        /// Strips non-digits and, in filial modes, enables the test button only for at least two
        /// digits, e.g. "1" disables it; the last edited box decides the button state.
        /// </summary>
        private void txtDatabasePort_TextChanged(object sender, EventArgs e)
        {
            this.txtDatabasePort.Text = Regex.Replace(this.txtDatabasePort.Text, REGEX_NUMBERS_RULE, "");

            if (this.WinMode == WindowMode.NewFilial || this.WinMode == WindowMode.EditFilial)
                this.btnTestConnection.Enabled = this.txtDatabasePort.Text.Length > 1;
        }

        private void txtMgServicePort_TextChanged(object sender, EventArgs e)
        {
            // Same rule as the database port: digits only, and the button enables at two or more
            // digits in filial modes.
            this.txtMgServicePort.Text = Regex.Replace(this.txtMgServicePort.Text, REGEX_NUMBERS_RULE, "");

            if (this.WinMode == WindowMode.NewFilial || this.WinMode == WindowMode.EditFilial)
                this.btnTestConnection.Enabled = this.txtMgServicePort.Text.Length > 1;
         }

        /// <summary>
        /// Layout runs once the form is shown, because a child's Visible reads false while its form
        /// is still hidden, and SetFormOptions relies on those reads.
        /// </summary>
        private void FrmManageFenbeVo_Shown(object sender, EventArgs e)
        {
            this.SetFormOptions();
        }

        /// <summary>
        /// Changing the interval recomputes the next run for "Horas" or "Minutos" and marks the
        /// form as changed, except for the host's own parent.
        /// </summary>
        private void nudSyncSchedTime_ValueChanged(object sender, EventArgs e)
        {
            // parar não alterar opções
            if (this.FenbeVo.IsParent && this.FenbeVo.IsOwn)
                return;

            this.SetSyncSchedule();
            this.IsEditing = true;
        }

        private void txtMessages_TextChanged(object sender, EventArgs e)
        {
            // Moves the caret to the end so the latest message scrolls into view.
            this.txtMessages.SelectionStart = this.txtMessages.Text.Length;
            this.txtMessages.ScrollToCaret();
        }

        private void FrmManageFenbeVo_Load(object sender, EventArgs e)
        {
            // Runs on Load, after the designer has set the default icon and caption.
            DefineChangesByCompany();
        }
        private void DefineChangesByCompany()
        {
            // Replaces the designer icon and passes the designer caption through
            // Utils.GetDefaultTitle.
            this.Icon = Icons.Default;
            this.Text = Utils.GetDefaultTitle(this.Text);
        }
        #endregion

        /// <summary>
        /// Holds designer components such as the tool tip so Dispose can release them.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Releases the component container on an explicit dispose, then lets the base form dispose
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout and wires every event handler, including the defaults of 1433
        /// and 7778 in the port boxes, the interval range 5 to 5000 starting at 10, and the date
        /// range of the time picker. Handlers are attached before these values are assigned, so the
        /// TextChanged validators already run during construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmManageFenbeVo));
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtConfirmPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblConfirmPassword = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.gbFenbeVoDetails = new System.Windows.Forms.GroupBox();
            this.flpContent = new System.Windows.Forms.FlowLayoutPanel();
            this.gbIdentification = new System.Windows.Forms.GroupBox();
            this.lblFenbeVoID = new System.Windows.Forms.Label();
            this.txtFenbeVoID = new System.Windows.Forms.TextBox();
            this.gbConectivity = new System.Windows.Forms.GroupBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.txtMgServicePort = new System.Windows.Forms.TextBox();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.lblMgServicePort = new System.Windows.Forms.Label();
            this.lblDatabasePort = new System.Windows.Forms.Label();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.txtDatabasePort = new System.Windows.Forms.TextBox();
            this.gbSchedSync = new System.Windows.Forms.GroupBox();
            this.lblSyncSchedHourMin = new System.Windows.Forms.Label();
            this.lblSyncNextSync = new System.Windows.Forms.Label();
            this.dtpSyncNextRun = new System.Windows.Forms.DateTimePicker();
            this.nudSyncSchedTime = new System.Windows.Forms.NumericUpDown();
            this.cmbSyncSchedOption = new System.Windows.Forms.ComboBox();
            this.lblSyncSchedOption = new System.Windows.Forms.Label();
            this.lblSyncSchedTime = new System.Windows.Forms.Label();
            this.dtpSyncSchedTime = new System.Windows.Forms.DateTimePicker();
            this.txtMessages = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gbFenbeVoDetails.SuspendLayout();
            this.flpContent.SuspendLayout();
            this.gbIdentification.SuspendLayout();
            this.gbConectivity.SuspendLayout();
            this.gbSchedSync.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSyncSchedTime)).BeginInit();
            this.SuspendLayout();
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(95, 35);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(207, 20);
            this.txtName.TabIndex = 1;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(95, 78);
            this.txtPassword.MaxLength = 50;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(87, 20);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // txtConfirmPassword
            // 
            this.txtConfirmPassword.Location = new System.Drawing.Point(215, 78);
            this.txtConfirmPassword.MaxLength = 50;
            this.txtConfirmPassword.Name = "txtConfirmPassword";
            this.txtConfirmPassword.PasswordChar = '*';
            this.txtConfirmPassword.Size = new System.Drawing.Size(87, 20);
            this.txtConfirmPassword.TabIndex = 3;
            this.txtConfirmPassword.TextChanged += new System.EventHandler(this.txtConfirmPassword_TextChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(95, 62);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(38, 13);
            this.lblPassword.TabIndex = 7;
            this.lblPassword.Text = "Senha";
            // 
            // lblConfirmPassword
            // 
            this.lblConfirmPassword.AutoSize = true;
            this.lblConfirmPassword.Location = new System.Drawing.Point(215, 62);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.Size = new System.Drawing.Size(83, 13);
            this.lblConfirmPassword.TabIndex = 8;
            this.lblConfirmPassword.Text = "Confirmar senha";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(94, 19);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(76, 13);
            this.lblName.TabIndex = 11;
            this.lblName.Text = "Nome da base";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Location = new System.Drawing.Point(84, 451);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(77, 25);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Salvar";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // gbFenbeVoDetails
            // 
            this.gbFenbeVoDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFenbeVoDetails.Controls.Add(this.flpContent);
            this.gbFenbeVoDetails.Location = new System.Drawing.Point(5, 0);
            this.gbFenbeVoDetails.Margin = new System.Windows.Forms.Padding(8);
            this.gbFenbeVoDetails.Name = "gbFenbeVoDetails";
            this.gbFenbeVoDetails.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.gbFenbeVoDetails.Size = new System.Drawing.Size(335, 443);
            this.gbFenbeVoDetails.TabIndex = 0;
            this.gbFenbeVoDetails.TabStop = false;
            // 
            // flpContent
            // 
            this.flpContent.Controls.Add(this.gbIdentification);
            this.flpContent.Controls.Add(this.gbConectivity);
            this.flpContent.Controls.Add(this.gbSchedSync);
            this.flpContent.Controls.Add(this.txtMessages);
            this.flpContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpContent.Location = new System.Drawing.Point(3, 13);
            this.flpContent.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.flpContent.Name = "flpContent";
            this.flpContent.Size = new System.Drawing.Size(329, 427);
            this.flpContent.TabIndex = 0;
            // 
            // gbIdentification
            // 
            this.gbIdentification.Controls.Add(this.lblFenbeVoID);
            this.gbIdentification.Controls.Add(this.lblConfirmPassword);
            this.gbIdentification.Controls.Add(this.lblPassword);
            this.gbIdentification.Controls.Add(this.txtConfirmPassword);
            this.gbIdentification.Controls.Add(this.txtPassword);
            this.gbIdentification.Controls.Add(this.txtFenbeVoID);
            this.gbIdentification.Controls.Add(this.txtName);
            this.gbIdentification.Controls.Add(this.lblName);
            this.gbIdentification.Location = new System.Drawing.Point(8, 2);
            this.gbIdentification.Margin = new System.Windows.Forms.Padding(8, 2, 3, 3);
            this.gbIdentification.Name = "gbIdentification";
            this.gbIdentification.Size = new System.Drawing.Size(313, 107);
            this.gbIdentification.TabIndex = 0;
            this.gbIdentification.TabStop = false;
            this.gbIdentification.Text = "Identificação";
            // 
            // lblFenbeVoID
            // 
            this.lblFenbeVoID.AutoSize = true;
            this.lblFenbeVoID.Location = new System.Drawing.Point(10, 19);
            this.lblFenbeVoID.Name = "lblFenbeVoID";
            this.lblFenbeVoID.Size = new System.Drawing.Size(18, 13);
            this.lblFenbeVoID.TabIndex = 18;
            this.lblFenbeVoID.Text = "ID";
            // 
            // txtFenbeVoID
            // 
            this.txtFenbeVoID.Enabled = false;
            this.txtFenbeVoID.Location = new System.Drawing.Point(10, 35);
            this.txtFenbeVoID.Name = "txtFenbeVoID";
            this.txtFenbeVoID.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.txtFenbeVoID.Size = new System.Drawing.Size(49, 20);
            this.txtFenbeVoID.TabIndex = 0;
            this.txtFenbeVoID.TextChanged += new System.EventHandler(this.txtFenbeVoID_TextChanged);
            // 
            // gbConectivity
            // 
            this.gbConectivity.Controls.Add(this.lblAddress);
            this.gbConectivity.Controls.Add(this.txtMgServicePort);
            this.gbConectivity.Controls.Add(this.txtAddress);
            this.gbConectivity.Controls.Add(this.lblMgServicePort);
            this.gbConectivity.Controls.Add(this.lblDatabasePort);
            this.gbConectivity.Controls.Add(this.btnTestConnection);
            this.gbConectivity.Controls.Add(this.txtDatabasePort);
            this.gbConectivity.Location = new System.Drawing.Point(8, 114);
            this.gbConectivity.Margin = new System.Windows.Forms.Padding(8, 2, 3, 3);
            this.gbConectivity.Name = "gbConectivity";
            this.gbConectivity.Size = new System.Drawing.Size(313, 129);
            this.gbConectivity.TabIndex = 1;
            this.gbConectivity.TabStop = false;
            this.gbConectivity.Text = "Conectividade à base Pai";
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(10, 22);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(99, 13);
            this.lblAddress.TabIndex = 26;
            this.lblAddress.Text = "Endereço IP / URL";
            // 
            // txtMgServicePort
            // 
            this.txtMgServicePort.Location = new System.Drawing.Point(165, 98);
            this.txtMgServicePort.MaxLength = 5;
            this.txtMgServicePort.Name = "txtMgServicePort";
            this.txtMgServicePort.Size = new System.Drawing.Size(51, 20);
            this.txtMgServicePort.TabIndex = 2;
            this.txtMgServicePort.Text = "7778";
            this.txtMgServicePort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.txtMgServicePort, "Porta TCP do servidor Principal para se conectar");
            this.txtMgServicePort.TextChanged += new System.EventHandler(this.txtMgServicePort_TextChanged);
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(10, 38);
            this.txtAddress.MaxLength = 250;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(292, 20);
            this.txtAddress.TabIndex = 0;
            this.toolTip.SetToolTip(this.txtAddress, "Endereço IP ou URL para se conectar ao servidor Principal");
            this.txtAddress.TextChanged += new System.EventHandler(this.txtAddress_TextChanged);
            // 
            // lblMgServicePort
            // 
            this.lblMgServicePort.AutoSize = true;
            this.lblMgServicePort.Location = new System.Drawing.Point(10, 101);
            this.lblMgServicePort.Name = "lblMgServicePort";
            this.lblMgServicePort.Size = new System.Drawing.Size(145, 13);
            this.lblMgServicePort.TabIndex = 39;
            this.lblMgServicePort.Text = "Porta do Serviço de Arquivos";
            // 
            // lblDatabasePort
            // 
            this.lblDatabasePort.AutoSize = true;
            this.lblDatabasePort.Location = new System.Drawing.Point(10, 70);
            this.lblDatabasePort.Name = "lblDatabasePort";
            this.lblDatabasePort.Size = new System.Drawing.Size(130, 13);
            this.lblDatabasePort.TabIndex = 28;
            this.lblDatabasePort.Text = "Porta do Banco de Dados";
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Location = new System.Drawing.Point(233, 68);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(64, 49);
            this.btnTestConnection.TabIndex = 3;
            this.btnTestConnection.Text = "Testar Conexão";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // txtDatabasePort
            // 
            this.txtDatabasePort.Location = new System.Drawing.Point(165, 67);
            this.txtDatabasePort.MaxLength = 5;
            this.txtDatabasePort.Name = "txtDatabasePort";
            this.txtDatabasePort.Size = new System.Drawing.Size(51, 20);
            this.txtDatabasePort.TabIndex = 1;
            this.txtDatabasePort.Text = "1433";
            this.txtDatabasePort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.txtDatabasePort, "Porta TCP do servidor Principal para se conectar");
            this.txtDatabasePort.TextChanged += new System.EventHandler(this.txtDatabasePort_TextChanged);
            // 
            // gbSchedSync
            // 
            this.gbSchedSync.Controls.Add(this.lblSyncSchedHourMin);
            this.gbSchedSync.Controls.Add(this.lblSyncNextSync);
            this.gbSchedSync.Controls.Add(this.dtpSyncNextRun);
            this.gbSchedSync.Controls.Add(this.nudSyncSchedTime);
            this.gbSchedSync.Controls.Add(this.cmbSyncSchedOption);
            this.gbSchedSync.Controls.Add(this.lblSyncSchedOption);
            this.gbSchedSync.Controls.Add(this.lblSyncSchedTime);
            this.gbSchedSync.Controls.Add(this.dtpSyncSchedTime);
            this.gbSchedSync.Location = new System.Drawing.Point(8, 248);
            this.gbSchedSync.Margin = new System.Windows.Forms.Padding(8, 2, 3, 3);
            this.gbSchedSync.Name = "gbSchedSync";
            this.gbSchedSync.Size = new System.Drawing.Size(313, 106);
            this.gbSchedSync.TabIndex = 2;
            this.gbSchedSync.TabStop = false;
            this.gbSchedSync.Text = "Agendar sincronização";
            // 
            // lblSyncSchedHourMin
            // 
            this.lblSyncSchedHourMin.AutoSize = true;
            this.lblSyncSchedHourMin.Enabled = false;
            this.lblSyncSchedHourMin.Location = new System.Drawing.Point(240, 20);
            this.lblSyncSchedHourMin.Name = "lblSyncSchedHourMin";
            this.lblSyncSchedHourMin.Size = new System.Drawing.Size(48, 13);
            this.lblSyncSchedHourMin.TabIndex = 39;
            this.lblSyncSchedHourMin.Text = "Intervalo";
            // 
            // lblSyncNextSync
            // 
            this.lblSyncNextSync.AutoSize = true;
            this.lblSyncNextSync.Location = new System.Drawing.Point(22, 77);
            this.lblSyncNextSync.Name = "lblSyncNextSync";
            this.lblSyncNextSync.Size = new System.Drawing.Size(112, 13);
            this.lblSyncNextSync.TabIndex = 38;
            this.lblSyncNextSync.Text = "Próxima sincronização";
            // 
            // dtpSyncNextRun
            // 
            this.dtpSyncNextRun.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtpSyncNextRun.Enabled = false;
            this.dtpSyncNextRun.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpSyncNextRun.Location = new System.Drawing.Point(165, 73);
            this.dtpSyncNextRun.Name = "dtpSyncNextRun";
            this.dtpSyncNextRun.Size = new System.Drawing.Size(125, 20);
            this.dtpSyncNextRun.TabIndex = 3;
            // 
            // nudSyncSchedTime
            // 
            this.nudSyncSchedTime.Enabled = false;
            this.nudSyncSchedTime.Location = new System.Drawing.Point(240, 36);
            this.nudSyncSchedTime.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nudSyncSchedTime.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudSyncSchedTime.Name = "nudSyncSchedTime";
            this.nudSyncSchedTime.Size = new System.Drawing.Size(50, 20);
            this.nudSyncSchedTime.TabIndex = 2;
            this.toolTip.SetToolTip(this.nudSyncSchedTime, "Intervalo de tempo que os servidores irão sincronizar");
            this.nudSyncSchedTime.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudSyncSchedTime.ValueChanged += new System.EventHandler(this.nudSyncSchedTime_ValueChanged);
            // 
            // cmbSyncSchedOption
            // 
            this.cmbSyncSchedOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSyncSchedOption.FormattingEnabled = true;
            this.cmbSyncSchedOption.Location = new System.Drawing.Point(22, 36);
            this.cmbSyncSchedOption.Name = "cmbSyncSchedOption";
            this.cmbSyncSchedOption.Size = new System.Drawing.Size(114, 21);
            this.cmbSyncSchedOption.TabIndex = 0;
            this.cmbSyncSchedOption.SelectedValueChanged += new System.EventHandler(this.cmbSyncSchedOption_SelectedValueChanged);
            // 
            // lblSyncSchedOption
            // 
            this.lblSyncSchedOption.AutoSize = true;
            this.lblSyncSchedOption.Location = new System.Drawing.Point(22, 20);
            this.lblSyncSchedOption.Name = "lblSyncSchedOption";
            this.lblSyncSchedOption.Size = new System.Drawing.Size(60, 13);
            this.lblSyncSchedOption.TabIndex = 32;
            this.lblSyncSchedOption.Text = "Frequência";
            // 
            // lblSyncSchedTime
            // 
            this.lblSyncSchedTime.AutoSize = true;
            this.lblSyncSchedTime.Enabled = false;
            this.lblSyncSchedTime.Location = new System.Drawing.Point(166, 20);
            this.lblSyncSchedTime.Name = "lblSyncSchedTime";
            this.lblSyncSchedTime.Size = new System.Drawing.Size(30, 13);
            this.lblSyncSchedTime.TabIndex = 35;
            this.lblSyncSchedTime.Text = "Hora";
            // 
            // dtpSyncSchedTime
            // 
            this.dtpSyncSchedTime.CustomFormat = " HH:mm";
            this.dtpSyncSchedTime.Enabled = false;
            this.dtpSyncSchedTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpSyncSchedTime.Location = new System.Drawing.Point(165, 36);
            this.dtpSyncSchedTime.MaxDate = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
            this.dtpSyncSchedTime.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtpSyncSchedTime.Name = "dtpSyncSchedTime";
            this.dtpSyncSchedTime.ShowUpDown = true;
            this.dtpSyncSchedTime.Size = new System.Drawing.Size(60, 20);
            this.dtpSyncSchedTime.TabIndex = 1;
            this.dtpSyncSchedTime.Value = new System.DateTime(2012, 4, 1, 12, 0, 0, 0);
            this.dtpSyncSchedTime.ValueChanged += new System.EventHandler(this.dtpSyncSchedTime_ValueChanged);
            // 
            // txtMessages
            // 
            this.txtMessages.Location = new System.Drawing.Point(8, 360);
            this.txtMessages.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.txtMessages.Multiline = true;
            this.txtMessages.Name = "txtMessages";
            this.txtMessages.ReadOnly = true;
            this.txtMessages.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessages.Size = new System.Drawing.Size(313, 59);
            this.txtMessages.TabIndex = 41;
            this.txtMessages.TextChanged += new System.EventHandler(this.txtMessages_TextChanged);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(183, 451);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(77, 25);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Fechar";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmManageFenbeVo
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(345, 485);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gbFenbeVoDetails);
            this.Controls.Add(this.btnSave);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmManageFenbeVo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cadastro Server";
            this.Load += new System.EventHandler(this.FrmManageFenbeVo_Load);
            this.Shown += new System.EventHandler(this.FrmManageFenbeVo_Shown);
            this.gbFenbeVoDetails.ResumeLayout(false);
            this.flpContent.ResumeLayout(false);
            this.flpContent.PerformLayout();
            this.gbIdentification.ResumeLayout(false);
            this.gbIdentification.PerformLayout();
            this.gbConectivity.ResumeLayout(false);
            this.gbConectivity.PerformLayout();
            this.gbSchedSync.ResumeLayout(false);
            this.gbSchedSync.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSyncSchedTime)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Four working modes cross parent or filial with new or edit; WinMode holds one of them
        /// and the save and layout switches branch on it.
        /// </summary>
        private enum WindowMode
        {
            NewParent, EditParent, NewFilial, EditFilial, None
        }
    }
}

/*
 * Declares the state of a Windows Forms configuration dialog. It holds references to its tab
 * pages, group boxes, inputs, grids and buttons, and private fields for a data access layer, an
 * application configuration, a logged-in user, file copy and count helpers, delegate handlers and
 * a registry key. The only behaviour is Dispose, which releases the components container when the
 * form is disposed explicitly. Fields without an initializer start at their default (null for
 * references, false for flags), so code that reads them must run after they are assigned.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using MireRo.CTI;
using MireRo.Driver;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.Resources;
using MireRo.RecServer.Sync;
using MireRo.RecUtils;
using MireRo.Security;
using MireRo.ServerUtil;
using Timer = System.Windows.Forms.Timer;
using MireRo.RecServer.Transfer;

namespace MireRo.RecServer {
    public partial class FrmServerConfig : Form {
        /// <summary>
        /// Read-only, so it can be set only in a field initializer or a constructor. After
        /// construction its value is fixed for the life of the form, and it stays false if never
        /// assigned.
        /// </summary>
        private readonly bool _dbConnectionOk;
        /// <summary>
        /// The reference is fixed after construction, and a Regex instance is immutable, so the
        /// same object can be used repeatedly to match text against one pattern.
        /// </summary>
        private readonly Regex _regexIp;
        /// <summary>
        /// RegistryKey is disposable, so whichever code opens the key owns closing it. Until then
        /// the field is null.
        /// </summary>
        private RegistryKey _rkApp;
        /// <summary>
        /// Each of these fields can reference only one form or object at a time and is null until
        /// one is assigned.
        /// </summary>
        private FrmChangePassword _childForm;
        private FrmManageFenbeVo _frmManageFenbeVo;
        private FenbeVo _fenbeVo;
        
        
        /// <summary>
        /// The three _loaded fields are plain strings that start as null, so any comparison against
        /// them has to allow for the unset case.
        /// </summary>
        private string _loadedFileType;

        private string _loadedDataBaseIp;

        private string _loadedTypeAudiosDirectoryTree;

        /// <summary>
        /// Starts false, like every bool field here without an initializer.
        /// </summary>
        private bool _starting;        

        private string rootRec;

        private CopyFiles cop;

        private CountFiles count;        

        private User _userLogin;

        /// <summary>
        /// Compile-time constants: their values are substituted at each use and are the same for
        /// every instance, so a change takes effect everywhere only after recompiling.
        /// </summary>
        private const string audiosFolder = "Audios";
        private const string dbFolder = "DB";
        
        /// <summary>
        /// Static, so one value is shared by every FrmServerConfig instance rather than kept per
        /// form. A second dialog sees the value left by the first.
        /// </summary>
        private static bool _transferClick;
        
        private string OldFile;
        
        private string NewFile;
        
        /// <summary>
        /// Delegate fields are null until a handler is assigned. Invoking a null delegate throws
        /// NullReferenceException, so a handler must be assigned or checked before it is called.
        /// </summary>
        private EventHandler _eventHandler;
        
        private MessageEventHandler _messageEventHandler;
        
        /// <summary>
        /// _dal and _appConfig are declared only by type here and stay null until assigned, so
        /// nothing that depends on them can run before that.
        /// </summary>
        private IDAL _dal;
        
        private AppConfig _appConfig;
        /// <summary>
        /// These four check boxes are public, so code outside the form can read or set their
        /// Checked state directly. Every other control field in the class is private.
        /// </summary>
        public CheckBox chkStartRecording;
        public CheckBox chkStartWithWindows;
        public CheckBox chkKeepRecording;
        public CheckBox chkHideSystrayIcon;
        private TabPage tpBina;
        private GroupBox gbBina;
        private NumericUpDown nudBinaInitialPosition;
        private Label lblBinaInitialPosition;
        private Label lblBinaStartByte;
        private Label lblBinaEndByte;
        private Button btnBinaUseDefault;
        private TabPage tpTransferFilesDB;
        private Label label12;
        private ComboBox cbDateTransfer;
        private DateTimePicker dtTimeTransfer;
        private Label label19;
        private GroupBox groupBox2;
        private CheckBox chkTransferFiles;
        private CheckBox chkTransferRecords;
        private Label label5;
        private Label label6;
        private Button btnSelectNewPath;
        private Button btnSelectOldPath;
        private TextBox txtNewFile;
        private TextBox txtOldFile;
        private GroupBox groupBox3;
        private GroupBox groupBox1;
        private Button btnTransferNow;
        private CheckBox chkAgendaTransfer;
        private GroupBox groupBox5;
        private ComboBox cmbRecFileType;
        private Label lblMB;
        private Label label7;
        private CheckBox chkRecAvaliableSpace;
        private NumericUpDown nudRecNotifySpace;
        private CheckBox chkRecSchedConvertToMp3;
        private Label lblRecSchedConvertToMp3;
        private DateTimePicker dtpRecConvertToMp3;
        private GroupBox groupBox4;
        private ComboBox cmbRecTypeAudiosDirectoryTree;
        private TextBox txtRecordMinimumTime;
        private Label lblRecLeastTimeRecord;
        private Button btnOpenDialog;
        private Label lblRecBaseFilePath;
        private Label lblRecSeconds;
        private Label lblRecTypeAudiosDirectoryTree;
        private TextBox txtAudioFilesBasePath;
        private Label label21;
        private Label label20;
        private TextBox txtRecordMinimumTimeForSI;
        private Label label18;
        private TextBox textBox3;
        private CheckBox chkBinaShowSpecialDigits;
        private TextBox txtStartPosition;
        private TextBox txtEndPosition;
        private CheckBox chkBinaValidateEndPosition;
        private CheckBox chkBinaValidateStartPosition;
        private Label lblDigitoAsterisco;
        private NumericUpDown nudBinaFinalPosition;
        private Label lblIgnorarDigitosFinais;
        private CheckBox chkDelManBackUpFiles;
        private CheckBox chkDelAutBackUpFiles;
        private TabPage tpDados;
        private GroupBox gbDados;
        private Label label13;
        private TextBox txtUserViewServerName;
        private TextBox txtUserViewName;
        private Label label22;
        private Label label23;
        private TextBox txtUserViewPassword;
        private RadioButton rdoUserViewDesabilitado;
        private RadioButton rdoUserViewHabilitado;
        private Label label10;
        private Label label24;
        private TextBox txtUserViewBDName;
        private TabControl tcEmailEnvioRecebimento;
        private TabPage tbEmailEnvio;
        private TabPage tbEmailRecebimento;
        private CheckBox chkEmailSsl;
        private Label lblEmlPort;
        private TextBox txtEmlPort;
        private Label lblEmlSmtpServer;
        private TextBox txtEmlSmtpServer;
        private TextBox txtEmlEmail;
        private Label lblEmlEmail;
        private Label lblEmlPassword;
        private TextBox txtEmlPassword;
        private GroupBox gbDataBase;
        private Label label8;
        private Button btnChangePassword;
        private TextBox txtIPBanco;
        private Label label3;
        private Label label9;
        private TextBox txtPortBanco;
        private ComboBox cbbBanco;
        private Label label25;
        private Label label26;
        private Label label27;
        private DataGridView dgvEmailRecebimento;
        private Button btnAdicionarEmailRecebimentoManual;
        private Button btnExcluirEmailRecebimentoManual;
        private Button btnEditarEmailRecebimentoManual;
        /// <summary>
        /// Grid columns kept as fields, so their cells can be reached through the column object
        /// rather than by a numeric index that would shift if columns were reordered.
        /// </summary>
        private DataGridViewTextBoxColumn EmailNotificacao;
        private DataGridViewTextBoxColumn Origem;
        private DataGridViewTextBoxColumn Source;
        private DataGridViewTextBoxColumn ID;
        private CheckBox chkBinaMostrarApenasBina;
        private Label lblMostrarSomenteBina;
        private DateTimePicker dtInicial;
        private Label label1;
        private DateTimePicker dtFinal;
        private Label label2;
        private RadioButton rdoEmailFalhaNao;
        private RadioButton rdoEmailFalhaSim;
        private Label label4;
        private GroupBox groupBox6;
        private Label label28;
        private Label label29;
        private DateTimePicker dtEventoEmailSempreHora;
        private CheckBox chkEnvioEventosDetalhado;
        private DataGridViewTextBoxColumn dgvUserEventsName;
        private DataGridViewTextBoxColumn dgvUserEventsStatus;
        private Button btnFiltrarEvento;
        private TabPage tpEvents;
        private GroupBox gbMail;
        private Button btnEditMail;
        private DataGridView dgvEvents;
        private LinkLabel linkLabel1;
        private Button btnSave;
        private Button btnClose;
        private TextBox txtLineDebounce;
        private Label lblTimeTryReconnectSeconds;
        private Label lblTimeTryReconnect;
        private Label lblDebounce;
        private TextBox txtTimeTriesReconnect;
        private GroupBox gbApp;
        private TabControl tcConfig;
        private TabPage tpApp;
        private TabPage tpRecord;
        private TabPage tpDataBase;
        private TabPage tpDelCalls;
        private GroupBox gbDelAut;
        private Label label15;
        private DateTimePicker dtpDelAutTime;
        private CheckBox chkDelAutFiles;
        private CheckBox chkDelAutRecords;
        private Label label11;
        private GroupBox gbDelMan;
        private Label label14;
        private Label lblDelMan;
        private CheckBox chkDelManFiles;
        private CheckBox chkDelManRecords;
        private Button btDelExecute;
        private Label lblDelManDays;
        private NumericUpDown nudDelManDays;
        private Label label16;
        private Label label17;
        private NumericUpDown nudDelAutDays;
        private Label lblDelAutActivated;
        private TabPage tpEmail;
        private TabPage tpBackup;
        private GroupBox gbBkpAut;
        private DateTimePicker dtpBkpAutSchedule;
        private CheckBox chkBkpAutFiles;
        private CheckBox chkBkpAutDataBase;
        private Label lblBkpAutSchedOption;
        private GroupBox gbBkpMan;
        private CheckBox chkBkpManFiles;
        private CheckBox chkBkpManDataBase;
        private Button btnBkpManExecute;
        private TextBox txtBkpAutDestFiles;
        private Button btnBkpAutOpenDialog;
        private ComboBox cmbBkpAutSchedOption;
        private Label lblBkpAutSchedTime;
        private Label lblBkpAutDestination;
        private Label lblBkpManDestination;
        private TextBox txtBkpManDestFiles;
        private Button btnBkpManOpenDialog;
        private ToolTip toolTipConfig;
        private TabPage tpEqualization;
        private GroupBox gbNormalization;
        private CheckBox chEnableNormalization;
        private TextBox txtDefaultHeaderAudio;
        private Label label30;

        /// <summary>
        /// Container for non-visual components. It is null when none were added, which is why
        /// Dispose checks it before use.
        /// </summary>
        private IContainer components;
        
        /// <summary>
        /// Standard dispose pattern. disposing is true for an explicit Dispose call, when managed
        /// objects such as the container may be released. It is false during finalization, when
        /// only the base class cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // Always called, whatever the value of disposing, so the base Form can release its
            // window handle and child controls.
            base.Dispose(disposing);
        }
    }
}

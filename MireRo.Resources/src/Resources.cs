/*
 * Serves the shared visual assets and fixed strings of the applications: embedded PNG images and
 * ICO icons, fonts, colours, window titles and folder names. Images and Icons inherit from Streams
 * to reach its protected StreamResource helper, which turns a relative name such as
 * "Images.editar42x42.png" into a manifest resource stream of this assembly. Every property is a
 * getter that builds a fresh object on each call, so nothing is cached or shared between callers.
 * Each returned Image, Icon or Font belongs to the caller to dispose. Utils composes window
 * captions from Texts and uses them for message boxes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace MireRo.Resources
{
    /// <summary>
    /// Has no state, and its only member is protected, so subclasses such as Images and Icons can
    /// call it but callers outside the hierarchy cannot.
    /// </summary>
    public class Streams
    {
        /// <summary>
        /// Prefixes the trimmed path with this assembly's simple name and a dot, so with an
        /// assembly named R the path "Images.editar42x42.png" becomes "R.Images.editar42x42.png".
        /// The match is exact and case-sensitive, so the embedded names must carry that same prefix
        /// and casing. If nothing matches, GetManifestResourceStream returns null instead of
        /// throwing, and the failure only surfaces when the caller builds an Image or Icon from it.
        /// The stream is not disposed here; the caller takes it over.
        /// </summary>
        protected static Stream StreamResource(string filePath)
        {
            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            Assembly ExecutingAssembly = Assembly.GetExecutingAssembly();
            // Trim strips stray spaces, which is why the AddMail42x42 name, written with a
            // trailing space, still resolves.
            return ExecutingAssembly.GetManifestResourceStream(string.Format("{0}.{1}", assemblyName, filePath.Trim()));
        }
    }

    /// <summary>
    /// Each property opens a new stream and decodes a new Image on every access, so reading the
    /// same property twice yields two independent bitmaps. Image.FromStream needs its stream to
    /// stay open for the image's lifetime, which is why the stream is left open and handed to the
    /// image. A misspelled or wrongly cased name makes StreamResource return null, and the getter
    /// then throws.
    /// </summary>
    public class Images : Streams
    {
        public static Image AddMail42x42
        {
            get { return Image.FromStream(StreamResource("Images.AddMail42x42.png ")); }
        }

        public static Image AddServer42x42
        {
            get { return Image.FromStream(StreamResource("Images.addServer42x42.png")); }
        }

        public static Image AdicionarALista
        {
            get { return Image.FromStream(StreamResource("Images.adicionarALista.png")); }
        }

        public static Image AdicionarGrupo42x42
        {
            get { return Image.FromStream(StreamResource("Images.adicionarGrupo42x42.png")); }
        }      

        public static Image AdicionarModuloGravador42x42
        {
            get { return Image.FromStream(StreamResource("Images.adicionarModuloGravador42x42.png")); }
        }

        public static Image AdicionarUsuario42x42
        {
            get { return Image.FromStream(StreamResource("Images.adicionarUsuario42x42.png")); }
        }

        public static Image CanalComLinha13x13
        {
            get { return Image.FromStream(StreamResource("Images.canalComLinha13x13.png")); }
        }

        public static Image CanalDesabilitado13x13
        {
            get { return Image.FromStream(StreamResource("Images.canalDesabilitado13x13.png")); }
        }

        public static Image CanalGravando13x13
        {
            get { return Image.FromStream(StreamResource("Images.canalGravando13x13.png")); }
        }

        public static Image CanalSemLinha13x13
        {
            get { return Image.FromStream(StreamResource("Images.canalSemLinha13x13.png")); }
        }

        public static Image ChamadaDiscada22x15
        {
            get { return Image.FromStream(StreamResource("Images.chamadaDiscada22x15.png"));  }
        }

        public static Image ChamadaND22x15
        {
            get { return Image.FromStream(StreamResource("Images.chamadaND22x15.png")); }
        }

        public static Image ChamadaPerdida22x15
        {
            get { return Image.FromStream(StreamResource("Images.chamadaPerdida22x15.png")); }
        }

        public static Image ChamadaRecebida22x15
        {
            get { return Image.FromStream(StreamResource("Images.chamadaRecebida22x15.png")); }
        }

        public static Image DelServer42x42
        {
            get { return Image.FromStream(StreamResource("Images.delServer42x42.png")); }
        }

        public static Image Editar42x42
        {
            get { return Image.FromStream(StreamResource("Images.editar42x42.png")); }
        }

        public static Image EditarModuloGravador42x42
        {
            get { return Image.FromStream(StreamResource("Images.editarModuloGravador42x42.png")); }
        }
        
        public static Image EditMail42x42
        {
            get { return Image.FromStream(StreamResource("Images.EditMail42x42.png")); }
        }

        public static Image EditServer42x42
        {
            get { return Image.FromStream(StreamResource("Images.editServer42x42.png")); }
        }

        public static Image GravadorConectado13x13
        {
            get { return Image.FromStream(StreamResource("Images.gravadorConectado13x13.png")); }
        }

        public static Image GravadorDesconectado13x13
        {
            get { return Image.FromStream(StreamResource("Images.gravadorDesconectado13x13.png")); }
        }

        public static Image GrupoLista
        {
            get { return Image.FromStream(StreamResource("Images.grupoLista.png")); }
        }
        
        public static Image IniciarGravacao42x42
        {
            get { return Image.FromStream(StreamResource("Images.iniciarGravacao42x42.png")); }
        }

        public static Image MireRo202x52
        {
            get { return Image.FromStream(StreamResource("Images.mireRo202x52.png")); }
        }

        public static Image PararGravacao42x42
        {
            get { return Image.FromStream(StreamResource("Images.pararGravacao42x42.png")); }
        }

        public static Image ProgramaCliente25x25
        {
            get { return Image.FromStream(StreamResource("Images.programaCliente25x25.png")); }
        }

        public static Image ProgramaServidor25x25
        {
            get { return Image.FromStream(StreamResource("Images.programaServidor25x25.png")); }
        }

        public static Image RemoveMail42x42
        {
            get { return Image.FromStream(StreamResource("Images.RemoveMail42x42.png")); }
        }

        public static Image Remover42x42
        {
            get { return Image.FromStream(StreamResource("Images.remover42x42.png")); }
        }

        public static Image RemoverDaLista
        {
            get { return Image.FromStream(StreamResource("Images.removerDaLista.png")); }
        }

        public static Image RemoverModuloGravador42x42
        {
            get { return Image.FromStream(StreamResource("Images.removerModuloGravador42x42.png")); }
        }

        public static Image UsuarioLista
        {
            get { return Image.FromStream(StreamResource("Images.usuarioLista.png")); }
        }

        public static Image InstaladorBackGround01
        {
            get { return Image.FromStream(StreamResource("Images.Instalador01.png")); }
        }

        public static Image InstaladorBackGround02
        {
            get { return Image.FromStream(StreamResource("Images.Instalador02.png")); }
        }

        /// <summary>
        /// The property name and the embedded file name differ, so find uses by the property and
        /// the file by the string when renaming either.
        /// </summary>
        public static Image LogoEmpresaTitle
        {
            get { return Image.FromStream(StreamResource("Images.LogoEmpresaTitleBranco.png")); }
        }
    }

    /// <summary>
    /// Builds captions from Texts; the optional argument is appended after a " - " separator.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// A null param returns DefaultTitle unchanged; anything else is trimmed and appended, so "
        /// Reports " gives DefaultTitle + " - Reports". An empty or blank string is not treated
        /// like null: it still adds the separator and leaves the title ending in " - ".
        /// </summary>
        public static string GetDefaultTitle(string param = null) 
        {
            return
                Texts.DefaultTitle +
                (param == null ? "" : string.Format(" - {0}", param.Trim()));
        }

        /// <summary>
        /// Same rule applied to DefaultServerTitle; GetMessageBox uses it for every caption it
        /// shows.
        /// </summary>
        public static string GetDefaultServerTitle(string param = null) 
        {
            return
                Texts.DefaultServerTitle +
                (param == null ? "" : string.Format(" - {0}", param.Trim()));
        }

        /// <summary>
        /// Shows a modal box whose caption is always the server title, with caption appended only
        /// when given: GetMessageBox("Saved", "Backup") shows DefaultServerTitle + " - Backup".
        /// Defaults to a single OK button and the exclamation icon. It returns whichever
        /// DialogResult the user picks, so callers passing YesNo must test for DialogResult.Yes.
        /// </summary>
        public static DialogResult GetMessageBox(
            string message,
            string caption = null,
            MessageBoxButtons buttons = MessageBoxButtons.OK,
            MessageBoxIcon icon = MessageBoxIcon.Exclamation
            )
        {
            return MessageBox.Show(
                    message,
                    GetDefaultServerTitle(caption),
                    buttons, icon
                    );
        }
    }

    /// <summary>
    /// Returns fixed literals on every call; none of the values is read from the assembly's
    /// attributes, so editing the project's assembly information does not change them.
    /// </summary>
    public class About
    {
        public static string AssemblyCopyright
        {
            get { return "Dalnetra"; }
        }

        public static string URLCompany
        {
            get { return @"http://www.zenviren.example/"; }
        }

        public static string AssemblyDescription
        {
            get { return ""; }
        }
    }

    /// <summary>
    /// Plain literals. Utils builds window captions from DefaultTitle and DefaultServerTitle. The
    /// others are bare folder or pool names with no path separators, so callers join them to their
    /// own base path.
    /// </summary>
    public class Texts
    {
        public static string DefaultTitle
        {
            get { return @"MireRo"; }
        }

        public static string DefaultServerTitle
        {
            get { return @"MireRo Server"; }
        }

        public static string DefaultWebTitle
        {
            get { return @"MireRo Web"; }
        }

        public static string DefaultFolder
        {
            get { return @"Zenviren"; }
        }

        public static string InstallationServerFolderName
        {
            get { return @"MireRo Server"; }
        }

        public static string InstallationServerFolderNameOld
        {
            get { return @"MireRo Server"; }
        }

        public static string InstallationWebFolderName
        {
            get { return @"MireRo Web"; }
        }

        public static string InstallationWebFolderNameOld
        {
            get { return @"MireRoWeb"; }
        }

        public static string DefaultPoolName
        {
            get { return @"MireRoPool"; }
        }

        public static string InstallationDBFolderName
        {
            get { return @"MireRo DB"; }
        }
        
        public static string DefaultAudiosFolderName
        {
            get { return "Audios"; }
        }

        public static string ResourcesFolderName
        {
            get { return @"Resources"; }
        }
    }

    /// <summary>
    /// Each getter creates a new Font, a GDI+ handle that the caller must dispose or keep for the
    /// lifetime of the control using it. If Century Gothic or Calibri is not installed, the Font
    /// constructor substitutes a default family instead of failing, so text metrics and layouts can
    /// shift on such machines.
    /// </summary>
    public class Fonts
    {
        public static Font ButtonFont
        {
            get { return new Font("Century Gothic", 8.25F, FontStyle.Bold); }
        }
        
        /// <summary>
        /// MinimizeFont and CloseFont are identical but separate, so either can be changed without
        /// affecting the other.
        /// </summary>
        public static Font MinimizeFont
        {
            get { return new Font("Calibri", 12F, FontStyle.Bold); }
        }

        public static Font CloseFont
        {
            get { return new Font("Calibri", 12F, FontStyle.Bold); }
        }

        public static Font LabelSplashScreenFont
        {
            get { return new Font("Century Gothic", 27F, FontStyle.Bold); }
        }

        public static Font LabelVersionFont
        {
            get { return new Font("Century Gothic", 8F, FontStyle.Bold); }
        }

        public static Font DefaultFont
        {
            get { return new Font("Century Gothic", 8.0F); }
        }
    }

    /// <summary>
    /// Colours are parsed from HTML notation on every access. FromHtml accepts both "#RRGGBB"
    /// strings and known colour names, which is why "RoyalBlue" works. Color is a struct, so unlike
    /// the fonts nothing here needs disposing.
    /// </summary>
    public class Colors
    {
        public static Color AlternatingRowsDefaultCellStyleBackColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#D7E4F2"); }
        }

        public static Color DefaultCellStyleBackColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#FFFFFF"); }
        }

        public static Color DefaultCellStyleForeColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#000000"); }
        }

        public static Color DefaultCellStyleSelectionBackColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#3399FF"); }
        }

        public static Color DefaultCellStyleSelectionForeColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#FFFFFF"); }
        }

        public static Color DefaultStatusColorfulText
        {
            get { return System.Drawing.ColorTranslator.FromHtml("RoyalBlue"); }
        }
        
        public static Color ButtonBorderColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#FFFFFF"); }
        }

        public static Color ButtonMouseDownBackColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#30579A"); }
        }

        public static Color ButtonMouseOverBackColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#4682B4"); }
        }

        public static Color ButtonForeColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#FFFFFF"); }
        }

        /// <summary>
        /// Windows Forms accepts Color.Transparent as a BackColor only on controls that enable the
        /// SupportsTransparentBackColor style; on other controls, setting it throws
        /// ArgumentException.
        /// </summary>
        public static Color ButtonBackColor
        {
            get { return Color.Transparent; }
        }

        /// <summary>
        /// The minimize and close sets repeat the general button set value for value, but they are
        /// kept as separate properties so each can diverge.
        /// </summary>
        public static Color ButtonMinimizeDownBackColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#30579A"); }
        }

        public static Color ButtonMinimizeOverBackColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#4682B4"); }
        }

        public static Color ButtonMinimizeForeColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#FFFFFF"); }
        }

        public static Color ButtonMinimizeBackColor
        {
            get { return Color.Transparent; }
        }

        public static Color ButtonCloseDownBackColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#30579A"); }
        }

        public static Color ButtonCloseOverBackColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#4682B4"); }
        }

        public static Color ButtonCloseForeColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#FFFFFF"); }
        }

        public static Color ButtonCloseBackColor
        {
            get { return Color.Transparent; }
        }

        public static Color FormBackColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml("#30579A"); }
        }
    }

    /// <summary>
    /// Same loading pattern as Images, but built through the Icon constructor. Each access creates
    /// a new Icon from a new stream, and the caller should dispose it.
    /// </summary>
    public class Icons : Streams
    {
        /// <summary>
        /// Default and programaServidor42x42 load the same embedded file, as do FavIcon, NotifyIcon
        /// and Icon, yet each access still returns a distinct Icon object.
        /// </summary>
        public static System.Drawing.Icon Default
        {
            get { return new  System.Drawing.Icon(StreamResource("Icons.programaServidor42x42.ico")); }
        }

        public static System.Drawing.Icon programaServidor42x42
        {
            get { return new System.Drawing.Icon(StreamResource("Icons.programaServidor42x42.ico")); }
        }
        
        public static System.Drawing.Icon FavIcon
        {
            get { return new System.Drawing.Icon(StreamResource("Icons.favicon.ico")); }
        }

        public static System.Drawing.Icon NotifyIcon
        {
            get { return new System.Drawing.Icon(StreamResource("Icons.favicon.ico")); }
        }

        public static System.Drawing.Icon Icon
        {
            get { return new System.Drawing.Icon(StreamResource("Icons.favicon.ico")); }
        }

        public static System.Drawing.Icon Icon2
        {
            get { return new System.Drawing.Icon(StreamResource("Icons.IconBranco.ico")); }
        }
    }
}

/*
 * Loads images embedded in the assembly on demand. Each property passes a resource suffix to the
 * inherited StreamResource. That method trims the suffix, prefixes the assembly name and a dot,
 * and returns the manifest stream, which Image.FromStream decodes. Nothing is cached, so every
 * property read opens a new stream and builds a new Image that the caller owns. The stream is not
 * closed here, which keeps it open for the image, as Image.FromStream needs its source stream for
 * the image's lifetime.
 */
using System.Drawing;
namespace MireRo.Resources
{
    /// <summary>
    /// Inherits from Streams only to reach its protected StreamResource helper; every member here
    /// is static.
    /// </summary>
    public class Images : Streams
    {
        /// <summary>
        /// The trailing space in this name is removed by Trim inside StreamResource, so the lookup
        /// uses the name without it.
        /// </summary>
        public static Image AddMail42x42{get{return Image.FromStream(StreamResource("Images.AddMail42x42.png "));}}
        /// <summary>
        /// Manifest resource names are matched case-sensitively, so the lowercase first letter in
        /// this string has to match the embedded file exactly, whatever the property name's casing.
        /// </summary>
        public static Image AddServer42x42{get{return Image.FromStream(StreamResource("Images.addServer42x42.png"));}}
        public static Image AdicionarALista{get{return Image.FromStream(StreamResource("Images.adicionarALista.png"));}}
        public static Image AdicionarGrupo42x42{get{return Image.FromStream(StreamResource("Images.adicionarGrupo42x42.png"));}}
        public static Image AdicionarModuloGravador42x42{get{return Image.FromStream(StreamResource("Images.adicionarModuloGravador42x42.png"));}}
        public static Image AdicionarUsuario42x42{get{return Image.FromStream(StreamResource("Images.adicionarUsuario42x42.png"));}}
        public static Image CanalComLinha13x13{get{return Image.FromStream(StreamResource("Images.canalComLinha13x13.png"));}}
        public static Image CanalDesabilitado13x13{get{return Image.FromStream(StreamResource("Images.canalDesabilitado13x13.png"));}}
        public static Image CanalGravando13x13{get{return Image.FromStream(StreamResource("Images.canalGravando13x13.png"));}}
        public static Image CanalSemLinha13x13{get{return Image.FromStream(StreamResource("Images.canalSemLinha13x13.png"));}}
        public static Image ChamadaDiscada22x15{get{return Image.FromStream(StreamResource("Images.chamadaDiscada22x15.png"));}}
        public static Image ChamadaND22x15{get{return Image.FromStream(StreamResource("Images.chamadaND22x15.png"));}}
        public static Image ChamadaPerdida22x15{get{return Image.FromStream(StreamResource("Images.chamadaPerdida22x15.png"));}}
        public static Image ChamadaRecebida22x15{get{return Image.FromStream(StreamResource("Images.chamadaRecebida22x15.png"));}}
        public static Image DelServer42x42{get{return Image.FromStream(StreamResource("Images.delServer42x42.png"));}}
        public static Image Editar42x42{get{return Image.FromStream(StreamResource("Images.editar42x42.png"));}}
        public static Image EditarModuloGravador42x42{get{return Image.FromStream(StreamResource("Images.editarModuloGravador42x42.png"));}}
        public static Image EditMail42x42{get{return Image.FromStream(StreamResource("Images.EditMail42x42.png"));}}
        public static Image EditServer42x42{get{return Image.FromStream(StreamResource("Images.editServer42x42.png"));}}
        public static Image GravadorConectado13x13{get{return Image.FromStream(StreamResource("Images.gravadorConectado13x13.png"));}}
        public static Image GravadorDesconectado13x13{get{return Image.FromStream(StreamResource("Images.gravadorDesconectado13x13.png"));}}
        public static Image GrupoLista{get{return Image.FromStream(StreamResource("Images.grupoLista.png"));}}
        public static Image IniciarGravacao42x42{get{return Image.FromStream(StreamResource("Images.iniciarGravacao42x42.png"));}}
        /// <summary>
        /// GetManifestResourceStream returns null when no embedded resource has the built name, and
        /// Image.FromStream cannot decode a null stream. A misspelled string therefore surfaces as
        /// an exception on first read, not at build time.
        /// </summary>
        public static Image MireRo202x52{get{return Image.FromStream(StreamResource("Images.mireRo202x52.png"));}}
        public static Image PararGravacao42x42{get{return Image.FromStream(StreamResource("Images.pararGravacao42x42.png"));}}
        public static Image ProgramaCliente25x25{get{return Image.FromStream(StreamResource("Images.programaCliente25x25.png"));}}
        public static Image ProgramaServidor25x25{get{return Image.FromStream(StreamResource("Images.programaServidor25x25.png"));}}
        public static Image RemoveMail42x42{get{return Image.FromStream(StreamResource("Images.RemoveMail42x42.png"));}}
        public static Image Remover42x42{get{return Image.FromStream(StreamResource("Images.remover42x42.png"));}}
        public static Image RemoverDaLista{get{return Image.FromStream(StreamResource("Images.removerDaLista.png"));}}
        public static Image RemoverModuloGravador42x42{get{return Image.FromStream(StreamResource("Images.removerModuloGravador42x42.png"));}}
        public static Image UsuarioLista{get{return Image.FromStream(StreamResource("Images.usuarioLista.png"));}}
        /// <summary>
        /// The property and resource names differ here. Only the string decides which image loads,
        /// so renaming the property leaves the result unchanged.
        /// </summary>
        public static Image InstaladorBackGround01{get{return Image.FromStream(StreamResource("Images.Instalador01.png"));}}
        public static Image InstaladorBackGround02{get{return Image.FromStream(StreamResource("Images.Instalador02.png"));}}
    }
}

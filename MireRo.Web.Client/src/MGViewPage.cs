using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using MireRo.Entities.DAO;
using MireRo.Web.Library.Helpers;

namespace MireRo.Web.Client
{
    public abstract class MGViewPage<TModel> : WebViewPage<TModel>
    {
        #region Usuario

        public int CodigoUsuario
        {
            get
            {
                // Yields 0 when the session holds no user code.
                return Session["#@CodigoDoUsuario"] == null ? 0 : Convert.ToInt32(Session["#@CodigoDoUsuario"]);
            }
            set
            {
                Session["#@CodigoDoUsuario"] = value;
            }
        }

        public bool UsuarioAdministrador
        {
            get
            {
                return (bool)(Session["#@UsuarioAdministrador"] ?? false);
            }
            set
            {
                Session["#@UsuarioAdministrador"] = value;
            }
        }

        #endregion

        public string HoraMaxima
        {
            // Convert.ToString returns an empty string when the key is absent.
            get { return Convert.ToString(Session["HoraMaxima"]); }
        }

        public long MinutosMaximos
        {
            get { return Convert.ToInt64(Session["QuantidadeDeSegundosMaximo"]); ; }
        }

        public bool CtiIsEnabled
        {
            get{ return (bool)(Session["#@CtiIsEnabled"] ?? false); }
            set{ Session["#@CtiIsEnabled"] = value; }
        }

        public IEnumerable<UserPermissions> Permissions
        {
            // An absent entry becomes an empty list, so HasPermission then depends on the admin
            // flag alone.
            get { return ((IEnumerable<UserPermissions>)(Session["#@PermissoesDoUsuario"])) ?? new List<UserPermissions>(); }
        }

        /// <summary>
        /// Retorna se o usuario eh administrador ou se possui permissão 'Escrever' para acessar determinado controle
        /// </summary>
        /// <param name="controlName">Nome do controle que se deseja vários, conforme vlaores da tabela na coluna "ControlName"</param>
        /// <returns>Retorna se o usuario eh administrador ou se possui permissão para acessar determinado controle com permissão 'W'</returns>
        public bool HasPermission(string controlName)
        {
            return UsuarioAdministrador || Permissions.Any(x => x.ControlName == controlName && x.PermissionType == 'W');
        }

        /// <summary>
        /// Extracts the control name from the first name attribute in the rendered HTML. It returns
        /// the markup unchanged only if HasPermission allows that name; otherwise, or when no
        /// complete name attribute is found, it returns empty markup.
        /// </summary>
        public MvcHtmlString HtmlWrite(MvcHtmlString mvcHtmlString)
        {
            string item = mvcHtmlString.ToString();

            int posNome = item.IndexOf(" name=\"");
            if (posNome == -1)
            {
                return new MvcHtmlString("");
            }

            // Skips the 7 characters of ' name="'; for <input name="Salvar"> the name read is
            // Salvar.
            int posInicial = posNome + 7;
            int posFinal = item.IndexOf("\"", posInicial);
            if (posFinal == -1)
            {
                return new MvcHtmlString("");
            }

            string controlName = item.Substring(posInicial, posFinal - posInicial);

            if (!HasPermission(controlName))
            {
                return new MvcHtmlString("");
            }

            return mvcHtmlString;
        }

        public string Copyright
        {
            get
            {
                try
                {
                    return CryptHelper.GetDecrypt(ConfigurationManager.AppSettings["Copyright"]);
                }
                catch (Exception)
                {
                    // Any exception while reading or decrypting the setting yields the HTML
                    // non-breaking-space entity, so the page still renders.
                    return "&nbsp;";
                }
            }
        }

        public string Company
        {
            get
            {
                try
                {
                    return CryptHelper.GetDecrypt(ConfigurationManager.AppSettings["Company"]);
                }
                catch (Exception)
                {
                    return "&nbsp;";
                }
            }
        }
    }


    public abstract class MGViewPage : MGViewPage<dynamic> { }
}

/*
 * Base controller that keeps the signed-in user's state in session under fixed keys: permissions,
 * administrator flag, user code, group code and CTI flag. Missing entries read back as an empty
 * list, false or 0. A fresh session therefore yields a non-administrator with no permissions and
 * code 0. HasPermission combines the administrator flag with the permissions, and the page size
 * comes from configuration.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq.Expressions;
using System.Web.Mvc;
using CryptProviderClass;
using MireRo.Domain;
using MireRo.Domain.ViewModel;
using MireRo.Entities.DAO;
using MireRo.Web.Library;
using MireRo.Web.Library.Data;
using System.Collections;
using System.Linq;
using System.Web;

namespace MireRo.Web.Client
{
    public class MGWebController : MGController
    {
        public IEnumerable<UserPermissions> Permissions
        {
            get
            {
                return (IEnumerable<UserPermissions>)(Session["#@PermissoesDoUsuario"] ?? new List<UserPermissions>());
            }
            set
            {
                Session["#@PermissoesDoUsuario"] = value;
            }
        }

        public bool UsuarioAdministrador
        {
            get
            {
                return (bool)(Session["#@UsuarioAdministrador"] ?? false);
            }
            set {
                Session["#@UsuarioAdministrador"] = value;
            }
        }

        /// <summary>
        /// Retorna o codigo do Usuario que esta logado
        /// </summary>
        public int CodigoDoUsuario
        {
            get
            {
                return (int)(Session["#@CodigoDoUsuario"] ?? 0);
            }
            set
            {
                Session["#@CodigoDoUsuario"] = value;
            }
        }

        public int CodigoFenbeVoDoUsuario
        {
            get
            {
                return (int)(Session["#@CodigoFenbeVoDoUsuario"] ?? 0);
            }
            set
            {
                Session["#@CodigoFenbeVoDoUsuario"] = value;
            }
        }

        public bool HasPermission(string controlName)
        {
            // Administrators pass every check. Others need an entry whose ControlName matches and
            // whose PermissionType is 'W', so an entry of any other type for the same control
            // returns false.
            return UsuarioAdministrador || Permissions.Any(x => x.ControlName == controlName && x.PermissionType == 'W');
        }

        private int _registrosPorPagina;

        protected int RegistrosPorPagina
        {
            get
            {
                // Zero marks the value as not yet read. An empty or missing setting gives 15, and
                // a non-numeric one makes Convert.ToInt32 throw. The value is cached per
                // controller instance.
                if (_registrosPorPagina == 0)
                {
                    var itensPorPagina = ConfigurationManager.AppSettings["RegistrosPorPagina"];
                    _registrosPorPagina = Convert.ToInt32(string.IsNullOrEmpty(itensPorPagina) ? "15" : itensPorPagina);
                }
                return _registrosPorPagina;
            }
        }

        public bool CtiIsEnabled
        {
            get
            {
                return (bool)(Session["#@CtiIsEnabled"] ?? false);
            }
            set
            {
                Session["#@CtiIsEnabled"] = value;
            }
        }

    }
}

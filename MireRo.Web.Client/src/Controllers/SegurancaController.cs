/*
 * Handles the login form: the GET action shows it, and the POST action looks the user up by name
 * and checks the password. It then reads the admin flag, the CTI setting and the control
 * permissions, sets the base controller's properties and session values, and redirects to the
 * summary page. A failed check adds a model error and returns before any of these values are set.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web.Mvc;
using MireRo.Domain.Services;
using MireRo.Entities.DAO;
using MireRo.Web.Library.Helpers;

namespace MireRo.Web.Client.Controllers
{
    /// <summary>
    /// Login against the Users table: fills the session keys that MGWebController and MGViewPage read.
    /// </summary>
    public class SegurancaController : MGWebController
    {
        public ActionResult Autenticacao()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Autenticacao(string usuario, string senha)
        {
            int codigoDoUsuario;
            var permissoes = new List<UserPermissions>();

            using (var conn = new SqlConnection(ConnectionStringHelper.GetConnectionString()))
            {
                conn.Open();
                // The user name match ignores case. When the name exists under several FenbeVos,
                // ORDER BY m.IsParent DESC takes the parent's row. Administrador counts the user's
                // roles with RoleID 1, and Cti is the FenbeVo's IsCtiEnabled config value, or NULL
                // when there is none.
                var cmd = new SqlCommand("SELECT TOP 1 u.FenbeVoID, u.UserID, u.Password, " +
                                         "       (SELECT COUNT(1) FROM UsersToRoles ur WHERE ur.UserID = u.UserID AND ur.FenbeVoID = u.FenbeVoID AND ur.RoleID = 1) AS Administrador, " +
                                         "       (SELECT TOP 1 c.Value FROM Config c WHERE c.FenbeVoID = u.FenbeVoID AND c.Name = 'IsCtiEnabled') AS Cti " +
                                         "  FROM Users u INNER JOIN FenbeVos m ON u.FenbeVoID = m.FenbeVoID " +
                                         " WHERE LOWER(u.UserName) = LOWER(@UserName) ORDER BY m.IsParent DESC", conn);
                cmd.Parameters.AddWithValue("UserName", usuario ?? "");

                using (var reader = cmd.ExecuteReader())
                {
                    // An unknown user and a wrong password give the same message, and a null senha
                    // is compared as "".
                    if (!reader.Read() || reader["Password"].ToString() != (senha ?? ""))
                    {
                        ModelState.AddModelError("", "Usuário ou senha inválidos.");
                        return View();
                    }

                    CodigoFenbeVoDoUsuario = Convert.ToInt32(reader["FenbeVoID"]);
                    codigoDoUsuario = Convert.ToInt32(reader["UserID"]);
                    UsuarioAdministrador = Convert.ToInt32(reader["Administrador"]) > 0;
                    // Only the exact text "1" enables CTI, because a NULL value reads as DBNull,
                    // whose text is empty.
                    CtiIsEnabled = reader["Cti"].ToString() == "1";
                }

                // Permissions come from every role of the user within the same FenbeVo. No
                // DISTINCT is applied, so a control reached through several roles or permissions
                // appears once for each path.
                cmd = new SqlCommand("SELECT c.Name AS ControlName, pr.[Type] " +
                                     "  FROM UsersToRoles ur " +
                                     "       INNER JOIN PermissionsToRoles pr ON ur.RoleID = pr.RoleID AND ur.FenbeVoID = pr.FenbeVoID " +
                                     "       INNER JOIN ControlsToPermissions cp ON pr.PermissionID = cp.PermissionID AND pr.FenbeVoID = cp.FenbeVoID " +
                                     "       INNER JOIN Controls c ON cp.ControlID = c.ControlID AND cp.FenbeVoID = c.FenbeVoID " +
                                     " WHERE ur.UserID = @UserID AND ur.FenbeVoID = @FenbeVoID", conn);
                cmd.Parameters.AddWithValue("UserID", codigoDoUsuario);
                cmd.Parameters.AddWithValue("FenbeVoID", CodigoFenbeVoDoUsuario);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        permissoes.Add(new UserPermissions { ControlName = reader["ControlName"].ToString(), PermissionType = Convert.ToChar(reader["Type"]) });
                }
            }

            Permissions = permissoes;
            // The FenbeVo's maximum duration is kept both as text and as whole seconds, so 1 h 30
            // min is stored as 5400.
            var duracaoMaxima = new RecorderService().GetMaxDuration(CodigoFenbeVoDoUsuario);
            Session["HoraMaxima"] = duracaoMaxima.ToString();
            Session["QuantidadeDeSegundosMaximo"] = (long)duracaoMaxima.TotalSeconds;
            CodigoDoUsuario = codigoDoUsuario;

            return RedirectToAction("Padrao", "Resumo");
        }
    }
}

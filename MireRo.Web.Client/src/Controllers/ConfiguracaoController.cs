/*
 * Renders the default configuration view without a model; the action has no logic.
 */
using MireRo.Web.Library;
using System.Web.Mvc;

namespace MireRo.Web.Client.Controllers
{
    [MGAuthorization]
    public class ConfiguracaoController : MGWebController
    {
        public ActionResult Padrao()
        {
            return View();
        }
    }
}

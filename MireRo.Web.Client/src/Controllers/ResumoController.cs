using System.Web.Mvc;
using MireRo.Domain.Services;
using MireRo.Web.Library;

namespace MireRo.Web.Client.Controllers
{
    /// <summary>
    /// The home page: the user's last calls and the lines' status.
    /// </summary>
    [MGAuthorization]
    public class ResumoController : MGWebController
    {
        public ActionResult Padrao()
        {
            return View(new SummaryService().GetViewModel(CodigoFenbeVoDoUsuario, "nome", CodigoDoUsuario));
        }
    }
}

using System.Linq.Expressions;
using System.Web.Mvc.Html;
using System.Web;
using System.Web.Mvc;
using MireRo.Domain;
using MireRo.Web.Library;
using MireRo.Web.Library.Data;

namespace MireRo.Web.Client.Controllers
{
    /// <summary>
    /// Classe responsável pela página inicial do sistema!
    /// </summary>
    [MGAuthorization]
    public class InformacoesController : MGWebController
    {
        /// <summary>
        /// Recupera a página inicial
        /// </summary>
        public ActionResult Padrao()
        {
            return View();
        }
    }
}

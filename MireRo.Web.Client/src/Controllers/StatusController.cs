/*
 * Serves the channel status pages for the logged-in user. Each action asks one lazily created
 * StatusService for channels filtered by the user's code, then renders either the full view or the
 * shared _Status partial, with ViewBag flags telling the partial whether to hide or group.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

using MireRo.Domain.Services;
using MireRo.Domain.ViewModel;

using MireRo.Web.Library;

namespace MireRo.Web.Client.Controllers
{
    [MGAuthorization]
    public class StatusController : MGWebController
    {
        private MireRo.Domain.Services.StatusService _statusService;
        /// <summary>
        /// Creates the service on first use and reuses it for the rest of this controller instance.
        /// </summary>
        private MireRo.Domain.Services.StatusService Servico
        {
            get { return _statusService ?? (_statusService = new MireRo.Domain.Services.StatusService()); }
        }

        public ActionResult Padrao()
        {
            IEnumerable<ChannelVM> stat = Servico.GetChannels(CodigoFenbeVoDoUsuario, "nome", "");
            return View(stat);
        }

        public ActionResult StatusAtual(string orderby, string display)
        {
            // True only for the exact string "none"; a null or any other value leaves the content
            // shown.
            ViewBag.Ocultar = display == "none";
            return View("_Status", Servico.GetChannels(CodigoFenbeVoDoUsuario, orderby, ""));
        }

        public ActionResult StatusAtualByName(string orderby, string display, string name)
        {
            ViewBag.Ocultar = display == "none";
            return View("_Status", Servico.GetChannels(CodigoFenbeVoDoUsuario, orderby, name));
        }

        public ActionResult StatusAtualParaResumo(string orderby, string display)
        {
            ViewBag.Ocultar = display == "none";
            ViewBag.Agrupar = true;
            return View("_Status", Servico.GetChannelsToResume(CodigoFenbeVoDoUsuario, orderby));
        }
    }
}

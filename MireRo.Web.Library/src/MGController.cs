using System.Web.Mvc;

namespace MireRo.Web.Library
{
    /// <summary>
    /// Base of the web client's controllers (MGWebController).
    /// </summary>
    public class MGController : Controller
    {
    }
}

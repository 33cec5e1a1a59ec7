/*
 * Binds the call filter (RecorderFilterVM) from the posted form, field by field, as MVC's default
 * binder does; the dates inside go through the DateTimeBinder registered for DateTime.
 */
using System.Web.Mvc;

namespace MireRo.Domain.ModelBinders
{
    public class CallsModelBinder : DefaultModelBinder
    {
    }
}

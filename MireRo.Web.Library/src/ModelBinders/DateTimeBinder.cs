using System;
using System.Globalization;
using System.Web.Mvc;

namespace MireRo.Web.Library.ModelBinders
{
    /// <summary>
    /// Reads dates as the pages write them, day before month (pt-BR); a blank value binds as null.
    /// </summary>
    public class DateTimeBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var valor = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
            if (valor == null || string.IsNullOrWhiteSpace(valor.AttemptedValue))
                return null;

            bindingContext.ModelState.SetModelValue(bindingContext.ModelName, valor);
            return Convert.ToDateTime(valor.AttemptedValue, new CultureInfo("pt-BR"));
        }
    }
}

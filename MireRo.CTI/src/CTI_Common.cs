/*
 * Declares the callback signature for import events, which carry one untyped parameter.
 */
using MireRo.Entities;

namespace MireRo.CTI
{
    public delegate void CtiImportEventHandler(object parameter);
}

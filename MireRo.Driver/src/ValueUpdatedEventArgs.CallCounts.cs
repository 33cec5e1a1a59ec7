/*
 * Adds call counts to the partial ValueUpdatedEventArgs: a constructor taking total calls and
 * calls in the day, plus the matching event handler delegate.
 */
using System;
namespace MireRo.Driver
{

    public delegate void ValueUpdatedEventHandler(object sender, ValueUpdatedEventArgs e);

    public partial class ValueUpdatedEventArgs : EventArgs
    {
        public ValueUpdatedEventArgs(int chamadas, int chamadasNoDia)
        {
            Calls = chamadas;
            CallsInDay = chamadasNoDia;
        }

        public int CallsInDay { get; set; }
        public int Calls { get; set; }
    }
}

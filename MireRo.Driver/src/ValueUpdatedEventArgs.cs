/*
 * Carries an updated value and an optional parameter, both set only in the constructor through
 * private setters. The partial part elsewhere adds call counts with public setters.
 */
using System;

namespace MireRo.Driver
{
    public partial class ValueUpdatedEventArgs:EventArgs
    {
        private object _newValue;
        private object _parameter;

        /// <summary>
        /// parameter defaults to null, so one-argument callers get a null Parameter.
        /// </summary>
        public ValueUpdatedEventArgs(object newValue, object parameter= null)
        {
            this.NewValue = newValue;
            this.Parameter = parameter;
        }

        public object NewValue
        {
            get { return _newValue; }
            private set { _newValue = value; }
        }

        public object Parameter
        {
            get { return _parameter; }
            private set { _parameter = value; }
        }
    }
}

/*
 * A parameter that carries a list of values and a unit, raising change notification through Set on
 * each update. It reports itself as its only parameter. Cleanup releases each of its values.
 */
using System.Collections.Generic;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    using System.Dynamic;
    using GalaSoft.MvvmLight;
    using EvraTo.DataServices.Shared.Constants;

    public class Parameter : ComponentParameter
    {
        private List<ParameterValue> _values;
        private string _unit;

        public List<ParameterValue> Values
        {
            get
            {
                return this._values;
            }

            set
            {
                this.Set(() => this.Values, ref this._values, value);
            }
        }

        public string Unit
        {
            get
            {
                return this._unit;
            }

            set
            {
                this.Set(() => this.Unit, ref this._unit, value);
            }
        }
        /// <summary>
        /// Returns a one-element list holding this instance, so callers of GetParameters receive
        /// the parameter itself.
        /// </summary>
        public override List<Parameter> GetParameters()
        {
            return new List<Parameter>() { this };
        }


        public override void Cleanup()
        {
            if (this._values != null)
            {
                // Each value is cleaned up before the list is cleared and dropped; when the list
                // is null, only the base cleanup runs.
                this._values.ForEach(x => x.Cleanup());
                this._values.Clear();
                this._values = null;
            }
            base.Cleanup();
        }

    }
}

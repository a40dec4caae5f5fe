/*
 * A grid column that holds a cell's value, style, read-only state, footer and consumption error
 * for a bunkering fuel entry. Owners subscribe through the OnValuesChanged callback, and Cleanup
 * detaches that callback and drops the cell value.
 */
using System;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public partial class BunkeringFuelAdditionalColumn : GenericColumn
    {
        /// <summary>
        /// A public callback field. Whoever assigns it is told which column changed.
        /// </summary>
        public Action<BunkeringFuelAdditionalColumn> OnValuesChanged;
        private string _vesselId;
        private string _plkId;
        private string _plkName;
        private string _plkDescription;
        private string _cellStyle;
        private object _cellValue;
        private bool _isReadOnly;
        private string _footerStyle;
        private string _footerValue;
        private string _primaryKey;
        private bool _isConsumptionError;
        private string _consumptionErrorMsg;

        /// <summary>
        /// Invokes the callback with this column only when one is assigned.
        /// </summary>
        private void RaiseOnValuesChanged()
        {
            if (OnValuesChanged != null)
            {
                OnValuesChanged(this);
            }
        }

        /// <summary>
        /// The callback is cleared first, so that setting CellValue to null cannot notify a
        /// subscriber during teardown.
        /// </summary>
        public override void Cleanup()
        {
            OnValuesChanged = null;
            if(CellValue != null)
            {
                CellValue = null;
            }
            base.Cleanup();
        }
    }
}

using System;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    /// <summary>
    /// An editable fuel column in the bunkering grid. Its owner hears about cell edits through
    /// OnValuesChanged.
    /// </summary>
    public class BunkeringFuelAdditionalColumn : GenericColumn
    {

        /// <summary>
        /// This is a public delegate field rather than an event. Assigning replaces any earlier
        /// handler, and it is invoked with this column as the argument.
        /// </summary>
        public Action<BunkeringFuelAdditionalColumn> OnValuesChanged;

        /// <summary>
        /// Gets or sets the vessel identifier.
        /// </summary>
        /// <value>
        /// The vessel identifier.
        /// </value>
        private String _vesselId;
        public String VesselId
        {
            get { return _vesselId; }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        /// <summary>
        /// Gets or sets the PLK identifier.
        /// </summary>
        /// <value>
        /// The PLK identifier.
        /// </value>
        private String _plkId;
        public String PlkId
        {
            get { return _plkId; }
            set
            {
                Set(() => PlkId, ref _plkId, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the PLK.
        /// </summary>
        /// <value>
        /// The name of the PLK.
        /// </value>
        private String _plkName;
        public String PlkName
        {
            get { return _plkName; }
            set
            {
                Set(() => PlkName, ref _plkName, value);
            }
        }

        /// <summary>
        /// Gets or sets the PLK description.
        /// </summary>
        /// <value>
        /// The PLK description.
        /// </value>
        private String _plkDescription;
        public String PlkDescription
        {
            get { return _plkDescription; }
            set
            {
                Set(() => PlkDescription, ref _plkDescription, value);
            }
        }

        /// <summary>
        /// Gets or sets the cell style.
        /// </summary>
        /// <value>
        /// The cell style.
        /// </value>
        private String _cellStyle;
        public String CellStyle
        {
            get { return _cellStyle; }
            set
            {
                Set(() => CellStyle, ref _cellStyle, value);
            }
        }

        /// <summary>
        /// Gets or sets the cell value.
        /// </summary>
        /// <value>
        /// The cell value.
        /// </value>
        private Object _cellValue;
        public Object CellValue
        {
            get { return _cellValue; }
            set
            {
                // Set reports true only when the new object differs by Equals from the current
                // one. Boxed numbers with equal values therefore raise nothing.
                if (Set(() => CellValue, ref _cellValue, value))
                {
                    OnCellValueChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        private Boolean _isReadOnly;
        public Boolean IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                Set(() => IsReadOnly, ref _isReadOnly, value);
            }
        }

        /// <summary>
        /// Gets or sets the footer style.
        /// </summary>
        /// <value>
        /// The footer style.
        /// </value>
        private String _footerStyle;
        public String FooterStyle
        {
            get { return _footerStyle; }
            set
            {
                Set(() => FooterStyle, ref _footerStyle, value);
            }
        }

        /// <summary>
        /// Gets or sets the footer value.
        /// </summary>
        /// <value>
        /// The footer value.
        /// </value>
        private String _footerValue;
        public String FooterValue
        {
            get { return _footerValue; }
            set
            {
                Set(() => FooterValue, ref _footerValue, value);
            }
        }

        private String _primaryKey;
        public String PrimaryKey
        {
            get { return _primaryKey; }
            set
            {
                Set(() => PrimaryKey, ref _primaryKey, value);
            }
        }


        


        private Boolean _isConsumptionError;
        public Boolean IsConsumptionError
        {
            get { return _isConsumptionError; }
            set { Set(() => IsConsumptionError, ref _isConsumptionError, value); }
        }


        private String _consumptionErrorMsg;
        public String ConsumptionErrorMsg
        {
            get { return _consumptionErrorMsg; }
            set { Set(() => ConsumptionErrorMsg, ref _consumptionErrorMsg, value); }
        }

        public BunkeringFuelAdditionalColumn(INavigationContext navigationContext) : base(navigationContext)
        {
        }


        #region Events

        private void OnCellValueChanged()
        {
            // Changes made while the column is read-only are not reported. Clearing IsReadOnly
            // later does not replay them.
            if (!_isReadOnly)
            {
                RaiseOnValuesChanged();
            }
        }

        private void RaiseOnValuesChanged()
        {
            if (OnValuesChanged != null)
            {
                OnValuesChanged(this);
            }
        }

        #endregion Events
        public override void Cleanup()
        {
            // The handler is cleared first, so setting CellValue to null below does not notify the
            // owner during teardown.
            this.OnValuesChanged = null;
            if (CellValue != null)
            {
                CellValue = null;
            }

            base.Cleanup();
        }
    }
}

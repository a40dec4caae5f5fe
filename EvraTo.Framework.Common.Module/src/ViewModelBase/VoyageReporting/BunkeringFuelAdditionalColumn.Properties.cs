/*
 * Describes one extra fuel column in the bunkering grid: the vessel and Plk it belongs to, how its
 * cell and footer are styled and filled, and whether it shows a consumption error. Every setter
 * goes through the base Set, which stores the value and notifies only when it changed. Only
 * CellValue goes further: a change goes to OnCellValueChanged, which calls RaiseOnValuesChanged
 * unless the column is read-only.
 */
using System;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    /// <summary>
    /// An editable fuel column in the bunkering grid. Its owner hears about cell edits through
    /// OnValuesChanged.
    /// </summary>
    public partial class BunkeringFuelAdditionalColumn : GenericColumn
    {
        public String VesselId
        {
            get { return _vesselId; }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }
        public String PlkId
        {
            get { return _plkId; }
            set
            {
                Set(() => PlkId, ref _plkId, value);
            }
        }
        public String PlkName
        {
            get { return _plkName; }
            set
            {
                Set(() => PlkName, ref _plkName, value);
            }
        }
        public String PlkDescription
        {
            get { return _plkDescription; }
            set
            {
                Set(() => PlkDescription, ref _plkDescription, value);
            }
        }
        public String CellStyle
        {
            get { return _cellStyle; }
            set
            {
                Set(() => CellStyle, ref _cellStyle, value);
            }
        }
        /// <summary>
        /// The property is typed as Object, so Equals also compares types. Replacing a boxed int 5
        /// with a boxed double 5.0 counts as a change and reaches the owner, although the number is
        /// the same.
        /// </summary>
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
        /// The read-only test happens at the moment CellValue changes. Set this first when loading
        /// a CellValue that should not reach the owner.
        /// </summary>
        public Boolean IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                Set(() => IsReadOnly, ref _isReadOnly, value);
            }
        }
        public String FooterStyle
        {
            get { return _footerStyle; }
            set
            {
                Set(() => FooterStyle, ref _footerStyle, value);
            }
        }
        public String FooterValue
        {
            get { return _footerValue; }
            set
            {
                Set(() => FooterValue, ref _footerValue, value);
            }
        }
        public String PrimaryKey
        {
            get { return _primaryKey; }
            set
            {
                Set(() => PrimaryKey, ref _primaryKey, value);
            }
        }
        /// <summary>
        /// The flag and ConsumptionErrorMsg are set separately, so clearing the flag leaves the old
        /// message in place.
        /// </summary>
        public Boolean IsConsumptionError
        {
            get { return _isConsumptionError; }
            set { Set(() => IsConsumptionError, ref _isConsumptionError, value); }
        }
        public String ConsumptionErrorMsg
        {
            get { return _consumptionErrorMsg; }
            set { Set(() => ConsumptionErrorMsg, ref _consumptionErrorMsg, value); }
        }

        /// <summary>
        /// Only hands the navigation context to GenericColumn, so every other field starts at null
        /// or false.
        /// </summary>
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

        #endregion Events
    }
}

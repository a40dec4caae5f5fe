/*
 * Holds one editable grid cell for a fuel consumption entry: a nullable decimal value plus the ids
 * and names that place it in the log book. Changes to CellValue mark the cell dirty and call
 * OnValuesChanged only after StartMarkingDirty has been switched on, so values set before that
 * point are not treated as edits. Checking CellValue is handed to a predicate the owner attaches;
 * when it returns true, the property reports an error message. Cleanup detaches both owner
 * callbacks before the base cleanup runs.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data.FuelConsumption
{
    public class FuelConsumptionAdditionalColumn : GenericColumn
    {
        /// <summary>
        /// While false, changes to CellValue neither mark the cell dirty nor raise OnValuesChanged.
        /// </summary>
        private bool _startMarkingDirty;
        public bool StartMarkingDirty
        {
            get { return _startMarkingDirty; }
            set { Set(() => StartMarkingDirty, ref _startMarkingDirty, value); }
        }

        private decimal? _cellValue;
        public decimal? CellValue
        {
            get { return _cellValue; }
            set
            {
                // OnCellValueChanged runs only when Set returns true, so assigning the value the
                // cell already holds triggers nothing.
                if (Set(() => CellValue, ref _cellValue, value))
                {
                    this.OnCellValueChanged();
                }
            }
        }

        private string _fuelTypeId;
        public string FuelTypeId
        {
            get { return _fuelTypeId; }
            set { Set(() => FuelTypeId, ref _fuelTypeId, value); }
        }

        private string _fuelTypeName;
        public string FuelTypeName
        {
            get { return _fuelTypeName; }
            set { Set(() => FuelTypeName, ref _fuelTypeName, value); }
        }

        private string _cellStyle;
        public string CellStyle
        {
            get { return _cellStyle; }
            set { Set(() => CellStyle, ref _cellStyle, value); }
        }

        private string _elbId;
        public string ElbId
        {
            get { return _elbId; }
            set { Set(() => ElbId, ref _elbId, value); }
        }

        private string _eldId;
        public string EldId
        {
            get { return _eldId; }
            set { Set(() => EldId, ref _eldId, value); }
        }

        private string _evpId;
        public string EvpId
        {
            get { return _evpId; }
            set { Set(() => EvpId, ref _evpId, value); }
        }

        private string _consumptionId;
        public string ConsumptionId
        {
            get { return _consumptionId; }
            set { Set(() => ConsumptionId, ref _consumptionId, value); }
        }

        private string _consumptionName;
        public string ConsumptionName
        {
            get { return _consumptionName; }
            set { Set(() => ConsumptionName, ref _consumptionName, value); }
        }

        private string _rowIdentifier;
        public string RowIdentifier
        {
            get { return _rowIdentifier; }
            set { Set(() => RowIdentifier, ref _rowIdentifier, value); }
        }

        private bool _isCellReadOnly;
        public bool IsCellReadOnly
        {
            get { return _isCellReadOnly; }
            set { Set(() => IsCellReadOnly, ref _isCellReadOnly, value); }
        }

        private bool _isPreviousDayReading;
        public bool IsPreviousDayReading
    {
            get { return _isPreviousDayReading; }
            set { Set(() => IsPreviousDayReading, ref _isPreviousDayReading, value); }
        }

        private bool _sendforSave = true;
        public bool SendforSave
        {
            get { return _sendforSave; }
            set { Set(() => SendforSave, ref _sendforSave, value); }
        }

        private bool _isColumnVisible = false;
        public bool IsColumnVisible
        {
            get { return _isColumnVisible; }
            set { Set(() => IsColumnVisible, ref _isColumnVisible, value); }
        }

        /// <summary>
        /// Owner callback, called with this column each time CellValue changes while dirty marking
        /// is on; Cleanup sets it to null.
        /// </summary>
        public Action<FuelConsumptionAdditionalColumn> OnValuesChanged;
        /// <summary>
        /// Owner-supplied check; a true result means the consumed amount exceeds the amount on
        /// hand, which becomes the validation message for CellValue.
        /// </summary>
        public Func<FuelConsumptionAdditionalColumn, bool> ValidateTankConsumptionGreaterThanTankROB;

        public FuelConsumptionAdditionalColumn(INavigationContext context) : base(context)
        {
            // The CellValue rule is registered at construction, so it is in place before any value
            // is assigned.
            this.CreateValidations();
        }

        private void OnCellValueChanged()
        {
            // Values set before SetStartMarkingDirty, such as initial loading, pass through here
            // without any effect.
            if (_startMarkingDirty)
            {
                AddIsDirty();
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

        private void CreateValidations()
        {
            base.AddPropertyValidation(() => CellValue, ValidateTankConsumption);
        }

        /// <summary>
        /// Returns null when no predicate is attached or the predicate returns false; a non-null
        /// string is the error text for CellValue.
        /// </summary>
        private string ValidateTankConsumption()
        {
            if (ValidateTankConsumptionGreaterThanTankROB != null)
            {
                if (ValidateTankConsumptionGreaterThanTankROB(this))
                {
                    return String.Format("{0} cannot be greater than {1}.", "Total Consumed", "Total On Hand");
                }
            }
            return null;
            
        }

        public void ClearAllIsDirty()
        {
            base.ClearIsDirty();
        }

        /// <summary>
        /// Switches dirty marking on; nothing in this class turns it back off except assigning
        /// StartMarkingDirty directly.
        /// </summary>
        public void SetStartMarkingDirty()
        {
            this.StartMarkingDirty = true;
        }

        public override void Cleanup()
        {
            OnValuesChanged = null;
            // Each delegate in the multicast list is removed one by one, and the field is then
            // nulled, so the column keeps no reference to the owner's handlers.
            if (ValidateTankConsumptionGreaterThanTankROB != null)
            {
                foreach (var d in ValidateTankConsumptionGreaterThanTankROB.GetInvocationList())
                {
                    ValidateTankConsumptionGreaterThanTankROB -= (Func<FuelConsumptionAdditionalColumn, bool>)d;
                }
                ValidateTankConsumptionGreaterThanTankROB = null;
            }
            base.Cleanup();
        }
    }
}

/*
 * Holds one fuel cell of a main-engine consumption grid: its value, the fuel and consumption it
 * belongs to, the identifiers used when saving, and its read-only and visibility flags. Value
 * edits are not tracked until SetStartMarkingDirty has been called. After that, each real change
 * of CellValue calls AddIsDirty and then invokes OnValuesChanged with this cell, so that an owner
 * such as the consumption collection can recompute totals. Cleanup drops that handler before
 * running the base cleanup.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data.MEConsumption
{
    public class MEConsumptionAdditionalColumn : GenericColumn
    {
        /// <summary>
        /// Callback invoked with this cell after a tracked value change; when it is null, the
        /// change is only marked dirty and nobody else is told.
        /// </summary>
        public Action<MEConsumptionAdditionalColumn> OnValuesChanged;

        /// <summary>
        /// Stays false while values are first loaded, so the initial assignments are not reported
        /// as edits or marked dirty.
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
                // OnCellValueChanged runs only when Set reports a change, so assigning 5 over an
                // existing 5 raises nothing and marks nothing dirty.
                if (Set(() => CellValue, ref _cellValue, value))
                    OnCellValueChanged();
          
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
            get
            {
                return _cellStyle;
            }
            set
            {
                Set(() => CellStyle, ref _cellStyle, value);
            }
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

        /// <summary>
        /// Starts hidden. A visible cell with an EldId is exported by the collection's GetCellData
        /// even when it was never edited, while a hidden one is exported only if dirty.
        /// </summary>
        private bool _isColumnVisible = false;
        public bool IsColumnVisible
        {
            get { return _isColumnVisible; }
            set { Set(() => IsColumnVisible, ref _isColumnVisible, value); }
        }

        public MEConsumptionAdditionalColumn(INavigationContext context) : base(context)
        {
        }

        private void OnCellValueChanged()
        {
            // The dirty flag is set before listeners run, so a handler that inspects this cell
            // already sees it as edited.
            if (_startMarkingDirty)
            {
                AddIsDirty();
                RaiseOnValuesChanged();
            }
        }

        private void RaiseOnValuesChanged()
        {
            if (OnValuesChanged is not null)
                OnValuesChanged(this);
        }

        public void ClearAllIsDirty()
        {
            ClearIsDirty();
        }

        /// <summary>
        /// Only turns tracking on; turning it off again needs a direct assignment to
        /// StartMarkingDirty.
        /// </summary>
        public void SetStartMarkingDirty()
        {
            StartMarkingDirty = true;
        }


        public override void Cleanup()
        {
            // Cleared first so that the cell no longer references the owner's handler once it is
            // cleaned up.
            OnValuesChanged = null;
            base.Cleanup();
        }
    }
}

/*
 * Represents one consumption-type row of the fuel consumption grid, with one
 * FuelConsumptionAdditionalColumn cell per fuel. SetColumns builds a fresh set of cells from
 * template columns and copies the row's current read-only flag, consumption id and name,
 * previous-day flag, EvpId and change callback into each cell. SetColumnValues then loads stored
 * values into the matching cells and resets dirty tracking. Because these values are copied when
 * the cells are created, the row properties must be set before SetColumns, and SetColumns must run
 * before SetColumnValues, which does nothing while Columns is null. Validation and dirty checks
 * combine the row with all of its cells.
 */
namespace EvraTo.Framework.EngineLogBook.ViewModel.Data.FuelConsumption
{
    using System;
    using System.Linq;

    using Microsoft.Practices.ObjectBuilder2;

    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class FuelConsumptionEditableItem : BaseViewModel
    {
        /// <summary>
        /// SetColumns hands this callback to each cell it creates. Assigning a new callback later
        /// does not reach cells that already exist.
        /// </summary>
        public Action<FuelConsumptionAdditionalColumn> OnValuesChanged;

        private string _fuelTypeId;

        private string _consumptionTypeId;

        private string _consumptionTypeName;

        private string _engineLogbookId;

        private string _elbDetailId;

        private string _evpId;

        private SpecialisedObservableCollection<FuelConsumptionAdditionalColumn> _columns;

        private bool _isReadOnly;

        private bool _isPreviousDayReading;

        public string FuelTypeId
        {
            get => _fuelTypeId;
            set => Set(() => FuelTypeId, ref _fuelTypeId, value);
        }

        public string ConsumptionTypeId
        {
            get => _consumptionTypeId;
            set => Set(() => ConsumptionTypeId, ref _consumptionTypeId, value);
        }

        public string ConsumptionTypeName
        {
            get => _consumptionTypeName;
            set => Set(() => ConsumptionTypeName, ref _consumptionTypeName, value);
        }

        public string EngineLogbookId
        {
            get => _engineLogbookId;
            set => Set(() => EngineLogbookId, ref _engineLogbookId, value);
        }

        public string ElbDetailId
        {
            get => _elbDetailId;
            set => Set(() => ElbDetailId, ref _elbDetailId, value);
        }

        public string EvpId
        {
            get => _evpId;
            set => Set(() => EvpId, ref _evpId, value);
        }

        public SpecialisedObservableCollection<FuelConsumptionAdditionalColumn> Columns
        {
            get => _columns;
            set => Set(() => Columns, ref _columns, value);
        }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => Set(() => IsReadOnly, ref _isReadOnly, value);
        }

        public bool IsPreviousDayReading
        {
            get => _isPreviousDayReading;
            set => Set(() => IsPreviousDayReading, ref _isPreviousDayReading, value);
        }

        /// <summary>
        /// Starts as true. SetColumns does not copy this row value into the cells; each cell takes
        /// SendforSave from its template column or from the sendForSave argument of
        /// SetColumnValues.
        /// </summary>
        private bool _sendforSave = true;
        public bool SendforSave
        {
            get => _sendforSave;
            set => Set(() => SendforSave, ref _sendforSave, value);
        }

        public FuelConsumptionEditableItem(INavigationContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Uses the design-time navigation context, so the row can be built without a real
        /// navigation context.
        /// </summary>
        public FuelConsumptionEditableItem()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// The row is valid only if every cell and the base validation pass. Null or empty Columns
        /// counts as valid.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;
            if (_columns != null && _columns.Any())
            {
                _columns.ToList().ForEach(
                    c =>
                        {
                            // Calling c.Validate() before && isValid makes every cell run its
                            // validation even after an earlier cell has failed. Reversing the
                            // operands would short-circuit and skip the remaining cells.
                            isValid = c.Validate() && isValid;
                        });
            }

            return base.Validate() && isValid;
        }

        /// <summary>
        /// Returns true if the row itself is dirty or any cell is dirty. A null Columns counts as
        /// clean.
        /// </summary>
        public bool IsCellDirty()
        {
            return IsDirty || (_columns != null && _columns.Any(c => c.IsDirty));
        }

        /// <summary>
        /// Clears the dirty flag on every cell first, then on the row.
        /// </summary>
        public void ClearAllIsDirty()
        {
            if (Columns != null && Columns.Any())
            {
                Columns.ToList().ForEach(x => x.ClearAllIsDirty());
            }

            ClearIsDirty();
        }

        /// <summary>
        /// Replaces Columns outright, so earlier cells and their values are dropped and every new
        /// cell starts at zero. columns must not be null, because LINQ Select on null throws
        /// ArgumentNullException.
        /// </summary>
        public void SetColumns(
            SpecialisedObservableCollection<FuelConsumptionAdditionalColumn> columns,
            string rowId, INavigationContext context)
        {
            Columns = new SpecialisedObservableCollection<FuelConsumptionAdditionalColumn>(
                context,
                columns.Select(
                    x =>
                        {
                            var item = new FuelConsumptionAdditionalColumn(context)
                            {
                                Identifier = x.Identifier,
                                Header = x.Header,
                                RowIdentifier = rowId,
                                HeaderGroupText = x.HeaderGroupText,
                                HeaderGroupName = x.HeaderGroupName,
                                FuelTypeName = x.FuelTypeName,
                                FuelTypeId = x.FuelTypeId,
                                IsCellReadOnly = IsReadOnly,
                                IsReadOnlyBinding = x.IsReadOnlyBinding
                            };
                            // New cells hold 0 rather than null, so fuels that have no stored
                            // value keep zero after SetColumnValues.
                            item.CellValue = new decimal?(0);
                            item.OnValuesChanged = OnValuesChanged;

                            item.ConsumptionId = ConsumptionTypeId;
                            item.ConsumptionName = ConsumptionTypeName;
                            item.IsPreviousDayReading = IsPreviousDayReading;
                            item.SendforSave = x.SendforSave;
                            item.EvpId = EvpId;

                            return item;
                        }));
        }

        /// <summary>
        /// Matches each value to a cell by Identifier == FuelId. Example: cells A and B with values
        /// for B and C gives B its value, skips C, and leaves A at 0. Repeated FuelIds overwrite
        /// each other, so the last one wins. Only the first cell with a given Identifier is filled.
        /// </summary>
        public void SetColumnValues(
            System.Collections.Generic.List<Common.Model.EngineLogBook.ELBFuelAttributeDetail> columnValues, bool sendForSave)
        {
            if (_columns != null && columnValues != null)
            {
                foreach (var columnValue in columnValues)
                {
                    var item =
                        Columns.FirstOrDefault(c => c.Identifier == columnValue.FuelId);

                    if (item == null)
                    {
                        continue;
                    }

                    item.CellValue = columnValue.ParameterValue;
                    item.FuelTypeName = columnValue.FuelName;
                    item.ConsumptionId = columnValue.ConsumptionId;
                    item.ConsumptionName = columnValue.ConsumptionName;
                    item.EldId = columnValue.EldId;
                    item.ElbId = columnValue.ElbId;
                    item.SendforSave = sendForSave;

                    // Clears the row's own dirty flag as each matched value is applied. If no
                    // value matches a cell, the row's flag is left as it was.
                    ClearIsDirty();
                    item.ClearIsDirty();
                }

                // Runs on every cell once all values and dirty resets are done, including cells
                // that received no value. It is skipped when either Columns or columnValues is
                // null.
                Columns.ForEach(c => c.SetStartMarkingDirty());
            }
        }

        /// <summary>
        /// Looks cells up by FuelTypeId rather than Identifier, and changes only the first match.
        /// Nothing happens when Columns is null or no cell matches.
        /// </summary>
        public void SetColumnVisibility(string fuelId, bool isVisible)
        {
            if (_columns != null && _columns.Any(x => x.FuelTypeId == fuelId))
            {
                Columns.FirstOrDefault(x => x.FuelTypeId == fuelId).IsColumnVisible = isVisible;
            }
        }

        /// <summary>
        /// Clears the dirty flags on the row and its cells before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            ClearAllIsDirty();
            base.Cleanup();
        }
    }
}

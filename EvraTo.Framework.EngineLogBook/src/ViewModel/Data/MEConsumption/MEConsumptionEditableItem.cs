/*
 * Represents one main-engine consumption row, identified by fuel type, consumption type and log
 * book ids, together with a collection of per-fuel column cells. Call SetColumns first: it builds
 * new column objects from template columns, copying layout fields and the row's current ids,
 * read-only flag and OnValuesChanged callback. SetColumnValues then writes stored values into the
 * columns whose Identifier matches a FuelId, clears dirty flags, and only afterwards enables dirty
 * marking on every column. Validate and IsCellDirty combine the row's own state with all of its
 * columns, and ClearAllIsDirty resets both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data.MEConsumption
{
    public class MEConsumptionEditableItem : BaseViewModel
    {
        private string _fuelTypeId;
        public string FuelTypeId
        {
            get { return _fuelTypeId; }
            set { Set(() => FuelTypeId, ref _fuelTypeId, value); }
        }

        private string _consumptionTypeId;
        public string ConsumptionTypeId
        {
            get { return _consumptionTypeId; }
            set { Set(() => ConsumptionTypeId, ref _consumptionTypeId, value); }
        }

        private string _consumptionTypeName;
        public string ConsumptionTypeName
        {
            get { return _consumptionTypeName; }
            set { Set(() => ConsumptionTypeName, ref _consumptionTypeName, value); }
        }

        private string _engineLogbookId;
        public string EngineLogbookId
        {
            get { return _engineLogbookId; }
            set { Set(() => EngineLogbookId, ref _engineLogbookId, value); }
        }

        private string _elbDetailId;
        public string ElbDetailId
        {
            get { return _elbDetailId; }
            set { Set(() => ElbDetailId, ref _elbDetailId, value); }
        }

        private string _evpId;
        public string EvpId
        {
            get { return _evpId; }
            set { Set(() => EvpId, ref _evpId, value); }
        }

        private SpecialisedObservableCollection<MEConsumptionAdditionalColumn> _columns;
        public SpecialisedObservableCollection<MEConsumptionAdditionalColumn> Columns
        {
            get { return _columns; }
            set { Set(() => Columns, ref _columns, value); }
        }

        private bool _isReadOnly;
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { Set(() => IsReadOnly, ref _isReadOnly, value); }
        }

        /// <summary>
        /// Assign this before SetColumns: the delegate is copied into each column when the columns
        /// are created, so a later assignment does not reach existing columns.
        /// </summary>
        public Action<MEConsumptionAdditionalColumn> OnValuesChanged;

        public MEConsumptionEditableItem(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Parameterless constructor that builds the row with a design-time navigation context.
        /// </summary>
        public MEConsumptionEditableItem() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        public override bool Validate()
        {
            bool isValid = true;

            if (_columns != null && _columns.Any())
            {
                // The &= operator does not short-circuit, so every column is validated even after
                // one fails; with results true, false, true, isValid ends false but all three
                // columns have run Validate.
                _columns.ToList().ForEach(c => isValid &= c.Validate());
            }

            // The single & also makes base.Validate run whatever the result of the column checks.
            return base.Validate() & isValid;
        }

        public bool IsCellDirty()
        {
            // Short-circuits, so the columns are inspected only when the row itself is not dirty.
            return base.IsDirty || (_columns!=null && _columns.Any(c => c.IsDirty));
        }

        public void ClearAllIsDirty()
        {
            if(Columns!=null && Columns.Any())
            {
                Columns.ToList().ForEach(x => x.ClearAllIsDirty());
            }

            base.ClearIsDirty();
        }

        public void SetColumns(SpecialisedObservableCollection<MEConsumptionAdditionalColumn> columns, string rowId, INavigationContext context)
        {
            // A null columns argument makes Select throw. Each row gets its own copies of the
            // columns, starting at 0 rather than null, and takes IsReadOnly and the row ids as
            // they are at call time, so set those properties beforehand.
            this.Columns = new SpecialisedObservableCollection<MEConsumptionAdditionalColumn>(context, columns.Select(x => new MEConsumptionAdditionalColumn(context)
            {
                Identifier = x.Identifier,
                Header = x.Header,
                RowIdentifier = rowId,
                HeaderGroupText = x.HeaderGroupText,
                HeaderGroupName = x.HeaderGroupName,
                FuelTypeName = x.FuelTypeName,
                FuelTypeId = x.FuelTypeId,
                IsCellReadOnly = this.IsReadOnly,
                IsReadOnlyBinding = x.IsReadOnlyBinding,
                CellValue = default(decimal),
                OnValuesChanged = OnValuesChanged,
                ConsumptionId = ConsumptionTypeId,
                ConsumptionName = ConsumptionTypeName,
                EvpId = EvpId,
            }));
        }

        public void SetColumnValues(List<ELBFuelAttributeDetail> columnValues)
        {
            // Does nothing if SetColumns has not run yet or no values are passed.
            if (_columns != null && columnValues != null)
            {
                foreach (var columnValue in columnValues)
                {
                    // Values are matched by column Identifier against FuelId; values with no
                    // matching column are skipped, and for duplicate FuelIds the later entry wins.
                    var col = Columns.FirstOrDefault(c => c.Identifier == columnValue.FuelId);

                    if (col == null)
                        continue;

                    col.CellValue = columnValue.ParameterValue;
                    col.FuelTypeName = columnValue.FuelName;
                    col.ConsumptionId = columnValue.ConsumptionId;
                    col.EldId = columnValue.EldId;
                    col.ElbId = columnValue.ElbId;
                    col.EvpId = columnValue.EvpId;

                    // Clearing after each assignment keeps the loaded values from leaving the row
                    // or the column dirty.
                    this.ClearIsDirty();
                    col.ClearIsDirty();
                }

                // Dirty marking is enabled on all columns only after every loaded value has been
                // written.
                _columns.ForEach(c => c.SetStartMarkingDirty());
            }
        }

        public void SetColumnVisibility(string fuelId, bool isVisible)
        {
            // Matches on FuelTypeId rather than Identifier; only the first matching column is
            // changed, and an unknown id does nothing.
            if (_columns != null && _columns.Any(x => x.FuelTypeId == fuelId))
            {
                _columns.FirstOrDefault(x => x.FuelTypeId == fuelId).IsColumnVisible = isVisible;
            }
        }

        public override void Cleanup()
        {
            // Resets the dirty flags of the row and all of its columns before the base cleanup.
            ClearAllIsDirty();
            base.Cleanup();
        }
    }
}

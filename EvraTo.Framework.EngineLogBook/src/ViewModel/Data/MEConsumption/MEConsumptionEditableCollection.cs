/*
 * Builds and maintains an editable grid of fuel consumption, with one row per consumption category
 * and one column per fuel type. The constructor stores the fuel list and attribute details and
 * immediately builds the rows, then the shared column set, and then hands those columns and the
 * stored values to each row. Rows report cell edits back through OnValuesChanged. That handler
 * notifies the owner via ExternalChanges and rewrites the matching cell of the Total row as the
 * sum of the other rows. GetCellData turns cells into detail records for saving, and
 * AtLeastOneFuelValidation checks that the Total row holds a positive value.
 */
using GalaSoft.MvvmLight.Ioc;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using System.Threading.Tasks;
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Collections.Generic;
using EvraTo.Framework.EngineLogBook.ViewModel;
using static EvraTo.Framework.EngineLogBook.Messages;
using System.Collections;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data.MEConsumption
{
    public class MEConsumptionEditableCollection : BaseEditableCollection<MEConsumptionEditableItem>
    {



        /// <summary>
        /// Owner callback run on every cell edit, before the Total row is recomputed.
        /// </summary>
        public Action ExternalChanges;
        private string _elbId;
        private string _vesselId;
        private List<VesselApplicableFuelDetailsResponse> _fuelTypes;
        private List<ELBFuelAttributeDetail> _eLBFuelAttributeDetails;
        private bool _isTabReadOnly;
        private string _headerName;

        private bool _isColumnLoaded;
        public bool IsColumnLoaded
        {
            get { return _isColumnLoaded; }
            set { Set(() => IsColumnLoaded, ref _isColumnLoaded, value); }
        }

        /// <summary>
        /// Column templates, one per fuel type. Each row receives this collection in SetCellData.
        /// </summary>
        private SpecialisedObservableCollection<MEConsumptionAdditionalColumn> _additionalColumns;
        public SpecialisedObservableCollection<MEConsumptionAdditionalColumn> AdditionalColumns
        {
            get { return _additionalColumns; }
            set { Set(() => AdditionalColumns, ref _additionalColumns, value); }
        }

        public MEConsumptionEditableCollection(INavigationContext context) : base(context)
        {
        }
        /// <summary>
        /// Fields must be assigned before InitialiseGridStructure, because building rows, columns
        /// and cell values reads all of them.
        /// </summary>
        public MEConsumptionEditableCollection(INavigationContext context, string vesselId, Action externalChanges, List<VesselApplicableFuelDetailsResponse> fuelTypes, List<ELBFuelAttributeDetail> eLBFuelAttributeDetails, bool isTabReadOnly, string headerName) : base(context)
        {
            _vesselId = vesselId;
            ExternalChanges = externalChanges;
            _fuelTypes = fuelTypes;
            _eLBFuelAttributeDetails = eLBFuelAttributeDetails;
            _isTabReadOnly = isTabReadOnly;
            _headerName = headerName;
            InitialiseGridStructure();
        }

        public override Task RefreshItems(CancellationToken token)
        {
            return null;
        }

        protected override bool ValidateItem(MEConsumptionEditableItem item, IDictionary<string, object> oldValues)
        {

            // A non-null row validates itself; only a null row falls back to the base rule.
            if(item is not null)
                return item.Validate();
            return base.ValidateItem(item, oldValues);
        }

        private void InitialiseGridStructure()
        {
            // Rows are added first, then columns, and SetCellData comes last because it needs both
            // rows and columns to exist.
            AddFuelConsumptions();

            //Add columns
            InitialiseAdditionalColumns();
            AddAdditionalColumns();

            SetCellData();
        }


        private void AddFuelConsumptions()
        {
            if (_eLBFuelAttributeDetails is not null)
            {
                // Sorts by SortIndex, then keeps the first detail of each ConsumptionId, giving
                // one row per consumption in order of its lowest SortIndex. For example, details
                // (X, sort 2), (Y, sort 1) and (X, sort 3) produce row Y, then row X built from
                // the sort-2 detail.
                List<ELBFuelAttributeDetail> consumptions = _eLBFuelAttributeDetails.OrderBy(x => x.SortIndex).GroupBy(x => x.ConsumptionId).Select(g => g.First()).ToList();
                foreach (var category in consumptions)
                {
                    MEConsumptionEditableItem consumption = new MEConsumptionEditableItem()
                    {
                        EngineLogbookId= _elbId,
                    };

                    consumption.ConsumptionTypeId = category.ConsumptionId;
                    consumption.ConsumptionTypeName = category.ConsumptionName;
                    // Each row forwards its cell edits to this collection's handler, which keeps
                    // the Total row in step.
                    consumption.OnValuesChanged = OnValuesChanged;
                    // A row is locked either because its values are calculated automatically or
                    // because the whole tab is read-only.
                    consumption.IsReadOnly = category.IsAutoCalculated || _isTabReadOnly;
                    consumption.EvpId = category.EvpId;
                    this.Add(consumption);
                }                
            }
        }

        private void InitialiseAdditionalColumns()
        {
            //Add main columns
            if (_additionalColumns is null)
                AdditionalColumns = new SpecialisedObservableCollection<MEConsumptionAdditionalColumn>(NavigationContext);
        }

        private void AddAdditionalColumns()
        {
            // With no fuel types there are no columns, so each row later receives an empty column
            // set.
            if (_fuelTypes is null || !_fuelTypes.Any())
                return;

            foreach (var fuel in _fuelTypes.Distinct())
            {
                MEConsumptionAdditionalColumn newColumn = new MEConsumptionAdditionalColumn(NavigationContext)
                {
                    FuelTypeName = fuel.PlkName,
                    FuelTypeId = fuel.PlkId,
                    Header = fuel.PlkName,
                    Identifier = fuel.PlkId,
                    IsCellReadOnly = false,
                    MaxWidth = 100,
                    MinWidth = 100,
                };
                // All columns have a fixed width of 100, are editable, and use the fuel's PlkId as
                // both FuelTypeId and Identifier.
                AdditionalColumns.Add(newColumn);
            }
        }

        private void SetCellData()
        {
            // An empty grid still counts as loaded, so anything waiting on IsColumnLoaded is
            // released.
            if (!this.Any())
            {
                IsColumnLoaded = true;
                return;
            }

            int count = 0;
            foreach(var category in this)
            {
                // Rows receive the identifiers "0", "1", "2" and so on in their order in the
                // collection.
                category.SetColumns(_additionalColumns, count++.ToString(), NavigationContext);
                // Only rows that have saved attribute details get values; the others keep the
                // empty cells built by SetColumns.
                if (_eLBFuelAttributeDetails is not null && _eLBFuelAttributeDetails.Any(c => c.ConsumptionId == category.ConsumptionTypeId))
                {
                    category.SetColumnValues(_eLBFuelAttributeDetails.Where(c => c.ConsumptionId == category.ConsumptionTypeId).ToList());
                }

            }
            IsColumnLoaded = true;
        }


        private void OnValuesChanged(MEConsumptionAdditionalColumn cell)
        {
            if(cell is null)
                return;
            RaiseExternalChanges();

            // Cells without an Identifier are reported to the owner, but they do not trigger a
            // recompute of the total.
            if(cell is not null && !string.IsNullOrWhiteSpace(cell.Identifier))
            {
                var totalValue = GetTotalConsumption(cell);
                var total = GetConsumptionByConsumptionId(EnumsHelper.GetKeyValue<ELBConsumptionEnums>(ELBConsumptionEnums.Total));
                if( total is not null)
                {
                    var fuel = GetCellByFuelId(total.Columns,cell.FuelTypeId);
                    if(fuel is not null)
                    {
                        // The Total row is skipped when summing, so if this assignment comes back
                        // here, the recomputed value is the same and the setter reports no change.
                        fuel.CellValue = totalValue;

                    }
                }
            }
        }



        private decimal? GetTotalConsumption(MEConsumptionAdditionalColumn cell)
        {
            // Starts at zero rather than null, so the result always has a value even when no row
            // has a cell for the fuel.
            decimal? result = default(decimal);
            
            foreach (var category in this)
            {
                if (category.ConsumptionTypeId == EnumsHelper.GetKeyValue<ELBConsumptionEnums>(ELBConsumptionEnums.Total))
                { continue; }
                var valueCell=GetCellByFuelId(category.Columns, cell.FuelTypeId);
               if(valueCell is not null)
                {
                    // Empty cells count as zero. For example, for one fuel, Main at 10, Boiler
                    // empty and the Total row skipped give 10.
                    result += valueCell.CellValue.GetValueOrDefault();
                }
            }
            return result;
        }



        private MEConsumptionAdditionalColumn GetCellByFuelId(SpecialisedObservableCollection<MEConsumptionAdditionalColumn> columns, string fuelId)
        {
            MEConsumptionAdditionalColumn cell = default(MEConsumptionAdditionalColumn);
            // Returns the first cell whose FuelTypeId matches, or null when the columns are null
            // or hold no such fuel.
            if(columns is not null && columns.Any(x=>x.FuelTypeId == fuelId))
            {
                cell = columns.FirstOrDefault(x=>x.FuelTypeId == fuelId);
            }
            return cell;
        }

        private MEConsumptionEditableItem GetConsumptionByConsumptionId(string consumptionId)
        {
            MEConsumptionEditableItem consumption = default(MEConsumptionEditableItem);
            if(this.Any(x=>x.ConsumptionTypeId == consumptionId) )
            {
                consumption = this.FirstOrDefault(x=>x.ConsumptionTypeId == consumptionId);
            }
            return consumption;
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges is not null)
                ExternalChanges();
        }

        public bool AtLeastOneFuelValidation(bool showAlert = true)
        {
            var retValue = true;
            if (this is null)
                return retValue;
            // The rule applies only when a Total row exists; without one the check passes.
            if (this.Any(c => c.ConsumptionTypeId == EnumsHelper.GetKeyValue<ELBConsumptionEnums>(ELBConsumptionEnums.Total)))
            {
                var totalConsumption = this.FirstOrDefault(c => c.ConsumptionTypeId == EnumsHelper.GetKeyValue<ELBConsumptionEnums>(ELBConsumptionEnums.Total))?.Columns;
                // Fails when the Total row has no cells or none of them is above zero. Totals of 0
                // and empty, for example, fail, while 0.5 anywhere passes.
                if (totalConsumption is null || !totalConsumption.Any(x => x.CellValue.HasValue && Convert.ToDecimal(x.CellValue) > decimal.Zero))
                {
                    retValue = false;
                    if (showAlert)
                    {
                        // The message names the grid through the header name passed to the
                        // constructor.
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Atleast one fuel consumption is mandatory in {0}",this._headerName) );
                    }
                }
            }
            return retValue;
        }
        public List<ElbLogBookDetail> GetCellData()
        {
            var consumptionListToSave = new List<ElbLogBookDetail>();
            if (this.Any())
            {
                foreach (var category in this)
                {
                   // Produces one record per qualifying cell, row after row, so a 3-row, 2-fuel
                   // grid yields at most 6 records.
                   AddConsumptionCellData(consumptionListToSave, category);
                }
            }
            return consumptionListToSave;
        }

        private void AddConsumptionCellData(List<ElbLogBookDetail> consumptionListToSave, MEConsumptionEditableItem consumption)
        {
            if(consumption is not null && consumption.Columns is not null && consumption.Columns.Any())
            {
                foreach(var fuel in consumption.Columns)
                    {
                    var item = GetELBFuelAttributeDetail(fuel);
                    if(item is not null)
                    {
                        consumptionListToSave.Add(item);
                    }
                }

            }
        }

        private ElbLogBookDetail GetELBFuelAttributeDetail(MEConsumptionAdditionalColumn con)
        {
            ElbLogBookDetail ElbLogBookDetail=null;
            // A cell is saved only if it has an EldId and is either visible or edited. Cells
            // without an EldId are always skipped.
            if (con is not null && ((!string.IsNullOrWhiteSpace(con.EldId) && con.IsColumnVisible) || (!string.IsNullOrWhiteSpace(con.EldId) && con.IsDirty)))
            {
                ElbLogBookDetail = new ElbLogBookDetail();
                ElbLogBookDetail.LogBookDetailId = con.EldId;
                ElbLogBookDetail.ParameterValue = con.CellValue;
                ElbLogBookDetail.VesselParameterId = con.EvpId;
                ElbLogBookDetail.PlkId = con.FuelTypeId;

            }

            return ElbLogBookDetail;
        }

        public void SetColumnVisibility(string fuelId, bool isVisible)
        {
            // An unknown fuel id changes nothing. Otherwise the column template and the matching
            // cell in every row switch together.
            if (AdditionalColumns.Any(x => x.FuelTypeId == fuelId))
            {
                AdditionalColumns.FirstOrDefault(x => x.FuelTypeId == fuelId).IsColumnVisible = isVisible;
                foreach (var category in this)
                {
                    category.SetColumnVisibility(fuelId, isVisible);
                }
            }
        }

        public void ClearAllIsDirty()
        {
            foreach (var item in Items)
            {
                if(item.Columns is not null && item.Columns.Any())
                {
                    // Clears the dirty flags of the row and its cells; the cells and their change
                    // listeners stay, so later edits still recompute the totals.
                    item.ClearAllIsDirty();
                }

            }
        }

        /// <summary>
        /// Drops the owner callback and cleans the column templates before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = null;
            if (_additionalColumns is not null)
                _additionalColumns.Cleanup();
            base.Cleanup();
        }
    }
}

/*
 * Builds an editable fuel-consumption grid. Each row is a consumption type, or a previous-day
 * reading, and each column is a fuel type. Stored readings fill the cells, and three derived rows
 * are kept in step: total in hand (previous remaining plus bunkering), total consumption (the sum
 * of the editable rows) and remaining (total in hand minus total consumption). The full
 * constructor builds rows, then columns, then cell values, then totals. Each cell edit afterwards
 * calls back into OnValuesChanged, which recalculates that fuel's column and then invokes
 * ExternalChanges. GetCellData turns new visible cells and dirty existing cells into detail DTOs
 * for saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data.FuelConsumption
{
    public class FuelConsumptionEditableCollection : BaseEditableCollection<FuelConsumptionEditableItem>
    {
        #region Variables

        /// <summary>
        /// Invoked by RaiseExternalChanges after every cell-edit recalculation; set to null in
        /// Cleanup.
        /// </summary>
        public Action ExternalChanges;
        private string _elbId;
        private string _vesselId;
        /// <summary>
        /// One grid column is created per distinct entry; null or empty means no fuel columns at
        /// all.
        /// </summary>
        private List<VesselApplicableFuelDetailsResponse> _fuelTypes;
        /// <summary>
        /// Flat list of stored readings, matched to rows by ConsumptionId and IsPreviousDayReading.
        /// </summary>
        private List<ELBFuelAttributeDetail> _eLBFuelAttributeDetails;
        /// <summary>
        /// Combined with each attribute's IsAutoCalculated to decide whether a row is read-only.
        /// </summary>
        private bool _isTabReadOnly;
        /// <summary>
        /// Only used to name the section in the at-least-one-fuel alert text.
        /// </summary>
        private string _headerName;
        /// <summary>
        /// Set true at the end of SetCellData, even when there are no rows.
        /// </summary>
        private bool _isColumnLoaded;
        private SpecialisedObservableCollection<FuelConsumptionAdditionalColumn> _additionalColumns;
        #endregion

        #region Properties
        /// <summary>
        /// Column is loaded or not
        /// </summary>
        public bool IsColumnLoaded
        {
            get { return _isColumnLoaded; }
            set
            {
                Set(() => IsColumnLoaded, ref _isColumnLoaded, value);
            }
        }

        /// <summary>
        /// AdditionalColumns
        /// </summary>
        public SpecialisedObservableCollection<FuelConsumptionAdditionalColumn> AdditionalColumns
        {
            get { return _additionalColumns; }
            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }

        #endregion

        #region Construtor
        /// <summary>
        /// This overload assigns no fields and builds no rows or columns, so AdditionalColumns
        /// stays null.
        /// </summary>
        public FuelConsumptionEditableCollection(INavigationContext context) : base(context)
        {
        }

        public FuelConsumptionEditableCollection(INavigationContext context, Action externalChanges, string vesselId, List<VesselApplicableFuelDetailsResponse> fuelTypes, List<ELBFuelAttributeDetail> eLBFuelAttributeDetails, bool isTabReadOnly, string headerName) : base(context)
        {
            _vesselId = vesselId;
            ExternalChanges = externalChanges;
            _fuelTypes = fuelTypes;
            _eLBFuelAttributeDetails = eLBFuelAttributeDetails;
            _isTabReadOnly = isTabReadOnly;
            _headerName = headerName;

            // Runs last, because every build step reads the fields assigned just above.
            InitialiseGridStructure();
        }
        #endregion

        #region methods
        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public override System.Threading.Tasks.Task RefreshItems(CancellationToken token)
        {
            //Not Applicable
            return null;
        }

        /// <summary>
        /// Validate Fuel Consumption Row Items
        /// </summary>
        /// <param name="item"></param>
        /// <param name="oldValues"></param>
        /// <returns></returns>
        protected override bool ValidateItem(FuelConsumptionEditableItem item, IDictionary<string, object> oldValues)
        {
            // A null item is passed on to the base validation; a non-null item is judged only by
            // its own Validate.
            if (item != null)
            {
                return item.Validate();
            }
            return base.ValidateItem(item, oldValues);
        }

        /// <summary>
        /// Initialise Grid Structure
        /// </summary>
        private void InitialiseGridStructure()
        {
            // Order matters: SetCellData needs the rows and the filled AdditionalColumns, and
            // SetTotalInHand needs the loaded cell values.
            AddFuelConsumptions();
            InitialiseAdditionalColumns();
            AddAdditionalColumns();
            SetCellData();
            SetTotalInHand();
        }

        /// <summary>
        /// Add Fuel Consumptions
        /// </summary>
        private void AddFuelConsumptions()
        {
            if (_eLBFuelAttributeDetails != null)
            {
                // Previous-day readings sort first (true before false), then by SortIndex. GroupBy
                // keeps groups in order of first appearance, so one row per (ConsumptionId,
                // IsPreviousDayReading) follows that order. Example: A previous-day, B sort 1, A
                // sort 2 gives rows A-previous, B, A.
                var distinctFuelAttributes = _eLBFuelAttributeDetails
                    .OrderByDescending(x => x.IsPreviousDayReading)
                    .ThenBy(x => x.SortIndex)
                    .GroupBy(x => new { x.ConsumptionId, x.IsPreviousDayReading })
                    .Select(g => g.First())
                    .ToList();

                foreach (var att in distinctFuelAttributes)
                {
                    FuelConsumptionEditableItem consumption = new FuelConsumptionEditableItem(NavigationContext) { EngineLogbookId = _elbId };
                    consumption.ConsumptionTypeId = att.ConsumptionId;
                    consumption.ConsumptionTypeName = att.ConsumptionName;
                    consumption.EvpId = att.EvpId;
                    consumption.OnValuesChanged = OnValuesChanged;
                    // Read-only rows are also left out of the total-consumption sum in
                    // GetTotalConsumption.
                    consumption.IsReadOnly = att.IsAutoCalculated || _isTabReadOnly;
                    consumption.IsPreviousDayReading = att.IsPreviousDayReading;

                    // A previous-day row is relabelled as the previous-remaining row and never
                    // saved. Its id no longer equals the stored ConsumptionId, which is why
                    // SetCellData has a separate fallback branch for it.
                    if (consumption.IsPreviousDayReading)
                    {
                        consumption.SendforSave = false;
                        consumption.ConsumptionTypeId = EnumsHelper.GetKeyValue(ELBConsumptionEnums.PrevRemainCon);
                        consumption.ConsumptionTypeName = EnumsHelper.GetKeyValue(ELBConsumptionEnums.PrevRemainCon);
                    }

                    Add(consumption);
                }

                //adding total in hand row
                if (this.Any(x => x.ConsumptionTypeId == EnumsHelper.GetKeyValue(ELBConsumptionEnums.BunkeringCon)))
                {

                    int index = this.IndexOf(this.FirstOrDefault(x => x.ConsumptionTypeId == EnumsHelper.GetKeyValue(ELBConsumptionEnums.BunkeringCon)));

                    FuelConsumptionEditableItem consumption = new FuelConsumptionEditableItem(NavigationContext) { EngineLogbookId = _elbId };
                    consumption.ConsumptionTypeId = EnumsHelper.GetKeyValue(ELBConsumptionEnums.TotalInHandCon);
                    consumption.ConsumptionTypeName = EnumsHelper.GetKeyValue(ELBConsumptionEnums.TotalInHandCon);
                    consumption.OnValuesChanged = OnValuesChanged;
                    consumption.IsReadOnly = true;
                    consumption.SendforSave = false;

                    Insert(index + 1, consumption);
                }

            }
        }

        /// <summary>
        /// Initialise Additional Columns
        /// </summary>
        private void InitialiseAdditionalColumns()
        {
            // Assigning through the property rather than the field raises the change notification
            // for AdditionalColumns.
            if (_additionalColumns == null)
            {
                AdditionalColumns = new SpecialisedObservableCollection<FuelConsumptionAdditionalColumn>(NavigationContext);
            }
        }

        /// <summary>
        /// Add Additional Columns
        /// </summary>
        private void AddAdditionalColumns()
        {
            if (_fuelTypes == null || !_fuelTypes.Any())
            {
                return;
            }

            // Entries that are equal by the element type's equality produce only one column.
            foreach (var fuel in _fuelTypes.Distinct())
            {
                // The fuel id serves as both FuelTypeId, used by the lookup helpers, and
                // Identifier, used by the ROB validation.
                FuelConsumptionAdditionalColumn cell = new FuelConsumptionAdditionalColumn(NavigationContext)
                {
                    FuelTypeName = fuel.PlkName,
                    FuelTypeId = fuel.PlkId,
                    Header = fuel.PlkName,
                    Identifier = fuel.PlkId,
                    IsCellReadOnly = false,
                    MaxWidth = 100,
                    MinWidth = 100
                };
                AdditionalColumns.Add(cell);
            }
        }

        /// <summary>
        /// Set Cell Data
        /// </summary>
        private void SetCellData()
        {
            if (!this.Any())
            {
                IsColumnLoaded = true;
                return;
            }

            // Each row gets a sequential string id: "0", "1", and so on in grid order.
            int categoryId = 0;
            foreach (var category in this)
            {

                category.SetColumns(_additionalColumns, categoryId++.ToString(), NavigationContext);
                
                // Normal case: the row's own stored readings with the same consumption id and
                // previous-day flag.
                if (_eLBFuelAttributeDetails != null && _eLBFuelAttributeDetails.Any(c => c.ConsumptionId == category.ConsumptionTypeId && c.IsPreviousDayReading == category.IsPreviousDayReading))
                {
                    category.SetColumnValues(_eLBFuelAttributeDetails.Where(c => c.ConsumptionId == category.ConsumptionTypeId && c.IsPreviousDayReading == category.IsPreviousDayReading).ToList(), category.SendforSave);
                }
                //Prev day ROB 
                else if (category.ConsumptionTypeId == EnumsHelper.GetKeyValue(ELBConsumptionEnums.PrevRemainCon) && _eLBFuelAttributeDetails != null && _eLBFuelAttributeDetails.Any(c => c.ConsumptionId == EnumsHelper.GetKeyValue(ELBConsumptionEnums.RemainCon) && c.IsPreviousDayReading && c.ParameterValue > 0))
                {
                    category.SetColumnValues(_eLBFuelAttributeDetails.Where(c => c.ConsumptionId == EnumsHelper.GetKeyValue(ELBConsumptionEnums.RemainCon) && c.IsPreviousDayReading && c.ParameterValue > 0).ToList(), category.SendforSave);
                }
            }
            IsColumnLoaded = true;
        }

        /// <summary>
        /// Set Column Visibility
        /// </summary>
        /// <param name="fuelId"></param>
        /// <param name="isVisible"></param>
        public void SetColumnVisibility(string fuelId, bool isVisible)
        {
            // An unknown fuel id is ignored. Otherwise the header column and the matching cell in
            // every row get the same visibility.
            if (AdditionalColumns.Any(x => x.FuelTypeId == fuelId))
            {
                AdditionalColumns.FirstOrDefault(x => x.FuelTypeId == fuelId).IsColumnVisible = isVisible;

                foreach (var category in this)
                {
                    category.SetColumnVisibility(fuelId, isVisible);
                }
            }
        }

        /// <summary>
        /// Set Total in Hand
        /// </summary>
        private void SetTotalInHand()
        {
            // bunkCons holds the previous-remaining row and ftCons the bunkering row; their cells
            // are added per fuel into the total-in-hand row.
            FuelConsumptionEditableItem bunkCons = GetConsumptionByConsumptionId(EnumsHelper.GetKeyValue(ELBConsumptionEnums.PrevRemainCon));
            FuelConsumptionEditableItem ftCons = GetConsumptionByConsumptionId(EnumsHelper.GetKeyValue(ELBConsumptionEnums.BunkeringCon));
            FuelConsumptionEditableItem totalOH = GetConsumptionByConsumptionId(EnumsHelper.GetKeyValue(ELBConsumptionEnums.TotalInHandCon));
            foreach (var totalHandColumn in AdditionalColumns)
            {
                // Example: previous 120 and bunkering 30 give 150. Previous 120 with bunkering
                // empty gives 120. Previous empty with bunkering 30 gives 30, because
                // GetValueOrDefault treats the missing value as 0.
                decimal? temptotalIn = null;
                FuelConsumptionAdditionalColumn bunkingCellDataValue = GetCellByFuelId(bunkCons?.Columns, totalHandColumn.FuelTypeId);
                FuelConsumptionAdditionalColumn ftCellDataValue = GetCellByFuelId(ftCons?.Columns, totalHandColumn.FuelTypeId);
                FuelConsumptionAdditionalColumn totalCellDataValue = GetCellByFuelId(totalOH?.Columns, totalHandColumn.FuelTypeId);
                if (bunkingCellDataValue != null && bunkingCellDataValue.CellValue.HasValue)
                {
                    temptotalIn = new decimal?(bunkingCellDataValue.CellValue.Value);
                }

                if (ftCellDataValue != null && ftCellDataValue.CellValue.HasValue)
                {
                    temptotalIn = temptotalIn.GetValueOrDefault() + ftCellDataValue.CellValue.Value;
                }

                // When both sources are empty the total cell is left as it was, not cleared.
                if (totalCellDataValue != null && temptotalIn.HasValue)
                    totalCellDataValue.CellValue = temptotalIn;
            }
        }

        /// <summary>
        /// Action On Value Changes
        /// </summary>
        /// <param name="cell"></param>
        private void OnValuesChanged(FuelConsumptionAdditionalColumn cell)
        {
            // A null cell causes no recalculation and no ExternalChanges call.
            if (cell == null)
            {
                return;
            }

            // Only the edited cell's fuel column is recalculated: total in hand first, then total
            // consumption, which also sets remaining from that total in hand.
            decimal? totalOnHandcon = SetTotalInHandByFuelId(cell.FuelTypeId);
            decimal? totalConsumption = GetTotalConsumption(cell.FuelTypeId, totalOnHandcon);
            RaiseExternalChanges();
        }

        /// <summary>
        /// Set TotalInHand By FuelId
        /// </summary>
        /// <param name="fuelId"></param>
        /// <returns></returns>
        private decimal? SetTotalInHandByFuelId(string fuelId)
        {
            // Same rule as SetTotalInHand, applied to one fuel. It returns the computed sum, or
            // null when both source cells are empty.
            decimal? tempTotalInHand = null;
            FuelConsumptionEditableItem bunkCons = GetConsumptionByConsumptionId(EnumsHelper.GetKeyValue(ELBConsumptionEnums.PrevRemainCon));
            FuelConsumptionEditableItem ftCons = GetConsumptionByConsumptionId(EnumsHelper.GetKeyValue(ELBConsumptionEnums.BunkeringCon));
            FuelConsumptionEditableItem totalOH = GetConsumptionByConsumptionId(EnumsHelper.GetKeyValue(ELBConsumptionEnums.TotalInHandCon));
            FuelConsumptionAdditionalColumn bunkingCellDataValue = GetCellByFuelId(bunkCons?.Columns, fuelId);
            FuelConsumptionAdditionalColumn ftCellDataValue = GetCellByFuelId(ftCons?.Columns, fuelId);
            FuelConsumptionAdditionalColumn totalCellDataValue = GetCellByFuelId(totalOH?.Columns, fuelId);
            if (bunkingCellDataValue != null && bunkingCellDataValue.CellValue.HasValue)
            {
                tempTotalInHand = new decimal?(bunkingCellDataValue.CellValue.Value);
            }


            if (ftCellDataValue != null && ftCellDataValue.CellValue.HasValue)
            {
                tempTotalInHand = tempTotalInHand.GetValueOrDefault() + ftCellDataValue.CellValue.Value;
            }


            if (totalCellDataValue != null && tempTotalInHand.HasValue)
                totalCellDataValue.CellValue = tempTotalInHand;

            return tempTotalInHand;
        }

        /// <summary>
        /// GetTotalConsumption By FuelId
        /// </summary>
        /// <param name="fuelTypeID"></param>
        /// <param name="totalOnHandcon"></param>
        /// <returns></returns>
        private decimal? GetTotalConsumption(string fuelTypeID, decimal? totalOnHandcon)
        {
            // The sum starts at 0 rather than null, so it never becomes null; empty cells add 0.
            // Example: editable cells 10, empty and 5 give 15.
            decimal? tempTotalCon = new decimal?(0m);
            foreach (var row in this)
            {
                // Read-only rows are skipped, including total in hand and auto-calculated rows.
                // Bunkering is skipped explicitly because it adds to stock rather than consuming.
                if (row.IsReadOnly || row.ConsumptionTypeId == EnumsHelper.GetKeyValue(ELBConsumptionEnums.BunkeringCon))
                {
                    continue;
                }

                FuelConsumptionAdditionalColumn cell = GetCellByFuelId(row.Columns, fuelTypeID);
                if (cell != null)
                {
                    decimal? tempConsumption = tempTotalCon;
                    decimal? cvalue = cell.CellValue;
                    tempTotalCon = (tempConsumption.HasValue ? new decimal?(tempConsumption.GetValueOrDefault() + cvalue.GetValueOrDefault()) : null);
                }
            }

            // The sum is written only if a total-consumption row with this fuel's column exists;
            // remaining and validation are updated only in that case.
            FuelConsumptionEditableItem totalConsumption = GetConsumptionByConsumptionId(EnumsHelper.GetKeyValue(ELBConsumptionEnums.TotalCon));
            if (totalConsumption != null)
            {
                FuelConsumptionAdditionalColumn column = GetCellByFuelId(totalConsumption?.Columns, fuelTypeID);
                if (column != null)
                {
                    column.CellValue = tempTotalCon;

                    decimal? remaingingCons = SetRemainingNoon(fuelTypeID, tempTotalCon, totalOnHandcon);
                    // The ROB check delegate is attached once, so repeated edits do not replace
                    // it.
                    if (column.ValidateTankConsumptionGreaterThanTankROB == null)
                    {
                        column.ValidateTankConsumptionGreaterThanTankROB = ValidateTankConsumptionGreaterThanTankROB;
                    }
                    column.Validate();
                }

            }

            return tempTotalCon;
        }

        /// <summary>
        /// Set Remaining Noon
        /// </summary>
        /// <param name="fuelId"></param>
        /// <param name="totalcon"></param>
        /// <param name="totalOnHandcon"></param>
        /// <returns></returns>
        private decimal? SetRemainingNoon(string fuelId, decimal? totalcon, decimal? totalOnHandcon)
        {
            // Example: total in hand 150 and total consumption 15 give remaining 135.
            FuelConsumptionEditableItem remainingCons = GetConsumptionByConsumptionId(EnumsHelper.GetKeyValue(ELBConsumptionEnums.RemainCon));
            decimal? totalCon = 0;
            FuelConsumptionAdditionalColumn column = GetCellByFuelId(remainingCons?.Columns, fuelId);
            // Without a remaining cell, or with a null total in hand or total, the cell is left
            // unchanged and 0 is returned.
            if (column != null && totalcon.HasValue && totalcon.HasValue && totalOnHandcon.HasValue && totalOnHandcon.HasValue)
            {
                totalCon = totalOnHandcon.Value - totalcon.Value;
                column.CellValue = totalCon;

            }

            return totalCon;
        }

        #region Data helper methods
        /// <summary>
        /// Get Cell By FuelId
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="fuelId"></param>
        /// <returns></returns>
        private FuelConsumptionAdditionalColumn GetCellByFuelId(SpecialisedObservableCollection<FuelConsumptionAdditionalColumn> columns, string fuelId)
        {
            // Returns null when the columns are null or no cell has the fuel id; with duplicates,
            // the first match wins.
            FuelConsumptionAdditionalColumn cell = null;
            if (columns != null && columns.Any(x => x.FuelTypeId == fuelId))
            {
                cell = columns.FirstOrDefault(x => x.FuelTypeId == fuelId);
            }

            return cell;
        }

        /// <summary>
        /// Get Consumption By ConsumptionId
        /// </summary>
        /// <param name="consumptionId"></param>
        /// <returns></returns>
        private FuelConsumptionEditableItem GetConsumptionByConsumptionId(string consumptionId)
        {
            // Returns the first row with the id, or null when there is none.
            FuelConsumptionEditableItem consumption = null;
            if (this.Any(x => x.ConsumptionTypeId == consumptionId))
            {
                consumption = this.FirstOrDefault(x => x.ConsumptionTypeId == consumptionId);
            }

            return consumption;
        }
        #endregion

        /// <summary>
        /// Raise ExternalChange when update value
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Validate TankConsumption Greater Than TankRO
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private bool ValidateTankConsumptionGreaterThanTankROB(FuelConsumptionAdditionalColumn cell)
        {
            // True only when the remaining row's cell with the same Identifier is below zero. An
            // empty cell compares as false, so it never counts as over.
            bool OverValuessPresent = false;
            var remindCons = this.FirstOrDefault(c => c.ConsumptionTypeId == EnumsHelper.GetKeyValue(ELBConsumptionEnums.RemainCon));
            if (remindCons != null && remindCons.Columns != null)
            {
                OverValuessPresent = remindCons.Columns.Any(x => x.Identifier == cell.Identifier && x.CellValue < 0);
            }
            return OverValuessPresent;
        }

        /// <summary>
        /// At Least One FuelValidation
        /// </summary>
        /// <param name="showAlert"></param>
        /// <returns></returns>
        public bool AtLeastOneFuelValidation(bool showAlert = true)
        {
            // Valid when there is no total-consumption row, or when at least one of its cells is
            // above zero. Otherwise it is invalid and, when showAlert is true, an alert names
            // _headerName.
            bool isValid = true;
            if (this != null && this.Any(c => c.ConsumptionTypeId == EnumsHelper.GetKeyValue(ELBConsumptionEnums.TotalCon)))
            {
                var columns = this.FirstOrDefault(c => c.ConsumptionTypeId == EnumsHelper.GetKeyValue(ELBConsumptionEnums.TotalCon)).Columns;
                if (columns == null || !columns.Any(x => x.CellValue!=null && Convert.ToDecimal(x.CellValue)>0))
                {
                    isValid = false;
                    if (showAlert)
                        VMService.DialogService.AlertOnUI(MessageType.NotValid, string.Format("Atleast one fuel consumption is mandatory in {0}", _headerName));
                }
            }
            return isValid;
        }

        /// <summary>
        /// Get Cell Data 
        /// </summary>
        /// <returns></returns>
        public List<EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes.ElbLogBookDetail> GetCellData()
        {
            List<EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes.ElbLogBookDetail> consumptionListToSave = new List<EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes.ElbLogBookDetail>();
            // Only rows with SendforSave are exported, so total-in-hand and previous-day rows are
            // never saved.
            if (Items != null && Items.Any(x => x.SendforSave))
            {

                foreach (var row in Items.Where(x => x.SendforSave))
                {
                    AddConsumptionCellData(consumptionListToSave, row);
                }
            }
            return consumptionListToSave;
        }

        /// <summary>
        /// Add Consumption Cell Data
        /// </summary>
        /// <param name="consumptionListToSave"></param>
        /// <param name="consumption"></param>
        private void AddConsumptionCellData(List<EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes.ElbLogBookDetail> consumptionListToSave, FuelConsumptionEditableItem consumption)
        {
            // Rows without columns add nothing; each cell gives at most one detail.
            if (consumption != null && consumption.Columns != null && consumption.Columns.Any())
            {
                foreach (var con in consumption.Columns)
                {
                    EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes.ElbLogBookDetail detail = GetELBFuelAttributeDetail(con);
                    if (detail != null)
                    {
                        consumptionListToSave.Add(detail);
                    }
                }
            }
        }

        /// <summary>
        /// Get ELBFuelAttributeDetail
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        private EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes.ElbLogBookDetail GetELBFuelAttributeDetail(FuelConsumptionAdditionalColumn con)
        {
            EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes.ElbLogBookDetail dto = null;
            // A cell with no EldId is new and is exported when visible. A cell with an EldId is
            // exported only when dirty, so unchanged stored values are not sent again.
            if (con != null && ((string.IsNullOrWhiteSpace(con.EldId) && con.IsColumnVisible==true) || ((!string.IsNullOrWhiteSpace(con.EldId) && con.IsDirty))))
            {
                dto = new EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes.ElbLogBookDetail();
                dto.LogBookDetailId = con.EldId;
                dto.ParameterValue = con.CellValue;
                dto.VesselParameterId = con.EvpId;
                dto.PlkId = con.FuelTypeId;
            }
            return dto;
        }

        /// <summary>
        /// Clear ALl IsDirty value
        /// </summary>
        public void ClearAllIsDirty()
        {
            // After this runs, cells with an EldId are left out of GetCellData until they are
            // edited again.
            foreach (var item in Items)
            {
                if (item.Columns != null && item.Columns.Any())
                {
                    item.ClearAllIsDirty();
                }
            }
        }

        /// <summary>
        /// The callback is detached and the column collection cleaned up before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // try memory cleanup
            this.ExternalChanges = null;
            if (_additionalColumns != null)
                _additionalColumns.Cleanup();
            base.Cleanup();
        }
        #endregion
    }
}

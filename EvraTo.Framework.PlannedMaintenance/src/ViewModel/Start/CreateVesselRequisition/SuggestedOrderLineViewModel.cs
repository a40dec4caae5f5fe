/*
 * Backs a dialog that lists suggested spare-part order lines, lets the user pick extra columns and
 * tick lines, and sends the ticked lines on as a message. RefreshAsync takes the order-line
 * parameters, builds the column choices and two spare-part collections, then loads parts into
 * _localPartList. When that load completes, PartListLoaded works out each part's required quantity
 * and traffic-light stock level, drops zero-quantity parts, sorts the rest and copies them into
 * the bound PartList. Quantity edits feed the cost totals, the select-all checkbox and the Add
 * command's enabled state. AddCommand sends the ticked lines with the token
 * "AddToWorkingOrderLine" and closes the view, and Cleanup detaches the handlers that loading
 * attached.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// Suggested Order Line View Model
    /// </summary>
    public class SuggestedOrderLineViewModel : BaseNavigationViewModel
    {
        #region Declaration

        /// <summary>
        /// Set from RefreshAsync's parameter and null until then; IsCatalogueAvailble and
        /// PartListLoaded check for null before reading it.
        /// </summary>
        private Common.Module.ViewModel.Data.OrderLineParameters _ordelineParametres;
        /// <summary>
        /// Collection that fetches the parts; its items get their quantities computed here, and
        /// only the nonzero ones are copied into _partList.
        /// </summary>
        private SparePartScrollCollectionViewModel _localPartList;
        /// <summary>
        /// Bound collection shown to the user; refilled by PartListLoaded rather than replaced.
        /// </summary>
        private SparePartScrollCollectionViewModel _partList;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        private decimal? _estimatedTotalCost;
        /// <summary>
        /// Number of lines whose estimated cost is zero or null, recomputed in
        /// QuantityRequiredChanged over all lines, ticked or not.
        /// </summary>
        private int _excludedOrderLine;
        private string _currencyName;
        private bool _isPlateSheetNumberVisible;
        private bool _isLastPurchaseCostVisible;
        private bool _isSpecificstVisible;
        private bool _isEstimatedCostVisible;
        private bool _isMinOrderlevelVisible;
        private bool _isPendingOrderVisible;
        private bool _isSelectAllRecords;
        private int _partListCount;
        private RelayCommand _addCommand;
        private RelayCommand _additionalColumnCheckUnchecked;

        #endregion

        #region Property

        /// <summary>
        /// gets or sets part list
        /// </summary>
        public SparePartScrollCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        /// <summary>
        /// gets or sets AdditionalColumns
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get { return _additionalColumns; }
            set { Set(() => AdditionalColumns, ref _additionalColumns, value); }
        }

        /// <summary>
        /// gets or sets EstimatedTotalCost
        /// </summary>
        public decimal? EstimatedTotalCost
        {
            get { return _estimatedTotalCost; }
            set { Set(() => EstimatedTotalCost, ref _estimatedTotalCost, value); }
        }

        /// <summary>
        /// gets or sets ExcludedOrderLine
        /// </summary>
        public int ExcludedOrderLine
        {
            get { return _excludedOrderLine; }
            set { Set(() => ExcludedOrderLine, ref _excludedOrderLine, value); }
        }

        /// <summary>
        /// gets or sets CurrencyName
        /// </summary>
        public string CurrencyName
        {
            get { return _currencyName; }
            set { Set(() => CurrencyName, ref _currencyName, value); }
        }

        /// <summary>
        /// gets or sets IsPlateSheetNumberVisible
        /// </summary>
        public bool IsPlateSheetNumberVisible
        {
            get { return _isPlateSheetNumberVisible; }
            set { Set(() => IsPlateSheetNumberVisible, ref _isPlateSheetNumberVisible, value); }
        }

        /// <summary>
        /// gets or sets IsLastPurchaseCostVisible
        /// </summary>
        public bool IsLastPurchaseCostVisible
        {
            get { return _isLastPurchaseCostVisible; }
            set { Set(() => IsLastPurchaseCostVisible, ref _isLastPurchaseCostVisible, value); }
        }

        /// <summary>
        /// gets or sets IsSpecificstVisible
        /// </summary>
        public bool IsSpecificstVisible
        {
            get { return _isSpecificstVisible; }
            set { Set(() => IsSpecificstVisible, ref _isSpecificstVisible, value); }
        }

        /// <summary>
        /// gets or sets IsEstimatedCostVisible
        /// </summary>
        public bool IsEstimatedCostVisible
        {
            get { return _isEstimatedCostVisible; }
            set { Set(() => IsEstimatedCostVisible, ref _isEstimatedCostVisible, value); }
        }

        /// <summary>
        /// gets or sets IsMinOrderlevelVisible
        /// </summary>
        public bool IsMinOrderlevelVisible
        {
            get { return _isMinOrderlevelVisible; }
            set { Set(() => IsMinOrderlevelVisible, ref _isMinOrderlevelVisible, value); }
        }

        /// <summary>
        /// gets or sets IsPendingOrderVisible
        /// </summary>
        public bool IsPendingOrderVisible
        {
            get { return _isPendingOrderVisible; }
            set { Set(() => IsPendingOrderVisible, ref _isPendingOrderVisible, value); }
        }

        /// <summary>
        ///gets or sets SelectAll Records
        /// </summary>
        public bool IsSelectAllRecords
        {
            get { return _isSelectAllRecords; }
            set
            {
                // Set returns true only when the value actually changes, so re-assigning the same
                // value does not re-run SelectAllAction.
                if (Set(() => IsSelectAllRecords, ref _isSelectAllRecords, value))
                {
                    SelectAllAction();
                }
            }
        }

        /// <summary>
        /// gets or sets IsCatalogueAvailble
        /// </summary>
        public bool IsCatalogueAvailble
        {
            // True only once RefreshAsync has supplied parameters with IsCatalogueId set; having
            // no setter, it is raised by hand at the end of RefreshAsync.
            get { return _ordelineParametres != null && _ordelineParametres.IsCatalogueId; }
        }

        /// <summary>
        /// gets or sets PartListCount
        /// </summary>
        public int PartListCount
        {
            get { return _partListCount; }
            set { Set(() => PartListCount, ref _partListCount, value); }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// SuggestedOrderLineViewModel ctor.
        /// </summary>
        public SuggestedOrderLineViewModel()
            : base("Recommended Order Lines", "Recommended Order Lines")
        {
            // Design-time sample data only; at run time the collections stay null until
            // RefreshAsync runs.
            if (IsInDesignMode)
            {
                this.PartList = new SparePartScrollCollectionViewModel();
                this.AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>
                {
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        Entity = new Lookup
                        {
                            Description = "Plate/Sheet No."
                        }
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        Entity = new Lookup
                        {
                            Description = $"Last Purchase Cost ({"USD"})"
                        }
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        Entity = new Lookup
                        {
                            Description = $"Estimated Cost ({"USD"})"
                        }
                    }
                };
                this.PartListCount = 1;
            }
        }

        #endregion

        #region Commands

        public RelayCommand AddCommand
        {
            // Created on first access; CanAddOrderLines is re-checked whenever RaiseCommandChanges
            // is called.
            get { return _addCommand ?? (_addCommand = new RelayCommand(this.AddOrderLines, this.CanAddOrderLines)); }
        }

        public RelayCommand AdditionalColumnCheckUnchecked
        {
            // Runs when a column entry in the dropdown is checked or unchecked.
            get { return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(this.SetSelectedColumnsNumber)); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Applies the checkbox value once to every loaded line; with a null or empty list it does
        /// nothing and the checkbox keeps its new value.
        /// </summary>
        private void SelectAllAction()
        {
            if (this.PartList != null && this.PartList.Any())
            {
                var isSelectAll = this.IsSelectAllRecords;
                this.PartList.ToList().ForEach(x => x.IsSelected = isSelectAll);
            }
        }

        /// <summary>
        /// Updates the dropdown's selected-count and maps each entry to its visibility flag.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (this.AdditionalColumns != null)
            {
                // Unknown identifiers fall through the switch, and flags for columns missing from
                // the list keep their current value.
                this.AdditionalColumns.SelectedItemCount = this.AdditionalColumns.Where(x => x.IsSelected).Count();
                foreach (var item in this.AdditionalColumns.ToList())
                {
                    // The switch matches on Identifier, not Description, because descriptions
                    // carry the currency name, e.g. "Estimated Cost (USD)", while the identifier
                    // stays "Estimated Cost ({0})".
                    switch (item.Entity.Identifier)
                    {
                        case "Plate/Sheet No.":
                            this.IsPlateSheetNumberVisible = item.IsSelected;
                            break;
                        // These literal "{0}" identifiers must match the ones assigned in
                        // RefreshAsync exactly.
                        case "Last Purchase Cost ({0})":
                            this.IsLastPurchaseCostVisible = item.IsSelected;
                            break;
                        case "Estimated Cost ({0})":
                            this.IsEstimatedCostVisible = item.IsSelected;
                            break;
                        case "Specifics":
                            this.IsSpecificstVisible = item.IsSelected;
                            break;
                        case "Min Reorder Level":
                            this.IsMinOrderlevelVisible = item.IsSelected;
                            break;
                        case "Pending Order":
                            this.IsPendingOrderVisible = item.IsSelected;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Enabled only while at least one line in PartList is ticked.
        /// </summary>
        private bool CanAddOrderLines()
        {
            return PartList != null && PartList.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Shows a success alert with the ticked count, sends the ticked items as a List to
        /// recipients registered for that type and token, then closes the view.
        /// </summary>
        private void AddOrderLines()
        {
            if (this.PartList != null && this.PartList.Any())
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, $"{this.PartList.Count(x => x.IsSelected)} Part(s) added to the order lines working list.");
                Messenger.Default.Send(this.PartList.Where(x => x.IsSelected).ToList(), "AddToWorkingOrderLine");
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Handler for _localPartList.OnRefreshComplete. Each loaded part gets
        /// QuantityRequiredChanged attached, a stock KPI and a required quantity.
        /// </summary>
        private void PartListLoaded()
        {
            this._localPartList.ToList().ForEach(z =>
            {
                z.IsInitialLoad = false;
                z.RaiseQuantityRequiredChanged += QuantityRequiredChanged;
                // Critical parts are Red. Other parts are Yellow when minimum stock exceeds the
                // quantity on board, otherwise Green; e.g. MinimunStock 5 and QuantityROB 3 gives
                // Yellow.
                z.RobMinimum = z.IsCritical == true ? Common.Model.KPI.Red : z.MinimunStock > z.QuantityROB ? Common.Model.KPI.Yellow : Common.Model.KPI.Green;
                if (this._ordelineParametres != null)
                {
                    // A part already on the order keeps its existing order-line number, and that
                    // line's IsDeleted value becomes its IsSorted flag.
                    if (this._ordelineParametres.Orderlines.Any(y => y.VesselInventoryId == z.VesselInventoryId))
                    {
                        z.OrderLineNumber = this._ordelineParametres.Orderlines.FirstOrDefault(y => y.VesselInventoryId == z.VesselInventoryId).OrderLineNumber;
                        z.IsSorted = Convert.ToBoolean(this._ordelineParametres.Orderlines.FirstOrDefault(y => y.VesselInventoryId == z.VesselInventoryId).IsDeleted);
                        // The existing line's quantity is reused unless both suggested quantities
                        // are zero. E.g. tech 4 and OPR 2 give a max of 4, so the stored quantity,
                        // say 6, is kept; tech 0 and OPR 0 give 0, and the later filter drops the
                        // part.
                        z.QuantityRequired = (Convert.ToInt32(z.QuantityRequiredasPerTech) > Convert.ToInt32(z.QuantityRequiredAsPerOPR) ? Convert.ToInt32(z.QuantityRequiredasPerTech) : Convert.ToInt32(z.QuantityRequiredAsPerOPR)) == 0 ? 0 : this._ordelineParametres.Orderlines.FirstOrDefault(y => y.VesselInventoryId == z.VesselInventoryId).QuantityRequired;
                    }
                    else
                    {
                        // A part not yet on the order gets the larger of the two suggested
                        // quantities; e.g. tech 3 and OPR 5 gives 5.
                        z.QuantityRequired = Convert.ToInt32(z.QuantityRequiredasPerTech) > Convert.ToInt32(z.QuantityRequiredAsPerOPR) ? Convert.ToInt32(z.QuantityRequiredasPerTech) : Convert.ToInt32(z.QuantityRequiredAsPerOPR);
                    }
                }
                else
                {
                    // With no parameters the same larger-of-two rule applies to every part.
                    z.QuantityRequired = Convert.ToInt32(z.QuantityRequiredasPerTech) > Convert.ToInt32(z.QuantityRequiredAsPerOPR) ? Convert.ToInt32(z.QuantityRequiredasPerTech) : Convert.ToInt32(z.QuantityRequiredAsPerOPR);
                }

                z.IsInitialLoad = true;
                z.SetStartMarkDirty();
            });
            // Parts with zero quantity are dropped. The rest are ordered with IsSorted false
            // before true, then by order-line number, then by component name.
            var data = this._localPartList.Where(x => x.QuantityRequired != 0).OrderBy(z => z.IsSorted).ThenBy(x => x.OrderLineNumber).ThenBy(x => x.ComponentName).ToList();

            // Clearing and refilling keeps the same PartList instance that the view is bound to.
            this.PartList.Clear();
            this.PartList.AddRange(data);

            if (this.PartList.Any())
            {
                this.PartList.Where(x => x.RaiseQuantityRequiredChanged == null).ToList().ForEach(y => y.RaiseQuantityRequiredChanged = this.RaiseCommandChanges);
            }

            // After loading, the plate/sheet, last-purchase-cost and specifics columns are hidden
            // even though RefreshAsync set them visible. Estimated cost and the reorder columns
            // keep their state.
            this.IsPlateSheetNumberVisible = false;
            this.IsLastPurchaseCostVisible = false;
            this.IsSpecificstVisible = false;

            this.RemoveIsBusy();

            // Set only raises a change when the count differs, so the extra raise below notifies
            // the view even when the count is unchanged.
            this.PartListCount = this.PartList.ItemsCount;
            RaisePropertyChanged(() => PartListCount);

            // Selecting the first line gives QuantityRequiredChanged a SelectedItem to act on;
            // with an empty list the selection becomes null.
            this.PartList.SelectedItem = this.PartList.FirstOrDefault();
        }

        /// <summary>
        /// Raised by any loaded part, but it only acts on PartList.SelectedItem and does nothing
        /// while no item is selected.
        /// </summary>
        private void QuantityRequiredChanged()
        {
            if (this.PartList != null && this.PartList.SelectedItem != null)
            {
                if (this.PartList.SelectedItem.IsSelected)
                {
                    // A ticked line whose quantity is edited gets IsSorted set.
                    if (!this.PartList.SelectedItem.IsSorted)
                    {
                        this.PartList.SelectedItem.IsSorted = true;
                    }
                }

                // Sum over nullable decimals skips nulls, e.g. ticked lines costing 10, null and 5
                // give 15.
                this.EstimatedTotalCost = this.PartList.Where(x => x.IsSelected).Sum(x => x.EstimatedCostValue);
                this.ExcludedOrderLine = this.PartList.Where(x => x.EstimatedCostValue == 0 || x.EstimatedCostValue == null).Count();

                //Checked all the check boxes code
                if (this.PartList != null)
                {
                    // Writing the field directly updates the checkbox without the property setter,
                    // which would push the value onto every line through SelectAllAction. It is
                    // true only when the list is non-empty and every line is ticked.
                    this._isSelectAllRecords = (this.PartList.Count > 0) && !this.PartList.Any(x => x.IsSelected == false);
                }
                this.RaisePropertyChanged(() => IsSelectAllRecords);

                // Re-raises the selected line's reorder-level warnings so the view re-checks the
                // edited quantity against its limits.
                PartList.SelectedItem.RaisePropertyChangedReqQtyLessThanMinReorderLevel();
                PartList.SelectedItem.RaisePropertyChangedReqQtyMoreThanMaxReorderLevel();
                this.RaiseCommandChanges();
            }
        }
        #endregion

        #region Inherited Method

        /// <summary>
        /// Does nothing for a null parameter. Otherwise it shows the four base columns and always
        /// offers three dropdown entries. Min Reorder Level and Pending Order are added only when a
        /// catalogue is available; without one those two columns are forced visible instead.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                this._ordelineParametres = parameter as Common.Module.ViewModel.Data.OrderLineParameters;

                this.CurrencyName = this._ordelineParametres.CurrencyName;


                this.IsPlateSheetNumberVisible = true;
                this.IsLastPurchaseCostVisible = true;
                this.IsEstimatedCostVisible = true;
                this.IsSpecificstVisible = true;


                var additionColumnList = new List<Lookup>()
                {
                    new Lookup() { Description = "Plate/Sheet No.", Identifier="Plate/Sheet No." },
                    new Lookup() { Description = $"Last Purchase Cost ({this.CurrencyName})", Identifier = "Last Purchase Cost ({0})" },
                    new Lookup() { Description = $"Estimated Cost ({this.CurrencyName})", Identifier = "Estimated Cost ({0})" }
                };


                if (this.IsCatalogueAvailble)
                {
                    additionColumnList.AddRange(new List<Lookup>()
                    {
                        new Lookup() { Description = "Min Reorder Level", Identifier ="Min Reorder Level" },
                        new Lookup() { Description = "Pending Order", Identifier = "Pending Order" }
                    });
                }
                else
                {
                    this.IsMinOrderlevelVisible = true;
                    this.IsPendingOrderVisible = true;
                }

                // Dropdown entries wrap the lookups in the same order they were added, so the base
                // three always come first.
                this.AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(additionColumnList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>
                {
                    Entity = x
                }).ToList());

                // With a catalogue, the estimated-cost entry is pre-checked so the dropdown agrees
                // with the visible column.
                if (this.IsCatalogueAvailble)
                {
                    if (this.AdditionalColumns.Any(x => x.Entity.Identifier == "Estimated Cost ({0})"))
                    {
                        this.AdditionalColumns.FirstOrDefault(x => x.Entity.Identifier == "Estimated Cost ({0})").IsSelected = true;
                    }
                    this.IsEstimatedCostVisible = true;
                }

                // Load parameters for the part collections, always in non-edit mode with this view
                // model's ID as parent; AccountingCompanyId is passed as CoyId.
                var param = new Common.Module.ViewModel.Data.OrderLineParameters
                {
                    VesselId = this._ordelineParametres.VesselId,
                    ComponentId = this._ordelineParametres.ComponentId,
                    CoyId = this._ordelineParametres.AccountingCompanyId,
                    OrderNumber = this._ordelineParametres.OrderNumber,
                    IsEditMode = false,
                    CurrencyName = this._ordelineParametres.CurrencyName,
                    ParentId = ID
                };

                // Both collections get the same parameters, but only _localPartList fetches. Its
                // completion handler is attached before the fetch is awaited.
                this._localPartList = new SparePartScrollCollectionViewModel(this.NavigationContext, param);
                this.PartList = new SparePartScrollCollectionViewModel(this.NavigationContext, param);
                this._localPartList.OnRefreshComplete += this.PartListLoaded;

                // The finally block removes the busy indicator even if the fetch throws.
                this.AddIsBusy();
                try
                {
                    await this._localPartList.GetSparePartsAsync();
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // Raised by hand because the property is derived from _ordelineParametres, which
                // only changes here.
                this.RaisePropertyChanged(() => IsCatalogueAvailble);
            }
        }

        /// <summary>
        /// Makes the bound Add button re-query CanAddOrderLines after quantity or selection
        /// changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this.AddCommand != null)
            {
                this.AddCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// dispose viewmodel
        /// </summary>
        public override void Cleanup()
        {
            // Child collections are cleaned up and their fields nulled so later access sees null
            // instead of disposed objects.
            if (this._partList != null)
            {
                this._partList.Cleanup();
                this._partList = null;
            }

            if (this._additionalColumns != null)
            {
                this._additionalColumns.Cleanup();
                this._additionalColumns = null;
            }

            if (this._localPartList != null)
            {
                // The quantity and refresh-complete handlers are detached before the cleanup, so
                // the parts no longer call back into this view model.
                this._localPartList.ToList().ForEach(x => x.RaiseQuantityRequiredChanged -= QuantityRequiredChanged);
                this._localPartList.OnRefreshComplete -= this.PartListLoaded;
                this._localPartList.Cleanup();
                this._localPartList = null;
            }

            // Nulling the commands means any later access creates fresh instances through the
            // getters.
            this._additionalColumnCheckUnchecked = null;
            this._addCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}

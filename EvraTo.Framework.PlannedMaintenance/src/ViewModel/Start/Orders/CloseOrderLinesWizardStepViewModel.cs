/*
 * Shows the order lines in a parts collection passed in by the caller as one wizard step, with
 * status filters, per-status counts, two optional columns and navigation to the spare and
 * component pages. The constructor stores the collection, counts it by status, builds the column
 * choices and then fills PartList with every part while marking the All filter. Each filter flag's
 * setter rebuilds PartList from _allParts through FilterPartList, so _allParts stays the
 * unfiltered source and PartList is only a view of it. Cleanup releases the part and column
 * collections and drops the lazily built commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    public class CloseOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region "Fields"

        /// <summary>
        /// Unfiltered source for every rebuild of PartList; it comes from the constructor and is
        /// cleaned up by this class in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> _allParts = null;
        private RelayCommand<string> _navigateSparesCommand = null;
        private RelayCommand _additionalColumnCheckUnchecked = null;
        public RelayCommand _navigateComponentDetailCommand = null;

        private bool _isInitialLoad = true;

        #endregion "Fields"

        #region "Properties"
        /// <summary>
        /// The four filter flags do not clear one another; FilterPartList checks them in a fixed
        /// order, so the first true flag in that order decides the list.
        /// </summary>
        private bool _isAllFilterSelected = false;
        public bool IsAllFilterSelected
        {
            get { return _isAllFilterSelected; }
            set
            {
                // MvvmLight's Set returns true only when the value really changes, so setting a
                // flag to its current value does not rebuild the list; a change to false does
                // rebuild it.
                if (Set(() => IsAllFilterSelected, ref _isAllFilterSelected, value))
                {
                    FilterPartList();
                }
            }
        }

        private bool _isReceivedFilterSelected = false;
        public bool IsReceivedFilterSelected
        {
            get { return _isReceivedFilterSelected; }
            set
            {
                if (Set(() => IsReceivedFilterSelected, ref _isReceivedFilterSelected, value))
                {
                    FilterPartList();
                }
            }
        }

        private bool _isPDFilterSelected = false;
        public bool IsPDFilterSelected
        {
            get { return _isPDFilterSelected; }
            set
            {
                if (Set(() => IsPDFilterSelected, ref _isPDFilterSelected, value))
                {
                    FilterPartList();
                }
            }
        }

        private bool _isNotReceivedFilterSelected = false;
        public bool IsNotReceivedFilterSelected
        {
            get { return _isNotReceivedFilterSelected; }
            set
            {
                if (Set(() => IsNotReceivedFilterSelected, ref _isNotReceivedFilterSelected, value))
                {
                    FilterPartList();
                }
            }
        }

        /// <summary>
        /// Bound list of the lines currently shown; it is cleared and refilled in place, so after
        /// the first fill the same collection instance stays in use.
        /// </summary>
        private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> _partList = null;
        public SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> PartList
        {
            get
            {
                return _partList;
            }
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }

        /// <summary>
        /// Number of lines in PartList after the latest fill or filter, taken from the collection's
        /// ItemsCount.
        /// </summary>
        private int _orderLineItemCount = 0;
        public int OrderLineItemCount
        {
            get { return _orderLineItemCount; }
            set
            {
                Set(() => OrderLineItemCount, ref _orderLineItemCount, value);
            }
        }

        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns = null;
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get { return _additionalColumns; }
            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }

        private bool _isDrawingPositionVisible = false;
        public bool IsDrawingPositionVisible
        {
            get { return _isDrawingPositionVisible; }
            set
            {
                Set(() => IsDrawingPositionVisible, ref _isDrawingPositionVisible, value);
            }
        }

        private bool _isPlatesheetNoVisible = false;
        public bool IsPlatesheetNoVisible
        {
            get { return _isPlatesheetNoVisible; }
            set
            {
                Set(() => IsPlatesheetNoVisible, ref _isPlatesheetNoVisible, value);
            }
        }

        /// <summary>
        /// Counts of _allParts by status, set by SetOrderStatusCount; they use the same status
        /// tests as the matching filters in FilterPartList.
        /// </summary>
        private int _pdOrderCount = 0;
        public int PDOrderCount
        {
            get { return _pdOrderCount; }
            set
            {
                Set(() => PDOrderCount, ref _pdOrderCount, value);
            }
        }

        private int _rvOrderCount = 0;
        public int RVOrderCount
        {
            get { return _rvOrderCount; }
            set
            {
                Set(() => RVOrderCount, ref _rvOrderCount, value);
            }
        }

        private int _notRVOrderCount = 0;
        public int NotRVOrderCount
        {
            get { return _notRVOrderCount; }
            set
            {
                Set(() => NotRVOrderCount, ref _notRVOrderCount, value);
            }
        }

        #endregion "Properties"

        #region "Commands"

        public RelayCommand<string> NavigateSparesCommand
        {
            get
            {
                // The command is built on first access and kept; Cleanup sets the field to null,
                // so a later access builds a new one.
                return _navigateSparesCommand
                    ?? (_navigateSparesCommand = new RelayCommand<string>(NavigateSpares, CanNavigateSpares));
            }
        }

        /// <summary>
        /// Additional column Checked or unchecked
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                // Runs SetSelectedColumnsNumber whenever a column in the dropdown is checked or
                // unchecked.
                return _additionalColumnCheckUnchecked
                    ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
            }
        }

        /// <summary>
        /// To Navigate on component detail page
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand
                    ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        #endregion "Commands"

        #region "Constructors"

        public CloseOrderLinesWizardStepViewModel(INavigationContext navigtionContext
            , CreateRequisitionRequestViewModelWrapper sharedData
            , SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> allParts)
            : base(
                  context: navigtionContext
                , title: "Pending Order Lines"
                , raiseCommandChangesAction: null
                , sharedData: sharedData
                , length: 1)
        {
            // _allParts must be assigned before SetOrderStatusCount and Initialise run, because
            // both read it.
            _allParts = allParts;
            SetOrderStatusCount();
            InitialiseAdditionalColumns();
            Initialise();
        }

        private void Initialise()
        {
            // Sets the backing field and raises the change by hand rather than using the setter,
            // so FilterPartList does not run here; GetPartLists fills the list instead.
            _isAllFilterSelected = true;
            RaisePropertyChanged(() => IsAllFilterSelected);
            GetPartLists();
        }

        /// <summary>
        /// Set filter based on the navigation param
        /// </summary>
        /// <param name="orderParam">
        /// Order status string.
        /// </param>
        private void FilterPartListBasedOnParam(string orderParam)
        {
            // orderParam must not be null, because Equals is called on it. The match is exact and
            // case sensitive, so "pd" or an empty string falls through to the All filter.
            if (orderParam.Equals("PD"))
            {
                IsPDFilterSelected = true;
            }
            else if (orderParam.Equals("RV"))
            {
                IsReceivedFilterSelected = true;
            }
            else if (orderParam.Equals("NRV"))
            {
                IsNotReceivedFilterSelected = true;
            }
            else
            {
                IsAllFilterSelected = true;
            }

            // Set after the filter flag, so the step is marked selected only once its list has
            // been rebuilt.
            IsSelected = true;
        }

        /// <summary>
        /// Checking if Vessel Id is present
        /// This will help for spare search page as planned maintenance page is navigated from vessel admin,
        /// as we need to filter parts according to vessel
        /// Vessel Id is passed as navigation context while navigating to planned maintenance,
        /// from vessel department page
        /// </summary>
        /// <param name="vesselInventoryId">VesselInventory Id</param>
        /// <returns>If Parts belonging to only selected vessel has to be show </returns>
        private bool CanNavigateSpares(string vesselInventoryId)
        {
            // The argument is not read; the command is enabled only when the shared data carries a
            // non-blank VesselId, which NavigateSpares then copies into the vessel item.
            return SharedData != null && !string.IsNullOrWhiteSpace(SharedData.VesselId);
        }

        /// <summary>
        /// To Navigate to spare search page
        /// </summary>
        /// <param name="vesselInventoryId">VesselInventory Id</param>
        private void NavigateSpares(string vesselInventoryId)
        {
            // Builds a vessel menu item from the shared data so the spare search page can limit
            // its parts to that vessel.
            UserMenuItem vessel = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                Identifier = SharedData.VesselId,
                DisplayText = SharedData.VesselName
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext
                                                                                         , vessel
                                                                                         , vesselInventoryId
                                                                                         , null
                                                                                         , null
                                                                                         , true);
        }

        /// <summary>
        /// Set Certificate Received for all parts
        /// </summary>
        /// <param name="isAllCertificate">IsAllCertificate</param>
        private void SetApplicableCertificateReceived(bool isAllCertificate)
        {
            // Only lines with IsGoodsReceiptEnable are changed; the other lines keep their
            // certificate flag.
            if (PartList != null && PartList.Any(x => x.IsGoodsReceiptEnable))
            {
                PartList.Where(x => x.IsGoodsReceiptEnable).ToList()
                    .ForEach(x => x.IsCertificateSelected = isAllCertificate);
            }
        }

        /// <summary>
        /// To filter the part list based on selected status
        /// </summary>
        private void FilterPartList()
        {
            // Creates the collection on first use so the filter setters work even if GetPartLists
            // never created it.
            if (PartList == null)
            {
                PartList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>(NavigationContext);
            }

            // When _allParts is null or empty, PartList keeps its current items; likewise, if no
            // flag is true, no branch runs and the list stays as it was.
            if (_allParts != null && _allParts.Any())
            {
                if (IsAllFilterSelected)
                {
                    PartList.Clear();
                    PartList.AddRange(_allParts);
                }
                else if (IsReceivedFilterSelected)
                {
                    PartList.Clear();
                    // Received means Completed. For example, with five parts of which two are
                    // Completed, this branch leaves two lines and OrderLineItemCount becomes 2.
                    PartList.AddRange(_allParts.Where(x => x.Status == PurchaseOrderStatus.Completed).ToList());
                }
                else if (IsPDFilterSelected)
                {
                    PartList.Clear();
                    PartList.AddRange(_allParts.Where(x => x.Status == PurchaseOrderStatus.Approved).ToList());
                }
                else if (IsNotReceivedFilterSelected)
                {
                    PartList.Clear();
                    // Not received is every status other than Completed and Approved, so the
                    // Received, PD and Not received lists split _allParts between them with no
                    // overlap.
                    PartList.AddRange(_allParts.Where(x =>
                        x.Status != PurchaseOrderStatus.Completed && x.Status != PurchaseOrderStatus.Approved).ToList());
                }
            }

            OrderLineItemCount = PartList?.ItemsCount ?? 0;
        }

        private void GetPartLists()
        {
            // The list is filled only when the shared data and its OrderHeaderDetail exist;
            // otherwise PartList stays null and OrderLineItemCount keeps its value.
            if (SharedData != null && SharedData.OrderHeaderDetail != null)
            {
                if (PartList == null)
                {
                    PartList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>(NavigationContext);
                }

                // Cleared before refilling, so calling this twice does not duplicate lines.
                PartList.Clear();
                if (_allParts != null && _allParts.Any())
                {
                    PartList.AddRange(_allParts);
                }

                OrderLineItemCount = PartList?.ItemsCount ?? 0;
            }
        }

        /// <summary>
        /// Sets the variables based on the selected number of columns to display
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                // SelectedItemCount is recounted from the IsSelected flags each time rather than
                // adjusted by one, so it stays correct after any mix of checks and unchecks.
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();
                foreach (var col in AdditionalColumns.ToList())
                {
                    // Each identifier here must match the Identifier set in
                    // InitialiseAdditionalColumns exactly. For example, checking only Drawing
                    // Position gives SelectedItemCount 1, IsDrawingPositionVisible true and
                    // IsPlatesheetNoVisible false; an unknown identifier changes no visibility
                    // flag.
                    switch (col.Entity.Identifier)
                    {
                        case "Plate/Sheet No.":
                            {
                                IsPlatesheetNoVisible = col.IsSelected;
                                break;
                            }
                        case "Drawing Position":
                            {
                                IsDrawingPositionVisible = col.IsSelected;
                                break;
                            }
                    }
                }
            }
        }

        private void InitialiseAdditionalColumns()
        {
            // Builds the choices only once; the Identifier strings are the keys that
            // SetSelectedColumnsNumber switches on.
            if (_additionalColumns == null)
            {
                var sourceCollection = new List<Lookup>
                {
                    new Lookup { Description = "Plate/Sheet No.", Identifier = "Plate/Sheet No." },
                    new Lookup { Description = "Drawing Position", Identifier = "Drawing Position" },
                };
                // Each dropdown item wraps one Lookup and starts unselected, matching the two
                // visibility flags, which also start false.
                AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(navigationContext: NavigationContext
                                                                                                   , items: sourceCollection.Select(c => new MultiSelectDropdownItemViewModel<Lookup> { Entity = c }));
            }
        }

        /// <summary>
        /// Counts run only when this method is called, not when a filter changes. Example: five
        /// parts with two Completed, one Approved and two of other statuses give RVOrderCount 2,
        /// PDOrderCount 1 and NotRVOrderCount 2, which add up to the total of five.
        /// </summary>
        public void SetOrderStatusCount()
        {
            NotRVOrderCount = _allParts != null
                              ? _allParts.Count(x => x.Status != PurchaseOrderStatus.Completed && x.Status != PurchaseOrderStatus.Approved)
                              : 0;
            PDOrderCount = _allParts != null
                              ? _allParts.Count(x => x.Status == PurchaseOrderStatus.Approved)
                              : 0;
            RVOrderCount = _allParts != null
                              ? _allParts.Count(x => x.Status == PurchaseOrderStatus.Completed)
                              : 0;
        }

        /// <summary>
        /// Navigation happens only when the shared data holds component details with a non-blank
        /// ComponentId; otherwise the command does nothing.
        /// </summary>
        private void NavigateComponentDetail()
        {
            // Navigte to Component Admin page with the selected component opened
            if (SharedData != null
                && SharedData.ComponentDetails != null
                && !string.IsNullOrWhiteSpace(SharedData.ComponentDetails.ComponentId))
            {
                var vessel = new UserMenuItem();
                // Only the vessel Identifier is set, and it is null when VesselHeaderDetail is
                // missing.
                vessel.Identifier = SharedData.VesselHeaderDetail?.VesselId;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID
                                                                                              , SharedData.ComponentDetails.SystemAreaId
                                                                                              , SharedData.ComponentDetails.ComponentId
                                                                                              , null
                                                                                              , vessel
                                                                                              , null
                                                                                              , true
                                                                                              , false
                                                                                              , false
                                                                                              , null
                                                                                              , false);
            }
        }

        private void CleanupSpareParts()
        {
            if (PartList != null)
            {
                // Releases the list through its own Cleanup before Cleanup sets PartList to null.
                PartList.Cleanup();
            }
        }

        #endregion "Constructors"

        #region "Methods"

        public override void Cleanup()
        {
            if (PartList != null)
            {
                CleanupSpareParts();
                PartList = null;
            }

            // The collection handed to the constructor is cleaned up here as well, so the caller
            // must not use it after this step's Cleanup.
            if (_allParts != null)
            {
                _allParts.Cleanup();
                _allParts = null;
            }

            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }
            // Dropping the command fields makes the command properties build fresh commands if
            // they are read again after cleanup.
            _additionalColumnCheckUnchecked = null;
            _navigateSparesCommand = null;
            _navigateComponentDetailCommand = null;
            // Runs last, after this class has released its own collections and commands.
            base.Cleanup();
        }

        #endregion "Methods"
    }
}

/*
 * Keeps a tab's list of order lines in step with a collection of parts handed in by the caller,
 * filtered by purchase order status. Refresh marks the "all" filter and copies every part into
 * PartList, and each filter flag's setter rebuilds PartList from the stored parts whenever its
 * value changes. A string message with the "NavigateOrderLineTab" token clears the flags, sets one
 * of them from the message text and selects the tab. Two optional columns are shown or hidden from
 * a multi-select list. Cleanup unregisters the message handler and releases the collections and
 * commands.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    public class CloseOrderLinesTabViewModel : TabItemViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Private Members
        /// <summary>
        /// Source for every fill of PartList; PartList only ever holds copies of its items, and
        /// Cleanup releases it along with this tab.
        /// </summary>
        private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> _allParts;
        private RelayCommand<string> _navigateSparesCommand;
        private RelayCommand _additionalColumnCheckUnchecked;
        #endregion

        #region Filter properties
        private bool _isAllFilterSelected;
        public bool IsAllFilterSelected
        {
            get => _isAllFilterSelected;
            set
            {
                // Set returns true only when the value actually changes, so assigning the current
                // value again does not refilter.
                if (Set(() => IsAllFilterSelected, ref _isAllFilterSelected, value))
                {
                    FilterPartList();
                }
            }
        }

        private bool _isReceivedFilterSelected;
        public bool IsReceivedFilterSelected
        {
            get => _isReceivedFilterSelected;
            set
            {
                if (Set(() => IsReceivedFilterSelected, ref _isReceivedFilterSelected, value))
                {
                    FilterPartList();
                }
            }
        }

        private bool _isPDFilterSelected;
        public bool IsPDFilterSelected
        {
            get => _isPDFilterSelected;
            set
            {
                if (Set(() => IsPDFilterSelected, ref _isPDFilterSelected, value))
                {
                    FilterPartList();
                }
            }
        }

        private bool _isNotReceivedFilterSelected;
        public bool IsNotReceivedFilterSelected
        {
            get => _isNotReceivedFilterSelected;
            set
            {
                if (Set(() => IsNotReceivedFilterSelected, ref _isNotReceivedFilterSelected, value))
                {
                    FilterPartList();
                }
            }
        }

        private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> _partList;
        public SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> PartList
        {
            get => _partList;
            set => Set(() => PartList, ref _partList, value);
        }

        /// <summary>
        /// Recomputed from PartList.ItemsCount after every fill, so it trails any direct edit to
        /// PartList until the next filter or refresh.
        /// </summary>
        private int _orderLineItemCount = 0;
        public int OrderLineItemCount
        {
            get => _orderLineItemCount;
            set => Set(() => OrderLineItemCount, ref _orderLineItemCount, value);
        }
        #endregion

        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get => _additionalColumns;
            set => Set(() => AdditionalColumns, ref _additionalColumns, value);
        }

        private bool _isDrawingPositionVisible;
        public bool IsDrawingPositionVisible
        {
            get => _isDrawingPositionVisible;
            set => Set(() => IsDrawingPositionVisible, ref _isDrawingPositionVisible, value);
        }

        private bool _isPlatesheetNoVisible;
        public bool IsPlatesheetNoVisible
        {
            get => _isPlatesheetNoVisible;
            set => Set(() => IsPlatesheetNoVisible, ref _isPlatesheetNoVisible, value);
        }

        /// <summary>
        /// Created on first access; Cleanup nulls the field, so a later access would build a fresh
        /// command.
        /// </summary>
        public RelayCommand<string> NavigateSparesCommand => _navigateSparesCommand ?? (_navigateSparesCommand = new RelayCommand<string>(NavigateSpares, CanNavigateSpares)); 

        public RelayCommand AdditionalColumnCheckUnchecked => _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));

        private bool _isInitialLoad = true;

        public CloseOrderLinesTabViewModel(INavigationContext navigtionContext, SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> allParts) : base(navigtionContext, "ORDER LINES", true, false)
        {
            _allParts = allParts;
            // Paired with the Unregister call in Cleanup; without that call this instance would
            // keep receiving navigation messages after teardown.
            Messenger.Default.Register<string>(this, "NavigateOrderLineTab", FilterPartListBasedOnParam);

            InitialiseAdditionalColumns();            
        }

        private void FilterPartListBasedOnParam(string orderParam)
        {
            // Clearing first leaves exactly one flag true afterwards; each cleared flag that was
            // true triggers FilterPartList, and with all flags false FilterPartList matches no
            // branch, so PartList is kept and only the count is recomputed.
            IsAllFilterSelected = false;
            IsReceivedFilterSelected = false;
            IsPDFilterSelected = false;
            IsNotReceivedFilterSelected = false;

            // For example "RV" sets only IsReceivedFilterSelected, which refills PartList with
            // parts whose Status is Received; any text other than the three codes falls through to
            // the "all" filter.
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

            // Raised last so the tab is shown after PartList already holds the filtered lines.
            IsSelected = true;
        }

        private bool CanNavigateSpares(string vesselInventoryId)
        {
            // The argument is ignored; the command is enabled only when Parameter exists and
            // carries a non-blank VesselId.
            return Parameter != null && !string.IsNullOrWhiteSpace(Parameter.VesselId);
        }
        private void NavigateSpares(string vesselInventoryId)
        {
            // The vessel's id and name from Parameter scope the spares screen to that vessel, with
            // the clicked inventory id passed alongside.
            var vesseltopuserMenitem = new UserMenuItem 
            { 
                UserMenuItemType = UserMenuItemType.Vessel, 
                Identifier = Parameter.VesselId, 
                DisplayText = Parameter.VesselName
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(this.NavigationContext, vesseltopuserMenitem, vesselInventoryId, null, null, true);
        }

        private void SetApplicableCertificateReceived(bool isAllCertificate)
        {
            if(PartList != null && PartList.Any(x=> x.IsGoodsReceiptEnable))
            {
                PartList.Where(x => x.IsGoodsReceiptEnable).ToList().ForEach(x => x.IsCertificateSelected = isAllCertificate);
            }
        }

        /// <summary>
        /// Rebuilds PartList from _allParts using the first true flag in the order All, Received,
        /// PD, NotReceived; PartList is cleared and refilled in place, so bindings to the
        /// collection object stay valid.
        /// </summary>
        private void FilterPartList()
        {
            if (PartList == null)
            {
                PartList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>(NavigationContext);
            }

            // When _allParts is null or empty the current PartList contents are left as they are
            // rather than cleared.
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
                    PartList.AddRange(_allParts.Where(x => x.Status == PurchaseOrderStatus.Received).ToList());
                }
                else if (IsPDFilterSelected)
                {
                    PartList.Clear();
                    PartList.AddRange(_allParts.Where(x => x.Status == PurchaseOrderStatus.ReceivedState).ToList());
                }
                else if (IsNotReceivedFilterSelected)
                {
                    PartList.Clear();
                    // Everything that is neither Received nor ReceivedState, so the PD, Received
                    // and NotReceived filters together split the parts with no overlap.
                    PartList.AddRange(_allParts.Where(x => x.Status != PurchaseOrderStatus.Received && x.Status != PurchaseOrderStatus.ReceivedState).ToList());
                }
            }

            OrderLineItemCount = PartList != null ? PartList.ItemsCount :  0;
        }

        /// <summary>
        /// Fills PartList with every part regardless of the filter flags, which matches Refresh
        /// forcing the "all" flag; when Parameter or its OrderHeaderDetail is null, nothing
        /// changes, including the count.
        /// </summary>
        private void GetPartLists()
        {
            if (Parameter != null && Parameter.OrderHeaderDetail != null)
            {
                if (PartList == null)
                {
                    PartList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>(NavigationContext);
                }

                PartList.Clear();

                if (_allParts != null && _allParts.Any())               
                {
                    PartList.AddRange(_allParts);
                }
                
                OrderLineItemCount = PartList != null ? PartList.ItemsCount : 0;
            }
        }
        
        /// <summary>
        /// Runs on each check or uncheck: it recounts the selected columns and copies each column's
        /// selection into its visibility flag, e.g. both columns checked gives a count of 2 and
        /// both flags true.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if(AdditionalColumns !=null)
            {
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();

                foreach (var item in AdditionalColumns.ToList())
                {
                    switch (item.Entity.Identifier)
                    {
                        // These labels must equal the Identifier values built in
                        // InitialiseAdditionalColumns; an unmatched identifier leaves its column's
                        // visibility unchanged.
                        case "Plate/Sheet No.":
                            IsPlatesheetNoVisible = item.IsSelected;
                            break;
                        case "Drawing Position":
                            IsDrawingPositionVisible = item.IsSelected;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void InitialiseAdditionalColumns()
        {
            // Guarded so a second call does not replace a list whose selections the user may
            // already have changed.
            if (_additionalColumns == null)
            {
                var columnVal = new List<Lookup>
                { 
                    new Lookup{Description = "Plate/Sheet No.", Identifier = "Plate/Sheet No."},
                    new Lookup{Description = "Drawing Position", Identifier = "Drawing Position"}
                };

                AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(NavigationContext, columnVal.Select(c => new MultiSelectDropdownItemViewModel<Lookup> { Entity = c }));
            }
        }

        public override void Refresh(CreateRequisitionRequestViewModelWrapper parameter)
        {
            // Written through the field so the setter's FilterPartList call is skipped;
            // GetPartLists does the full fill instead. The notification below still updates the
            // bound filter control.
            _isAllFilterSelected = true;

            this.RaisePropertyChanged(() => IsAllFilterSelected);
            GetPartLists();
        }

        private void CleanupSpareParts()
        {
            if (PartList != null)
            {
                PartList.Cleanup();
            }
        }

        public override void Cleanup()
        {
            // Unregistered first so no navigation message can refilter while the collections are
            // being torn down.
            Messenger.Default.Unregister<string>(this, "NavigateOrderLineTab", FilterPartListBasedOnParam);

            if (PartList != null)
            {
                CleanupSpareParts();
                // Assigned through the property, so bindings are notified of the null list.
                PartList = null;
            }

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

            // Dropping the cached commands lets the lazy getters recreate them if they are ever
            // read again.
            _additionalColumnCheckUnchecked = null;
            _navigateSparesCommand = null;

            base.Cleanup();
        }
    }
}

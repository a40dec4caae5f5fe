/*
 * Backs a spare-part search list used when building a vessel requisition. It loads parts through a
 * scrolling collection, carries quantities and order line numbers over from order lines passed in,
 * and lets users toggle optional columns. The parameterised constructor stores the order line
 * parameters and calls Refresh, which seeds LocalPartList from those order lines, creates
 * PartDetail and wires its refresh, navigation and selection events. When PartDetail finishes
 * loading, RefrechCompleted copies order line values onto matching parts, hooks each part's
 * PropertyChanged and reorders the list. The owner listens through the public Action fields, and
 * Cleanup detaches handlers and releases owned objects.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class SearchSparesViewModel : BaseViewModel
    {
        /// <summary>
        /// Set by the owner and invoked through SetDetailsSection whenever PartDetail reports a
        /// selection change; left null, it is simply skipped.
        /// </summary>
        public Action OnSelectedItemsChanged;

        /// <summary>
        /// Invoked by RaiseCommandChanges after CanAddNewSpare, so the owner hears about quantity
        /// edits and completed refreshes.
        /// </summary>
        public Action ValueChanged;

        /// <summary>
        /// Invoked first by RaiseCommandChanges, before ValueChanged.
        /// </summary>
        public Action CanAddNewSpare;

        #region Private Variables

        /// <summary>
        /// Caller-supplied vessel, company, order number, currency and existing order lines; read
        /// by Refresh and RefrechCompleted, and cleaned up in Cleanup.
        /// </summary>
        private OrderLineParameters _orderlineParametres;

        #endregion Private Variables

        #region Constructor

        /// <summary>
        /// Does not call Refresh, so PartDetail, LocalPartList and AdditionalColumns stay null
        /// until set from outside.
        /// </summary>
        public SearchSparesViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Only in design mode does this fill sample columns with a fixed USD label and empty part
        /// and detail view models.
        /// </summary>
        public SearchSparesViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var columnLookups = new List<Lookup>() { new Lookup() { Description = "Min Reorder Level" }, new Lookup() { Description = string.Format("Last Purchase Cost ({0})", "USD") } ,
                                                new Lookup() { Description = string.Format("Estimated Cost ({0})", "USD") } };
                AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(columnLookups.Select(x => new MultiSelectDropdownItemViewModel<Lookup>() { Entity = x }).ToList());
                PartDetail = new SearchSparePartScrollCollectionViewModel();
                SpareDetails = new FindSpareDetailsViewModel();
            }
        }

        /// <summary>
        /// SpareDetails must be assigned before InitialiseContextMenu, which reads its
        /// ShowDetailsMenu. Refresh runs last, once the parameters are stored, because it reads
        /// currency and order lines from them.
        /// </summary>
        public SearchSparesViewModel(INavigationContext context, OrderLineParameters parameter, FindSpareDetailsViewModel spareDetails) : base(context)
        {
            _orderlineParametres = parameter;
            IsPopupOriginComponent = _orderlineParametres.IsPopupOriginComponent;
            SpareDetails = spareDetails;
            if (SpareDetails != null)
            {
                _contextMenu = InitialiseContextMenu();
                // ContextMenu has no setter, so the change is raised by hand after writing the
                // backing field.
                RaisePropertyChanged(() => ContextMenu);
            }
            Refresh();
        }

        #endregion Constructor

        #region Private fields
        private bool _isPopupOriginComponent;
        private SearchSparePartScrollCollectionViewModel _partDetail;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        private bool _isMinReorderLevelVisible;
        private bool _isLastPurchaseCostVisible;
        private bool _isEstimatedCostVisible;
        private bool _isSpecificsVisible;
        private string _currencyName;
        /// <summary>
        /// Order lines passed in that were not flagged IsSorted; decides which loaded parts inherit
        /// quantity and line number, and resets the sequence counter.
        /// </summary>
        private SpecialisedObservableCollection<VesselInventoryResponseWrapper> _localPartList;
        private List<MenuItem> _contextMenu;
        private FindSpareDetailsViewModel _spareDetails;
        private RelayCommand _additionalColumnCheckUnchecked;
        #endregion
        #region Properties



        /// <summary>
        /// Created on first access and reused; each column checkbox toggle recomputes the selected
        /// count and the visibility flags.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                return _additionalColumnCheckUnchecked ??
                       (_additionalColumnCheckUnchecked = new RelayCommand(() => SetSelectedColumnsNumber()));
            }
        }

        /// <summary>
        /// Copied from the order line parameters in the main constructor.
        /// </summary>
        public bool IsPopupOriginComponent
        {
            get { return _isPopupOriginComponent; }
            set { Set(() => IsPopupOriginComponent, ref _isPopupOriginComponent, value); }

        }


        /// <summary>
        /// Replaced by Refresh; its OnRefreshComplete event drives RefrechCompleted.
        /// </summary>
        public SearchSparePartScrollCollectionViewModel PartDetail
        {
            get => _partDetail;
            set => Set(() => PartDetail, ref _partDetail, value);
        }

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get
            {
                return _additionalColumns;
            }
            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }


        public bool IsMinReorderLevelVisible
        {
            get
            {
                return _isMinReorderLevelVisible;
            }
            set
            {
                Set(() => IsMinReorderLevelVisible, ref _isMinReorderLevelVisible, value);
            }
        }

        public bool IsLastPurchaseCostVisible
        {
            get
            {
                return _isLastPurchaseCostVisible;
            }
            set
            {
                Set(() => IsLastPurchaseCostVisible, ref _isLastPurchaseCostVisible, value);
            }
        }

        public bool IsEstimatedCostVisible
        {
            get
            {
                return _isEstimatedCostVisible;
            }
            set
            {
                Set(() => IsEstimatedCostVisible, ref _isEstimatedCostVisible, value);
            }
        }

        public bool IsSpecificsVisible
        {
            get
            {
                return _isSpecificsVisible;
            }
            set
            {
                Set(() => IsSpecificsVisible, ref _isSpecificsVisible, value);
            }
        }

        public string CurrencyName
        {
            get
            {
                return _currencyName;
            }
            set
            {
                Set(() => CurrencyName, ref _currencyName, value);
            }
        }

        public SpecialisedObservableCollection<VesselInventoryResponseWrapper> LocalPartList
        {
            get => _localPartList;
            set => Set(() => LocalPartList, ref _localPartList, value);
        }

        /// <summary>
        /// Filled once in the main constructor, and only when SpareDetails is supplied.
        /// </summary>
        public List<MenuItem> ContextMenu => _contextMenu;

        public FindSpareDetailsViewModel SpareDetails
        {
            get { return _spareDetails; }
            set { Set(() => SpareDetails, ref _spareDetails, value); }
        }
        #endregion Properties

        #region Private Methods
        /// <summary>
        /// Holds only the first entry of ShowDetailsMenu; if that menu is empty, FirstOrDefault
        /// yields null and the list holds a single null element.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
                SpareDetails.ShowDetailsMenu.ToList().FirstOrDefault()
            };
        }

        /// <summary>
        /// Matches on Identifier rather than Description because Description has the currency
        /// formatted in, e.g. "Last Purchase Cost (EUR)", while Identifier keeps the fixed
        /// template. Unknown identifiers are ignored.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                // Two of four columns checked gives a count of 2 for the dropdown summary.
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();
                foreach (MultiSelectDropdownItemViewModel<Lookup> item in AdditionalColumns.ToList())
                {
                    switch (item.Entity.Identifier)
                    {
                        case "Min Reorder Level":
                            IsMinReorderLevelVisible = item.IsSelected;
                            break;
                        case "Last Purchase Cost ({0})":
                            IsLastPurchaseCostVisible = item.IsSelected;
                            break;
                        case "Estimated Cost ({0})":
                            IsEstimatedCostVisible = item.IsSelected;
                            break;
                        case "Specifics":
                            IsSpecificsVisible = item.IsSelected;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Refreches the completed.
        /// </summary>
        private void RefrechCompleted()
        {
            // Runs when PartDetail raises OnRefreshComplete. Every loaded part gets the
            // PropertyChanged handler, so later edits can assign order line numbers.
            AddIsBusy();
            PartDetail.ToList().ForEach(x =>
            {
                x.PropertyChanged += PartList_PropertyChanged;
                if (LocalPartList != null)
                {
                    // A part present in LocalPartList takes QuantityRequired, OrderLineNumber and
                    // its sorted flag from the first order line with the same VesselInventoryId.
                    // LocalPartList is built from those same order lines, so a match exists for
                    // every hit. IsSorted is taken from the line's IsDeleted value.
                    if (LocalPartList.Any(y => y.VesselInventoryId == x.VesselInventoryId))
                    {
                        x.QuantityRequired = _orderlineParametres.Orderlines.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId)
                                                .QuantityRequired;
                        x.OrderLineNumber = _orderlineParametres.Orderlines.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId)
                                                .OrderLineNumber;
                        x.IsSorted = Convert.ToBoolean(_orderlineParametres.Orderlines.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId)
                                                .IsDeleted);
                    }
                }
            });
            PartDetail.ToList().ForEach(x => x.IsInitialLoad = true);
            // Sorting runs after the values are copied so the order reflects restored line
            // numbers.
            UpdatePartList();
            RemoveIsBusy();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Parts the list property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void PartList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            if (sender != null && PartDetail != null)
            {
                VesselInventoryResponseWrapper item = sender as VesselInventoryResponseWrapper;
                if (item.IsDirty)
                {
                    if (item.QuantityRequired != 0)
                    {
                        //startmark=Used to maintain the initial selection without interfering the previous selected list
                        if (item.OrderLineNumber == 0)
                        {
                            item.OrderLineNumber = ++_orderSequenceCount;
                        }
                        RaiseCommandChanges();
                    }
                    if (!item.IsSorted)
                        item.IsSorted = true;
                }
            }
        }

        /// <summary>
        /// Last order line number handed out; UpdatePartList resets it and PartList_PropertyChanged
        /// increments it before each assignment.
        /// </summary>
        private int _orderSequenceCount = 0;

        /// <summary>
        /// Updates the part list.
        /// </summary>
        private void UpdatePartList()
        {
            if (LocalPartList != null)
            {
                // Booleans order false before true, so parts with IsSorted false come first, then
                // ascending line number, then component name.
                var sortedParts = PartDetail.OrderBy(part => part.IsSorted)
                                            .ThenBy(part => part.OrderLineNumber)
                                            .ThenBy(part => part.ComponentName)
                                            .ToList();
                // The sorted copy is materialised with ToList before Clear, since Clear would
                // otherwise empty the source of the query.
                PartDetail.Clear();
                PartDetail.AddRange(sortedParts);
                PartDetail.ToList().ForEach(x => x.SetStartMarkDirty());
                _orderSequenceCount = LocalPartList.Count(x => x.OrderLineNumber != 0);
            }
        }
        /// <summary>
        /// Either callback may be null. Called after a refresh, when a part gets a line number, and
        /// when PartDetail raises ParentRaiseNavigationChangedCommand.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (CanAddNewSpare != null)
            {
                CanAddNewSpare();
            }
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }
        /// <summary>
        /// Creates a new PartDetail on each call, copies vessel, company and order number into it,
        /// and attaches handlers; the refresh and navigation handlers are detached again in
        /// Cleanup.
        /// </summary>
        private void Refresh()
        {
            CurrencyName = _orderlineParametres.CurrencyName;
            if (LocalPartList == null)
            {
                LocalPartList = new SpecialisedObservableCollection<VesselInventoryResponseWrapper>(NavigationContext);
            }
            if (_orderlineParametres != null && _orderlineParametres.Orderlines != null && _orderlineParametres.Orderlines.Any())
            {
                // Only order lines with IsSorted false are tracked locally.
                LocalPartList.AddRange(_orderlineParametres.Orderlines.Where(x => !x.IsSorted));
            }
            PartDetail = new SearchSparePartScrollCollectionViewModel(NavigationContext);
            PartDetail.VesselId = _orderlineParametres.VesselId;
            PartDetail.CoyId = _orderlineParametres.AccountingCompanyId;
            PartDetail.OrderNumber = _orderlineParametres.OrderNumber;
            PartDetail.OnRefreshComplete += RefrechCompleted;
            PartDetail.ParentRaiseNavigationChangedCommand += RaiseCommandChanges;
            PartDetail.OnSelectedItemsChanged += SetDetailsSection;
            // Identifier keeps "({0})" unformatted for matching in SetSelectedColumnsNumber, while
            // Description shows the currency name.
            var columnLookups = new List<Lookup>() { new Lookup() { Description = "Min Reorder Level" ,Identifier="Min Reorder Level"},
                                            new Lookup() { Description = string.Format("Last Purchase Cost ({0})",CurrencyName),Identifier= "Last Purchase Cost ({0})" },
                                            new Lookup() { Description = string.Format("Estimated Cost ({0})",CurrencyName),Identifier="Estimated Cost ({0})" },
                                            new Lookup() { Description = "Specifics",Identifier="Specifics"} };
            AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(columnLookups.Select(x => new MultiSelectDropdownItemViewModel<Lookup>() { Entity = x }).ToList());
        }
        /// <summary>
        /// Forwards PartDetail's selection change to the owner.
        /// </summary>
        private void SetDetailsSection()
        {
            if (OnSelectedItemsChanged != null)
            {
                OnSelectedItemsChanged();
            }
        }

        #endregion Private Methods


        /// <summary>
        /// Cleanup this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Releases owner callbacks, the local list and parameters first, then part details
            // with their handlers removed, then columns, menu and spare details.
            if (ValueChanged != null)
            {
                ValueChanged = null;
            }
            if (_localPartList != null)
            {
                _localPartList.Cleanup();
                _localPartList = null;
            }
            if (_orderlineParametres != null)
            {
                _orderlineParametres.Cleanup();
                _orderlineParametres = null;
            }
            if (_partDetail != null)
            {
                // Handlers on individual parts are removed while the collection still holds them,
                // before it is cleaned up and dropped.
                _partDetail.ToList().ForEach(x => x.PropertyChanged -= PartList_PropertyChanged);
                _partDetail.ParentRaiseNavigationChangedCommand -= RaiseCommandChanges;
                _partDetail.OnRefreshComplete -= RefrechCompleted;
                _partDetail.Cleanup();
                _partDetail = null;
            }
            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }
            if (CanAddNewSpare != null)
            {
                CanAddNewSpare = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            // The FindSpareDetailsViewModel passed to the constructor is cleaned up here too, so
            // its lifetime ends with this view model.
            if (SpareDetails != null)
            {
                SpareDetails.Cleanup();
                SpareDetails = null;
            }
            if(OnSelectedItemsChanged != null)
            {
                OnSelectedItemsChanged = null;
            }
            // A later read of AdditionalColumnCheckUnchecked builds a new command.
            _additionalColumnCheckUnchecked = null;
            base.Cleanup();
        }
    }
}

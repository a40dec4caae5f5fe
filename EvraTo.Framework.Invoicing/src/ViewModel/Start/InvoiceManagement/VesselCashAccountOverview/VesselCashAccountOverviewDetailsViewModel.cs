/*
 * Holds the filter and result state for one selected vessel tree node on a cash account overview
 * screen. Refresh takes the node, collects vessel identifiers from the node itself or from its
 * children, rebuilds the account status multi-select list, and runs a search for the current
 * month. Search packs the vessels, month and ticked statuses into a request and hands it to the
 * collection view model, which loads the rows. The first row is then selected. Initialise must run
 * before Refresh, because it creates the collections that Refresh and the selection handler fill.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountOverview
{
	public class VesselCashAccountOverviewDetailsViewModel : DetailViewModel
	{
		/// <summary>
		/// Created once on the first search and kept. Each search replaces only its inner search
		/// request.
		/// </summary>
		private VesselCashAccountRequest _request;
		/// <summary>
		/// Rebuilt on every Refresh, so vessels from an earlier node never carry over into a later
		/// search.
		/// </summary>
		private List<string> _vesselIds;
        #region public fields
        private string _headerTitle;
		public string HeaderTitle { get { return _headerTitle; } set { Set(() => HeaderTitle, ref _headerTitle, value); } }

        private DateTime? _vesselCashAccountMonth;
		public DateTime? VesselCashAccountMonth { get { return _vesselCashAccountMonth; } set { Set(() => VesselCashAccountMonth, ref _vesselCashAccountMonth, value); } }

        private SpecialisedObservableCollection<LookupViewModel> _cashAccountStatusList;
        public SpecialisedObservableCollection<LookupViewModel> CashAccountStatusList { get { return _cashAccountStatusList; } set { Set(() => CashAccountStatusList, ref _cashAccountStatusList, value); } }

        private LookupViewModel _selectedCashAccountStatusList;
		public LookupViewModel SelectedCashAccountStatusList { get { return _selectedCashAccountStatusList; } set { Set(() => SelectedCashAccountStatusList, ref _selectedCashAccountStatusList, value); } }

        private VesselFilterItem _selectedVessel;
        public VesselFilterItem SelectedVessel { get { return _selectedVessel; } set { Set(() => SelectedVessel, ref _selectedVessel, value); } }

        private VesselCashAccountOverviewCollectionViewModel _vesselCashAccountOverviewDetailsList;
        public VesselCashAccountOverviewCollectionViewModel VesselCashAccountOverviewDetailsList { get { return _vesselCashAccountOverviewDetailsList; } set { Set(() => VesselCashAccountOverviewDetailsList, ref _vesselCashAccountOverviewDetailsList, value); } }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand { get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); } }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand { get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); } }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand { get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshScreen)); } }

        #endregion

        /// <summary>
        /// Set while the selection handler changes IsSelected on other entries, so their own change
        /// callbacks return early instead of cascading back into the handler.
        /// </summary>
        private bool _skipCashAccountStatusSelectionChangedEvent = false;

        public VesselCashAccountOverviewDetailsViewModel(INavigationContext context) : base(context)
        {
        }

        public override void Initialise()
        {
            VesselCashAccountOverviewDetailsList = new VesselCashAccountOverviewCollectionViewModel(NavigationContext);
            // After the collection finishes a refresh, this handler selects its first row.
            VesselCashAccountOverviewDetailsList.OnRefreshComplete += VesselCashAccountOverviewDetailsListRefreshComplete;

			CashAccountStatusList = new SpecialisedObservableCollection<LookupViewModel>();

            base.Initialise();
        }

        public override void Refresh(object parameter)
		{
            SetCashAccountStatusList();
            // Start of the current month. On day 17, Date.AddDays(-17 + 1) moves back 16 days to
            // day 1. The kind is set to Unspecified so the value carries no local-time meaning.
            VesselCashAccountMonth = DateTime.SpecifyKind(DateTime.Now.Date.AddDays(-(DateTime.Now.Day) + 1), DateTimeKind.Unspecified);
            if (_vesselIds == null) { _vesselIds = new List<string>(); }
            // Leaves an empty list either way, ready to be refilled below.
            if (_vesselIds != null && _vesselIds.Any()) { _vesselIds.Clear(); }
            // A null parameter, as sent by RefreshScreen, keeps the previous SelectedVessel. A
            // parameter that is not a VesselFilterItem turns it into null through the as cast.
            if (parameter != null)
            {
                SelectedVessel = parameter as VesselFilterItem;
            }
            if (SelectedVessel != null && SelectedVessel.Entity != null)
            {
                HeaderTitle = SelectedVessel.Entity.DisplayText;
                // Falls back to the node type's description when the node has no display text.
                if (string.IsNullOrEmpty(HeaderTitle))
                {
                    HeaderTitle = SelectedVessel.Entity.UserMenuItemType.GetDescription<UserMenuItemType>();
                }
                base.Refresh(SelectedVessel);
            }
            // Clears old rows first, so a node that yields no vessel ids leaves an empty grid
            // rather than stale results.
            if (VesselCashAccountOverviewDetailsList != null && VesselCashAccountOverviewDetailsList.Any()){ VesselCashAccountOverviewDetailsList.Reset(); }
            // Fleet, AreaManager, JvcManager, StatutoryManager and ShipType nodes add no ids. For
            // those nodes no search runs.
            if (SelectedVessel?.Entity != null && SelectedVessel.Entity.UserMenuItemType != UserMenuItemType.Fleet && (SelectedVessel.Entity.UserMenuItemType != UserMenuItemType.AreaManager && SelectedVessel.Entity.UserMenuItemType != UserMenuItemType.JvcManager && SelectedVessel.Entity.UserMenuItemType != UserMenuItemType.StatutoryManager) && !(SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.ShipType))
            {
                // A node with children contributes its children's identifiers. A childless node
                // with Children == null contributes its own identifier. A node whose Children list
                // exists but is empty contributes nothing.
                if (SelectedVessel != null && SelectedVessel.Entity != null && SelectedVessel.Entity.Children != null && SelectedVessel.Entity.Children.Any() && _vesselIds != null)
                {
                    _vesselIds.AddRange(SelectedVessel.Entity.Children.Select(x => x.Identifier).ToList());
                }
                else if (SelectedVessel != null && SelectedVessel.Entity != null && SelectedVessel.Entity.Children == null && !String.IsNullOrWhiteSpace(SelectedVessel.Entity.Identifier) && _vesselIds != null)
                {
                    _vesselIds.Add(SelectedVessel.Entity.Identifier);
                }
            }
            // Searching is skipped entirely when no vessel was resolved.
            if (_vesselIds != null && _vesselIds.Any())
            {
                Search();
            }
        }

        /// <summary>
        /// Re-runs Refresh for the same vessel. This also restores the default status ticks and the
        /// current month, and discards the user's filter changes.
        /// </summary>
        private void RefreshScreen()
        {
            Refresh(null);
        }

        private void VesselCashAccountOverviewDetailsListRefreshComplete()
        {
            if (VesselCashAccountOverviewDetailsList != null && VesselCashAccountOverviewDetailsList.Any())
            {
                VesselCashAccountOverviewDetailsList.SelectedItem = VesselCashAccountOverviewDetailsList.First();
            }
        }

        private void Search()
		{
            if (_request == null) { _request = new VesselCashAccountRequest(); }
            // An empty vessel list is sent as null. The "All Account Status" entry is dropped by
            // its description and unticked entries are dropped too, so nothing ticked gives an
            // empty status list rather than null.
            _request.VesselCashAccountSearchRequest = new VesselCashAccountSearchRequest
            {
                VesselIds = _vesselIds != null && _vesselIds.Any() ? _vesselIds : null,
                Month = VesselCashAccountMonth != null ? VesselCashAccountMonth : null,
                CashAccountStatusList = CashAccountStatusList != null &&
                                        CashAccountStatusList.Any()
                                        ? CashAccountStatusList.Where(y => y.Description != "All Account Status" &&
                                                                           y.IsSelected).Select(x => x.Identifier).ToList()
                                        : null,
            };
            if (VesselCashAccountOverviewDetailsList != null && _request != null)
            {
                VesselCashAccountOverviewDetailsList.SearchRequest = _request;
                VesselCashAccountOverviewDetailsList.Refresh();
                // Selects the first row immediately after Refresh. The OnRefreshComplete handler
                // makes the same selection when the collection reports completion.
                VesselCashAccountOverviewDetailsList.SelectedItem = VesselCashAccountOverviewDetailsList.Any() ? VesselCashAccountOverviewDetailsList.First() : null;
            }
        }

        /// <summary>
        /// Unticks every status, including the All entry, empties the grid and clears the month.
        /// The vessel ids are left untouched, so a later Search still targets the same vessels.
        /// </summary>
        private void Clear()
		{
            //Clear or Reset Cash account Status Multiselect list
            if (CashAccountStatusList != null)
            {
                CashAccountStatusList.ToList().ForEach(x => x.IsSelected = false);
                // Set directly because the per-item unticking above does not update the count
                // itself.
                CashAccountStatusList.SelectedItemCount = 0;
            }
            //Clear Search Grid
            if (VesselCashAccountOverviewDetailsList != null && VesselCashAccountOverviewDetailsList.Any())
            {
                VesselCashAccountOverviewDetailsList.Reset();
            }
            VesselCashAccountMonth = null;
        }
        /// <summary>
        /// Rebuilds the status choices from scratch: one entry per OBAccountStatus value, plus a
        /// leading "All Account Status" entry. NG and IA are ticked by default.
        /// </summary>
        private void SetCashAccountStatusList()
        {
            if (CashAccountStatusList != null && CashAccountStatusList.Any())
            {
                CashAccountStatusList.Reset();
            }
            // Each enum value becomes a Lookup whose Description and Identifier come from the
            // enum's description and key extension methods.
            var cashAccountStatusList = new List<Lookup>(
                        Enum.GetValues(typeof(OBAccountStatus)).OfType<OBAccountStatus>().ToList().Select
                            (x => new Lookup
                            {
                                Description = x.GetDescription<OBAccountStatus>(),
                                Identifier = x.GetKeyValue<OBAccountStatus>()
                            }));
            // The All entry sits at index 0 and has no Identifier. The selection handler
            // recognises it by that blank Identifier, and Search excludes it by its Description.
            cashAccountStatusList.Insert(0, new Lookup
            {
                Description = "All Account Status",
            });
            // Add cash account status actual values to list
            CashAccountStatusList.AddRange(cashAccountStatusList
                .Select(x => new LookupViewModel(x, NavigationContext, OnCashAccountStatusSelectionChanged)).ToList());

            // Set list selection
            if (CashAccountStatusList != null && CashAccountStatusList.Any())
            {
                CashAccountStatusList.Where(y => y.Identifier == OBAccountStatus.NG.GetKeyValue<OBAccountStatus>() ||
                                                 y.Identifier == OBAccountStatus.IA.GetKeyValue<OBAccountStatus>()).ToList().ForEach(x => x.IsSelected = true);
            }
        }

        /// <summary>
        /// Keeps the All entry and the real statuses consistent. Toggling All copies its state to
        /// every other entry. Toggling a real status ticks All only when every real status is
        /// ticked. For example, with three real statuses and two ticked, ticking the third ticks
        /// All, and unticking any one then unticks All.
        /// </summary>
        private void OnCashAccountStatusSelectionChanged(LookupViewModel selectedItem)
        {
            // Select / Unselect all filter selection for Cash Account Status based on user action
            if (!_skipCashAccountStatusSelectionChangedEvent)
            {
                if (selectedItem != null && string.IsNullOrWhiteSpace(selectedItem.Identifier) && CashAccountStatusList != null && CashAccountStatusList.Any(x => !string.IsNullOrWhiteSpace(x.Identifier)))
                {
                    _skipCashAccountStatusSelectionChangedEvent = true;
                    CashAccountStatusList.Where(x => !Equals(x, selectedItem)).ToList().ForEach(x => x.IsSelected = selectedItem.IsSelected);
                    _skipCashAccountStatusSelectionChangedEvent = false;
                }
                else if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.Identifier) && CashAccountStatusList != null && CashAccountStatusList.Any(x => string.IsNullOrWhiteSpace(x.Identifier)))
                {
                    _skipCashAccountStatusSelectionChangedEvent = true;
                    // With no real statuses in the list, All is forced to unticked.
                    CashAccountStatusList.First(x => string.IsNullOrWhiteSpace(x.Identifier)).IsSelected = CashAccountStatusList.Any(x => !string.IsNullOrWhiteSpace(x.Identifier)) ? CashAccountStatusList.Where(x => !string.IsNullOrWhiteSpace(x.Identifier)).All(x => x.IsSelected) : false;
                    _skipCashAccountStatusSelectionChangedEvent = false;
                }

                // Set selected item count
                if (CashAccountStatusList != null)
                {
                    // Only real statuses are counted, so ticking All with three real statuses
                    // gives a count of 3, not 4.
                    CashAccountStatusList.SelectedItemCount = CashAccountStatusList.Count(x => !string.IsNullOrWhiteSpace(x.Identifier) && x.IsSelected);
                }
            }

        }

        /// <summary>
        /// Releases both collections and the vessel ids, and drops the commands so their getters
        /// would build new ones if used again. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselCashAccountOverviewDetailsList != null)
            {
                VesselCashAccountOverviewDetailsList.Cleanup();
                VesselCashAccountOverviewDetailsList = null;
            }

            if (CashAccountStatusList != null)
            {
                CashAccountStatusList.Cleanup();
                CashAccountStatusList = null;
            }

            if (_vesselIds != null)
            {
                _vesselIds.Clear();
                _vesselIds = null;
            }

            SelectedCashAccountStatusList = null;
            SelectedVessel = null;
            _clearCommand = null;
            _searchCommand = null;
            _refreshCommand = null;
            _request = null;
            base.Cleanup();
        }

    }
}

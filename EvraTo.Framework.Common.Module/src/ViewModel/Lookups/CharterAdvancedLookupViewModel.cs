/*
 * Backs an advanced charter search screen opened from a charter lookup. Refresh reads the
 * navigation dictionary the caller sent, creates the result list once, and loads the vessel header
 * in the background to set IsOffshoreVessel. The user fills charter number, port and date
 * criteria, and Search packs them into a CharterSearchRequest on the result list and refreshes it.
 * Save hands the selected row to the callback received in the dictionary and closes. AddCharter
 * and ViewCharter open the charter edit view instead. Each criteria setter that changes a value
 * re-evaluates the commands' enabled state through RaiseCommandChanges.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Menu;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using System.Threading;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class CharterAdvancedLookupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Vessel that searches and the charter edit views are scoped to; filled through VesselId
        /// from the navigation dictionary.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// ID of the lookup that opened this screen, passed on as the parent when adding a charter.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Navigation context of the opening lookup; AddCharter opens the edit view in it, and this
        /// screen closes right after.
        /// </summary>
        private INavigationContext _parentNavigationContext;
        /// <summary>
        /// Copied into every search request that Search builds.
        /// </summary>
        private bool _isAdvancePortPlanning;
        private bool _isOffshoreVessel;

        /// <summary>
        /// Context menu for result rows; its View Charter entry is bound to ViewCommand, so it
        /// follows CanViewCharter.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _masterContextMenu;
        public SpecialisedObservableCollection<MenuItem> MasterContextMenu
        {
            get { return _masterContextMenu; }
            set
            {
                Set(() => MasterContextMenu, ref _masterContextMenu, value);
            }
        }

        /// <summary>
        /// True only when the vessel header loaded and its generic type key matches the offshore
        /// type; it is false with no vessel ID or after a cancelled load.
        /// </summary>
        public bool IsOffshoreVessel
        {
            get { return _isOffshoreVessel; }
            set
            {
                Set(() => IsOffshoreVessel, ref _isOffshoreVessel, value);
            }
        }

        /// <summary>
        /// Call back that is triggered when the selection has been confirmed.
        /// </summary>
        public Action<BaseScrollItem<CharterDetailLookupViewModel>> OnSelectedCompanyChange;

        #region calculated properties

        private DateTime? _dateFrom;
        public DateTime? DateFrom
        {
            get { return _dateFrom; }
            set
            {
                // Set returns true only when the value actually changed, so command states are
                // re-evaluated only on real edits; CanClear depends on all four criteria.
                if (Set(() => DateFrom, ref _dateFrom, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private DateTime? _dateTo;
        public DateTime? DateTo
        {
            get { return _dateTo; }
            set
            {
                if (Set(() => DateTo, ref _dateTo, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _searchChartNumber;
        public string SearchChartNumber
        {
            get { return _searchChartNumber; }
            set
            {
                if (Set(() => SearchChartNumber, ref _searchChartNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _searchPortName;
        public string SearchPortName
        {
            get { return _searchPortName; }
            set
            {
                if (Set(() => SearchPortName, ref _searchPortName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Result list that Search refreshes; Refresh creates it only when it is null, so later
        /// refreshes do not replace it.
        /// </summary>
        private ChartererLookupPreviewViewModel _chartererLookup;
        public ChartererLookupPreviewViewModel CharterList
        {
            get { return _chartererLookup; }
            set { Set(() => CharterList, ref _chartererLookup, value); }
        }

        #endregion
        #region commands

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            // Commands are created on first access, so the null checks in RaiseCommandChanges
            // always find an instance.
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear)); }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // No can-execute predicate is given, so the search command is always enabled, even
            // with empty criteria.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            // Enabled by a module security permission rather than by anything on this screen.
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddCharter, CanAddCharter)); }
        }

        private RelayCommand _viewCommand;
        public RelayCommand ViewCommand
        {
            get { return _viewCommand ?? (_viewCommand = new RelayCommand(ViewCharter, CanViewCharter)); }
        }

        #endregion

        #region constructors
        public CharterAdvancedLookupViewModel()
            : base("Advanced Search", "Advanced Search")
        {

            MasterContextMenu = new SpecialisedObservableCollection<MenuItem>();
            MasterContextMenu.Add(new MenuItem
            {
                Label = "View Charter",
                Command = ViewCommand,
                Icon = new EvraTo.Framework.Common.Model.Icons.ResourceIcon("ViewGeometry")
            });


            // In the designer no navigation happens, so sample data fills the screen instead.
            if (IsInDesignMode)
            {
                GetDesignTimeData();
            }


        }

        /// <summary>
        /// With no vessel ID the server call is skipped, and the flag ends false, as it does after
        /// a cancelled call; other exceptions propagate out of the returned task.
        /// </summary>
        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview result = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // Compares the header's VgtId with the key value EnumsHelper gives for
            // VesselGenericType.OffShore.
            IsOffshoreVessel = result != null && result.VgtId == EnumsHelper.GetKeyValue(VesselGenericType.OffShore);
        }
        #endregion

        /// <summary>
        /// Reads the charter lookup's dictionary (VesselId, SelectedItemChanged, ParentId, IsAdvancePortPlanning,
        /// ParentNavigationContext) and creates the result list that Search fills.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Without a dictionary parameter the earlier values are kept, and only the list
            // creation and header load below run.
            if (parameter is System.Collections.Generic.Dictionary<string, object> navigationParameters)
            {
                VesselId = navigationParameters.ContainsKey("VesselId") ? Convert.ToString(navigationParameters["VesselId"]) : null;
                // A value that is not this exact delegate type becomes null through the as cast,
                // and Save then only closes.
                OnSelectedCompanyChange = navigationParameters.ContainsKey("SelectedItemChanged") ? navigationParameters["SelectedItemChanged"] as Action<BaseScrollItem<CharterDetailLookupViewModel>> : null;
                _parentId = navigationParameters.ContainsKey("ParentId") ? Convert.ToString(navigationParameters["ParentId"]) : null;
                // A missing key yields false; a present key must hold a bool, because it is cast
                // directly.
                IsAdvancePortPlanning = navigationParameters.ContainsKey("IsAdvancePortPlanning") && (bool)navigationParameters["IsAdvancePortPlanning"];
                _parentNavigationContext = navigationParameters.ContainsKey("ParentNavigationContext") ? navigationParameters["ParentNavigationContext"] as INavigationContext : null;
            }
            if (CharterList == null)
            {
                CharterList = new ChartererLookupPreviewViewModel(NavigationContext);
            }
            // Started without awaiting, so Refresh returns at once; the current cancellation token
            // lets the header load be cancelled.
            _ = GetVesselHeaderDetail(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Re-queries can-execute on the commands whose state depends on criteria or selection,
        /// then calls the base implementation.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();

            if (ClearCommand != null)
                ClearCommand.RaiseCanExecuteChanged();

            if (ViewCommand != null)
                ViewCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #region view
        private bool CanViewCharter()
        {
            // The entity check matters because ViewCharter reads SelectedItem.Entity.CharterId.
            return this.CharterList != null && CharterList.SelectedItem != null && CharterList.SelectedItem.Entity != null;
        }

        private void ViewCharter()
        {
            // Opens the selected charter in this screen's context with this screen's ID as parent,
            // and leaves this screen open.
            VMService.ModuleNavigationService.VoyageReporting.OpenAddEditCharterCruiseView(NavigationContext, _vesselId, CharterList.SelectedItem.Entity.CharterId, ID, false);
        }

        #endregion

        #region clear

        private bool CanClear()
        {
            // Enabled when at least one criterion is set. For example, with only DateFrom set this
            // is !(true && true && false && true), which is true.
            return !(string.IsNullOrWhiteSpace(SearchPortName)
                && string.IsNullOrWhiteSpace(SearchChartNumber) && !DateFrom.HasValue && !DateTo.HasValue);

        }
        private void Clear()
        {
            // Each assignment goes through its setter and raises command changes, so the clear
            // command disables itself once all four are empty.
            SearchChartNumber = null;
            SearchPortName = null;
            DateTo = null;
            DateFrom = null;

        }


        #endregion

        #region add

        private bool CanAddCharter()
        {
            // The permission is read from the VoyageReporting module's security key under this
            // fixed identifier each time can-execute is queried.
            var security = VMService.ModuleService.GetSecurityKey("VoyageReporting", "8CE4FDE0-679D-4B08-B068-2DE3CE7A015F");
            return security.Permission;
        }

        private void AddCharter()
        {
            // Opens a new charter (no charter ID) in the parent lookup's context with the parent's
            // ID, then closes this screen.
            VMService.ModuleNavigationService.VoyageReporting.OpenAddEditCharterCruiseView(_parentNavigationContext, _vesselId, null, _parentId, true);
            this.Close();
        }

        #endregion

        #region Search
        protected void Search()
        {
            // Before Refresh has created the list, Search does nothing.
            if (CharterList != null)
            {
                // A new request replaces the old one on each search, joining the typed criteria
                // with the vessel and port-planning flag from the navigation parameters.
                CharterList.SearchRequest = new CharterSearchRequest()
                {
                    CharterNumber = SearchChartNumber,
                    DateFrom = DateFrom,
                    DateTo = DateTo,
                    PortName = SearchPortName,
                    VesselId = _vesselId,
                    IsAdvancePortPlanning = _isAdvancePortPlanning
                };

                CharterList.Refresh();
            }
        }

        /// <summary>
        /// True only when a charter number is entered; port and dates alone do not satisfy it.
        /// </summary>
        protected bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(SearchChartNumber);
        }
        #endregion

        #region Save

        protected void Save()
        {
            // The callback receives the list's current selection, and the screen closes whether or
            // not a callback was supplied.
            if (OnSelectedCompanyChange != null)
            {
                OnSelectedCompanyChange.Invoke(CharterList.SelectedItem);
            }
            Close();
        }

        protected bool CanSave()
        {
            // Save needs a selected row, though not necessarily one with an entity.
            return this.CharterList != null && this.CharterList.SelectedItem != null;
        }
        #endregion Save

        #region design data
        private void GetDesignTimeData()
        {
            // Hooks a design-time navigation context so that the list below can be built without a
            // running shell.
            HookContext(Services.Default.NavigationContext.DesignContext());
            SearchPortName = "Port";
            SearchChartNumber = "Search";

            CharterList = new ChartererLookupPreviewViewModel(NavigationContext);
            CharterList.Add(new BaseScrollItem<CharterDetailLookupViewModel>(new CharterDetailLookupViewModel(new Contracts.Custom.VoyageReporting.CharterDetailLookup
            {
                CharterNumber = "3096/TXTR/VC/100/005",
                CharterStartDate = DateTime.Now,
                CharterEndDate = DateTime.Now,
                StartPortName = "Busan",
                EndPortName = "Sydney",

            }, NavigationContext)));
        }
        #endregion

        /// <summary>
        /// Unlike the Set-based properties, this setter raises PropertyChanged even when the value
        /// is unchanged, and it does not re-evaluate commands.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every assignment; Search reads the backing field when building
        /// its request.
        /// </summary>
        public bool IsAdvancePortPlanning
        {
            get { return _isAdvancePortPlanning; }
            set
            {
                _isAdvancePortPlanning = value;
                RaisePropertyChanged(() => IsAdvancePortPlanning);
            }
        }
    }
}

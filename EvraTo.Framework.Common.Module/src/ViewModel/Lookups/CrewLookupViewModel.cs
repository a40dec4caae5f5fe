/*
 * Backs the crew lookup dialog. Refresh takes the CrewSearchRequest passed in navigation, fills
 * the service-status choices, copies the names and vessel from the request, builds a
 * CrewLookupPreviewViewModel list and runs an initial search. Search writes the name, rank, status
 * and vessel inputs onto the list's filter and refreshes the list. The property setters
 * re-evaluate Search, Clear and Select through RaiseCommandChanges. When a vessel is known,
 * GetVacancyDetails loads its active berth ranks in the background. Select broadcasts the chosen
 * row as a SelectionMessage carrying the parent navigation context ID and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class CrewLookupViewModel : BaseNavigationViewModel
    {
        #region Properties

        private CrewSearchRequest _crewSearchFilter;
        public CrewSearchRequest CrewSearchFilter
        {
            get { return _crewSearchFilter; }
            set
            {
                // These setters act only when Set reports a real change, and then re-query command
                // enablement, because CanSearch, CanClear and CanSelect read these values.
                if (Set(() => CrewSearchFilter, ref _crewSearchFilter, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                if (Set(() => VesselId, ref _vesselId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _selectedRankId;
        public string SelectedRankId
        {
            get { return _selectedRankId; }
            set
            {
                if (Set(() => SelectedRankId, ref _selectedRankId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }        

        private Lookup _selectedServiceStatusId;
        /// <summary>
        /// Holds the whole Lookup entry, not just an id. Search and CanSearch compare its
        /// Identifier with the CrewServiceStatus key values.
        /// </summary>
        public Lookup SelectedServiceStatusId
        {
            get { return _selectedServiceStatusId; }
            set
            {
                if (Set(() => SelectedServiceStatusId, ref _selectedServiceStatusId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _crewFirstName;
        public string CrewFirstName
        {
            get { return _crewFirstName; }
            set
            {
                if (Set(() => CrewFirstName, ref _crewFirstName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _crewLastName;
        public string CrewLastName
        {
            get { return _crewLastName; }
            set
            {
                if (Set(() => CrewLastName, ref _crewLastName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private CrewLookupPreviewViewModel _crewList;
        public CrewLookupPreviewViewModel CrewList
        {
            get { return _crewList; }
            set
            {
                Set(() => CrewList, ref _crewList, value);
            }
        }

        private List<Lookup> _statusType;
        public List<Lookup> StatusType
        {
            get { return _statusType; }
            set
            {
                Set(() => StatusType, ref _statusType, value);
            }
        }

        private List<Lookup> _rankList;
        /// <summary>
        /// Ranks from GetVacancyDetails for the current vessel. It is null when the vessel has none
        /// or the request was cancelled.
        /// </summary>
        public List<Lookup> RankList
        {
            get { return _rankList; }
            set
            {
                Set(() => RankList, ref _rankList, value);
            }
        }

        private bool _isServiceStatusReadOnly;
        /// <summary>
        /// Set in Refresh when the request doesn't fetch planning crew. The status is then pinned
        /// to OnBoard, and Clear neither resets it nor counts it.
        /// </summary>
        public bool IsServiceStatusReadOnly
        {
            get { return _isServiceStatusReadOnly; }
            set { Set(() => IsServiceStatusReadOnly, ref _isServiceStatusReadOnly, value); }
        }

        #endregion

        #region Commands


        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // Built on first access. CanSearch decides enablement, and RaiseCommandChanges
            // re-queries it.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear)); }
        }


        #endregion

        #region Constructor

        public CrewLookupViewModel() : base("Crew Lookup", "Crew Lookup", null)
        {
            ShowTransparentBackground = true;
        }

        #endregion

        #region Overridden Methods

        protected override void Refresh(object parameter)
        {
            // A parameter that isn't a CrewSearchRequest becomes null through the as cast, which
            // skips the filter setup below. A null parameter keeps the current filter.
            if (parameter != null)
            {
                this.CrewSearchFilter = parameter as CrewSearchRequest;
            }

            // Statuses must exist before the filter block, because the OnBoard override below
            // searches StatusType. GetStatus also resets the selection to Planning on every
            // refresh.
            GetStatus();
            if (CrewSearchFilter != null)
            {
                CrewFirstName = CrewSearchFilter.FirstName;
                CrewLastName = CrewSearchFilter.LastName;
                VesselId = CrewSearchFilter.VesselId;
                // Each refresh builds a new list and subscribes to its events. These keep the row
                // preselection and Select enablement in step with the list.
                CrewList = new CrewLookupPreviewViewModel(CrewSearchFilter);
                CrewList.OnRefreshComplete += OnCrewListRefreshComplete;
                CrewList.OnSelectedItemChange += OnSelectedItemChange;
                // A request that excludes planning crew forces OnBoard and locks the choice.
                // Example: with IsFetchPlanning false, the OnBoard entry is selected and
                // IsServiceStatusReadOnly is set, so Clear leaves the status alone.
                if (!CrewSearchFilter.IsFetchPlanning)
                {
                    SelectedServiceStatusId = StatusType.Where(x => x.Identifier == EnumsHelper.GetKeyValue(CrewServiceStatus.OnBoard)).FirstOrDefault();
                    IsServiceStatusReadOnly = true;
                }
            }
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
#pragma warning disable CS4014
                GetVacancyDetails(VesselId);
#pragma warning restore CS4014
            }

            if (SearchCommand != null)
            {
                // Runs the first search straight away with the values just copied in. Search
                // returns early if no list was created.
                SearchCommand.Execute(null);
            }

            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            if (ClearCommand != null)
            {
                ClearCommand.RaiseCanExecuteChanged();
            }
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        private void GetStatus()
        {
            // Builds one Lookup per CrewServiceStatus value, keyed and labelled through
            // EnumsHelper, with Planning as the default selection.
            List<Lookup> crewStatusList = new List<Lookup>();

            foreach (EvraTo.DataServices.Shared.Enumerations.Crew.CrewServiceStatus status in Enum.GetValues(typeof(EvraTo.DataServices.Shared.Enumerations.Crew.CrewServiceStatus)))
            {
                crewStatusList.Add(new Lookup() { Identifier = EnumsHelper.GetKeyValue(status), Description = EnumsHelper.GetDescription(status) });
            }

            StatusType = crewStatusList;
            SelectedServiceStatusId = StatusType.Where(x=>x.Identifier == EnumsHelper.GetKeyValue(CrewServiceStatus.Planning)).FirstOrDefault();
        }

        private async Task GetVacancyDetails(string vesselId)
        {
            // Cancels any earlier rank request through the shared current token before creating a
            // fresh token for this call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<Lookup> result = new List<Lookup>();
            AddIsBusy();
            try
            {
                // On cancellation, result keeps its empty initial list, so RankList ends up null,
                // just as it does for a vessel with no active berth ranks.
                result = await VMService.DataService.CrewingDataserviceAPI.GetVesselActiveBerthRanks(vesselId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                RankList = result;
            }
            else { RankList = null; };
        }

        private void Search()
        {
            if (CrewList == null)
            {
                return;
            }
            // Writes the dialog inputs onto the list's own CrewSearchFilter, then refreshes the
            // list at the end.
            CrewList.CrewSearchFilter.FirstName = this.CrewFirstName;
            CrewList.CrewSearchFilter.LastName = this.CrewLastName;

            // A chosen rank becomes a one-item RankIdList. With no rank, any earlier list is
            // removed so the previous rank filter doesn't linger.
            if (!string.IsNullOrWhiteSpace(SelectedRankId))
            {
               CrewList.CrewSearchFilter.RankIdList = new List<string>{ SelectedRankId };
            }
            else
            {
                if (CrewList != null && CrewList.CrewSearchFilter != null && CrewList.CrewSearchFilter.RankIdList != null)
                {
                    CrewList.CrewSearchFilter.RankIdList = null;
                }
            }

            // Both fetch flags are reset, then set from the status. OnBoard fetches only onboard
            // crew and Planning only planning crew. Any other entry, including the blank Lookup
            // from Clear, sends no ServiceStatus and fetches both.
            CrewList.CrewSearchFilter.IsFetchOnboard = false;
            CrewList.CrewSearchFilter.IsFetchPlanning = false;

            if (SelectedServiceStatusId != null && SelectedServiceStatusId.Identifier == EnumsHelper.GetKeyValue(CrewServiceStatus.OnBoard))
            {
                CrewList.CrewSearchFilter.ServiceStatus = CrewServiceStatus.OnBoard;
                CrewList.CrewSearchFilter.IsFetchOnboard = true;
            }
            else if (SelectedServiceStatusId != null && SelectedServiceStatusId.Identifier == EnumsHelper.GetKeyValue(CrewServiceStatus.Planning))
            {
                CrewList.CrewSearchFilter.ServiceStatus = CrewServiceStatus.Planning;
                CrewList.CrewSearchFilter.IsFetchPlanning = true;
            }
            else
            {
                CrewList.CrewSearchFilter.ServiceStatus = null;
                CrewList.CrewSearchFilter.IsFetchOnboard = true;
                CrewList.CrewSearchFilter.IsFetchPlanning = true;
            }

            CrewList.CrewSearchFilter.VesselId = VesselId;
            // Marks the request as a dialog lookup with advanced lookup on. The inline control's
            // GetItems sets IsCrewAdvancedLookup back to false on its own request.
            CrewList.CrewSearchFilter.IsCrewLookup = true;
            CrewList.CrewSearchFilter.IsCrewAdvancedLookup = true;
            CrewList.Refresh();
        }

        private bool CanSearch()
        {
            // Enabled when a rank is picked, and otherwise unless the status is missing and both
            // names are blank. Example: with no status identifier, blank names and no rank, it
            // returns false; typing a last name enables it.
            return  !((SelectedServiceStatusId == null || SelectedServiceStatusId.Identifier == null) && (string.IsNullOrWhiteSpace(CrewFirstName) && string.IsNullOrWhiteSpace(CrewLastName))) || !string.IsNullOrWhiteSpace(SelectedRankId);
        }

        private void OnSelected()
        {
            if (CanSelect())
            {
                // The message carries the selected row and the parent navigation context ID, or an
                // empty string when there is no parent. The crew lookup control's handler assigns
                // that row as its SelectedItem.
                Messenger.Default.Send(new SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>>(CrewList.SelectedItem, NavigationContext == null || NavigationContext.ParentNavigationContext == null ? string.Empty : this.NavigationContext.ParentNavigationContext.ID, null));
            }
            // The dialog closes even when nothing was selected; in that case no message is sent.
            RaiseCommandChanges();
            Close();
        }

        private bool CanSelect()
        {
            return (CrewList != null && CrewList.SelectedItem != null);
        }
        private bool CanClear()
        {
            // A locked status never counts here, so a dialog opened for onboard crew enables Clear
            // only once a name or rank has been entered.
            return !string.IsNullOrEmpty(CrewFirstName) || !string.IsNullOrEmpty(CrewLastName) || !string.IsNullOrEmpty(SelectedRankId)
                || (!IsServiceStatusReadOnly && SelectedServiceStatusId != null && SelectedServiceStatusId.Identifier != null);
        }


        private void Clear()
        {
            CrewFirstName = string.Empty;
            CrewLastName = string.Empty;
            SelectedRankId = string.Empty;
            if (!IsServiceStatusReadOnly)
            {
                // An editable status is replaced with a new Lookup rather than null.
                SelectedServiceStatusId = new Lookup();
            }
        }
        /// <summary>
        /// A new row selection changes whether Select can run.
        /// </summary>
        private void OnSelectedItemChange()
        {
            RaiseCommandChanges();
        }


        private void OnCrewListRefreshComplete()
        {
            // After each list refresh, preselects the first row whose crew rank equals the
            // request's RankId. When no row matches, SelectedItem becomes null.
            if (CrewSearchFilter != null && CrewSearchFilter.RankId != null && CrewList != null)
            {
                CrewList.SelectedItem = CrewList.FirstOrDefault(x => x.Entity.Rank == CrewSearchFilter.RankId);
            }
        }


        #endregion

        public override void Cleanup()
        {
            // The status and rank lists are cleared before being dropped, and the crew list gets
            // its own Cleanup. The commands are nulled, so the lazy getters would build new ones
            // on the next access.
            _crewSearchFilter = null;
            _selectedServiceStatusId = null;
            if (_statusType != null)
            {
                _statusType.Clear();
                _statusType = null;
            }

            if (_crewList != null)
            {
                _crewList.Cleanup();
                _crewList = null;
            }

            if (_rankList != null)
            {
                _rankList.Clear();
                _rankList = null;
            }

            _searchCommand = null;
            _clearCommand = null;
            _selectCommand = null;
            
            base.Cleanup();
        }
    }
}

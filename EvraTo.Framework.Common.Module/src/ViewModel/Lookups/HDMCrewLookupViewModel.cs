/*
 * Runs a crew search dialog. RefreshAsync reads an OnboardCrewSearchRequest and a parent id from a
 * parameter dictionary, fills the name and vessel fields from that request, and builds the preview
 * list with it. It then loads the rank and department drop-downs in parallel. Search copies the
 * current field values into the list's filter and refreshes the list, and Select broadcasts the
 * list's selected item on the default Messenger with the parent id before closing. Each filter
 * setter and each change in the list's selection re-evaluates whether the Search, Clear and Select
 * commands can run.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// This is the definition view model for the Crew Lookup
    /// </summary>
    public partial class HDMCrewLookupViewModel : BaseNavigationViewModel 
    {
        #region Private Variables

        /// <summary>
        /// Parent id taken from the "ParentId" entry and sent as the context of the selection
        /// message; it stays null if the parameter has no such entry.
        /// </summary>
        private string _contextId;
        /// <summary>
        /// Request passed in as "SharedObject". It supplies the initial field values and the
        /// department to preselect, and it becomes null if the entry holds some other type.
        /// </summary>
        private OnboardCrewSearchRequest _crewSearchFilter;

        /// <summary>
        /// Passed to the rank query and written into the list's filter on each search, so it must
        /// be set before the drop-downs load.
        /// </summary>
        private string _vesselId;
        private Lookup _selectedRankId;
        private Lookup _selectedDepartment;
        private string _crewFirstName;
        private string _crewLastName;
        private HDMCrewLookupPreviewViewModel _crewList;

        private List<Lookup> _rankList;
        private List<Lookup> _departmentList;

        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;
        private RelayCommand _clearCommand;

        #endregion

        #region Public Properties

        public OnboardCrewSearchRequest CrewSearchFilter
        {
            get { return _crewSearchFilter; }
            set
            {
                // Set returns true only when the value actually changed, so the commands are
                // re-evaluated only on a real change.
                if (Set(() => CrewSearchFilter, ref _crewSearchFilter, value))
                {
                    RaiseCommandChanges();
                }

            }
        }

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



        /// <summary>
        /// A single rank, which Search sends to the list as a one-element RankIdList.
        /// </summary>
        public Lookup SelectedRankId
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

        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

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

        /// <summary>
        /// Created only by RefreshAsync when a request was supplied; while it is null, Search
        /// refreshes nothing and Select cannot run.
        /// </summary>
        public HDMCrewLookupPreviewViewModel CrewList
        {
            get { return _crewList; }
            set
            {
                Set(() => CrewList, ref _crewList, value);
            }
        }

        public List<Lookup> RankList
        {
            get { return _rankList; }
            set
            {
                Set(() => RankList, ref _rankList, value);
            }
        }

        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        /// <summary>
        /// Created on first access and kept until Cleanup nulls the field; the next access after
        /// that builds a new command.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        public RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect)); }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear)); }
        }

        #endregion

        #region Constructor

        public HDMCrewLookupViewModel()
            : base("Crew Lookup", "Crew Lookup", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// Starts both drop-down sources as empty lists so bindings have a non-null source before
        /// the service calls return.
        /// </summary>
        protected override void Initialise()
        {
            RankList = new List<Lookup>();
            DepartmentList = new List<Lookup>();
            base.Initialise();
        }

        #region Search

        /// <summary>
        /// The filter has to be written before Refresh so the list queries with the values
        /// currently on screen.
        /// </summary>
        private void Search()
        {
            SetSearchParameters();
            CrewList?.Refresh();
        }

        private void SetSearchParameters()
        {
            // If there is no list or the list has no filter, nothing is written and the search
            // uses whatever the filter already holds.
            if (CrewList?.CrewSearchFilter != null)
            {
                CrewList.CrewSearchFilter.FirstName = CrewFirstName;
                CrewList.CrewSearchFilter.LastName = CrewLastName;
                CrewList.CrewSearchFilter.VesselId = VesselId;
                CrewList.CrewSearchFilter.IsCrewLookup = true;
                CrewList.CrewSearchFilter.IsCrewAdvancedLookup = true;
                CrewList.CrewSearchFilter.DepId = SelectedDepartment != null ? SelectedDepartment.Identifier : null;
                // A new list on every search means clearing the rank also removes it from the
                // query. For example, choosing a rank, searching, then clearing it and searching
                // again sends an empty RankIdList.
                CrewList.CrewSearchFilter.RankIdList = new List<string>();
                if (SelectedRankId != null)
                {
                    CrewList.CrewSearchFilter.RankIdList.Add(SelectedRankId.Identifier);
                }
            }
        }

        private bool CanSearch()
        {
            // At least one criterion is required, and whitespace-only names do not count; a first
            // name of " " with nothing else selected leaves Search disabled, and a vessel id alone
            // never enables it.
            return !string.IsNullOrWhiteSpace(CrewFirstName) || !string.IsNullOrWhiteSpace(CrewLastName) || SelectedRankId != null || SelectedDepartment != null;
        }
        #endregion

        #region Select

        /// <summary>
        /// The message is sent only when an item is selected, but the dialog closes in either case.
        /// </summary>
        private void OnSelected()
        {
            if (CanSelect())
            {
                Messenger.Default.Send(new SelectionMessage<BaseScrollItem<OnboardCrewSearchResponseViewModel>>(CrewList.SelectedItem, _contextId, null));
            }
            RaiseCommandChanges();
            Close();
        }

        private bool CanSelect()
        {
            return CrewList != null && CrewList.SelectedItem != null;
        }

        #endregion

        #region Clear
        private bool CanClear()
        {
            // Uses IsNullOrEmpty rather than IsNullOrWhiteSpace, so a name of " " enables Clear
            // while Search stays disabled.
            return !string.IsNullOrEmpty(CrewFirstName) || !string.IsNullOrEmpty(CrewLastName) || SelectedRankId != null || SelectedDepartment != null;
        }


        /// <summary>
        /// Each setter re-evaluates the commands. VesselId is kept, and the list is not refreshed
        /// until the next search.
        /// </summary>
        private void Clear()
        {
            CrewFirstName = string.Empty;
            CrewLastName = string.Empty;
            SelectedRankId = null;
            SelectedDepartment = null;
        }

        #endregion

        #endregion

        #region Refresh Methods

        public override async Task RefreshAsync(object parameter)
        {
            // If the parameter is not a dictionary, the earlier filter and context id are left
            // unchanged.
            if (parameter is Dictionary<string, object> parameters)
            {
                if (parameters.ContainsKey("SharedObject"))
                {               
                    CrewSearchFilter = parameters["SharedObject"] as OnboardCrewSearchRequest;                    
                }

                // extract the main context id 
                if (parameters.ContainsKey("ParentId"))
                {
                    _contextId = parameters["ParentId"] as string;
                }
            }

            if (CrewSearchFilter != null)
            {
                CrewFirstName = CrewSearchFilter.FirstName;
                CrewLastName = CrewSearchFilter.LastName;
                VesselId = CrewSearchFilter.VesselId;

                // A new list is built on every refresh that has a request, and this view model
                // subscribes to its selection changes so Select is re-enabled.
                CrewList = new HDMCrewLookupPreviewViewModel(base.NavigationContext, CrewSearchFilter);
                CrewList.OnSelectedItemChange += OnSelectedItemChange;
            }

            // Runs after VesselId has been assigned, so the rank query uses the vessel from the
            // request.
            await GetDropDowns();
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Reading each command property creates that command if it does not exist yet, so all
        /// three are re-evaluated before the base notification.
        /// </summary>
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

        /// <summary>
        /// The current cancellation token is released and a new one is created, which both loads
        /// share. The outer busy mark stays until both loads finish, even if one of them throws.
        /// </summary>
        private async Task GetDropDowns()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            try
            {
                // Wait for tasks to complete to update is busy
                await Task.WhenAll(GetRankDetails(token), GetDepartments(token));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Queries departments with IsHotelMaintenance set. A cancellation leaves departments null,
        /// and a null or empty result keeps the previous DepartmentList.
        /// </summary>
        private async Task GetDepartments(CancellationToken cancelToken)
        {
            AddIsBusy();

            List<Lookup> departments = null;

            var deptFilter = new DepartmentFilter()
            {
                IsHotelMaintenance = true
            };

            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (departments != null && departments.Any())
            {
                DepartmentList = departments;
                if (CrewSearchFilter != null && !string.IsNullOrWhiteSpace(CrewSearchFilter.DepId))
                {
                    // Preselects the department whose Identifier equals the request's DepId; if
                    // none matches, SelectedDepartment becomes null.
                    SelectedDepartment = DepartmentList.Where(x => x.Identifier == CrewSearchFilter.DepId).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// The result starts as an empty list, so a cancellation or an empty reply leaves RankList
        /// unchanged. Unlike departments, no rank is preselected from the request.
        /// </summary>
        private async Task GetRankDetails(CancellationToken token)
        {
            List<Lookup> result = new List<Lookup>(); ;
            AddIsBusy();

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesselCrewRanks(_vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                RankList = result;
            }
        }

        #endregion


        /// <summary>
        /// Writes the backing fields directly, bypassing the setters, so no change notifications or
        /// command re-evaluation happen during teardown. The list is unsubscribed before it is
        /// cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            _crewSearchFilter = null;
            
            if (_crewList != null)
            {
                _crewList.OnSelectedItemChange -= OnSelectedItemChange;
                _crewList.Cleanup();
                _crewList = null;
            }

            if (_rankList != null)
            {
                _rankList.Clear();
                _rankList = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            if (_selectedDepartment != null)
            {
                _selectedDepartment = null;
            }

            if (_selectedRankId != null)
            {
                _selectedRankId = null;
            }

            _searchCommand = null;
            _clearCommand = null;
            _selectCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// The list's selection decides whether Select is enabled.
        /// </summary>
        private void OnSelectedItemChange()
        {
            RaiseCommandChanges();
        }

    }
}

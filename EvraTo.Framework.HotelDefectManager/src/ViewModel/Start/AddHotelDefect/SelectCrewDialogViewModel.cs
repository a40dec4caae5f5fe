/*
 * Backs a dialog for choosing crew members to add to a hotel defect work order. Refresh reads the
 * "SelectedCrew" and "VesselId" entries from its parameter dictionary and starts loading the
 * vessel's crew through VesselJSAService.GetCrewForJob. Each loaded crew member is wrapped as a
 * row, and rows already on the work order are disabled so they cannot be picked again. Boolean
 * messages from the default Messenger trigger select-all handling and command requery. AddCommand
 * sends the newly chosen crew entities under the "SelectedCrewMembers" token and closes the
 * dialog, and Cleanup unregisters from the Messenger.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Model.VesselJSA;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    public class SelectCrewDialogViewModel: BaseNavigationViewModel
    {
        #region Properties

        private SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> _crewMemberList;
        public SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> CrewMemberList
        {
            get { return _crewMemberList; }
            set
            {
                Set(() => CrewMemberList, ref _crewMemberList, value);
            }
        }

        /// <summary>
        /// Set at the end of each load to reflect whether any loaded crew member is already on the
        /// work order.
        /// </summary>
        private bool _isSelectAllRecords = false;
        public bool IsSelectAllRecords
        {
            get { return _isSelectAllRecords; }
            set
            {
                if (Set(() => IsSelectAllRecords, ref _isSelectAllRecords, value))
                {
                }
            }
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                // Created lazily on first access; whether it can execute comes from
                // CanAddCrewMember and is re-queried through RaiseCommandChanges.
                return _addCommand = _addCommand ?? new RelayCommand(AddCrewMember, CanAddCrewMember);
            }
        }
        #endregion

        #region Declarations
        /// <summary>
        /// Holds the crew already on the work order when the dialog was opened, and after an add
        /// holds the rows just added.
        /// </summary>
        SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> _selectedCrewMemberList = null;
        Dictionary<string, object> _refreshParameter = null;
        string _vesselId = null;
        #endregion

        #region Constructor
        public SelectCrewDialogViewModel() : base("Add Crew", "Add Crew", null)
        {
            // Any bool sent through the default Messenger reaches SelectionChanged until Cleanup
            // unregisters it.
            Messenger.Default.Register<bool>(this, SelectionChanged);

            if (IsInDesignMode)
            {
                CrewMemberList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(NavigationContext);
                CrewMemberList.ToList().ForEach(x => x.IsSelected = x.IsCrewSelectionEnable = true);
            }
        }
        #endregion

        #region Methods
        protected override void Refresh(object parameter)
        {
            _refreshParameter = parameter as Dictionary<string, object>;
            if (_refreshParameter != null)
            {
                // The indexer throws if either key is missing, while a value of another type
                // becomes null through the as cast.
                _selectedCrewMemberList = _refreshParameter["SelectedCrew"] as SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>;
                _vesselId = _refreshParameter["VesselId"] as string;
            }
            // The list is reset to empty, and a successful load then replaces it with a fresh
            // collection.
            CrewMemberList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(NavigationContext);
            ReleaseCurrentCancelationToken();
            // A fresh token is taken for this load after releasing the current one.
            var cancelToken = GetCurrentCancellationToken();
            var tasks = GetCrewMembers(_vesselId, cancelToken);
            CrewMemberList.ToList().ForEach(x => x.IsSelected = false);
            CrewMemberList.ToList().ForEach(x => x.IsCrewSelectionEnable=true);
        }

        public override void RaiseCommandChanges()
        {
            if(AddCommand!=null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public async Task GetCrewMembers(string vesselId, CancellationToken canceltoken)
        {
            // The busy indicator is paired with RemoveIsBusy in finally, so it is cleared even
            // when the call throws.
            AddIsBusy();
            var result = new List<Contracts.Custom.JobSafetyAnalysis.JSACrewDetail>();
            try
            {
                // A cancelled load is swallowed, leaving result as the empty list, so the existing
                // rows are kept.
                result = await VMService.DataService.VesselJSAService.GetCrewForJob(new GetCrewForJobRequest { VesselId = vesselId, IsTempCrewRequired = false }, canceltoken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty result leaves the current list in place rather than rebuilding it.
            if (result != null && result.Any())
            {
                CrewMemberList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(NavigationContext);
                foreach(var crew in result)
                {
                    // Copies the crew detail into a work order crew entity field by field for the
                    // row view model.
                    HotelDefectWorkOrderCrewList Crew = new HotelDefectWorkOrderCrewList();
                    Crew.CrewId = crew.CrewId;
                    Crew.CrewFirstName = crew.FirstName;
                    Crew.CrewLastName = crew.LastName;
                    Crew.DepartmentName = crew.Department;
                    Crew.DepartmentShortCode = crew.DepartmentShortCode;
                    Crew.DepId = crew.DeptId;
                    Crew.ResponsibleRank = crew.Rank;
                    Crew.ResponsibleRankId = crew.RankId;
                    CrewMemberList.Add(new HotelDefectWorkOrderCrewListViewModel(Crew,NavigationContext,false));
                }
            }

            // Rows are matched by CrewId. For example, if A is already selected and A and B are
            // loaded, A's row is disabled and B stays selectable.
            if(_selectedCrewMemberList!=null)
            {
                foreach(var crew in CrewMemberList)
                {
                    foreach(var Crew in _selectedCrewMemberList)
                    {
                        if(crew.CrewId==Crew.CrewId)
                        {
                            crew.IsCrewSelectionEnable = false;
                        }
                    }
                }
            }
            // True when at least one loaded crew member is already on the work order.
            IsSelectAllRecords = CrewMemberList.Any(x => x.IsCrewSelectionEnable==false);
        }

        private void SelectionChanged(bool IsSelected)
        {
            // A true message unchecks rows that cannot be added, while any message re-queries
            // AddCommand.
            if(IsSelected)
            {
                SelectAllCrewMembers();
            }
            RaiseCommandChanges();
        }

        private bool CanAddCrewMember()
        {
            // Enabled only while at least one row is checked.
            return CrewMemberList != null && CrewMemberList.Any(x => x.IsSelected);
        }

        private void AddCrewMember()
        {
            if (CrewMemberList != null && CrewMemberList.SelectedItems != null && CrewMemberList.SelectedItems.Any())
            {
                // Rows already on the work order are filtered out, so only newly chosen crew are
                // added.
                _selectedCrewMemberList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(CrewMemberList.SelectedItems.Where(x => x.IsCrewSelectionEnable).ToList());
                // Clears the check marks on every row so the dialog holds no stale selection.
                CrewMemberList.ToList().ForEach(x =>
                {
                    x.IsSelected = false;
                    x.IsCrewRemoveCheck = false;
                });
                if(_selectedCrewMemberList!=null && _selectedCrewMemberList.Any())
                {
                    // The newly added rows are disabled and only their entities are sent to
                    // receivers.
                    _selectedCrewMemberList.ToList().ForEach(x => x.IsCrewSelectionEnable = false);
                    SpecialisedObservableCollection<HotelDefectWorkOrderCrewList> crewList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewList>();
                    _selectedCrewMemberList.ToList().ForEach(x => crewList.Add(x.Entity));
                    // Only receivers registered for a crew collection with the
                    // "SelectedCrewMembers" token get this message.
                    Messenger.Default.Send(crewList, "SelectedCrewMembers");
                }
                // The dialog closes whenever something was checked, even if every checked row was
                // filtered out.
                CloseAfterSave();
            }
        }

        private void SelectAllCrewMembers()
        {
            if (CrewMemberList != null && CrewMemberList.Any())
            {
                // Rows that cannot be added are unchecked, so a select-all never picks crew
                // already on the work order.
                CrewMemberList.ToList().ForEach(x => { if (x.IsCrewSelectionEnable==false) { x.IsSelected = false; } });
            }
        }

        public override void Cleanup()
        {
            // Unregistering first stops the Messenger from calling this instance after cleanup.
            Messenger.Default.Unregister<bool>(this, SelectionChanged);
            if (_addCommand != null)
            { _addCommand = null; }
            if(_selectedCrewMemberList!=null)
            { _selectedCrewMemberList = null; }
            if (CrewMemberList != null)
            { CrewMemberList = null; }
            base.Cleanup();
        }
        #endregion
    }
}

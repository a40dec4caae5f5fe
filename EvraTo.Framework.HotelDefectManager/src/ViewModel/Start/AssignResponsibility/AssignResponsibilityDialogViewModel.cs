/*
 * Drives a dialog that assigns one crew member as responsible for a set of hotel defect tasks
 * handed in by the caller. RefreshAsync reads the parameters, loads the hotel-maintenance
 * departments and the vessel's crew-teams setting in parallel, then builds the rank lookup and
 * preselects a department or rank. That setting decides what drives the crew search: department
 * changes when it is off, rank changes when it is on. Picking a crew member copies its ids into
 * SelectedHDMResponsibility, whose property changes re-check the save command. Save copies those
 * ids onto each task, sends them to the service, and on success broadcasts a messenger message and
 * closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AssignResponsibility
{
    public class AssignResponsibilityDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members
        /// <summary>
        /// Set only when every incoming task has the same DepartmentId; used to preselect the
        /// department when crew teams are not applicable.
        /// </summary>
        private string _commonDepartmentId;
        /// <summary>
        /// Comes from the "VesselId" parameter, or an empty string when it is missing; used by both
        /// the configuration request and each crew search request.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Rank passed in by the caller; used only to preselect the rank lookup when crew teams are
        /// applicable.
        /// </summary>
        private SearchCrewRankResponse _crewRankDetail;

        #endregion

        #region Public Properties
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            // Set returns true only when the value actually changes, so re-selecting the same
            // department does not reset the crew selection or re-run the search.
            set { if (Set(() => SelectedDepartment, ref _selectedDepartment, value)) OnSelectedDepartmentChanged(); }
        }

        public AssignHDMResponsibilityViewModel SelectedHDMResponsibility
        {
            get { return _selectedHDMResponsibility; }
            set { Set(() => SelectedHDMResponsibility, ref _selectedHDMResponsibility, value); }
        }

        public List<AssignHDMResponsibility> AssignResponsibilityList
        {
            get { return _assignResponsibilityList; }
            set { Set(() => AssignResponsibilityList, ref _assignResponsibilityList, value); }
        }

        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        /// <summary>
        /// Has no setter; GetConfigurationDetails writes the field and raises the notification
        /// itself.
        /// </summary>
        public bool IsCrewTeamsStructureApplicable
        {
            get { return _isCrewTeamsStructureApplicable; }
        }

        public VesselCrewScrollCollection CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }

        public OnboardCrewSearchResponseViewModel SelectedCrew
        {
            get { return _selectedCrew; }
            set { if (Set(() => SelectedCrew, ref _selectedCrew, value)) OnSelectedCrewChanged(); }
        }

        /// <summary>
        /// Becomes true only after a non-blank department or rank has started a crew search; the
        /// field is written directly, so the handlers raise its notification by hand.
        /// </summary>
        public bool CanUserSelectCrew
        {
            get { return _canUserSelectCrew; }
        }

        public RelayCommand SaveCommand
        {
            // Created on first access; RaiseCanExecuteChanged makes the bound control re-evaluate
            // CanSave.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region Private members
        private List<Lookup> _departmentList;
        private Lookup _selectedDepartment;
        private AssignHDMResponsibilityViewModel _selectedHDMResponsibility;
        private List<AssignHDMResponsibility> _assignResponsibilityList;
        private RankLookupControlViewModel _rankLookup;
        private bool _isCrewTeamsStructureApplicable;
        private bool _canUserSelectCrew = false;
        private VesselCrewScrollCollection _crewList;
        private OnboardCrewSearchResponseViewModel _selectedCrew;
        private RelayCommand _saveCommand;
        #endregion
        #region Constructor
        public AssignResponsibilityDialogViewModel()
        : base(Constant.AssignChangeResponsibility, Constant.AssignChangeResponsibility)
        {
            if (IsInDesignMode)
            {
                return;
            }

        }
        #endregion

        #region Protected Method
        /// <summary>
        /// CrewList must exist before any department or rank change, because both handlers do
        /// nothing while it is null.
        /// </summary>
        protected override void Initialise()
        {
            SelectedHDMResponsibility = new AssignHDMResponsibilityViewModel(NavigationContext);
            CrewList = new VesselCrewScrollCollection(NavigationContext);
        }

        #endregion

        #region Public Method
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first: GetConfigurationDetails reads _vesselId, and the preselection steps
            // below read _commonDepartmentId and _crewRankDetail.
            ExtractParameters(parameter);

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // Both loads share one token; a cancellation is swallowed, leaving the previous
                // department list and crew-teams flag in place, and the method continues with the
                // steps below.
                await Task.WhenAll(GetDepartments(token), GetConfigurationDetails(token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The rank lookup is created here, before SetSelectedRank, which does nothing while
            // _rankLookup is null; both preselections need the crew-teams flag loaded above.
            BindLookUps();
            SetSelectedDepartment();
            SetSelectedRank();
            // The handler is attached only after the preselection, so the field changes made while
            // preselecting do not trigger command re-evaluation through it.
            if (SelectedHDMResponsibility != null)
            {
                SelectedHDMResponsibility.SetStartMarkDirty();
                SelectedHDMResponsibility.PropertyChanged += SelectedHDMResponsibility_PropertyChanged;
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Method      

        /// <summary>
        /// A null selection, or one without an Entity, clears all four ids, which makes CanSave
        /// false unless something else sets a crew id again.
        /// </summary>
        private void OnSelectedCrewChanged()
        {
            if (SelectedHDMResponsibility != null)
            {
                if (_selectedCrew != null && _selectedCrew.Entity != null)
                {
                    SelectedHDMResponsibility.CrwId = _selectedCrew.Entity.CrewId;
                    SelectedHDMResponsibility.RnkId = _selectedCrew.Entity.RankId;
                    SelectedHDMResponsibility.CrwIdTemp= _selectedCrew.Entity.CrewTempId;
                    SelectedHDMResponsibility.DepartmentId = _selectedCrew.Entity.DepId;
                }
                else
                {
                    SelectedHDMResponsibility.CrwId = null;
                    SelectedHDMResponsibility.RnkId = null;
                    SelectedHDMResponsibility.CrwIdTemp = null;
                    SelectedHDMResponsibility.DepartmentId = null;
                }
            }
        }

        /// <summary>
        /// Only acts on vessels without crew teams. It clears the crew choice and the permission
        /// first, so a department with a blank Identifier leaves crew selection disabled and runs
        /// no search.
        /// </summary>
        private void OnSelectedDepartmentChanged()
        {
            if (CrewList != null)
            {
                if (!IsCrewTeamsStructureApplicable) {
                    _canUserSelectCrew = false;
                    SelectedCrew = null;
                    var departmentId = _selectedDepartment?.Identifier;
                    if (!string.IsNullOrWhiteSpace(departmentId))
                    {
                        _canUserSelectCrew = true;
                        // The request carries the department and vessel; the collection loads
                        // pages from it when Refresh is called next.
                        CrewList.SetSearchRequest(new OnboardCrewSearchRequest()
                        {
                            IsFromHotelMaintenance = true,
                            IsTempCrewRequired = true,
                            DepartmentUsedInMarine = false,
                            VesselId = _vesselId,
                            DepId = departmentId,
                            IsCrewLookup=true
                        });
                        CrewList.Refresh();
                    }
                    RaisePropertyChanged(() => CanUserSelectCrew);
                }               
            }
        }
        /// <summary>
        /// Any property change on the responsibility re-checks SaveCommand, so ticking the crew or
        /// dirty state enables or disables Save.
        /// </summary>
        private void SelectedHDMResponsibility_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs obj)
        {
            if (obj != null)
            {
                RaiseCommandChanges();
            }
        }
        private void BindLookUps()
        {
            // SelectedRankChanged is passed as the callback for rank selection changes.
            RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
        }
        /// <summary>
        /// Counterpart of OnSelectedDepartmentChanged for vessels with crew teams: the crew search
        /// is filtered by a one-item rank list instead of a department, and a null item, null
        /// Entity or blank RankId leaves crew selection disabled.
        /// </summary>
        private void SelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedRank) {

            if (CrewList != null)
            {
                if (IsCrewTeamsStructureApplicable)
                {                   
                    _canUserSelectCrew = false;
                    SelectedCrew = null;
                    var rankId = selectedRank != null && selectedRank.Entity != null ? selectedRank.Entity.RankId : null;
                    if (!string.IsNullOrWhiteSpace(rankId))
                    {
                        _canUserSelectCrew = true;
                        CrewList.SetSearchRequest(new OnboardCrewSearchRequest()
                        {
                            IsFromHotelMaintenance = true,
                            IsTempCrewRequired = true,
                            DepartmentUsedInMarine = false,
                            VesselId = _vesselId,
                            RankIdList = new List<string>() { rankId }
                        });
                        CrewList.Refresh();
                    }
                    RaisePropertyChanged(() => CanUserSelectCrew);
                }
            }
        }
        /// <summary>
        /// DepartmentList is replaced only when at least one department comes back; a cancelled,
        /// null or empty result keeps the previous list.
        /// </summary>
        private async Task GetDepartments(CancellationToken token)
        {
            List<Lookup> departments = null;
            DepartmentFilter deptFilter = new DepartmentFilter() { IsHotelMaintenance = true };
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, token);
            }
            catch (OperationCanceledException) { }

            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
            }
        }

        private void SetSelectedDepartment()
        {
            // Setting SelectedDepartment here runs OnSelectedDepartmentChanged, which starts the
            // crew search for that department. The department must be present in the loaded list,
            // otherwise nothing is preselected.
            if (!IsCrewTeamsStructureApplicable && !string.IsNullOrWhiteSpace(_commonDepartmentId) && _departmentList != null && _departmentList.Any(department => department.Identifier == this._commonDepartmentId))
            {
                this.SelectedDepartment = _departmentList.FirstOrDefault(department => department.Identifier == this._commonDepartmentId);

            }
        }
        private void SetSelectedRank()
        {
            if(IsCrewTeamsStructureApplicable && _rankLookup!=null && _crewRankDetail !=null && !string.IsNullOrWhiteSpace(_crewRankDetail.RankId))
            {
                // The incoming rank is wrapped as a scroll item so it can be set as the lookup's
                // selection.
                _rankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(_crewRankDetail, NavigationContext);
               
            }
        }
        /// <summary>
        /// A parameter that is not a Dictionary&lt;string, object&gt; leaves all state unchanged.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;
                // Rebuilt on each call, so tasks from an earlier refresh are not kept.
                AssignResponsibilityList = new List<AssignHDMResponsibility>();
                List<AssignHDMResponsibility> lstSelectedTask = new List<AssignHDMResponsibility>();

                _vesselId = parameters.ContainsKey("VesselId") ? parameters["VesselId"] as string : "";
                lstSelectedTask = parameters.ContainsKey("DefectTaskId") ? parameters["DefectTaskId"] as List<AssignHDMResponsibility> : null;
                if (lstSelectedTask != null && lstSelectedTask.Any())
                {
                    // Only HdwId and DepartmentId are copied into new objects, so Save later
                    // writes the crew ids onto these copies and not onto the caller's list items.
                    lstSelectedTask.ForEach(x => AssignResponsibilityList.Add(new AssignHDMResponsibility
                    {
                        HdwId = x.HdwId,
                        DepartmentId = x.DepartmentId
                    }));
                    // For example, departments A, A, A give one distinct value and set A as
                    // common; A, B give two and leave _commonDepartmentId unchanged.
                    if (lstSelectedTask.Select(id => id.DepartmentId).Distinct().Count() == 1)
                    {
                        _commonDepartmentId = lstSelectedTask.FirstOrDefault().DepartmentId;
                    }
                }
                _crewRankDetail = parameters.ContainsKey("CrewRankDetail") ? parameters["CrewRankDetail"] as SearchCrewRankResponse : null;
            }


        }

        private bool CanSave()
        {
            // Needs a responsibility marked dirty and either a regular crew id or a temporary crew
            // id; a rank or department alone is not enough.
            return SelectedHDMResponsibility != null && SelectedHDMResponsibility.IsDirty && (!string.IsNullOrWhiteSpace(SelectedHDMResponsibility.CrwId) || !string.IsNullOrWhiteSpace(SelectedHDMResponsibility.CrwIdTemp));
        }
        private void Save()
        {
            // Nothing is copied or sent when validation fails.
            var result = this.Validate();
            if (result)
            {
                if (AssignResponsibilityList != null && AssignResponsibilityList.Any() && SelectedHDMResponsibility != null)
                {
                    // Every task receives the same crew, rank, temporary crew and department ids,
                    // replacing the DepartmentId copied in ExtractParameters.
                    AssignResponsibilityList.ForEach(x =>
                    {
                        x.CrwId = SelectedHDMResponsibility.CrwId;
                        x.RnkId = SelectedHDMResponsibility.RnkId;
                        x.CrwIdTemp= SelectedHDMResponsibility.CrwIdTemp;
                        x.DepartmentId = SelectedHDMResponsibility.DepartmentId;
                    });
                }
                // The task is not awaited, so Save returns before the service responds; busy state
                // and the outcome are handled inside SaveResponsibilityAsync.
                var task = SaveResponsibilityAsync();
            }
        }

        /// <summary>
        /// Cancels any running operation and uses a fresh token. Only a response with
        /// OperationSuccess shows the alert, sends true with the "ResponsibilityChange" token and
        /// closes the dialog; a cancelled call, a null response or a failed operation leaves the
        /// dialog open without a message.
        /// </summary>
        private async Task SaveResponsibilityAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                // The whole task list goes to the service in one call.
                response = await VMService.DataService.VesselHDMService.AssignResponsibilityToDefect (AssignResponsibilityList,true,token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();              
            }
            if (response != null)
            {
                if (response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Responsibility assigned successfully.");
                    Messenger.Default.Send(true, "ResponsibilityChange");
                    CloseAfterSave();
                }                
            }            
        }

        private async Task GetConfigurationDetails(CancellationToken token )
        {
            List<VesselSpecificAttribute> response = null;
            var request = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.IsCrewTeamsApplicable };
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest() { VesselId= _vesselId,AttributeType=request}, token);
            }
            catch (OperationCanceledException) { }
            if (response != null)
            {
                // Parsed as (attribute present && ValueBit has a value) ? ValueBit.Value : false.
                // A missing attribute or a null ValueBit gives false; a ValueBit of true gives
                // true. A null response leaves the previous value.
                _isCrewTeamsStructureApplicable = response.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.IsCrewTeamsApplicable.GetKeyValue()) && response.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.IsCrewTeamsApplicable.GetKeyValue()).ValueBit.HasValue ? response.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.IsCrewTeamsApplicable.GetKeyValue()).ValueBit.Value : false;
                RaisePropertyChanged(() => this.IsCrewTeamsStructureApplicable);

            }
        }


        #endregion

        #region Cleanup
        /// <summary>
        /// The event handler is detached before the responsibility is cleaned up and released; each
        /// owned lookup, collection and selected crew is then cleaned up before its field is
        /// nulled.
        /// </summary>
        public override void Cleanup()
        {
            #region Selected ViewModel
            if (SelectedHDMResponsibility != null)
            {
                SelectedHDMResponsibility.PropertyChanged -= SelectedHDMResponsibility_PropertyChanged;
                SelectedHDMResponsibility.Cleanup();
                SelectedHDMResponsibility = null;
            }
            #endregion
            if (AssignResponsibilityList != null)
            {
                AssignResponsibilityList.Clear();
                AssignResponsibilityList = null;
            }
            if (_rankLookup != null)
            {
                _rankLookup.Cleanup();
                _rankLookup = null;
            }
            if (_crewList != null)
            {
                _crewList.Cleanup();
                _crewList = null;
            }
            if (_selectedCrew != null)
            {
                _selectedCrew.Cleanup();
                _selectedCrew = null;
            }
           
            _saveCommand = null;
            _crewRankDetail = null;
            base.Cleanup();
        }
        #endregion
    }
}

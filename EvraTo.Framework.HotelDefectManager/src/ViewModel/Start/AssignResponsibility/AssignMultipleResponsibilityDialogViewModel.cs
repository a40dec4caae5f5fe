/*
 * Assigns one crew member as the responsible person for several selected hotel defects in a single
 * dialog. RefreshAsync reads the navigation parameters, loads the hotel-maintenance departments,
 * the vessel's crew-teams setting and the vessel header in parallel, and then builds the rank
 * lookup. That setting decides which filter drives the crew list: the department choice when it is
 * false, the rank choice when it is true. Picking a crew copies its ids into
 * SelectedHDMResponsibility. Save copies those ids onto every per-defect entry, sends them in one
 * service call, and on success alerts, broadcasts "ResponsibilityChange" and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using HotelDefectWorkBasketResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AssignResponsibility
{
    public class AssignMultipleResponsibilityDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set in ExtractParameters only when every selected defect carries the same department id;
        /// otherwise it keeps whatever value it already had.
        /// </summary>
        private string _commonDepartmentId;
        private string _vesselId;
        private SearchCrewRankResponse _crewRankDetail;
        private List<HotelDefectWorkBasketResponse> _selectedDefectList;
        private List<Lookup> _departmentList;
        private Lookup _selectedDepartment;
        private AssignHDMResponsibilityViewModel _selectedHDMResponsibility;
        /// <summary>
        /// Has no public setter, so code that changes it must raise CanUserSelectCrew itself, as
        /// both filter handlers do.
        /// </summary>
        private bool _canUserSelectCrew = false;
        /// <summary>
        /// One entry per selected defect, built in ExtractParameters; the crew fields on each entry
        /// are filled only at save time.
        /// </summary>
        private List<AssignHDMResponsibility> _assignResponsibilityList;
        private RankLookupControlViewModel _rankLookup;
        private bool _isCrewTeamsStructureApplicable;
        private VesselCrewScrollCollection _crewList;
        private OnboardCrewSearchResponseViewModel _selectedCrew;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<HotelDefectWorkBasketResponseViewModel> _defectWorkOrderList;


        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }
        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                // Set returns false when the same value is assigned again, so the crew list is
                // reset and reloaded only on a real change.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    OnSelectedDepartmentChanged();
                }
            }
        }

        public AssignHDMResponsibilityViewModel SelectedHDMResponsibility
        {
            get
            {
                return _selectedHDMResponsibility;
            }
            set
            {
                Set(() => SelectedHDMResponsibility, ref _selectedHDMResponsibility, value);
            }
        }

        public List<AssignHDMResponsibility> AssignResponsibilityList
        {
            get { return _assignResponsibilityList; }
            set { Set(() => AssignResponsibilityList, ref _assignResponsibilityList, value); }
        }
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }
        /// <summary>
        /// Read-only; GetConfigurationDetails fills the field and raises the notification itself.
        /// </summary>
        public bool IsCrewTeamsStructureApplicable
        {
            get
            {
                return _isCrewTeamsStructureApplicable;
            }
        }
        public VesselCrewScrollCollection CrewList
        {
            get
            {
                return _crewList;
            }
            set
            {
                Set(() => CrewList, ref _crewList, value);
            }
        }
        public OnboardCrewSearchResponseViewModel SelectedCrew
        {
            get
            {
                return _selectedCrew;
            }
            set
            {
                // Clearing the crew also clears the crew, rank, temp-crew and department ids on
                // SelectedHDMResponsibility through OnSelectedCrewChanged.
                if (Set(() => SelectedCrew, ref _selectedCrew, value))
                {
                    OnSelectedCrewChanged();
                }
            }
        }

        public bool CanUserSelectCrew
        {
            get
            {
                return _canUserSelectCrew;
            }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<HotelDefectWorkBasketResponseViewModel> DefectWorkOrderList
        {
            get { return _defectWorkOrderList; }
            set { Set(() => DefectWorkOrderList, ref _defectWorkOrderList, value); }
        }
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created lazily on first access; CanSave is re-evaluated whenever RaiseCommandChanges
            // calls RaiseCanExecuteChanged.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public AssignMultipleResponsibilityDialogViewModel() : base(EvraTo.Framework.Common.Constant.AssignChangeResponsibility, EvraTo.Framework.Common.Constant.AssignChangeResponsibility)
        {
        }

        /// <summary>
        /// Runs before RefreshAsync, so the responsibility and crew list exist when the filter
        /// handlers and PropertyChanged wiring later use them.
        /// </summary>
        protected override void Initialise()
        {
            // Init sub view models
            SelectedHDMResponsibility = new AssignHDMResponsibilityViewModel(NavigationContext, false);
            CrewList = new VesselCrewScrollCollection(NavigationContext);
        }

        public async override Task RefreshAsync(object parameter)
        {
            // Parameters are read first because the vessel id they set is needed by all three
            // loads below.
            ExtractParameters(parameter);
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // The three loads run concurrently. A cancellation is swallowed here, so the
                // method still goes on to build the lookups with whatever data arrived.
                await Task.WhenAll(GetDepartments(token), GetConfigurationDetails(token), SetVesselHeaderDetailAsync(_vesselId));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Built after the configuration load, so SelectedRankChanged sees the vessel's actual
            // crew-teams setting when the rank lookup reports a selection.
            BindLookUps();

            // control dirtyness
            if (SelectedHDMResponsibility != null)
            {
                // CanSave requires IsDirty, so the dirty tracking is started only after loading.
                // Each later property change of the responsibility then re-evaluates SaveCommand
                // through the handler attached next.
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

        private void OnSelectedCrewChanged()
        {
            // assign values

            if (SelectedHDMResponsibility != null)
            {
                // A crew item without an Entity is treated the same as no crew, so the
                // responsibility ids end up null and CanSave returns false.
                if (_selectedCrew != null && _selectedCrew.Entity != null)
                {
                    SelectedHDMResponsibility.CrwId = _selectedCrew.Entity.CrewId;
                    SelectedHDMResponsibility.RnkId = _selectedCrew.Entity.RankId;
                    SelectedHDMResponsibility.CrwIdTemp = _selectedCrew.Entity.CrewTempId;
                    // The responsibility's department comes from the crew's own department, not
                    // from the department filter that was used to find the crew.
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

        private void OnSelectedDepartmentChanged()
        {

            // Department filtering applies only when crew teams are not used; SelectedRankChanged
            // handles the opposite case. When CrewList is null, nothing happens, not even a
            // notification.
            if (CrewList != null && !IsCrewTeamsStructureApplicable)
            {
                // Crew selection stays disabled and any chosen crew is dropped until a non-blank
                // department is known. Choosing an empty department therefore leaves no crew
                // selectable.
                _canUserSelectCrew = false;

                SelectedCrew = null;
                string departmentId = _selectedDepartment != null ? _selectedDepartment.Identifier : null;
                if (!string.IsNullOrWhiteSpace(departmentId))
                {
                    // update
                    _canUserSelectCrew = true;
                    // The department-mode search filters by vessel and department and includes
                    // temporary crew.
                    CrewList.SetSearchRequest(new OnboardCrewSearchRequest()
                    {
                        IsFromHotelMaintenance = true,
                        IsTempCrewRequired = true,
                        DepartmentUsedInMarine = false,
                        VesselId = this._vesselId,
                        DepId = departmentId,
                        IsCrewLookup = true
                    });

                    CrewList.Refresh();
                }

                RaisePropertyChanged(() => CanUserSelectCrew);
            }

        }

        private void SelectedHDMResponsibility_PropertyChanged(object sender, PropertyChangedEventArgs obj)
        {
            // Every property change of the responsibility, whatever its name, re-evaluates the
            // save command.
            if (obj !=null)
            {
                RaiseCommandChanges();
            }
        }

        private void BindLookUps()
        {
            // The lookup reports selections through SelectedRankChanged. A new instance is created
            // on each refresh, and the previous one is replaced without being cleaned up here.
            RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
        }

        private void SelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedRank)
        {
            // Mirrors OnSelectedDepartmentChanged for vessels that use crew teams: the rank choice
            // replaces the department choice as the crew filter.
            if (CrewList != null && IsCrewTeamsStructureApplicable)
            {
                _canUserSelectCrew = false;
                SelectedCrew = null;

                // A null item, a null entity or a blank RankId all count as no rank, which leaves
                // crew selection disabled.
                string rankId = selectedRank != null && selectedRank.Entity != null ? selectedRank.Entity.RankId : null;
                if (!string.IsNullOrWhiteSpace(rankId))
                {
                    // update
                    _canUserSelectCrew = true;
                    // Unlike department mode, this search filters by a one-element RankIdList and
                    // sets neither DepId nor IsCrewLookup.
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


        private async Task GetDepartments(CancellationToken token)
        {
            List<Lookup> departments = null;
            DepartmentFilter deptFilter = new DepartmentFilter()
            {
                IsHotelMaintenance = true
            };

            try
            {
                // On cancellation departments stays null. A null or empty result leaves
                // DepartmentList unchanged rather than clearing it.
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
            if (!IsCrewTeamsStructureApplicable && !string.IsNullOrWhiteSpace(_commonDepartmentId) 
                && _departmentList != null && _departmentList.Any(department => department.Identifier == _commonDepartmentId))
            {
                SelectedDepartment = _departmentList.FirstOrDefault(department => department.Identifier == _commonDepartmentId);
            }
        }

        private void SetSelectedRank()
        {
            if (IsCrewTeamsStructureApplicable && _rankLookup != null && _crewRankDetail != null && !string.IsNullOrWhiteSpace(_crewRankDetail.RankId))
            {
                _rankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(_crewRankDetail, NavigationContext);
            }
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type leaves all the previous state untouched.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                // Recreated on every refresh, so the entries from an earlier call are dropped
                // rather than merged.
                AssignResponsibilityList = new List<AssignHDMResponsibility>();

                // A missing key gives an empty vessel id. A value that is not a string gives null
                // through the `as` cast.
                _vesselId = parameters.ContainsKey("VesselId") ? parameters["VesselId"] as string : "";
                _selectedDefectList = parameters.ContainsKey("DefectTaskId") ? parameters["DefectTaskId"] as List<HotelDefectWorkBasketResponse> : null;
                if(_selectedDefectList!=null && _selectedDefectList.Any())
                {
                    // Each defect is wrapped for display; the raw list is kept separately to build
                    // the save entries.
                    DefectWorkOrderList = new List<HotelDefectWorkBasketResponseViewModel>(_selectedDefectList.Select(x => new HotelDefectWorkBasketResponseViewModel(x, NavigationContext)));
                    _selectedDefectList.ForEach(x => AssignResponsibilityList.Add(new AssignHDMResponsibility() { HdwId = x.HdwId, DepartmentId = x.DepartmentId }));
                    // For example, departments D1, D1, D1 give one distinct value, so
                    // _commonDepartmentId becomes D1. Departments D1, D2 give two distinct values,
                    // so it stays unchanged. A null department counts as a value too, so all-null
                    // defects set it to null.
                    if (_selectedDefectList.Select(id => id.DepartmentId).Distinct().Count() == 1)
                    {
                        _commonDepartmentId = _selectedDefectList.FirstOrDefault().DepartmentId;
                    }

                }
                // Read even when no defects were passed.
                _crewRankDetail = parameters.ContainsKey("CrewRankDetail") ? parameters["CrewRankDetail"] as SearchCrewRankResponse : null;
            }
        }

        private bool CanSave()
        {
            // Saving needs a changed responsibility with either a permanent or a temporary crew
            // id; a rank alone is not enough.
            return SelectedHDMResponsibility != null && SelectedHDMResponsibility.IsDirty
              && (!string.IsNullOrWhiteSpace(SelectedHDMResponsibility.CrwId) || !string.IsNullOrWhiteSpace(SelectedHDMResponsibility.CrwIdTemp));
        }
        private void Save()
        {
            if (Validate())
            {
              
                // Every defect gets the same crew, rank, temp-crew and department ids. Each
                // defect's original DepartmentId is overwritten with the crew's department, so a
                // defect in D1 assigned to crew from D2 is saved with D2.
                if (AssignResponsibilityList != null && AssignResponsibilityList.Any() && SelectedHDMResponsibility != null)
                {
                   
                    AssignResponsibilityList.ForEach(x =>
                    {
                        x.CrwId = SelectedHDMResponsibility.CrwId;
                        x.RnkId = SelectedHDMResponsibility.RnkId;
                        x.CrwIdTemp = SelectedHDMResponsibility.CrwIdTemp;
                        x.DepartmentId = SelectedHDMResponsibility.DepartmentId;
                    }
                     );
                }
                // The task is not awaited, so Save returns at once. The busy state and the closing
                // of the dialog are handled inside SaveResponsibilityAsync.
                var task = SaveResponsibilityAsync();
               
            }
        }
        private async Task SaveResponsibilityAsync()
        {
            // The previous token is released before a new one is created, so this call is
            // cancelled independently of any earlier load.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
           
            UpdateResponse<bool> response = null;

            AddIsBusy();
            try
            {
                // All entries go in one request rather than one call per defect.
                response = await VMService.DataService.VesselHDMService.AssignResponsibilityToDefect(AssignResponsibilityList, true, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // On cancellation or an unsuccessful response the dialog stays open and no message is
            // shown.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Access, "Responsibility assigned successfully.");
                // Sent with the "ResponsibilityChange" token, so only recipients registered for a
                // bool with that token receive it.
                Messenger.Default.Send<bool>(true, "ResponsibilityChange");
                CloseAfterSave();
               
            }
        }
        private async Task GetConfigurationDetails(CancellationToken token)
        {
            List<VesselSpecificAttribute> response = null;
            List<VesselSpecificAttributeType> request = new List<VesselSpecificAttributeType>()
                {
                    VesselSpecificAttributeType.IsCrewTeamsStructureApplicable
                };
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new Framework.Common.Model.VesselDetails.GetVesselSpecificAttributesRequest()
                {
                    VesselId = this._vesselId,
                    AttributeType = request
                }, token);
            }
            catch (OperationCanceledException) { }

            if (response != null)
            {
                // The flag is true only when an attribute with the IsCrewTeamsStructureApplicable
                // lookup code exists and its ValueBit is set to true. A missing attribute or a
                // null ValueBit gives false. A null response (for example after cancellation)
                // leaves the previous value unchanged.
                _isCrewTeamsStructureApplicable = response.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsCrewTeamsStructureApplicable)) && response.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsCrewTeamsStructureApplicable)).ValueBit.HasValue ?
               response.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsCrewTeamsStructureApplicable)).ValueBit.Value : false;
                RaisePropertyChanged(() => IsCrewTeamsStructureApplicable);
            }
        }

        private async Task SetVesselHeaderDetailAsync(string vesselId)
        {
            // Created once and reused on later refreshes; only its vessel id is updated.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }


        /// <summary>
        /// The handler is detached before the responsibility is cleaned up and released, so no
        /// further change can reach RaiseCommandChanges.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedHDMResponsibility != null)
            {
                SelectedHDMResponsibility.PropertyChanged -= SelectedHDMResponsibility_PropertyChanged;
                SelectedHDMResponsibility.Cleanup();
                SelectedHDMResponsibility = null;
            }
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
            // The backing field is cleared directly, which bypasses the SelectedCrew setter and so
            // never triggers OnSelectedCrewChanged on the already-released responsibility.
            if (_selectedCrew != null)
            {
                _selectedCrew.Cleanup();
                _selectedCrew = null;

            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if(_selectedDefectList !=null)
            {
                _selectedDefectList = null;
            }
            if (_defectWorkOrderList != null)
            {
                _defectWorkOrderList = null;
            }
            // Dropping the cached command means a later SaveCommand access builds a fresh
            // RelayCommand.
            _saveCommand = null;
            _crewRankDetail = null;
            base.Cleanup();
        }
    }
}

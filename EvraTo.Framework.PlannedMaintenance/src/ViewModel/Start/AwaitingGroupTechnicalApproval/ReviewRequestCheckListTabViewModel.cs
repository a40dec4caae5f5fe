/*
 * Runs a checklist tab for the group technical approval stage that holds a job checklist and the
 * vessels mapped to a request or job. The constructor wraps the checklist response, and Refresh
 * rebuilds the vessel list by fetching mapped vessels page by page from the marine API. Mapping
 * opens a shared vessel mapping dialog whose save callback adds vessels. Unmapping asks for
 * confirmation before removing the selected vessel's entries. Selection changes and list edits
 * requery both commands and notify the owner, and PmsValidate combines the checklist's own
 * validation with rules on unanswered questions and mapped vessels.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Shared;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel.Generated;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class ReviewRequestCheckListTabViewModel : TabItemViewModel
    {
        #region  Private Members
        /// <summary>
        /// Created on the first refresh and only cleared on later ones; Cleanup sets it to null.
        /// </summary>
        private SpecialisedObservableCollection<MarineVesselDetailResponseViewModel> _vesselList;
        private PMSJobCheckListResponseViewModel _pmsJobCheckListResponse;
        /// <summary>
        /// Counts only entries not flagged IsDeleted, and is updated by SetVesselMapCount after a
        /// selection change or an unmap, not after a fetch or a map.
        /// </summary>
        private int _vesselListCount;
        private RelayCommand _mapVesselCommand;
        private RelayCommand _unmapVesselCommand;
        #endregion

        #region  Public Members
        /// <summary>
        /// Invoked at the end of RaiseCommandChange, after both commands have been requeried.
        /// </summary>
        public Action OnRaiseActionChange { get; set; }
        /// <summary>
        /// When blank, the vessel lookup uses _jobId with the audit and draft source type;
        /// otherwise it uses this id with the inspection and repair source type. It is also stamped
        /// as SourceId on vessels added through the mapping dialog.
        /// </summary>
        public string _requestId { get; set; }
        public string _vesselId { get; set; }
        public string _jobId { get; set; }
        public SpecialisedObservableCollection<MarineVesselDetailResponseViewModel> VesselList { get { return _vesselList; } set { Set(() => VesselList, ref _vesselList, value); } }
        public PMSJobCheckListResponseViewModel PmsJobCheckListResonse { get { return _pmsJobCheckListResponse; } set { Set(() => PmsJobCheckListResonse, ref _pmsJobCheckListResponse, value); } }
        public int VesselListCount { get { return _vesselListCount; } set { Set(() => VesselListCount, ref _vesselListCount, value); } }
        private bool _isInViewMode;
        public bool IsInViewMode { get { return _isInViewMode; } set { Set(() => IsInViewMode, ref _isInViewMode, value); } }
        #region  Command Property

        /// <summary>
        /// Created lazily and cached; RaiseCommandChange requeries it only once it exists, so
        /// notifying never forces its creation.
        /// </summary>
        public RelayCommand MapVesselCommand
        {
            get
            {
                if (_mapVesselCommand == null)
                    return _mapVesselCommand = new RelayCommand(MapVessels, CanMapVessel);
                else
                    return _mapVesselCommand;
            }
        }


        public RelayCommand UnMapVesselCommand
        {
            get
            {
                if (_unmapVesselCommand == null)
                    return _unmapVesselCommand = new RelayCommand(UnMapVessels, CanUnMapVessel);
                else
                    return _unmapVesselCommand;
            }
        }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// The base call names the tab "CheckList"; the vessel list stays null until Refresh runs.
        /// </summary>
        public ReviewRequestCheckListTabViewModel(INavigationContext navigationContext, PMSJobCheckListResponse response, bool isSelected, string requestId, string vesselId, string jobId, bool isInViewMode = false)
            : base(navigationContext, "CheckList", true, isSelected)
        {
            _requestId = requestId;
            _vesselId = vesselId;
            _jobId = jobId;
            // The field is written directly and the change raised explicitly, so a notification
            // goes out even for the default false, which Set would skip as unchanged.
            _isInViewMode = isInViewMode;
            RaisePropertyChanged(() => IsInViewMode);
            // A null response leaves PmsJobCheckListResonse null, which makes PmsValidate return
            // false.
            InitPmsJobCheckListResonse(response);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Only the vessel list is reloaded; the checklist keeps the response given to the
        /// constructor.
        /// </summary>
        public override void Refresh(object parameter)
        {
            InitVesselList();
        }
        #endregion

        #region Private Methods
        private void InitPmsJobCheckListResonse(PMSJobCheckListResponse response)
        {
            if (response != null)
            {
                // Checklist edits call back into RaiseCommandChange, so the tab's commands and the
                // owner are requeried on them too.
                PmsJobCheckListResonse = new PMSJobCheckListResponseViewModel(response, NavigationContext, false) { OnRaiseCommandChanged = RaiseCommandChange };
                this.PmsJobCheckListResonse.SetStartMarkDirty();
            }
        }
        private void InitVesselList()
        {
            // The collection is created only once and is emptied on later refreshes before the
            // fetched vessels are added.
            if (VesselList == null)
                VesselList = new SpecialisedObservableCollection<MarineVesselDetailResponseViewModel>();
            else
                VesselList.Clear();
            VesselList.OnSelectedItemChanged = OnSelectedItemChanged;
            // The fetch is not awaited, so Refresh returns before any vessel arrives; the busy
            // indicator covers the wait.
            var result = RefreshVesselList();
        }
        private async System.Threading.Tasks.Task RefreshVesselList()
        {
            // Stays null until the first non-empty page supplies the server's page count.
            int? totalPages = null;

            PagedRequest pageRequest = new PagedRequest() { PageNumber = 1 };
            MarineVesselDetailRequest searchRequest = new MarineVesselDetailRequest()
            {
                SourceTypeId = string.IsNullOrWhiteSpace(_requestId) ? EnumsHelper.GetKeyValue<MarineVesselMapping>(MarineVesselMapping.PMSAuditAndDraftJobs) :
                        EnumsHelper.GetKeyValue<MarineVesselMapping>(MarineVesselMapping.PMSOperationToolInspectionRepair),
                SourceId = string.IsNullOrWhiteSpace(_requestId) ? _jobId : _requestId,
                FetchOnlySelected = true,
                PagedRequest = pageRequest
            };

            // The token is checked between pages and passed to each call; a cancellation surfaces
            // as OperationCanceledException and is swallowed below.
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // Example: with TotalPages 3, pages 1, 2 and 3 are fetched, then page 4 fails the
                // check and the loop ends. A null or empty page sets totalPages to 0, so the next
                // check fails at once.
                while ((!totalPages.HasValue || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
                {
                    var result = await VMService.DataService.SSMarineAPI.GetMappedVesselListPaged(searchRequest, token);

                    if (result != null && result.Result != null && result.Result.Any())
                    {
                        result.Result.ForEach(x =>
                        {
                            VesselList.Add(new MarineVesselDetailResponseViewModel(x, NavigationContext, false));
                        });
                        // The page count and record total are taken from the first page only;
                        // later pages do not change them.
                        if (totalPages == null)
                        {
                            totalPages = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                        totalPages = 0;

                    pageRequest.PageNumber++;
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on completion, cancellation or error, keeping AddIsBusy and RemoveIsBusy
                // balanced.
                RemoveIsBusy();
            }
        }
        private void OnSelectedItemChanged(MarineVesselDetailResponseViewModel model)
        {
            RaiseCommandChange();
            this.SetVesselMapCount();
        }
        private void RaiseCommandChange()
        {
            if (_mapVesselCommand != null)
                MapVesselCommand.RaiseCanExecuteChanged();

            if (_unmapVesselCommand != null)
                UnMapVesselCommand.RaiseCanExecuteChanged();

            if (OnRaiseActionChange != null)
                OnRaiseActionChange();
        }
        #region  Command Handlers
        private bool CanMapVessel()
        {
            // Mapping is always allowed, in view mode as well.
            return true;
        }
        private void MapVessels()
        {
            // Ids of entries not flagged deleted are passed so the dialog knows what is already
            // mapped; null is passed when the list is null or empty.
            CommonViewNavigationParameter param = new CommonViewNavigationParameter
            {
                OnDataSaveAction = FillVesselMapList,
                IsFinalSave = false,
                ExistingIds = VesselList != null && VesselList.Any() ? VesselList.Where(x => !x.IsDeleted).Select(x => x.VesselId).ToList() : null
            };
            VMService.ModuleNavigationService.Common.NavigateCommonVesselMappingDialogView(NavigationContext, param);
        }
        /// <summary>
        /// Save callback from the mapping dialog; the payload must be a List of
        /// MarineVesselDetailResponse, otherwise nothing is added but the commands are still
        /// requeried.
        /// </summary>
        private void FillVesselMapList(object objVesselList)
        {
            List<MarineVesselDetailResponse> vesselList = null;
            if (objVesselList != null && objVesselList is List<MarineVesselDetailResponse>)
            {
                vesselList = objVesselList as List<MarineVesselDetailResponse>;

                if (vesselList != null && vesselList.Any())
                {
                    vesselList.ForEach(x =>
                    {
                        // A returned vessel gets a new entry, with _requestId as SourceId, only
                        // when no entry for its id is unflagged; a vessel already actively listed
                        // is not added twice.
                        if (!VesselList.Any(v => v.VesselId == x.VesselId && !v.IsDeleted))
                        {
                            VesselList.Add(new MarineVesselDetailResponseViewModel(x, NavigationContext, false) { SourceId = _requestId });
                        }
                        else if (VesselList.Any(v => v.VesselId == x.VesselId && v.IsDeleted))
                        {
                            VesselList.FirstOrDefault(v => v.VesselId == x.VesselId && v.IsDeleted).IsDeleted = false;
                        }
                    });
                }
            }
            // The mapped count is not updated here; it changes on the next selection change or
            // unmap.
            RaiseCommandChange();
        }
        private void UnMapVessels()
        {
            // Needs a selected item with a non-blank VesselId; otherwise the command does nothing.
            if (VesselList != null && VesselList.Any() && VesselList.SelectedItem != null && !string.IsNullOrWhiteSpace(VesselList.SelectedItem.VesselId))
            {
                DialogParameters dialogParameters = new DialogParameters()
                {
                    Content = "Are you sure you want to unmap selected vessel(s)?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = async value =>
                    {
                        // Only a Yes answer reaches the removal; No or closing the dialog leaves
                        // the list unchanged.
                        if (object.Equals(value, true))
                        {
                            // Removes every entry sharing the selected vessel's id, whether
                            // flagged deleted or not.
                            VesselList.RemoveRange(VesselList.Where(x => x.VesselId == VesselList.SelectedItem.VesselId));
                            this.SetVesselMapCount();
                            RaiseCommandChange();
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
        }
        private void SetVesselMapCount()
        {
            // Null and empty lists both give 0.
            VesselListCount = VesselList != null && VesselList.Any() ? VesselList.Count(x => !x.IsDeleted) : 0;
        }
        private bool CanUnMapVessel()
        {
            // Unlike UnMapVessels, this does not check VesselId, so the command can be enabled yet
            // do nothing for a blank id.
            return (VesselList != null && VesselList.Any() && VesselList.SelectedItem != null);
        }
        #endregion
        public bool PmsValidate()
        {
            bool isValidated = false;
            // A null checklist or a failed checklist validation returns false without a warning
            // from this method.
            isValidated = PmsJobCheckListResonse != null && PmsJobCheckListResonse.Validate();
            // With no questions the result is just the checklist's own validation.
            if (isValidated && PmsJobCheckListResonse != null && PmsJobCheckListResonse.QuestionList != null && PmsJobCheckListResonse.QuestionList.Any())
            {
                if (PmsJobCheckListResonse.QuestionList.Any(x => !x.BooleanAnswer.HasValue))
                {
                    isValidated = false;
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Checklist details are mandatory.");
                }
                else if (!PmsJobCheckListResonse.QuestionList.Any(x => x.BooleanAnswerYes) && (VesselList == null || !VesselList.Any()))
                {
                    isValidated = false;
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Atlease one Checklist detail should be Yes Or one vessel should be mapped.");
                }
            }
            return isValidated;
        }
        public override void Cleanup()
        {
            // The commands are dropped, so their getters would build new instances if read again.
            if (_mapVesselCommand != null)
            {
                _mapVesselCommand = null;
            }
            if (_unmapVesselCommand != null)
            {
                _unmapVesselCommand = null;
            }
            // The collection and checklist are cleaned up and released before the base cleanup
            // runs.
            if (VesselList != null)
            {
                VesselList.Cleanup();
                VesselList = null;
            }
            if (_pmsJobCheckListResponse != null)
            {
                _pmsJobCheckListResponse.Cleanup();
                _pmsJobCheckListResponse = null;
            }
            base.Cleanup();
        }
        #endregion  
    }
}

/*
 * Drives a dialog that searches one vessel's JSA jobs and maps a chosen job to a parent item.
 * Refresh first copies the navigation parameter into private fields. GetData then loads system
 * areas and work-order recommended permits side by side, builds the status filter, and runs a
 * search that fills Jobs. Map applies a chain of guards before MapJob. MapJob either saves a
 * vessel module association through the API and fires OnJsaLinked, or broadcasts the selected job
 * on the Messenger under the parent id plus "LinkJSA". Each loader, the save and the association
 * check release the view model's current cancellation token and create a new one before their
 * service calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.ComponentModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public partial class LinkVesselJSADialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback that receives true once an association save affects at least one record. It is
        /// set only from JSANavigationParameter.OnJsaCreatedOrLinked and may stay null, so callers
        /// check it before invoking.
        /// </summary>
        public Action<bool> OnJsaLinked;
        /// <summary>
        /// Permits recommended for the work order. They are compared against the selected job's
        /// linked e-permits in HasMatchedPermits and handed on to the create wizard. The field
        /// stays as it was when no work order id is given.
        /// </summary>
        private List<PPMJobParameterMap> _recommendedPermits;
        private string _vesselId;
        private string _parentId;
        private string _vesselName;
        private string _workOrderId;
        private string _componentId;
        private string _jobId;
        /// <summary>
        /// Ids of JSAs already linked to the parent. Map refuses a job whose JobId is in this list,
        /// and the replace confirmation needs the list to be non-empty.
        /// </summary>
        private List<string> _linkedJsaIds;
        /// <summary>
        /// _sourceId becomes SourcePkId of the association save. _sourceTypeId is both the
        /// association type and a precondition of the duplicate-association check.
        /// </summary>
        private string _sourceId;
        private string _sourceTypeId;
        /// <summary>
        /// Chooses MapJob's outcome: true saves the association on the server, false sends the job
        /// over the Messenger.
        /// </summary>
        private bool _saveModuleAssociation;
        private string _sourceName;
        /// <summary>
        /// Statuses to preselect in the status dropdown. When this is null or empty, every offered
        /// status starts ticked.
        /// </summary>
        private List<string> _statusIds;
        /// <summary>
        /// These five flags, together with _linkedJsaNumber, are only written from a
        /// JSANavigationParameter. The dictionary parameter form leaves them at their previous
        /// values, which are false on a fresh instance.
        /// </summary>
        private bool _isCheckModuleAssociationAlreadyExists;
        private bool _isDisableUnSelectedStatus;
        private bool _isCheckMatchedPermits;
        private bool _isCheckFutureJSA;
        private bool _isShowReplaceAlert;
        private string _linkedJsaNumber;

        #region Properties

        /// <summary>
        /// Search results. GetJobs replaces the whole collection each time, with an empty one when
        /// nothing is found, rather than editing it in place.
        /// </summary>
        private SpecialisedObservableCollection<JsaJobDetailResponseViewModel> _jobs;
        public SpecialisedObservableCollection<JsaJobDetailResponseViewModel> Jobs
        {
            get
            {
                return _jobs;
            }
            set
            {
                Set(() => Jobs, ref _jobs, value);
            }
        }

        /// <summary>
        /// Current grid selection. Map, Copy and View are enabled only while it is non-null.
        /// </summary>
        private JsaJobDetailResponseViewModel _selectedJob;
        public JsaJobDetailResponseViewModel SelectedJob
        {
            get
            {
                return _selectedJob;
            }
            set
            {
                // Set returns true only when the value really changed, so reselecting the same job
                // does not call the partial hook.
                if (Set(() => SelectedJob, ref _selectedJob, value))
                {
                    OnSelectedJobChanged();
                }
            }
        }

        /// <summary>
        /// Job name filter. GetJobRequest reads the backing field, and CanClear treats a non-blank
        /// value as something to clear.
        /// </summary>
        private String _jobName;
        public String JobName
        {
            get
            {
                return _jobName;
            }
            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }

        private string _systemAreaId;
        public string SystemAreaId
        {
            get
            {
                return _systemAreaId;
            }
            set
            {
                Set(() => SystemAreaId, ref _systemAreaId, value);
            }
        }

        /// <summary>
        /// Filled only when the vessel's system area lookup returns items, so an empty or cancelled
        /// lookup leaves the previous list in place.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _systemAreaList;
        public SpecialisedObservableCollection<Lookup> SystemAreaList
        {
            get
            {
                return _systemAreaList;
            }
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }

        /// <summary>
        /// Optional filter. Its Identifier is sent as the single entry of JobTypeIdList.
        /// </summary>
        private Lookup _selectedSystemArea;
        public Lookup SelectedSystemArea
        {
            get
            {
                return _selectedSystemArea;
            }
            set
            {
                Set(() => SelectedSystemArea, ref _selectedSystemArea, value);
            }
        }

        /// <summary>
        /// Search start date. ExtractParameters may seed the backing field directly and then raises
        /// the change itself.
        /// </summary>
        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        /// <summary>
        /// Multi-select status filter. It holds every status from the lookup except Cancelled and
        /// Approved, and its SelectedItemCount is kept up to date by StatusChecked.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _statusList;
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> StatusList
        {
            get
            {
                return _statusList;
            }
            set
            {
                Set(() => StatusList, ref _statusList, value);
            }
        }

        #endregion

        #region Commands

        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // Commands are created lazily on first read. RaiseCommandChanges skips those still
                // null so that raising does not create them.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Enabled only while a vessel id is known, because GetJobRequest yields no request
                // without one.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));
            }
        }

        private RelayCommand _mapCommand;
        public RelayCommand MapCommand
        {
            get
            {
                return _mapCommand ?? (_mapCommand = new RelayCommand(Map, CanMap));
            }
        }

        private RelayCommand _addJobCommand;
        public RelayCommand AddJobCommand
        {
            get
            {
                return _addJobCommand ?? (_addJobCommand = new RelayCommand(AddJob, CanAddJob));
            }
        }

        private RelayCommand _copyJobCommand;
        public RelayCommand CopyJobCommand
        {
            get
            {
                return _copyJobCommand ?? (_copyJobCommand = new RelayCommand(CopyJob, CanCopyJob));
            }
        }

        private RelayCommand _viewJobCommand;
        public RelayCommand ViewJobCommand
        {
            get
            {
                return _viewJobCommand ?? (_viewJobCommand = new RelayCommand(ViewJob, CanViewJob));
            }
        }

        private RelayCommand _statusCheckedCommand;
        public RelayCommand StatusCheckedCommand
        {
            get
            {
                // Bound to status checkbox toggles. It only recounts the ticked entries and does
                // not search.
                return _statusCheckedCommand ?? (_statusCheckedCommand = new RelayCommand(StatusChecked));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The base constructor receives the dialog title and description. Real data arrives later
        /// through Refresh.
        /// </summary>
        public LinkVesselJSADialogViewModel()
            : base("Map JSA", "Map JSA Dialog view")
        {
            // Sample content for the designer only. At runtime the collections stay null until the
            // first search.
            if (IsInDesignMode)
            {
                JobName = "Validation";
                Jobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                Jobs.Add(new JsaJobDetailResponseViewModel(new JsaJobDetailResponse()
                {
                    EstimatedEndDate = DateTime.Now,
                    EstimatedStartDate = DateTime.Now.AddDays(-10),
                    ForeName = "Alex",
                    JobName = "Validation new job",
                    LastName = "Smith",
                    RefNumber = 107
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Parameters must be extracted first because every loader reads the fields they set.
        /// GetData is started without awaiting, so Refresh returns before the data arrives.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
#pragma warning disable 4014
            GetData();
#pragma warning restore 4014
        }

        /// <summary>
        /// Called after each search so that Map, Add, Copy and View re-evaluate their CanExecute
        /// against the new state.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_mapCommand != null) { MapCommand.RaiseCanExecuteChanged(); }
            if (_addJobCommand != null) { AddJobCommand.RaiseCanExecuteChanged(); }
            if (_copyJobCommand != null) { CopyJobCommand.RaiseCanExecuteChanged(); }
            if (_viewJobCommand != null) { ViewJobCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The system area and permit loaders share one token and run in parallel. The status
        /// lookup follows, so that Search runs only after StatusList exists and its preselected
        /// statuses feed the first request.
        /// </summary>
        private async Task GetData()
        {
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            await Task.WhenAll(GetSystemAreaList(token), GetRecommendedPermits(token));
            await GetJsaAttributeDetailAsync(token);
            Search();
        }
        /// <summary>
        /// The lookup is requested by the Status code's key value, and the reply is then filtered
        /// by the Status description. A cancellation leaves the response null, so the dropdown
        /// stays unchanged.
        /// </summary>
        private async Task GetJsaAttributeDetailAsync(CancellationToken token)
        {
            // Busy counting is paired with RemoveIsBusy in finally, so the indicator drops even
            // when the call is cancelled.
            AddIsBusy();
            List<JsaAttributeLookupDetailResponse> response = null;
            List<string> lookupcodes = new List<string> { EnumsHelper.GetKeyValue(JsaAttributeLookupCode.Status) };
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetJsaAttributeDetail(lookupcodes, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                SetStatusDropdown(response.Where(x => x.LookupCode == EnumsHelper.GetDescription(JsaAttributeLookupCode.Status)).ToList());
            }
        }

        /// <summary>
        /// Rebuilds StatusList from the lookup, dropping Cancelled and Approved. Take Draft,
        /// InProgress and Approved with _statusIds = [InProgress] and the disable flag set: the
        /// list becomes Draft (unticked and locked) and InProgress (ticked and enabled). Without
        /// _statusIds, both would be ticked and enabled.
        /// </summary>
        private void SetStatusDropdown(List<JsaAttributeLookupDetailResponse> attributeDetail)
        {
            if (attributeDetail != null && attributeDetail.Any())
            {
                if (_statusIds != null && _statusIds.Any())
                {
                    StatusList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(NavigationContext);
                    attributeDetail.ForEach((item) =>
                    {
                        if (item.JslId != EnumsHelper.GetKeyValue(JSAStatus.Cancelled) && item.JslId != EnumsHelper.GetKeyValue(JSAStatus.Approved))
                        {
                            StatusList.Add(new MultiSelectDropdownItemViewModel<Lookup>()
                            {
                                Entity = new Lookup()
                                {
                                    Identifier = item.JslId,
                                    Description = item.Name
                                },
                                IsSelected = _statusIds.Contains(item.JslId),
                                IsSelectionEnable = _isDisableUnSelectedStatus ? _statusIds.Contains(item.JslId) : true
                            });
                        }
                    });
                }
                else
                {
                    StatusList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(NavigationContext);
                    attributeDetail.ForEach((item) =>
                    {
                        if (item.JslId != EnumsHelper.GetKeyValue(JSAStatus.Cancelled) && item.JslId != EnumsHelper.GetKeyValue(JSAStatus.Approved))
                        {
                            StatusList.Add(new MultiSelectDropdownItemViewModel<Lookup>()
                            {
                                Entity = new Lookup()
                                {
                                    Identifier = item.JslId,
                                    Description = item.Name
                                },
                                IsSelected = true,
                                IsSelectionEnable = true
                            });
                        }
                    });
                }
            }
            // Runs even when the lookup was empty, so an existing list still gets its selected
            // count refreshed.
            StatusChecked();
        }

        /// <summary>
        /// The service is called only when a vessel id is present. Otherwise the list is left
        /// untouched.
        /// </summary>
        private async Task GetSystemAreaList(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> systemAreaList = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    systemAreaList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (systemAreaList != null && systemAreaList.Any())
            {
                SystemAreaList = new SpecialisedObservableCollection<Lookup>(NavigationContext, systemAreaList);
            }
        }

        /// <summary>
        /// Takes a fresh cancellation token, replacing the one GetData created. With no vessel id
        /// the request is null, no call is made, and Jobs becomes empty.
        /// </summary>
        private async Task GetJobs()
        {
            AddIsBusy();
            List<JsaJobDetailResponse> jobs = null;
            JsaJobDetailRequest request = GetJobRequest();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            try
            {
                if (request != null)
                {
                    jobs = await VMService.DataService.VesselJSAService.GetJsaSearchResult(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (jobs != null && jobs.Any())
            {
                Jobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(NavigationContext, jobs.Select(job => new JsaJobDetailResponseViewModel(job, NavigationContext)));
            }
            else
            {
                Jobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(NavigationContext);
            }
            // Result-dependent commands are re-evaluated here because Jobs has just been replaced.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Builds the search from the current filters, always excluding cancelled JSAs. If the
        /// ticked statuses are Draft and InProgress, StatusIdList holds exactly those two ids. If
        /// nothing is ticked, StatusIdList stays null and no status filter is sent.
        /// </summary>
        private JsaJobDetailRequest GetJobRequest()
        {
            if (!String.IsNullOrWhiteSpace(_vesselId))
            {
                JsaJobDetailRequest request = new JsaJobDetailRequest()
                {
                    VesselId = _vesselId,
                    JobName = _jobName,
                    IsNotIncludeCancelledJsa = true,
                    FromDate = FromDate,
                    ToDate = ToDate
                };

                if (_selectedSystemArea != null)
                {
                    request.JobTypeIdList = new List<String> { _selectedSystemArea.Identifier };
                }

                if (StatusList != null && StatusList.Any(x => x.IsSelected))
                {
                    request.StatusIdList = StatusList.Where(x => x.IsSelected && x.Entity != null).Select(x => x.Entity.Identifier).ToList();
                }
                else
                {
                    request.StatusIdList = null;
                }

                return request;
            }
            return null;
        }

        /// <summary>
        /// Writes the backing field directly, so no RecommendedPermits change notification is
        /// raised. Without a work order id the previous value is kept.
        /// </summary>
        private async Task GetRecommendedPermits(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    _recommendedPermits = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderRecommendedPermit(_workOrderId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Accepts two parameter shapes; any other type leaves every field unchanged. In the
        /// dictionary form each missing key sets its field to null, and LinkedJsaList becomes null
        /// unless it is a List&lt;string&gt;.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var data = parameter as Dictionary<string, object>;
                if (data != null)
                {
                    _vesselId = data.ContainsKey("VesselId") ? Convert.ToString(data["VesselId"]) : null;
                    _vesselName = data.ContainsKey("VesselName") ? Convert.ToString(data["VesselName"]) : null;
                    _parentId = data.ContainsKey("ParentId") ? Convert.ToString(data["ParentId"]) : null;
                    _workOrderId = data.ContainsKey("WorkOrderId") ? Convert.ToString(data["WorkOrderId"]) : null;
                    _componentId = data.ContainsKey("ComponentId") ? Convert.ToString(data["ComponentId"]) : null;
                    _jobId = data.ContainsKey("JobId") ? Convert.ToString(data["JobId"]) : null;
                    _linkedJsaIds = data.ContainsKey("LinkedJsaList") ? data["LinkedJsaList"] as List<String> : null;
                }
            }
            else if (parameter is JSANavigationParameter)
            {
                // This form assigns fields directly, including the search dates, and bypasses the
                // property setters.
                var data = parameter as JSANavigationParameter;
                if (data != null)
                {
                    _vesselId = data.vesselId;
                    _parentId = data.ParentId;
                    _jobId = data.JobId;
                    _sourceId = data.SourceId;
                    _sourceTypeId = data.SourceTypeId;
                    _saveModuleAssociation = data.SaveModuleAssociation;
                    OnJsaLinked = data.OnJsaCreatedOrLinked;
                    _sourceName = data.SourceName;
                    _fromDate = data.FromDate;
                    _toDate = data.ToDate;
                    _statusIds = data.StatusIds;
                    _isCheckModuleAssociationAlreadyExists = data.IsCheckModuleAssociationAlreadyExists;
                    _isDisableUnSelectedStatus = data.IsDisableUnSelectedStatus;
                    _isCheckMatchedPermits = data.IsCheckMatchedPermits;
                    _isCheckFutureJSA = data.IsCheckFutureJSA;
                    _isShowReplaceAlert = data.IsShowReplaceAlert;
                    _linkedJsaIds = data.LinkedJsaIds;
                    _workOrderId = data.WorkOrderId;
                    _componentId = data.ComponentId;
                    _linkedJsaNumber = data.LinkedJsaNumber;
                }
                // The dates were written to backing fields above, so the bound date pickers are
                // told explicitly.
                RaisePropertyChanged(() => FromDate);
                RaisePropertyChanged(() => ToDate);
            }
        }

        private void NavigateVessel()
        {
            // Navigation happens only for a known vessel id; otherwise the command does nothing.
            if (!String.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel
                    .VesselNavigationListingItem(_vesselId);
            }
        }

        private bool CanMap()
        {
            return _selectedJob != null;
        }

        private void Map()
        {
            // The duplicate check runs first and synchronously, so a job already linked never
            // reaches the confirmation or server checks.
            if (_linkedJsaIds != null && _selectedJob != null && _linkedJsaIds.Any(jsa => jsa == _selectedJob.JobId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "JSA is already mapped."); return;
            }
#pragma warning disable 4014
            MapAsync();
#pragma warning restore 4014
        }

        /// <summary>
        /// The first matching guard decides the outcome: future JSA, unmatched permits, replace
        /// confirmation, server duplicate check, then a plain map. The two confirmations call
        /// MapJob directly when accepted, skipping the later duplicate check. When the server
        /// reports an existing association, nothing is mapped and no message is shown here.
        /// </summary>
        private async Task MapAsync()
        {
            if (_isCheckFutureJSA && IsFutureJsa())
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "This JSA is not yet valid and it cannot be mapped.");
            }
            else if (_isCheckMatchedPermits && !HasMatchedPermits())
            {
                OpenConfirmation("The recommended permits and the permits added in JSA don't match.\n\nDo you want to continue?", MapJob);
            }
            else if (_isShowReplaceAlert && _linkedJsaIds != null && _linkedJsaIds.Any() && !string.IsNullOrWhiteSpace(_linkedJsaNumber))
            {
                // This assumes a selected job, which CanMap guarantees before Map can run.
                OpenConfirmation(string.Format("This will replace mapped JSA {0} with {1}, \nAre you sure to update JSA to the Work order?", _linkedJsaNumber, _selectedJob.JobNumber), MapJob);
            }
            else if (_isCheckModuleAssociationAlreadyExists && _selectedJob != null)
            {
                var exists = await CheckIfItemAlreadyAssociatedInModuleAsync(_selectedJob.JobId);
                if (!exists) { MapJob(); }
            }
            else
            {
                MapJob();
            }
        }

        private bool IsFutureJsa()
        {
            // Compares the estimated start with local current time. A job starting tomorrow counts
            // as future, and no selection counts as not future.
            return _selectedJob != null ? _selectedJob.EstimatedStartDate > DateTime.Now : false;
        }

        /// <summary>
        /// Fails only when both sides have permits and some recommended permit has no linked permit
        /// with a matching ParentEpmId. For example, recommended P1 and P2 against a job linking
        /// only P1 gives false. With no recommendations, or a job with no linked permits, it
        /// returns true.
        /// </summary>
        private bool HasMatchedPermits()
        {
            if (_recommendedPermits != null && _recommendedPermits.Any())
            {
                if (_selectedJob != null && _selectedJob.LinkedEPermits != null && _selectedJob.LinkedEPermits.Any())
                {
                    foreach (var recommendedPermit in _recommendedPermits)
                    {
                        if (!_selectedJob.LinkedEPermits.Any(permit => permit.ParentEpmId == recommendedPermit.PermitId))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Only an explicit yes runs the action. Declining or dismissing does nothing further.
        /// </summary>
        private void OpenConfirmation(string alertMessage, Action successAction)
        {
            VMService.DialogService.Confirm(alertMessage, isYes =>
            {
                if (isYes == true)
                {
                    successAction.Invoke();
                }
            });
        }

        /// <summary>
        /// Either persists the link on the server or hands the job to the parent over the
        /// Messenger.
        /// </summary>
        private void MapJob()
        {
            if (_saveModuleAssociation)
            {
#pragma warning disable 4014
                // Not awaited. The save itself closes the dialog only when the server reports
                // affected records.
                SaveVesModuleAssociation();
#pragma warning restore 4014
            }
            else
            {
                // The receiver must register with the same token string. A null _parentId gives
                // the token "LinkJSA".
                Messenger.Default.Send(_selectedJob, _parentId + "LinkJSA");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Runs the job search with the current filters; the task is not awaited, GetJobs reports
        /// its own busy state.
        /// </summary>
        private void Search()
        {
            _ = GetJobs();
        }

        private bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        /// <summary>
        /// Clears the job name, system area and dates, ticks every status again and searches anew.
        /// </summary>
        private void Clear()
        {
            JobName = null;
            SelectedSystemArea = null;
            FromDate = null;
            ToDate = null;
            if (StatusList != null)
            {
                // Only entries that can be toggled are re-ticked, so statuses locked as unselected
                // stay unticked after a clear.
                foreach (var status in StatusList.Where(x => x.IsSelectionEnable))
                {
                    status.IsSelected = true;
                }
            }

            // The count is refreshed before searching so the dropdown header matches the statuses
            // the new request sends.
            StatusChecked();
            Search();
        }

        private bool CanClear()
        {
            // Status choices are ignored here, so Clear is disabled when only statuses differ from
            // their defaults.
            return !string.IsNullOrWhiteSpace(JobName) || SelectedSystemArea != null || FromDate.HasValue || ToDate.HasValue;
        }

        private bool CanAddJob()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        private bool CanCopyJob()
        {
            return _selectedJob != null;
        }

        /// <summary>
        /// Opens the create wizard seeded with the selected job's id, not in edit mode, and closes
        /// this dialog.
        /// </summary>
        private void CopyJob()
        {
            if (_selectedJob != null)
            {
                VMService.ModuleNavigationService.JobSafetyAnalysis
                    .NavigateCreateJobWizardView(NavigationContext, GetJsaParameter(_selectedJob.JobId, false));
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Same wizard with no job id, so it starts from an empty job.
        /// </summary>
        private void AddJob()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis
                .NavigateCreateJobWizardView(NavigationContext, GetJsaParameter(null, false));
            CloseAfterSave();
        }

        /// <summary>
        /// Carries the vessel, work order, component, parent and recommended permits so the wizard
        /// keeps this dialog's context. The source and association fields are not passed on.
        /// </summary>
        private JSANavigationParameter GetJsaParameter(string jobId, bool isInEditMode)
        {
            return new JSANavigationParameter
            {
                vesselId = _vesselId,
                JobId = jobId,
                vesselName = _vesselName,
                IsInEditMode = isInEditMode,
                WorkOrderId = _workOrderId,
                ComponentId = _componentId,
                RecommendedPermits = _recommendedPermits,
                ParentId = _parentId
            };
        }

        private bool CanViewJob()
        {
            return _selectedJob != null;
        }

        /// <summary>
        /// Opens the JSA listing for the selected job without closing the dialog.
        /// </summary>
        private void ViewJob()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis
                .NavigateJobSafetyAnalysisView(GetParameters());
        }

        /// <summary>
        /// Builds the listing filter. It uses a fixed set of six statuses, and the date range is
        /// the selected job's estimated start and end. JobId is added only when it is non-blank.
        /// </summary>
        private Dictionary<String, object> GetParameters()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            List<JSAStatus> jsaStatusList = new List<JSAStatus>();
            jsaStatusList.Add(JSAStatus.InProgress);
            jsaStatusList.Add(JSAStatus.Completed);
            jsaStatusList.Add(JSAStatus.Rejected);
            jsaStatusList.Add(JSAStatus.Draft);
            jsaStatusList.Add(JSAStatus.WaitingForApproval);
            jsaStatusList.Add(JSAStatus.Closed);
            parameters.Add("VesselId", _vesselId);
            parameters.Add("IsVesselClickedKey", false);
            parameters.Add("VesselName", !string.IsNullOrWhiteSpace(_vesselName) ? _vesselName : String.Empty);
            parameters.Add("IsFromVesselDashboard", true);
            parameters.Add("SelectedRiskAssessment", RiskAssessment.None);

            if (!parameters.ContainsKey("JSAStatusList") && jsaStatusList != null && jsaStatusList.Any())
            {
                parameters.Add("JSAStatusList", jsaStatusList);
            }
            else if (jsaStatusList != null && jsaStatusList.Any())
            {
                parameters["JSAStatusList"] = jsaStatusList;
            }
            if (_selectedJob != null)
            {
                if (!String.IsNullOrWhiteSpace(_selectedJob.JobId))
                {
                    parameters.Add("JobId", _selectedJob.JobId);
                }
                parameters.Add("FromDate", _selectedJob.EstimatedStartDate);
                parameters.Add("ToDate", _selectedJob.EstimatedEndDate);
            }
            return parameters;
        }

        /// <summary>
        /// Sends one association linking the selected job to the source item. _selectedJob must be
        /// non-null, which the Map path ensures.
        /// </summary>
        private async Task SaveVesModuleAssociation()
        {
            AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest
            {
                SourcePkId = _sourceId,
                ModuleAssociations = new List<VesModuleAssociationDetail>
                {
                    new VesModuleAssociationDetail
                    {
                        VesId = _vesselId,
                        AssociationTypeId = _sourceTypeId,
                        RelatedId = _selectedJob.JobId,
                        SourceName = _sourceName,
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.JSA_JobDetail),
                        IsDeleted = false
                    }
                }
            };

            UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Anything other than a positive RecordsAffected, including a cancelled call, leaves
            // the dialog open with no message.
            if (response != null && response.RecordsAffected > 0)
            {
                if (OnJsaLinked != null)
                {
                    OnJsaLinked(true);
                }
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Sets SelectedItemCount to the number of ticked statuses, for example two out of five. A
        /// null list is skipped.
        /// </summary>
        private void StatusChecked()
        {
            if (_statusList != null)
            {
                StatusList.SelectedItemCount = StatusList.Where(
                    x => x.IsSelected).Count();
            }
        }

        /// <summary>
        /// Returns true, meaning already associated, whenever the answer is unknown: missing
        /// vessel, job or source type, a cancelled call, or a null result. MapAsync maps only on an
        /// explicit false.
        /// </summary>
        private async Task<bool> CheckIfItemAlreadyAssociatedInModuleAsync(string jobId)
        {
            if (String.IsNullOrWhiteSpace(_vesselId) || String.IsNullOrWhiteSpace(jobId) || string.IsNullOrWhiteSpace(_sourceTypeId))
            {
                return true;
            }
            AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancellationToken = this.CreateCurrentCancelationToken();

            // Starts as true so a cancellation caught below still reports an existing association.
            bool? result = true;

            CheckVesModuleAssociationRequest request = new CheckVesModuleAssociationRequest
            {
                VesselId = _vesselId,
                VlkIdAssociation = _sourceTypeId,
                SelectedItemId = jobId,
                SelectedItemTableName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.JSA_JobDetail)
            };

            try
            {
                result = await VMService.DataService.SSMarineAPI.CheckIfItemAlreadyAssociatedInModule(request, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return result.HasValue ? result.Value : true;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Nulls the command fields so the getters would rebuild them, and cleans up the owned
        /// collections and the selected job. SelectedSystemArea is only dropped.
        /// </summary>
        public override void Cleanup()
        {
            _navigateVesselCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            _mapCommand = null;
            _addJobCommand = null;
            _copyJobCommand = null;
            _viewJobCommand = null;
            _statusCheckedCommand = null;

            if (_jobs != null) { _jobs.Cleanup(); _jobs = null; }
            if (_selectedJob != null) { _selectedJob.Cleanup(); _selectedJob = null; }
            if (_systemAreaList != null) { _systemAreaList.Cleanup(); _systemAreaList = null; }
            if (_selectedSystemArea != null) { _selectedSystemArea = null; }
            if (_statusList != null) { _statusList.Cleanup(); _statusList = null; }
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Hook called from SelectedJob's setter on a real change. A partial method with no
        /// implementing declaration compiles away, along with its call.
        /// </summary>
        partial void OnSelectedJobChanged();

        /// <summary>
        /// Wraps the same field that GetRecommendedPermits fills. Unlike that loader, assigning
        /// here raises a change notification.
        /// </summary>
        public List<PPMJobParameterMap> RecommendedPermits
        {
            get { return _recommendedPermits; }
            set
            {
                _recommendedPermits = value;
                RaisePropertyChanged(() => RecommendedPermits);
            }
        }

        /// <summary>
        /// Setting this raises only VesselId's change. CanSearch, CanAddJob and every loader read
        /// the same backing field.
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
        /// The parent id also forms the Messenger token used by MapJob and is passed on to the
        /// wizard.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        /// <summary>
        /// Assigning this does not reload permits. GetRecommendedPermits reads it on the next
        /// Refresh.
        /// </summary>
        public string WorkOrderId
        {
            get { return _workOrderId; }
            set
            {
                _workOrderId = value;
                RaisePropertyChanged(() => WorkOrderId);
            }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string JobId
        {
            get { return _jobId; }
            set
            {
                _jobId = value;
                RaisePropertyChanged(() => JobId);
            }
        }

        /// <summary>
        /// The source name is stored in the saved association detail.
        /// </summary>
        public string SourceName
        {
            get { return _sourceName; }
            set
            {
                _sourceName = value;
                RaisePropertyChanged(() => SourceName);
            }
        }
    }
}

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    using EvraTo.Framework.Common.Module.View;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Framework.Common.Model.Marine.DefectManager;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Module.Model;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.DefectManager;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using View = EvraTo.Framework.Common.Module.View;

    /// <summary>
    /// Class DefectSideDetailsViewModel.
    /// </summary>
    public class DefectSideDetailsViewModel : BaseViewModel
    {
        #region Private Members

        /// <summary>
        /// The dw oo identifier
        /// </summary>
        private string _dwoId;

        /// <summary>
        /// The ves identifier
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The part list
        /// </summary>
        private List<SearchPartResponse> _partList;

        /// <summary>
        /// The requisitions
        /// </summary>
        private List<DefectRequisition> _requisitions;

        /// <summary>
        /// The system area identifier
        /// </summary>
        public string SystemAreaId;

        /// <summary>
        /// The component identifier
        /// </summary>
        public string ComponentId;

        /// <summary>
        /// The shared object
        /// </summary>
        private DefectWorkOrderViewModel _sharedObject;

        /// <summary>
        /// The requisition detail
        /// </summary>
        private SpecialisedObservableCollection<DefectRequisitionViewModel> _requisitionDetail;

        /// <summary>
        /// The header
        /// </summary>
        private string _header;

        /// <summary>
        /// The is spare details visible
        /// </summary>
        private bool _isSpareDetailsVisible;

        /// <summary>
        /// The critial spares
        /// </summary>
        private int _critialSpares;

        /// <summary>
        /// The rob less than req spares
        /// </summary>
        private int _robLessThanReqSpares;

        /// <summary>
        /// The total required spares
        /// </summary>
        private int _totalRequiredSpares;

        /// <summary>
        /// The list entity
        /// </summary>
        public DefectWorkBasketResponseViewModel ListEntity;

        /// <summary>
        /// The is coc required
        /// </summary>
        private bool _isCocRequired;

        /// <summary>
        /// The coc required note
        /// </summary>
        private string _cocRequiredNote;

        /// <summary>
        /// The is reopen comment visible.
        /// </summary>
        private bool _isShowReopenComment;

        /// <summary>
        /// The view spares command.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _viewSparesCommand;

        #endregion Private Members

        #region Public Properties

        /// <summary>
        /// Gets or sets the shared object.
        /// </summary>
        /// <value>The shared object.</value>
        public DefectWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        /// <summary>
        /// Gets or sets the requisition detail.
        /// </summary>
        /// <value>The requisition detail.</value>
        public SpecialisedObservableCollection<DefectRequisitionViewModel> RequisitionDetail
        {
            get
            {
                return _requisitionDetail;
            }
            set
            {
                Set(() => RequisitionDetail, ref _requisitionDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is spare details visible.
        /// </summary>
        /// <value><c>true</c> if this instance is spare details visible; otherwise, <c>false</c>.</value>
        public bool IsSpareDetailsVisible
        {
            get { return _isSpareDetailsVisible; }
            set { Set(() => IsSpareDetailsVisible, ref _isSpareDetailsVisible, value); }
        }

        /// <summary>
        /// Gets the critial spares.
        /// </summary>
        /// <value>The critial spares.</value>
        public int CritialSpares
        {
            get { return _critialSpares; }
        }

        /// <summary>
        /// Gets the rob less than req spares.
        /// </summary>
        /// <value>The rob less than req spares.</value>
        public int ROBLessThanReqSpares
        {
            get { return _robLessThanReqSpares; }
        }

        /// <summary>
        /// Gets the total required spares.
        /// </summary>
        /// <value>The total required spares.</value>
        public int TotalRequiredSpares
        {
            get { return _totalRequiredSpares; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is coc required.
        /// </summary>
        /// <value><c>true</c> if this instance is coc required; otherwise, <c>false</c>.</value>
        public bool IsCocRequired
        {
            get { return _isCocRequired; }
        }

        /// <summary>
        /// Gets the coc required note.
        /// </summary>
        /// <value>The coc required note.</value>
        public string CocRequiredNote
        {
            get { return _cocRequiredNote; }
        }

        public bool IsShowReopenComment
        {
            get { return _isShowReopenComment; }
        }

        /// <summary>
        /// Gets the view spares command.
        /// </summary>
        /// <value>The view spares command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand ViewSparesCommand
        {
            get { return _viewSparesCommand ?? (_viewSparesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => ViewSpares(), () => CanViewSpares())); }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectSideDetailsViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dwoId">The dwo identifier.</param>
        /// <param name="vesselId">The ves identifier.</param>
        /// <param name="isCocRequired">if set to <c>true</c> [is coc required].</param>
        public DefectSideDetailsViewModel(INavigationContext context, string dwoId, string vesselId, bool isCocRequired) : base(context)
        {
            // The constructor only stores the ids; no data is fetched until GetDetails runs, so
            // the panel stays empty until that call is made.
            _dwoId = dwoId;
            _vesselId = vesselId;
            _isCocRequired = isCocRequired;
            // IsCocRequired has no setter, so the change is raised by hand here. GetSystemAreaPath
            // reads this flag to decide whether to build the approval note.
            RaisePropertyChanged(() => IsCocRequired);
            // RefreshDetails is reached through the "RefreshDefectSideDetails" token with a bool
            // payload. Cleanup must unregister with the same token, or the messenger can still
            // call into a disposed instance.
            Messenger.Default.Register<bool>(this, "RefreshDefectSideDetails", RefreshDetails);
        }

        /// <summary>
        /// Gets the details.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>Task.</returns>
        public async Task GetDetails(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The loads run concurrently, except the system area path, which waits for the
                // defect detail. Each one swallows its own cancellation. A cancelled token
                // therefore ends the wait quietly and leaves the fields partly filled, not thrown.
                var defectDetailTask = GetDefectDetail(_dwoId, token);
                await Task.WhenAll(defectDetailTask, GetRequisitionDetail(_dwoId, token), GetSparePartList(_dwoId, token), GetSystemAreaPathAfter(defectDetailTask, token));
            }
            finally
            {
                RemoveIsBusy();
            }
            // The command is created lazily. Raising CanExecuteChanged only if it already exists
            // avoids building it here. It is raised after the loads because CanViewSpares depends
            // on ListEntity, which callers set from outside.
            if (_viewSparesCommand != null)
            {
                ViewSparesCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets the defect detail.
        /// </summary>
        /// <param name="dwoId">The dwo identifier.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task.</returns>
        private async Task GetDefectDetail(string dwoId, CancellationToken token)
        {
            DefectWorkOrder response = null;
            try
            {
                // On cancellation the response stays null, so the header falls back to
                // Constant.Details.
                response = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(dwoId, token);
            }
            catch (OperationCanceledException)
            {
            }
            if (response != null)
            {
                SharedObject = new DefectWorkOrderViewModel(response, NavigationContext, false) { DwoId = dwoId, VesId = _vesselId };
                // The header wording follows GuaranteeClaimRequired: with a claim it reads
                // "Guarantee Claim Details", otherwise "Defect Details".
                Header = response.GuaranteeClaimRequired ? "Guarantee Claim Details" : "Defect Details";
                // The comparison is ordinal and case-sensitive, so only the exact "Reopen" status
                // shows the comment. The flag is never set back to false, including in Reset, so
                // it stays on across refreshes once set.
                if (!string.IsNullOrWhiteSpace(response.Status) && response.Status.Equals("Reopen"))
                {
                    _isShowReopenComment = true;
                    RaisePropertyChanged(() => IsShowReopenComment);
                }
            }
            else
            {
                Header = Constant.Details;
            }
        }

        /// <summary>
        /// Gets the requisition detail.
        /// </summary>
        /// <param name="dwoId">The dwo identifier.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task.</returns>
        private async Task GetRequisitionDetail(string dwoId, CancellationToken token)
        {
            // The list is replaced before both fetches start. They append to it from their
            // continuations, and the result is read only after both have finished.
            this._requisitions = new List<DefectRequisition>();
            // These continuations resume on the captured context, which keeps the two AddRange
            // calls on the same list from running at once in the WPF UI context.
            await Task.WhenAll(GetMappedRequisition(dwoId, token), GetDefectCorrectiveActionLinkedRequisitionDetails(dwoId, token));
            // If nothing comes back, RequisitionDetail keeps its earlier value rather than being
            // cleared.
            if (_requisitions != null && _requisitions.Any())
                RequisitionDetail = new SpecialisedObservableCollection<DefectRequisitionViewModel>(NavigationContext, _requisitions.OrderByDescending(x => x.OrderNumber).Select(x => new DefectRequisitionViewModel(x, NavigationContext, false) { VesselId = _vesselId }));
        }

        private async Task GetMappedRequisition(string dwoId, CancellationToken token)
        {
            // An empty or blank dwoId skips the call, so no requisitions are added.
            if (!string.IsNullOrWhiteSpace(dwoId))
            {
                AddIsBusy();
                List<DefectRequisition> result = new List<DefectRequisition>();
                try
                {
                    result = await VMService.DataService.SSDefectManagerAPI.GetMappedRequisition(dwoId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // The null check on _requisitions guards against Cleanup having cleared the list
                // while this call was awaiting.
                if (result != null && result.Any() && this._requisitions != null)
                    this._requisitions.AddRange(result);
            }
        }

        private async Task GetDefectCorrectiveActionLinkedRequisitionDetails(string dwoId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(dwoId))
            {
                AddIsBusy();
                List<DefectRequisition> result = new List<DefectRequisition>();
                try
                {
                    result = await VMService.DataService.SSDefectManagerAPI.GetDefectCorrectiveActionLinkedRequisitionDetails(dwoId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null && result.Any() && this._requisitions != null)
                    this._requisitions.AddRange(result);
            }
        }

        /// <summary>
        /// Gets the spare part list.
        /// </summary>
        /// <param name="dwoId">The dwo identifier.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task.</returns>
        private async Task GetSparePartList(string dwoId, CancellationToken token)
        {
            // The counters are reset before the fetch, but no change is raised unless parts come
            // back. With an empty result, the bound values can keep showing the earlier counts.
            _totalRequiredSpares = 0;
            _critialSpares = 0;
            _robLessThanReqSpares = 0;
            try
            {
                // On cancellation _partList keeps whatever it held before. Reset clears it first,
                // so a refresh does not reuse stale parts.
                _partList = await VMService.DataService.VesselPMSService.GetDefectWorkOrderRequiredParts(dwoId, token);
            }
            catch (OperationCanceledException)
            {
            }
            if (_partList != null && _partList.Any())
            {
                // Spare details are only ever switched on here. An empty result does not hide
                // them.
                IsSpareDetailsVisible = true;
                _totalRequiredSpares = _partList.Count;
                // A null IsCritical does not count as critical.
                _critialSpares = _partList.Where(x => x.IsCritical == true).Count();
                // A part counts only when both quantities are present and ROB is below the
                // required amount. For example, ROB 2 against Required 5 counts; a null on either
                // side does not.
                _robLessThanReqSpares = _partList.Where(x => (x.QuantityROB != null && x.QuantityRequired != null && (x.QuantityROB < x.QuantityRequired))).Count();
                RaisePropertyChanged(() => TotalRequiredSpares);
                RaisePropertyChanged(() => CritialSpares);
                RaisePropertyChanged(() => ROBLessThanReqSpares);
            }
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // dispose the shared object
            if (SharedObject != null)
            {
                // Reset cleans up the child view models but keeps the references. The next load
                // replaces them.
                SharedObject.Cleanup();
            }
            // dispose requsition detail
            if (RequisitionDetail != null)
            {
                RequisitionDetail.Cleanup();
            }
            if (_partList != null)
            {
                _partList.Clear();
                _partList = null;
            }
            // The counters are zeroed without raising a change, so bindings update only once
            // GetSparePartList raises them again.
            _totalRequiredSpares = 0;
            _critialSpares = 0;
            _robLessThanReqSpares = 0;
        }

        /// <summary>
        /// Determines whether this instance can view spares.
        /// </summary>
        /// <returns><c>true</c> if this instance can view spares; otherwise, <c>false</c>.</returns>
        private bool CanViewSpares()
        {
            return this.ListEntity != null;
        }

        /// <summary>
        /// View spare action
        /// </summary>
        private void ViewSpares()
        {
            if (ListEntity != null)
            {
                // PgrId is passed as the system area and PtrId as the component.
                SystemAreaId = ListEntity.PgrId;
                ComponentId = ListEntity.PtrId;

                Dictionary<string, object> paramters = new Dictionary<string, object>
                                                       {
                                                           { "SystemAreaKey", SystemAreaId },
                                                           { "ComponentId", ComponentId },
                                                           { "VesselId", _vesselId },
                                                           { "ParentComponentIdKey", ListEntity.SelectedCategoryComponent?.ParentComponentId },
                                                           { "IsViewMode", false },
                                                           { "DefectWorkOrderId", _dwoId },
                                                           { "SharedObject", SharedObject?.Entity }
                                                       };
                VMService.ModuleNavigationService.Common.NavigateToDefectRequiredSparesView(NavigationContext, paramters);
            }
        }

        /// <summary>
        /// Reset runs before the old token is released, and only then does the new load start, so
        /// in-flight loads are cancelled before fresh ones begin.
        /// </summary>
        private void RefreshDetails(bool isToBeRefreshed)
        {
            if (isToBeRefreshed)
            {
                Reset();
                ReleaseCurrentCancelationToken();
                // The load is started and not awaited. Its exceptions other than cancellation are
                // not observed here.
                _ = GetDetails(GetCurrentCancellationToken());
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Gets the system area path once the defect detail load has finished.
        /// </summary>
        private async Task GetSystemAreaPathAfter(Task defectDetailTask, CancellationToken token)
        {
            await defectDetailTask;
            await GetSystemAreaPath(token);
        }

        /// <summary>
        /// Gets the system area path.
        /// </summary>
        /// <returns>Task representing <see cref="List{ComponentHierarchyResponse}"/>.</returns>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            // The hierarchy is fetched only when approval may be needed, which saves a service
            // call otherwise.
            if (IsCocRequired)
            {
                List<ComponentHierarchyResponse> componentHierarchy = null;
                string componentId = null, systemAreaId = null;
                //FROM LIST ENTITY
                if (ListEntity != null)
                {
                    if (!string.IsNullOrWhiteSpace(ListEntity.PtrId))
                    {
                        componentId = ListEntity.PtrId;
                    }
                    else
                    {
                        // This branch runs only when PtrId is blank, so systemAreaId gets that
                        // blank value and PgrId becomes the component to look up.
                        systemAreaId = ListEntity.PtrId;
                        componentId = ListEntity.PgrId;
                    }
                }
                AddIsBusy();
                try
                {
                    // With no ListEntity, or blank ids, no request is made and no note is
                    // produced.
                    if (!string.IsNullOrWhiteSpace(componentId))
                    {
                        componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = componentId, SystemAreaId = systemAreaId }, token);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                if (componentHierarchy != null && componentHierarchy.Any())
                {
                    // After the descending sort by Index, LastOrDefault picks the entry with the
                    // lowest Index.
                    componentHierarchy = componentHierarchy.OrderByDescending(x => x.Index).ToList();
                    // The note is built only when the defect detail loaded. GetDetails starts
                    // this call after that load has finished.
                    if (SharedObject != null)
                    {
                        var component = componentHierarchy.LastOrDefault();
                        if (component != null)
                        {
                            _cocRequiredNote = string.Format("This defect created for {0} may require class/flag approval. Work on this defect cannot be reported until clarification on approval is provided by the office.", component.Name);
                            RaisePropertyChanged(() => CocRequiredNote);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cleanups the resources.
        /// </summary>
        public override void Cleanup()
        {
            // Unregistering comes first, so a refresh message cannot start a new load during
            // teardown.
            Messenger.Default.Unregister<bool>(this, "RefreshDefectSideDetails", RefreshDetails);
            // dispose the shared object
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            // dispose requsition detail
            if (RequisitionDetail != null)
            {
                RequisitionDetail.Cleanup();
                RequisitionDetail = null;
            }
            if (this._requisitions != null)
            {
                this._requisitions = null;
            }
            // cleanup list entity
            if (this.ListEntity != null)
            {
                // This panel cleans up ListEntity and so owns it once it has been assigned.
                this.ListEntity.Cleanup();
                this.ListEntity = null;
            }
            if (_partList != null)
            {
                _partList.Clear();
                _partList = null;
            }
            // The cached command is dropped so that a later access would build a new one, not
            // reuse one bound to the disposed instance.
            this._viewSparesCommand = null;
            base.Cleanup();
        }

        #endregion Private Methods

        public string DwoId
        {
            get { return _dwoId; }
            set
            {
                _dwoId = value;
                RaisePropertyChanged(() => DwoId);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}

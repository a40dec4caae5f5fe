/*
 * Drives a screen that extends a work order's due date by a limited number of days. RefreshAsync
 * reads the navigation parameter into private fields, then loads the vessel header, component
 * hierarchy, component details and work order header at the same time. It then builds the
 * PlannedForWODetailViewModel editor from the loaded due date and the allowed days. The editor's
 * property changes re-query the Save command, and its SaveExecuted event notifies the parent and
 * closes the screen. Cleanup releases every child view model and the commands.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PlannedFor
{
    #region Namespace

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using ComponentHierarchyResponse = EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse;
    using ComponentSearchResponse = EvraTo.Contracts.Custom.PlannedMaintenance.ComponentSearchResponse;
    using GetComponentHierarchyRequest = EvraTo.Framework.Common.Model.VesselDetails.GetComponentHierarchyRequest;
    using GetVesselSpecificAttributesRequest = EvraTo.Framework.Common.Model.VesselDetails.GetVesselSpecificAttributesRequest;
    using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
    using VesselSpecificAttribute = EvraTo.Contracts.Custom.Common.VesselSpecificAttribute;
    using WorkOrderHeaderDetail = EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHeaderDetail;
    using global::EvraTo.Contracts.Custom.Common;
    using global::EvraTo.Contracts.Custom.PlannedMaintenance;
    using global::EvraTo.DataServices.Shared.Contracts.Common;
    using global::EvraTo.DataServices.Shared.Enumerations;
    using global::EvraTo.DataServices.Shared.Enumerations.Vessel;
    using global::EvraTo.Framework.Common.Events;
    using global::EvraTo.Framework.Common.Extensions;
    using global::EvraTo.Framework.Common.Model.VesselDetails;
    using global::EvraTo.Framework.Common.Module.ViewModel.Marine;
    using global::EvraTo.Framework.Common.Module.ViewModelBase;
    using global::EvraTo.Framework.Common.ViewModel;

    #endregion

    public class PlannedForViewModel : BaseNavigationViewModel
    {
        #region Property

        /// <summary>
        /// The fields below hold the navigation parameter values that every loader reads, so
        /// ExtractParameters must run before any data is requested.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private string _workOrderId;
        private string _scheduleTaskId;
        private string _jobIntervalTypeId;
        /// <summary>
        /// Messenger token for the success notification sent in WorkOrderDetail_SaveExecuted, so
        /// only recipients registered with this token receive it.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Set by GetWorkOrderHeaderDetails from the work order's interval type; at most one of
        /// this and _isCounterBased is set per load.
        /// </summary>
        private bool _isCalendarBased;
        private bool _isCounterBased;
        /// <summary>
        /// Maximum number of days the due date may be moved, taken from the navigation parameter;
        /// it feeds both ImportantNote and the editor's MaxAllowedDays.
        /// </summary>
        private int _validDays;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { this.Set(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { this.Set(() => this.ComponentHierarchy, ref _componentHierarchy, value); }
        }

        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { this.Set(() => this.ComponentDetails, ref _componentDetails, value); }
        }

        private WorkOrderHeaderDetailViewModel _workOrderHeaderDetails;
        public WorkOrderHeaderDetailViewModel WorkOrderHeaderDetails
        {
            get { return _workOrderHeaderDetails; }
            set { this.Set(() => this.WorkOrderHeaderDetails, ref _workOrderHeaderDetails, value); }
        }

        /// <summary>
        /// Editor that owns the new planned date and the actual save; it is rebuilt on every
        /// RefreshAsync.
        /// </summary>
        private PlannedForWODetailViewModel _workOrderDetail;
        public PlannedForWODetailViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { this.Set(() => this.WorkOrderDetail, ref _workOrderDetail, value); }
        }

        private int? _maximumAllowedDays;
        public int? MaximumAllowedDays
        {
            get { return _maximumAllowedDays; }
            set { this.Set(() => this.MaximumAllowedDays, ref _maximumAllowedDays, value); }
        }

        private string _importantNote;
        public string ImportantNote
        {
            get { return _importantNote; }
            set { this.Set(() => this.ImportantNote, ref _importantNote, value); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created lazily on first access; CanSave enables it only while WorkOrderDetail exists
            // and reports IsDirty.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(this.Save, this.CanSave)); }
        }

        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            // No CanExecute predicate, so the command is always enabled; NavigateComponentDetail
            // itself ignores the call when no component id is known.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(this.NavigateComponentDetail)); }
        }
        #endregion

        #region Constructor
        public PlannedForViewModel()
            : base("Planned For", "Planned For")
        {
            // Sample data fills the designer only; at run time nothing is loaded until
            // RefreshAsync is called.
            if (this.IsInDesignMode)
            {
                var navigationContext = Common.Services.Default.NavigationContext.DesignContext();
                this.ImportantNote = string.Format("Calendar based Work Orders can be postponed for a maximum of {0} days. A Work Order can be postponed only once. \nAfterwards, it is required to do Report Work Done or use a Reschedule WO request option.", 30);

                this.ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse { Name = "Main Engine" },
                        navigationContext),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse { Name = "Cylinder Units" },
                        navigationContext),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse { Name = "Cylinder Cover" },
                        navigationContext)
                };
                this.ComponentDetails = new ComponentSearchResponseViewModel(navigationContext)
                {
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };
                this.WorkOrderHeaderDetails = new WorkOrderHeaderDetailViewModel(
                    new WorkOrderHeaderDetail
                    {
                        ComponentName = "Main Engine",
                        WorkOrderStatus = "Work Order",
                        WorkOrderStatusCode = "WO",
                        MakerName = "Wu Xi Hailian Marine Fittings Co., Ltd.",
                        Model = "",
                        Designer = "",
                        DueDate = DateTime.Now,
                        IntervalValue = 2,
                        DueDateIntervalType = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(JobIntervalType.Calendar),
                        DueDateIntervalTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobIntervalType.Calendar),
                        JobTypeDescription = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(JobType.Overhaul),
                        JobTypeShortCode = "OVH"
                    },
                    navigationContext);
                this.WorkOrderDetail = new PlannedForWODetailViewModel(navigationContext);
                // The header was assigned just above, so the sample editor starts with the sample
                // due date as its original date.
                if (this._workOrderHeaderDetails != null)
                {
                    this.WorkOrderDetail.OriginalDueDate = this._workOrderHeaderDetails.DueDate;
                }
            }
        }
        #endregion
        #region Override Method
        public override async Task RefreshAsync(object parameter)
        {
            // Must come first, because every loader and SetImportantNote read the fields it fills.
            this.ExtractParameters(parameter);
            // Awaited before the editor is built, because OriginalDueDate comes from the work
            // order header this call loads.
            await this.GetHeaderDetails();
            this.SetImportantNote();

            // pass data to work order detail - use for plan for logic
            this.WorkOrderDetail = new PlannedForWODetailViewModel(this.NavigationContext, false);
            // If no header was loaded, the editor keeps its defaults for the original date, work
            // order id, vessel id and allowed days.
            if (this._workOrderHeaderDetails != null)
            {
                this.WorkOrderDetail.OriginalDueDate = this._workOrderHeaderDetails.DueDate;
                this.WorkOrderDetail.PwoId = this._workOrderId;
                this.WorkOrderDetail.VesselId = this._vesselId;
                this.WorkOrderDetail.MaxAllowedDays = this._validDays;
            }
            // The editor is marked as the clean starting state before the handlers are attached,
            // so Save stays disabled until the user edits something.
            this.WorkOrderDetail.SetStartMarkDirty();
            // Every editor property change re-evaluates SaveCommand through RaiseCommandChanges,
            // which is how IsDirty reaches the button.
            this.WorkOrderDetail.PropertyChanged += this.WorkOrderDetail_PropertyChanged;
            this.WorkOrderDetail.SaveExecuted += this.WorkOrderDetail_SaveExecuted;
        }

        public override void RaiseCommandChanges()
        {
            if (this.SaveCommand != null)
            {
                // Makes the UI call CanSave again, so the button follows the editor's IsDirty
                // flag.
                this.SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // A missing editor counts as invalid, so the screen can only pass when WorkOrderDetail
            // exists.
            bool isWorkOrderDetailValid = this._workOrderDetail != null && this._workOrderDetail.Validate();
            // The non-short-circuit & runs base.Validate() even when the editor fails, so both
            // sets of validation results are produced in one pass.
            return base.Validate() & isWorkOrderDetailValid;
        }
        #endregion

        #region Command
        private void NavigateComponentDetail()
        {
            // Does nothing without a component id, for example when the parameter carried none.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                // Carries the vessel id and display name to the component screen; the name is null
                // when the vessel header or its detail has not loaded yet.
                UserMenuItem navigationIdentifier = new UserMenuItem()
                {
                    Identifier = this._vesselId,
                    DisplayText = this._vesselHeaderDetail?.VesselDetail?.Name
                };
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(
                    ID, null, this._componentId, null, navigationIdentifier,
                    null, true);
            }
        }
        #endregion

        #region Other Method
        private void ExtractParameters(object parameter)
        {
            // A null parameter or one of any other type leaves every field with its previous
            // value.
            var navigationParameter = parameter as global::EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter;

            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                _scheduleTaskId = navigationParameter.ScheduleTaskId;
                _workOrderId = navigationParameter.WorkOrderId;
                _componentId = navigationParameter.ComponentId;
                _jobIntervalTypeId = navigationParameter.JobIntervalTypeId;
                _parentId = navigationParameter.ParentId;
                _validDays = navigationParameter.ValidDays;
            }
        }

        private void SetImportantNote()
        {
            // Example: with ValidDays = 30 the first sentence reads "...extended for a maximum of
            // 30 days." and the fixed second sentence is appended on a new line.
            this.ImportantNote = string.Format("The Planned for option allows the due date for Work Orders to be extended for a maximum of {0} days.", _validDays)
                                 + "\nThis function can be used only once. If a further extension is required, the Reschedule WO option should be used.";
        }

        private async Task GetHeaderDetails()
        {
            // The busy count goes up once for the whole batch and comes down in finally, even when
            // a loader throws.
            this.AddIsBusy();
            // Releasing the previous token before creating a new one lets a refresh supersede the
            // requests of an earlier refresh.
            this.ReleaseCurrentCancelationToken();
            var cancellationToken = this.CreateCurrentCancelationToken();

            try
            {
                // The four loads run concurrently; each loader catches OperationCanceledException
                // itself, so cancellation does not fault WhenAll, while any other exception
                // propagates after the busy count is released.
                await Task.WhenAll(this.GetVesselHeaderDetail(), this.GetComponentHierarchy(cancellationToken),
                    this.GetComponentDetails(cancellationToken), this.GetWorkOrderHeaderDetails(cancellationToken)
                    );
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused; later refreshes only change its
            // vessel id and reload it.
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, ID);
            }

            this.VesselHeaderDetail.VesselId = this._vesselId;

            // The busy count is released in finally, even if RefreshDetail throws.
            this.AddIsBusy();

            try
            {
                await this.VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                // Without both a vessel id and a component id no request is made, and the empty
                // list leads to ComponentHierarchy being set to null below.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                        new GetComponentHierarchyRequest
                        {
                            VesselId = this._vesselId,
                            ComponentId = this._componentId,
                            SystemAreaId = null
                        }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // A null or empty result, including one after cancellation, clears the property rather
            // than keeping a previous hierarchy.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                this.ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, this.NavigationContext)));
                // Reorders by descending Index, so the entry with the highest Index is shown
                // first; the property is assigned twice, raising a change each time.
                this.ComponentHierarchy =
                    this.ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                this.ComponentHierarchy = null;
            }
        }

        private async Task GetComponentDetails(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            try
            {
                // With no component id, ComponentDetails keeps whatever value it already had,
                // since the assignment below only happens for a non-null result.
                if (!string.IsNullOrWhiteSpace(this._componentId))
                {
                    componentDetail = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(this._componentId, token);
                }
            }
            catch (OperationCanceledException) { }

            if (componentDetail != null)
            {
                this.ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, this.NavigationContext);
            }
        }

        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            WorkOrderHeaderDetail data = null;

            try
            {
                // No work order id means no request and no header, which in turn leaves the editor
                // without an original due date in RefreshAsync.
                if (!string.IsNullOrWhiteSpace(this._workOrderId))
                {
                    // A schedule task id selects the planned work order header from the core API;
                    // without one the work order is treated as unplanned and read through the PMS
                    // service.
                    if (!string.IsNullOrWhiteSpace(this._scheduleTaskId))
                    {
                        data = await this.VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(this._workOrderId, cancelToken);
                    }
                    else
                    {
                        data = await this.VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(this._workOrderId, cancelToken);
                    }
                }
            }
            catch (OperationCanceledException) { }

            if (data != null)
            {
                this.WorkOrderHeaderDetails = new WorkOrderHeaderDetailViewModel(data, this.NavigationContext, this._vesselId);

                // An empty interval type, Calendar or Operational counts as calendar based; any
                // other interval type is counter based.
                if (string.IsNullOrEmpty(data.DueDateIntervalTypeId) || data.DueDateIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobIntervalType.Calendar)
                    || data.DueDateIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobIntervalType.Operational)
                    )
                {
                    this._isCalendarBased = true;
                }
                else
                {
                    this._isCounterBased = true;
                }
            }
        }
        private async Task GetVesselAccessList()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            List<VesselSpecificAttribute> attributeList = null;
            List<VesselSpecificAttributeType> permissionList = new List<VesselSpecificAttributeType>();
            if (this._isCalendarBased)
            {
                permissionList.Add(VesselSpecificAttributeType.VesselManagerPlannedForCalendarBased);
            }
            else if (this._isCounterBased)
            {
                permissionList.Add(VesselSpecificAttributeType.VesselManagerPlannedForRunningHoursBased);
            }
            try
            {
                attributeList = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(
                    new GetVesselSpecificAttributesRequest
                    {
                        VesselId = this._vesselId,
                        AttributeType = permissionList
                    }, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (attributeList != null && attributeList.Any())
            {
                VesselSpecificAttribute medicalManager = null;
                if (this._isCalendarBased)
                {
                    if (attributeList.Any(attribute => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselManagerPlannedForCalendarBased)))
                        medicalManager = attributeList.FirstOrDefault(attribute => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselManagerPlannedForCalendarBased));
                }
                else if (this._isCounterBased)
                {
                    if (attributeList.Any(attribute => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselManagerPlannedForRunningHoursBased)))
                        medicalManager = attributeList.FirstOrDefault(attribute => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselManagerPlannedForRunningHoursBased));
                }
                if (medicalManager != null && medicalManager.AttributeDetail != null)
                {
                    MaximumAllowedDays = medicalManager.AttributeDetail.AttributeIntValue;
                }
            }
        }

        private void WorkOrderDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            this.RaiseCommandChanges();
        }

        private void WorkOrderDetail_SaveExecuted(object sender, global::EvraTo.Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            // Only a successful save (Data == true) acts; a false result or null arguments leave
            // the screen open.
            if (eventArgs != null && eventArgs.Data)
            {
                // Sends true through the default MVVM Light messenger using _parentId as the
                // token, before the screen closes itself.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(eventArgs.Data, this._parentId);
                this.CloseAfterSave();
            }
        }

        private bool CanSave()
        {
            // Both conditions are needed: a null editor or one with no changes keeps Save
            // disabled.
            return this.WorkOrderDetail != null && this.WorkOrderDetail.IsDirty;
        }

        private void Save()
        {
            // Validation runs synchronously first; only a valid screen starts SaveAsync, whose
            // busy count covers the whole save.
            if (this.Validate())
            {
                var t = this.SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            this.AddIsBusy();

            try
            {
                // Checks the field, while the await below goes through the property getter, which
                // returns the same field.
                if (this._workOrderDetail != null)
                {
                    await this.WorkOrderDetail.Save();
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Each child is cleaned up and then its field is nulled, so a second Cleanup call
            // skips it.
            if (this._vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                this._vesselHeaderDetail = null;
            }
            if (this._componentHierarchy != null)
            {
                // The hierarchy items are only removed from the list; the item view models are not
                // cleaned up individually.
                this._componentHierarchy.Clear();
                this._componentHierarchy = null;
            }
            if (this._componentDetails != null)
            {
                this._componentDetails.Cleanup();
                this._componentDetails = null;
            }
            if (this._workOrderHeaderDetails != null)
            {
                this._workOrderHeaderDetails.Cleanup();
                this._workOrderHeaderDetails = null;
            }
            if (this._workOrderDetail != null)
            {
                this._workOrderDetail.Cleanup();
                this._workOrderDetail = null;
            }
            // Nulling the backing fields means a later access to the command properties would
            // create new RelayCommand instances.
            this._saveCommand = null;
            this._navigateComponentDetailCommand = null;
            // The base cleanup runs last, after all children owned by this view model are
            // released.
            base.Cleanup();
        }
    }
}

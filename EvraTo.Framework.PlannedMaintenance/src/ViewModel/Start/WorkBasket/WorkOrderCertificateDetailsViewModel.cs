/*
 * Displays the details and history of one selected work order and lets the user navigate to a
 * history entry. The JSA flags are copied from the selection once, in the constructor. GetDetails
 * sets the job and component names and loads the detail and the history log concurrently through
 * the vessel service. From the detail it builds an HTML office job description and a detail view
 * model. Reset clears the shown values so the instance can be reused. Cleanup releases the child
 * view models and the command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.PlannedMaintenance;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Windows;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public class WorkOrderCertificateDetailsViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Supplied by the constructor and never reassigned here. When it is null, GetDetails and
        /// ViewHistory both do nothing.
        /// </summary>
        private Common.Module.ViewModelBase.WorkBasketDetailResponseViewModel _selectedWorkOrder;
        private string _officeJobDescription;
        private WorkOrderDetailViewModel _workOrderDetails;
        private string _componentName;
        private string _jobName;
        private string _vesselId;
        private string _vesselName;
        private SpecialisedObservableCollection<Common.Module.ViewModelBase.WorkOrderHistoryLogViewModel> _workOrderHistoryList;
        private bool _isComponentCounterReadingsUpdated;
        /// <summary>
        /// Nothing in this class sets this value, so the owner must assign it or ViewHistory does
        /// nothing.
        /// </summary>
        private UserMenuItem _selectedVessel;

        #endregion

        #region Properties

        /// <summary>
        /// Holds HTML markup assembled by GetWorkOrderDetails, not plain text.
        /// </summary>
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        public WorkOrderDetailViewModel WorkOrderDetails
        {
            get { return _workOrderDetails; }
            set { Set(() => WorkOrderDetails, ref _workOrderDetails, value); }
        }

        public string ComponentName
        {
            get { return _componentName; }
            set { Set(() => ComponentName, ref _componentName, value); }
        }

        public string JobName
        {
            get { return _jobName; }
            set { Set(() => JobName, ref _jobName, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// GetWorkOrderHistory replaces the whole collection instead of modifying the existing one.
        /// </summary>
        public SpecialisedObservableCollection<Common.Module.ViewModelBase.WorkOrderHistoryLogViewModel> WorkOrderHistoryList
        {
            get { return _workOrderHistoryList; }
            set { Set(() => WorkOrderHistoryList, ref _workOrderHistoryList, value); }
        }

        public bool IsComponentCounterReadingsUpdated
        {
            get { return _isComponentCounterReadingsUpdated; }
            set { Set(() => IsComponentCounterReadingsUpdated, ref _isComponentCounterReadingsUpdated, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        #region IsJsaRequired
         
        private bool _isJsaRequired;

        /// <summary>
        /// Sets and gets the IsJsaRequired. 
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsJsaRequired
        {
            get
            {
                return _isJsaRequired;
            }
            set
            {
                Set(() => IsJsaRequired, ref _isJsaRequired, value);
            }
        }

        #endregion

        #region IsJsaPermit

        private bool _isJsaPermit;

        /// <summary>
        /// Sets and gets the IsJsaPermit. 
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsJsaPermit
        {
            get
            {
                return _isJsaPermit;
            }
            set
            {
                Set(() => IsJsaPermit, ref _isJsaPermit, value);
            }
        }
        #endregion

        #endregion

        #region Constructors

        public WorkOrderCertificateDetailsViewModel(INavigationContext context, Common.Module.ViewModelBase.WorkBasketDetailResponseViewModel selectedWorkOrder)
            : base(context)
        {
            _selectedWorkOrder = selectedWorkOrder;

            if (_selectedWorkOrder != null)
            {
                // Copied once at construction, so later changes to the selected work order are not
                // reflected. With a null selection both flags stay false.
                IsJsaPermit = _selectedWorkOrder.JsaPermitRequired;
                IsJsaRequired = _selectedWorkOrder.JsaRequired;
            }
        }

        /// <summary>
        /// Parameterless constructor built on a design context. It fills sample data only when
        /// running in design mode.
        /// </summary>
        public WorkOrderCertificateDetailsViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var context = NavigationContext.DesignContext();

                var tempWorkOrderHistoryList = new List<Common.Module.ViewModelBase.WorkOrderHistoryLogViewModel>();
                tempWorkOrderHistoryList.Add(new WorkOrderHistoryLogViewModel(new WorkOrderHistoryLog()
                {
                    DueDate = DateTime.Now.Date.AddDays(-5),
                    CompletionDate = DateTime.Now.Date.AddDays(-5),
                    LastUpdatedBy = "Alex Morgan",
                    LastUpdatedDate = DateTime.Now.Date.AddDays(-5)
                }, NavigationContext.DesignContext()));

                tempWorkOrderHistoryList.Add(new WorkOrderHistoryLogViewModel(new WorkOrderHistoryLog()
                {
                    DueDate = DateTime.Now.Date.AddDays(-4),
                    CompletionDate = DateTime.Now.Date.AddDays(-2),
                    LastUpdatedBy = "Alex Morgan",
                    LastUpdatedDate = DateTime.Now.Date.AddDays(-2)
                }, NavigationContext.DesignContext()));

                // Wraps the two sample entries in the same collection type that the runtime code
                // uses.
                WorkOrderHistoryList = new SpecialisedObservableCollection<Common.Module.ViewModelBase.WorkOrderHistoryLogViewModel>(context, tempWorkOrderHistoryList);

                ComponentName = "Main Engine";
                JobName = "ME Emergency Console Control";
                // Sample detail for the designer; the status code is taken from the enum's
                // description.
                WorkOrderDetails = new WorkOrderDetailViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderDetail()
                {
                    DueDate = DateTime.Now,
                    EstimatedManHours = 4,
                    IntervalValue = 16000,
                    JobDescription = "Job Description",
                    JobTypeDescription = "Class",
                    ResponsibilityRankShortCode = "C/E",
                    ScheduleTaskId = "GLAS00008695",
                    DueDateIntervalType = "H",
                    WorkOrderStatusCode = JobStatus.Completed.GetDescription()
                }, NavigationContext.DesignContext());
            }
        }

        #endregion

        #region Commands

        private RelayCommand<string> _viewHistoryCommand;

        public RelayCommand<string> ViewHistoryCommand
        {
            // Created without a can-execute check, so it is always enabled; ViewHistory does its
            // own checks instead.
            get { return _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand<string>(ViewHistory)); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the names, drops the detail and empties the history. Items are cleaned up before
        /// Clear removes them. OfficeJobDescription and the JSA flags are left unchanged.
        /// </summary>
        public void Reset()
        {
            JobName = "";
            ComponentName = "";

            if (WorkOrderDetails != null)
            {
                WorkOrderDetails = null;
            }

            if (WorkOrderHistoryList != null)
            {
                WorkOrderHistoryList.CleanupItems();
                WorkOrderHistoryList.Clear();
            }
        }

        /// <summary>
        /// The names are set from the selection before any call is made. With a null selection or a
        /// blank id nothing happens, and the previous names stay in place.
        /// </summary>
        public async Task GetDetails(CancellationToken token)
        {
            if (_selectedWorkOrder != null && !string.IsNullOrWhiteSpace(_selectedWorkOrder.WorkOrderId))
            {
                JobName = _selectedWorkOrder.JobName;
                ComponentName = _selectedWorkOrder.ComponentName;

                AddIsBusy();
                try
                {
                    // Both requests run concurrently under one busy marker. Each helper catches
                    // its own cancellation. Exceptions other than cancellation reach the caller,
                    // after RemoveIsBusy has run.
                    await Task.WhenAll(GetWorkOrderDetails(_selectedWorkOrder.WorkOrderId, token), GetWorkOrderHistory(_selectedWorkOrder.WorkOrderId, token));
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task GetWorkOrderHistory(string workOrderId, CancellationToken token)
        {
            // Stays null when the id is blank or the call is cancelled.
            List<Contracts.Custom.PlannedMaintenance.WorkOrderHistoryLog> data = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(workOrderId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHistoryLog(new EvraTo.Framework.Common.Model.VesselDetails.GetWorkOrderHistoryLogRequest()
                    {
                        WorkOrderId = workOrderId
                    }, token);
                }
            }
            catch (OperationCanceledException) { }

            // A new collection is assigned on both branches, so after this call the list is never
            // null. A missing or empty result gives an empty list.
            if (data != null && data.Any())
            {
                // Each log entry is wrapped in its own view model that shares this navigation
                // context.
                WorkOrderHistoryList = new SpecialisedObservableCollection<Common.Module.ViewModelBase.WorkOrderHistoryLogViewModel>(NavigationContext, data.Select(x => new WorkOrderHistoryLogViewModel(x, NavigationContext)));
            }
            else
            {
                WorkOrderHistoryList = new SpecialisedObservableCollection<Common.Module.ViewModelBase.WorkOrderHistoryLogViewModel>(NavigationContext);
            }

        }

        private async Task GetWorkOrderDetails(string workOrderId, CancellationToken token)
        {
            Contracts.Custom.PlannedMaintenance.WorkOrderDetail workOrderDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(workOrderId))
                {
                    workOrderDetail = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderDetail(workOrderId, token);
                }
            }
            catch (OperationCanceledException) { }

            // A null result, for example after cancellation, leaves OfficeJobDescription and
            // WorkOrderDetails at their previous values.
            if (workOrderDetail != null)
            {
                // The guideline comes first, followed by a line break. A null guideline
                // concatenates as empty, so the text then starts with "<br/>".
                OfficeJobDescription = workOrderDetail.JobDescriptionGuidline + "<br/>";

                // A description that starts with "<!DOCTYPE html" is treated as a full HTML
                // document and appended as is. Other non-blank text is converted by
                // GetJobDescriptionInHtmlFormat. A blank description is appended unchanged, and a
                // null one adds nothing.
                if (!string.IsNullOrWhiteSpace(workOrderDetail.JobDescription) && !workOrderDetail.JobDescription.StartsWith("<!DOCTYPE html"))
                {
                    OfficeJobDescription += Common.Module.Model.SharedFunctions.GetJobDescriptionInHtmlFormat(workOrderDetail.JobDescription);
                }
                else
                {
                    OfficeJobDescription += workOrderDetail.JobDescription;
                }

                WorkOrderDetails = new WorkOrderDetailViewModel(workOrderDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Navigates to the work order screen for one history entry. It does nothing unless both
        /// the selected work order and the selected vessel are set.
        /// </summary>
        private void ViewHistory(string workOrderHistoryId)
        {
            if (_selectedWorkOrder != null && _selectedVessel != null)
            {
                PMSNavigationParameter param = new PMSNavigationParameter()
                {
                    WorkOrderId = _selectedWorkOrder.WorkOrderId,
                    ScheduleTaskId = _selectedWorkOrder.ScheduleTaskId,
                    ComponentId = _selectedWorkOrder.ComponentId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,
                    WorkOrderHistoryId = workOrderHistoryId,
                    SelectedVessel = SelectedVessel
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(param);
            }
        }

        #endregion

        /// <summary>
        /// Each child is cleaned up before its reference is cleared, and the base cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (WorkOrderDetails != null)
            {
                WorkOrderDetails.Cleanup();
                WorkOrderDetails = null;
            }

            if (WorkOrderHistoryList != null)
            {
                WorkOrderHistoryList.Cleanup();
                WorkOrderHistoryList = null;
            }

            if (_viewHistoryCommand != null)
            {
                _viewHistoryCommand = null;
            }

            base.Cleanup();
        }
    }
}

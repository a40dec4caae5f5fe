/*
 * Hosts a report form as a tab for a work order that is passed in as a ReportWorkOrder. The main
 * constructor stores the flags and the vessel header, and builds one ReportFormParameters from the
 * parent and grouping ids plus the reporter fields. When a ReportWorkOrder is given, it starts
 * loading the work order, component and vessel headers, then creates the ReportFormMainViewModel
 * with that same parameter object. The loads are not awaited, so they may finish only after the
 * form is built. Each load writes its result both to a bindable property and into the shared
 * parameter object.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Enumerations.Common;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForm
{
    /// <summary>
    /// This view model is for the report form of a work order
    /// </summary>
    public class ViewReportFormTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Shared with ReportForm from construction on. The header loads fill its WorkOrderDetail,
        /// ComponentDetails and VesselDetails, and Cleanup cleans it.
        /// </summary>
        private ReportFormParameters _parameter;
        #region Data Members
        /// <summary>
        /// Taken from the header passed to the constructor and used to reload the vessel header.
        /// </summary>
        private string _vesselId;

        #region Open Bind Property

        public ReportFormMainViewModel ReportForm
        {
            get { return _reportForm; }
            set
            {
                Set(() => ReportForm, ref _reportForm, value);
            }
        }

        public VesselPreviewViewModel HeaderDetail
        {
            get { return _headerDetail; }
            set
            {
                Set(() => HeaderDetail, ref _headerDetail, value);
            }
        }
        public ReportWorkOrder SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }


        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }

        public WorkOrderHeaderDetailViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set
            {
                Set(() => WorkOrderDetail, ref _workOrderDetail, value);
            }
        }
        
        /// <summary>
        /// Created on first read and enabled only while ReportForm is set; Cleanup drops it.
        /// </summary>
        private RelayCommand _exportToExcelCommand;
        public RelayCommand ExportToExcelCommand
        {
            get { return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel)); }
        }

        private ReportFormMainViewModel _reportForm;
        private VesselPreviewViewModel _headerDetail;
        private ReportWorkOrder _sharedObject;
        private WorkOrderHeaderDetailViewModel _workOrderDetail;
        private ComponentSearchResponseViewModel _componentDetails;
        #endregion
        #endregion
        #region Initialization

        /// <summary>
        /// Whether the form is shown for a reported work done.
        /// </summary>
        public bool IsRWD { get; }

        /// <summary>
        /// Whether the form belongs to a completed work order.
        /// </summary>
        public bool IsCompleted { get; }

        /// <summary>
        /// headerDetail must not be null, since its Id is read at once. Without a sharedObject no
        /// header is loaded, and ReportedBy and ReportedOn stay null.
        /// </summary>
        public ViewReportFormTabViewModel(INavigationContext context, VesselPreviewViewModel headerDetail,
                                                ReportWorkOrder sharedObject, 
                                                string parentId,
            FormParentTable parentTable,
                                               string groupingId,
            FormGroupTable groupTable, 
                                               bool canChangeTabOnDirty = false,
                                               bool showBottomMargin = false,
                                               bool isRWD = false,
                                               bool isCompleted = false) : base(context, "REPORT FORM", canChangeTabOnDirty, false)
        {
            IsRWD = isRWD;
            IsCompleted = isCompleted;
            this.HeaderDetail = headerDetail;
            this._vesselId = this.HeaderDetail.Id;
            this.SharedObject = sharedObject;

            this._componentDetails = ComponentDetails;
            _parameter = new ReportFormParameters()
            {
                ParentId = parentId,
                ParentTable = parentTable,
                GroupingId = groupingId,
                GroupTable = groupTable,
                ShowBottomMargin = showBottomMargin,
                ReportedBy = SharedObject?.ReportedBy,
                ReportedOn = SharedObject?.ReportedOn,
            };
            // Started without awaiting, since a constructor cannot await; any call still pending
            // continues after the constructor returns.
            if (this.SharedObject != null)
            {
                this.GetWorkOrderDetails();
            }
            // Receives _parameter possibly before the loads finish, so header values can arrive on
            // that object after the form exists.
            this.ReportForm = new ReportFormMainViewModel(context, _parameter);
            // Lets the export command re-check CanExecute now that ReportForm is set.
            this.RaisCommandChanges();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Used by the designer. Outside design mode nothing beyond the base is set up, and tab
        /// changes are allowed while dirty.
        /// </summary>
        public ViewReportFormTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "REPORT FORM", true, false)
        {
            if (IsInDesignMode)
            {
                this.ReportForm = new ReportFormMainViewModel();
                this.HeaderDetail = new VesselPreviewViewModel(
                    new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview()
                    {
                        Id = "MASS00008349",
                        Name = "CYVOFEN",
                        Imo = "9416458",
                        Type = "Bulk Carrier"
                    },
                    EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                SharedObject = new ReportWorkOrder()
                {
                    JobName = "Check Length and Remarks",
                    ComponentName = "Main Engine",
                    DueDate = DateTime.Now,
                    DueInterval = 6,
                    DueDateIntervalType = "Months",
                    JobType = "Adjust",
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true,
                    ReportedBy = "Doe, Jane",
                    ReportedOn = DateTime.Now.AddDays(-5)
                };
            }
        }



        private async Task GetWorkOrderDetails()
        {
            // Replaces the current token so all three loads share a new one, then waits for all of
            // them.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await Task.WhenAll(new List<Task>
            {
                GetWorkOrderDetails(token),
                GetComponentDetails(token),
                GetVesselHeaderDetail(token)
            });
        }

        private void RaisCommandChanges()
        {
            this.ExportToExcelCommand.RaiseCanExecuteChanged();
        }

        private bool CanExportToExcel()
        {
            return ReportForm != null;
        }

        private void ExportToExcel()
        {
            this.ReportForm.ExportToExcel();
        }

        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            AddIsBusy();

            WorkOrderHeaderDetail data = null;
            try
            {
                // Reached only when SharedObject is set. A blank PwoId skips the call and leaves
                // both WorkOrderDetail and the parameter unchanged.
                if (!string.IsNullOrWhiteSpace(SharedObject.PwoId))
                {
                    data = await this.VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(SharedObject.PwoId, cancelToken);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (data != null)
            {
                WorkOrderDetail = new WorkOrderHeaderDetailViewModel(data, NavigationContext);
                _parameter.WorkOrderDetail = WorkOrderDetail;
            }
        }

        private async Task GetComponentDetails(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            try
            {
                // PtrId selects the component. Nothing changes when it is blank, when the result
                // is null, or when the call is cancelled.
                if (!string.IsNullOrWhiteSpace(SharedObject.PtrId))
                {
                    componentDetail = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(SharedObject.PtrId, token);
                }

            }
            catch (OperationCanceledException) { }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                _parameter.ComponentDetails = ComponentDetails;
            }
        }

        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview vesselDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await this.VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // Always assigns a header, using an empty one when the id is blank or the call was
            // cancelled. It always hands that header to the parameter, replacing the header passed
            // to the constructor.
            if (vesselDetail != null)
            {
                HeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                HeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
            _parameter.VesselDetails = HeaderDetail;
        }

        #region Clean up

        /// <summary>
        /// Tears down the hosted form, the work order header and the parameter object before the
        /// base; the component header reference is only dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (ReportForm != null)
            {
                ReportForm.Cleanup();
                ReportForm = null;
            }
            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails = null;
            }
            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }
            _exportToExcelCommand = null;

            base.Cleanup();
        }

        #endregion Clean up

        #endregion Methods


    }
}

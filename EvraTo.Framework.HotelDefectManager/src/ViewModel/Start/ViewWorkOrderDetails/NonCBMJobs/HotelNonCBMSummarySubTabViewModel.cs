/*
 * Backs a sub-tab that shows a non-CBM work order summary: the vessel and office job descriptions,
 * rank man-hours and an editable list of spare parts. The constructor copies the ids it needs from
 * the work order, subscribes to string messages on its own ID token, and starts Refresh without
 * waiting for it. Refresh loads the vessel description from the service and formats it as HTML,
 * builds the office description, fills the rank rows and their total man-hours, then recreates the
 * parts collection. Any change to the parts re-evaluates whether Save and Cancel can run. Save
 * checks the parts against several rules, showing one alert per failed rule, then saves; if that
 * succeeds it broadcasts a purchase-basket refresh and reloads. Cleanup undoes the subscription
 * and releases the child view models.
 */
using System;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using WorkOrderDetail = EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderDetail;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.NonCBMJobs
{
    /// <summary>
    /// Defines the <see cref="HotelNonCBMSummarySubTabViewModel" />
    /// </summary>
    public class HotelNonCBMSummarySubTabViewModel : BaseViewModel
    {
        /// <summary>
        /// Defines the _workOrderId
        /// </summary>
        private string _workOrderId;

        /// <summary>
        /// Defines the _jobId
        /// </summary>
        private string _jobId;

        /// <summary>
        /// Defines the _vesselId
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Defines the _componentId
        /// </summary>
        private string _componentId;

        /// <summary>
        /// Defines the _componentDetail
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetail;

        /// <summary>
        /// Gets or sets the ComponentDetail
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(nameof(ComponentDetail), ref _componentDetail, value); }
        }

        /// <summary>
        /// Defines the _workOrderDetail
        /// </summary>
        private HDMReportWorkOrderViewModel _workOrderDetail;

        /// <summary>
        /// Gets or sets the WorkOrderDetail
        /// </summary>
        public HDMReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(nameof(WorkOrderDetail), ref _workOrderDetail, value); }
        }

        /// <summary>
        /// Defines the _vesselJobDescription
        /// </summary>
        private string _vesselJobDescription;

        /// <summary>
        /// Gets or sets the VesselJobDescription
        /// </summary>
        public string VesselJobDescription
        {
            get { return _vesselJobDescription; }
            set { Set(nameof(VesselJobDescription), ref _vesselJobDescription, value); }
        }

        /// <summary>
        /// Defines the _rankDetails
        /// </summary>
        private SpecialisedObservableCollection<HDMReportWorkOrderRank> _rankDetails;

        /// <summary>
        /// Gets or sets the RankDetails
        /// </summary>
        public SpecialisedObservableCollection<HDMReportWorkOrderRank> RankDetails
        {
            get { return _rankDetails; }
            set { Set(nameof(RankDetails), ref _rankDetails, value); }
        }

        /// <summary>
        /// Defines the _totalManHours
        /// </summary>
        private decimal? _totalManHours;

        /// <summary>
        /// Gets or sets the TotalManHours
        /// </summary>
        public decimal? TotalManHours
        {
            get { return _totalManHours; }
            set { Set(nameof(TotalManHours), ref _totalManHours, value); }
        }

        /// <summary>
        /// Defines the _partList
        /// </summary>
        private HotelWorkOrderPartsCollectionViewModel _partList;

        /// <summary>
        /// Gets or sets the PartList
        /// </summary>
        public HotelWorkOrderPartsCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(nameof(PartList), ref _partList, value); }
        }

        /// <summary>
        /// Defines the _officeJobDescription
        /// </summary>
        private string _officeJobDescription;

        /// <summary>
        /// Gets or sets the OfficeJobDescription
        /// </summary>
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(nameof(OfficeJobDescription), ref _officeJobDescription, value); }
        }

        /// <summary>
        /// Defines the _updateOfficeDescriptionCommand
        /// </summary>
        private RelayCommand _updateOfficeDescriptionCommand;

        /// <summary>
        /// Gets the UpdateOfficeDescriptionCommand
        /// </summary>
        public RelayCommand UpdateOfficeDescriptionCommand
        {
            // The command is created on first access. RaiseCommandChanges checks the backing
            // fields of Save and Cancel instead of their properties, so it never creates a command
            // just to notify it.
            get { return _updateOfficeDescriptionCommand ?? (_updateOfficeDescriptionCommand = new RelayCommand(UpdateOfficeDescription)); }
        }

        /// <summary>
        /// Defines the _updateVesselDescriptionCommand
        /// </summary>
        private RelayCommand _updateVesselDescriptionCommand;

        /// <summary>
        /// Gets the UpdateVesselDescriptionCommand
        /// </summary>
        public RelayCommand UpdateVesselDescriptionCommand
        {
            get { return _updateVesselDescriptionCommand ?? (_updateVesselDescriptionCommand = new RelayCommand(UpdateVesselDescription)); }
        }

        /// <summary>
        /// Defines the _saveCommand
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the SaveCommand
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Save can run only while CanSave holds. RaiseCommandChanges makes the UI query it
            // again whenever a part value or the parts collection changes.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveNonCBMSummary, CanSave)); }
        }

        /// <summary>
        /// Defines the _cancelCommand
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Gets the CancelCommand
        /// </summary>
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelNonCBMSummarySubTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="INavigationContext"/></param>
        /// <param name="workOrderDetail">The workOrderDetail<see cref="HDMReportWorkOrderViewModel"/></param>
        /// <param name="componentDetail">The componentDetail<see cref="ComponentSearchResponseViewModel"/></param>
        public HotelNonCBMSummarySubTabViewModel(INavigationContext context, HDMReportWorkOrderViewModel workOrderDetail, ComponentSearchResponseViewModel componentDetail) : base(context)
        {
            // Any string sent on this instance's ID token reloads the vessel job description; the
            // message content itself is ignored. The same ID is passed to both update-description
            // navigations below. Cleanup removes this registration.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, this.ID, GetUpdatedVesselJobDescription);
            // When workOrderDetail is null, all four ids stay null. GetVesselJobDescription then
            // skips the service call because the job id is blank, and PartList is still built,
            // with null ids.
            if (workOrderDetail != null)
            {
                _workOrderId = workOrderDetail.HdwId;
                _jobId = workOrderDetail.HjbId;
                _vesselId = workOrderDetail.VesId;
                _componentId = workOrderDetail.PtrId;
            }

            WorkOrderDetail = workOrderDetail;
            ComponentDetail = componentDetail;

            // Refresh is started but not awaited, so the constructor returns while loading goes
            // on. Exceptions from the task are not observed here.
            Task t = Refresh();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelNonCBMSummarySubTabViewModel"/> class.
        /// </summary>
        public HotelNonCBMSummarySubTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // These values are mock data for the designer only. Outside design mode this
            // constructor leaves every property null.
            if (this.IsInDesignMode)
            {
                // Mockup work order rank details for Designer
                const int firstEngineerTime = 5;
                const int firstOfficerTime = 3;


                this.WorkOrderDetail = new HDMReportWorkOrderViewModel(new HDMReportWorkOrder()
                {
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true,
                    ResponsibilityRank = "1st Officer",
                    ResponsibleDepartment = "Deck/Navigation",
                    WorkOrderRanks = new List<HDMReportWorkOrderRank>()
                    {
                        new HDMReportWorkOrderRank() { ManHours = firstEngineerTime, RankShortCode = "1st Engg", RankDescription = "1st Engineer" },
                        new HDMReportWorkOrderRank() { ManHours = firstOfficerTime, RankShortCode = "1st Off", RankDescription = "1st Officer" },
                    },
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                this.RankDetails = new SpecialisedObservableCollection<HDMReportWorkOrderRank>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), this.WorkOrderDetail.Entity.WorkOrderRanks);

                // With the mock ranks of 5 and 3 hours, TotalManHours becomes 8.
                this.TotalManHours = this.RankDetails.Sum(x => x.ManHours);

                this.PartList = new HotelWorkOrderPartsCollectionViewModel();
            }
        }

        /// <summary>
        /// The Refresh
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        public async Task Refresh()
        {
            this.AddIsBusy();
            // Any current cancellation token is released first. A new one is then created and
            // passed to the description load below.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                await this.GetVesselJobDescription(cancelToken);
            }
            finally
            {
                // The busy flag is removed in finally, so it clears even if the load throws. The
                // rest of Refresh runs only after the load has completed.
                this.RemoveIsBusy();
            }

            if (WorkOrderDetail != null)
            {

                this.OfficeJobDescription = this.GetOfficeJobDescription();
                // Ranks are replaced only when the entity has at least one. Otherwise RankDetails
                // and TotalManHours keep whatever values they already had, for example when Cancel
                // triggers a refresh.
                if (this.WorkOrderDetail.Entity != null && this.WorkOrderDetail.Entity.WorkOrderRanks != null && this.WorkOrderDetail.Entity.WorkOrderRanks.Any())
                {
                    this.RankDetails = new SpecialisedObservableCollection<HDMReportWorkOrderRank>(NavigationContext, this.WorkOrderDetail.Entity.WorkOrderRanks);

                    if (this.RankDetails != null && this.RankDetails.Any())
                    {
                        // For example, ranks of 2 and 1.5 hours give a total of 3.5.
                        this.TotalManHours = this.RankDetails.Sum(x => x.ManHours);
                    }
                }
            }

            // A new parts collection is built on every refresh. It is wired two ways:
            // OnValueChanged catches edits to existing parts, and CollectionChanged catches parts
            // being added or removed. Both re-query the Save and Cancel commands.
            this.PartList = new HotelWorkOrderPartsCollectionViewModel(NavigationContext, _vesselId, _workOrderId, _componentId)
            {
                OnValueChanged = this.RaiseCommandChanges
            };
            this.PartList.CollectionChanged += (sender, e) =>
            {
                this.RaiseCommandChanges();
            };
        }

        /// <summary>
        /// The GetVesselJobDescription
        /// </summary>
        /// <param name="cancelToken">The cancelToken<see cref="System.Threading.CancellationToken"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetVesselJobDescription(System.Threading.CancellationToken cancelToken)
        {
            try
            {
                // The service is called only when there is a job id. A cancelled call is swallowed
                // and leaves the property unchanged; any other exception propagates to the caller.
                if (!string.IsNullOrWhiteSpace(this._jobId))
                {
                    VesselJobDescription = await this.VMService.DataService.VesselHDMService.GetHMMVesselJobDescription(new GetHMMVesselJobDescriptionRequest { VesselId = this._vesselId, HjbId = this._jobId }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // HTML formatting is applied whenever the property is non-blank, whether or not the
            // service call above ran.
            if (!string.IsNullOrWhiteSpace(this.VesselJobDescription))
            {
                this.VesselJobDescription = EvraTo.Framework.Common.Module.Model.SharedFunctions.GetJobDescriptionInHtmlFormat(VesselJobDescription);
            }
        }

        /// <summary>
        /// The UpdateOfficeDescription
        /// </summary>
        private void UpdateOfficeDescription()
        {
            // The formatted text is written back into WorkOrderDetail.JobDescription before
            // navigating. This method requires WorkOrderDetail to be non-null.
            if (!string.IsNullOrWhiteSpace(this.WorkOrderDetail.JobDescription))
            {
                this.WorkOrderDetail.JobDescription = EvraTo.Framework.Common.Module.Model.SharedFunctions.GetJobDescriptionInHtmlFormat(this.WorkOrderDetail.JobDescription);
            }

            // Office descriptions go through the PlannedMaintenance navigation with false as the
            // last argument. The vessel version below uses the HotelDefectManager navigation with
            // true.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(this.NavigationContext, this.ID, _jobId, this.WorkOrderDetail.JobDescription, false);
        }

        /// <summary>
        /// The UpdateVesselDescription
        /// </summary>
        private void UpdateVesselDescription()
        {
            // This passes this.ID, the same token the constructor registered on for description
            // reload messages.
            this.VMService.ModuleNavigationService.HotelDefectManager.NavigateUpdateWorkOrderDescription(this.NavigationContext, this.ID, _jobId, this.VesselJobDescription, true);
        }

        /// <summary>
        /// The GetOfficeJobDescription
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        private string GetOfficeJobDescription()
        {
            string officeJobDescription = string.Empty;
            // The guideline text is used only when JobDescription is not null. If JobDescription
            // is null, the result is empty even when a guideline exists.
            if (this.WorkOrderDetail.JobDescription != null)
            {
                // For example, a guideline "Check seals" and a description "Replace gasket" are
                // joined with a newline before formatting.
                officeJobDescription = this.WorkOrderDetail.JobGuidelineText + Environment.NewLine + this.WorkOrderDetail.JobDescription;
                officeJobDescription = EvraTo.Framework.Common.Module.Model.SharedFunctions.GetJobDescriptionInHtmlFormat(officeJobDescription);
            }

            return officeJobDescription;
        }

        /// <summary>
        /// The GetUpdatedVesselJobDescription
        /// </summary>
        /// <param name="obj">The obj<see cref="string"/></param>
        private void GetUpdatedVesselJobDescription(string obj)
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            // The load gets a default token, which can never be cancelled, and is not awaited. So
            // the busy flag below is removed as soon as the load first yields, not when it
            // finishes.
            var t = this.GetVesselJobDescription(new System.Threading.CancellationToken());
            this.RemoveIsBusy();
        }

        /// <summary>
        /// The CanSave
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanSave()
        {
            // Save and Cancel share the same rule: at least one part must be dirty or new. A null
            // or empty parts list disables both commands.
            return this.PartList != null && this.PartList.Any(x => x.IsDirty || x.IsNew);
        }

        /// <summary>
        /// The CanCancel
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanCancel()
        {
            return this.PartList != null && this.PartList.Any(x => x.IsDirty || x.IsNew);
        }

        /// <summary>
        /// The Cancel
        /// </summary>
        private void Cancel()
        {
            // Cancel throws away unsaved part edits by reloading, which rebuilds PartList.
            Task t = this.Refresh();
        }

        /// <summary>
        /// The SaveNonCBMSummary
        /// </summary>
        private void SaveNonCBMSummary()
        {
            // hasError starts true and each failed rule sets it to false. Saving happens only if
            // it stays true, so a single save attempt can raise several alerts.
            bool hasError = true;

            if (this.PartList != null)
            {
                // A part with no quantity fails only this rule. A quantity of 0 or below fails
                // only the next rule.
                if (this.PartList.Any(x => x.QuantityNeeded == null))
                {
                    hasError = false;
                    this.VMService.DialogService.AlertOnUI(MessageType.Alert, "Quantity required cannot be blank.");
                }
                if (this.PartList.Any(x => x.QuantityNeeded != null && x.QuantityNeeded <= 0))
                {
                    hasError = false;
                    this.VMService.DialogService.AlertOnUI(MessageType.Alert, "Quantity Required should be greater than zero.");
                }
                // The two reorder rules apply only to parts with IsMarkedForReorder set. Such a
                // part needs an order quantity greater than zero and a non-blank remark.
                if (this.PartList.Any(x => x.IsMarkedForReorder == true && (x.ReorderQuantity == null || x.ReorderQuantity <= 0)))
                {
                    hasError = false;
                    this.VMService.DialogService.AlertOnUI(MessageType.Alert, "Order quantity cannot be blank and should be greater than zero.");
                }
                if (this.PartList.Any(x => x.IsMarkedForReorder == true && string.IsNullOrWhiteSpace(x.Remark)))
                {
                    hasError = false;
                    this.VMService.DialogService.AlertOnUI(MessageType.Alert, "Remark cannot be blank");
                }

            }
            if (hasError)
            {
                // The save is started but not awaited.
                var t = this.SaveSpareParts();
            }
        }

        /// <summary>
        /// The SaveSpareParts
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        private async Task SaveSpareParts()
        {
            // PartList is non-null here because this is reached only through the Save command.
            // That command's CanSave requires a PartList.
            bool result = await this.PartList.SaveRequiredSparesDetail();

            if (result)
            {
                // When the save succeeds, true is sent on this token so listeners can update the
                // purchase basket count. The view then reloads.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "RefreshPurchaseBasketCountToken");
                await this.Refresh();
            }
        }

        /// <summary>
        /// The RaiseCommandChanges
        /// </summary>
        private void RaiseCommandChanges()
        {
            // The backing fields are checked so that a command nobody has requested is never
            // created here.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // This matches the constructor's registration, with the same token and handler.
            // Without it, this instance would keep receiving description reload messages.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<string>(this, this.ID, GetUpdatedVesselJobDescription);
            if (this.WorkOrderDetail != null)
            {
                // Each child is cleaned up before its reference is cleared.
                this.WorkOrderDetail.Cleanup();
                this.WorkOrderDetail = null;
            }
            if (this.RankDetails != null)
            {
                this.RankDetails.Cleanup();
                this.RankDetails = null;
            }
            if (this.PartList != null)
            {
                this.PartList.Cleanup();
                this.PartList = null;
            }
            if (_saveCommand != null)
            {
                // The cached commands are cleared, so later access to the properties would create
                // new ones.
                _saveCommand = null;
            }
            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }
            if (_updateOfficeDescriptionCommand != null)
            {
                _updateOfficeDescriptionCommand = null;
            }
            if (_updateVesselDescriptionCommand != null)
            {
                _updateVesselDescriptionCommand = null;
            }
            // Base cleanup runs last, after this class has released its own resources.
            base.Cleanup();
        }
    }
}

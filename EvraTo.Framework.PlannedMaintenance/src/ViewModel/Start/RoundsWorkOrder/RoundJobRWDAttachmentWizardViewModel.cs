/*
 * A wizard step that gathers the ranks and man hours of a rounds work order, kept in a
 * RoundsReportWorkOrderViewModel that is shared between steps. On construction it wraps the shared
 * WorkOrderRanks in a JobHoursDetailCollectionViewModel, hands it RaiseValuesChanged as a
 * callback, and computes TotalManHours. Validate shows an alert and fails while the summed hours
 * are not positive. GoNext writes the rows' entities back into the shared data before advancing.
 * SaveRoundWorkOrderRanks sends the shared ranks to the vessel PMS service under a parent history
 * id and reports the outcome, and Cleanup releases the child view models.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RoundsWorkOrder
{
    /// <summary>
    ///     Wizard step for the ranks and man hours of a rounds work order
    /// </summary>
    public class RoundJobRWDAttachmentWizardViewModel : WizardStepViewModel<RoundsReportWorkOrderViewModel>
    {

        #region fields

        public Action ExternalChanges;
        PMSNavigationParameter _parameters;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        JobHoursDetailCollectionViewModel _hoursDetailCollection;

        #endregion

        #region ctors

        /// <summary>
        ///     Initializes a new instance of the RoundJobRWDAttachmentWizardViewModel class.
        /// </summary>
        public RoundJobRWDAttachmentWizardViewModel(INavigationContext context, Action raiseCommandChangesAction, int stepNumber, PMSNavigationParameter parameters, RoundsReportWorkOrderViewModel sharedData)
            : base(context, "Ranks & Attachments", raiseCommandChangesAction, sharedData, stepNumber)
        { 
            _parameters = parameters;

            if (this.SharedData != null)
            {
                // The collection is given RaiseValuesChanged so that edits to its rows can refresh
                // the shared total and the wizard commands.
                this.HoursDetailCollection = new JobHoursDetailCollectionViewModel(base.NavigationContext, RaiseValuesChanged, this.SharedData.WorkOrderRanks);
                // Rows without an entity are skipped, so ranks of 2.5 and 3 hours plus an empty
                // row give a total of 5.5.
                this.SharedData.TotalManHours = this.HoursDetailCollection.Where(x => x.Entity != null).Sum(x => x.Entity.ManHours);
            }


        }


        /// <summary>
        ///     Initializes a new instance of the RoundJobRWDAttachmentWizardViewModel class.
        /// </summary>
        public RoundJobRWDAttachmentWizardViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "Attachments", null, null, 4)
        { 
        }


        #endregion

     


        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public bool IsInViewMode { get; set; }

        public JobHoursDetailCollectionViewModel HoursDetailCollection
        {
            get { return _hoursDetailCollection; }
            set
            {
                Set(() => HoursDetailCollection, ref _hoursDetailCollection, value);
            }
        }

        #region methods

        /// <summary>
        ///     Checks if the step is valid or not
        /// </summary>
        /// <returns>false, if invalid, true otherwise</returns>
        public override bool Validate()
        {
            var isValid = true;

            // The non-short-circuit & makes ValidateRanksHours run, and possibly show its alert,
            // on every call; base.Validate also always runs below.
            isValid = ValidateRanksHours() & isValid;


            return base.Validate() & isValid;
        }

   

        public override void GoNext()
        {
            // An empty collection leaves the shared ranks untouched rather than replacing them
            // with an empty list.
            if (this.HoursDetailCollection != null && this.HoursDetailCollection.Any() && this.SharedData != null)
                this.SharedData.WorkOrderRanks = this.HoursDetailCollection.Select(x => x.Entity).ToList();

            base.GoNext();
        }


        private void RaiseValuesChanged()
        {
            // An empty collection leaves the previous total in place; the commands are refreshed
            // either way so the wizard can re-check Validate.
            if (this.HoursDetailCollection != null && this.HoursDetailCollection.Any())
                this.SharedData.TotalManHours = this.HoursDetailCollection.Where(x => x.Entity != null).Sum(x => x.Entity.ManHours);

            this.RaiseCommandChanges();
        }


        private bool ValidateRanksHours()
        {
            bool isValid = true;
            // This sums ManHours on the row view models, not on their entities, and requires the
            // total to be strictly positive, so rows of 0 and 0 hours fail.
            if (this.HoursDetailCollection != null && this.HoursDetailCollection.Any() && this.HoursDetailCollection.Sum(x => x.ManHours) > 0)
                isValid = true;
            else
                isValid = false;

            if (!isValid)
            {
                // The alert is raised every time validation fails.
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Total man hours cannot be zero.");
            }

            return isValid;
        }


        public async Task SaveRoundWorkOrderRanks(string parentWorkOrderHistoryId)
        {
            base.AddIsBusy();
            // Any earlier token is released and a fresh one is created, which is then passed to
            // the service call.
            base.ReleaseCurrentCancelationToken();
            var cancelToken = base.CreateCurrentCancelationToken();

            DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            try
            {
                // When the id is blank, the shared data is missing or there are no ranks, no
                // request is made and the response stays null, which leads to the failure alert.
                if(!string.IsNullOrWhiteSpace(parentWorkOrderHistoryId) && this.SharedData != null && this.SharedData.WorkOrderRanks != null && this.SharedData.WorkOrderRanks.Any())
                    response = await this.VMService.DataService.VesselPMSService.SaveRoundWorkOrderRanks(new Contracts.Custom.PlannedMaintenance.RoundWorkOrderRanksRequest()
                    {
                        WorkOrderRanks = this.SharedData.WorkOrderRanks,
                        ParentWorkOrderHistoryId = parentWorkOrderHistoryId
                    }, cancelToken);
            }

            catch (OperationCanceledException) { /*Do nothing*/ }
            finally
            {
                // The busy marker is removed even when the call throws or is cancelled.
                base.RemoveIsBusy();
            }

            // A cancelled or skipped save leaves the response null, so it also reports failure.
            if (response != null && response.OperationSuccess)
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Save,
                    "Ranks & hours details saved successfully.");
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Save,
                    "Failed to save ranks & hours details.");
            }

        }

        public override void Cleanup()
        {
            // Each child is cleaned up and its field nulled, so a second Cleanup call skips it;
            // base cleanup runs last.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_hoursDetailCollection != null)
            {
                _hoursDetailCollection.Cleanup();
                _hoursDetailCollection = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

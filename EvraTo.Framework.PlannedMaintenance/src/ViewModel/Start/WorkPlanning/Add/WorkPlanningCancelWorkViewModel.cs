/*
 * Backs the cancel-work step of a work-planning job as a read-only view model that loads
 * cancellation details for the job held in SharedObject. Refresh stores the shared job and starts
 * a fire-and-forget load. The load cancels any earlier request through the base class token
 * helpers, marks the view model busy, and then calls the vessel maintenance data service. The
 * result is published through CancelWorkDetails.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Helpers;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class WorkPlanningCancelWorkViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Set to true in the constructor and never changed afterwards, so this step is always
        /// shown in view mode.
        /// </summary>
        private Boolean _isInViewMode;
        public Boolean IsInViewMode
        {
            get { return _isInViewMode; }
        }

        /// <summary>
        /// Fixed at construction so the host can tell which step of the workflow this view model
        /// represents.
        /// </summary>
        private int _stepNumber;
        public int StepNumber
        {
            get { return _stepNumber; }
        }

        /// <summary>
        /// Holds the result of the most recent completed load; it is set to null at the start of
        /// each load, so it is empty while a request is in flight.
        /// </summary>
        private COWJobCancelDetailRes _cancelWorkDetails;
        public COWJobCancelDetailRes CancelWorkDetails
        {
            get { return _cancelWorkDetails; }
            set { Set(() => CancelWorkDetails, ref _cancelWorkDetails, value); }
        }
        private WorkPlanningDetailResponseViewModel _sharedObject;
        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }
        #endregion

        public WorkPlanningCancelWorkViewModel(INavigationContext navigationContext, int stepNumber)
            : base(navigationContext)
        {
            _isInViewMode = true;
            RaisePropertyChanged(() => IsInViewMode);

            _stepNumber = stepNumber;
            RaisePropertyChanged(() => StepNumber);
        }

        /// <summary>
        /// The returned task is discarded, so Refresh returns before the details arrive; they
        /// appear later through the CancelWorkDetails change notification.
        /// </summary>
        public void Refresh(WorkPlanningDetailResponseViewModel parameter)
        {

            this.SharedObject = parameter;

            if (SharedObject != null)
            {
                var task = this.GetCOWJobCancelWorkDetails();
            }
        }

        private async Task GetCOWJobCancelWorkDetails()
        {
            this.CancelWorkDetails = null;
            // Releasing the previous token before taking a new one cancels any load still running
            // from an earlier Refresh, so an older response cannot overwrite a newer one.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.GetCurrentCancellationToken();
            this.AddIsBusy();
            try
            {
                // With no shared job or a blank PpwId, no request is sent and CancelWorkDetails
                // stays null.
                if (SharedObject != null && !String.IsNullOrWhiteSpace(SharedObject.PpwId))
                {
                    COWJobCancelDetailReq request = new COWJobCancelDetailReq()
                    {
                        PpwId = SharedObject.PpwId,
                        VesselId = SharedObject.VesselId,
                        SourceId = SharedObject.SourceId,
                        SourceTypeId = SharedObject.SourceTypeId,
                    };

                    this.CancelWorkDetails = await this.VMService.DataService.VesselPMSService.GetCOWJobCancelDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Normal condition.  Task was request to cancel
                // itself because this operation no longer needed.
                // Eat this exception...nothing more to do...request was canceled

            }
            finally
            {
                // Runs on success, on cancellation and on any other exception, so every AddIsBusy
                // call is matched by a RemoveIsBusy call.
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Drops the loaded details before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_cancelWorkDetails != null)
            {
                _cancelWorkDetails = null;
            }
            base.Cleanup();
        }
    }





}

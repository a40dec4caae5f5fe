/*
 * Shows the stop-work details of a planned job in a read-only step. View mode is always on.
 * Refresh stores the shared work planning detail and starts a fetch from the vessel service, keyed
 * by job id, vessel, source id and source type. UserName and Role are bindable values that this
 * class does not fill.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class WorkPlanningStopWorkViewModel : BaseViewModel
    {
        bool _isInViewMode;
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
        }
        public WorkPlanningStopWorkViewModel(INavigationContext navigationContext, int stepNumber)
    : base(navigationContext)
        {
            // Set once to true and never changed, so this step is always read-only.
            _isInViewMode = true;
            this.RaisePropertyChanged(() => IsInViewMode);
            _stepNumber = stepNumber;
            this.RaisePropertyChanged(() => StepNumber);
        }
        WorkPlanningDetailResponseViewModel _sharedObject;
        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        int _stepNumber;
        public int StepNumber
        {
            get
            {
                return _stepNumber;
            }
        }

        string _remarks;
        public string Remarks
        {
            get { return _remarks; }
            set { Set(() => Remarks, ref _remarks, value); }
        }
        string _userName;
        public string UserName
        {
            get { return _userName; }
            set { Set(() => UserName, ref _userName, value); }
        }
        string _role;
        public string Role
        {
            get { return _role; }
            set { Set(() => Role, ref _role, value); }
        }
        COWJobStopWorkDetailRes _stopWorkDetails;
        public COWJobStopWorkDetailRes StopWorkDetails
        {
            get { return _stopWorkDetails; }
            set
            {
                Set(() => StopWorkDetails, ref _stopWorkDetails, value);
            }
        }
        /// <summary>
        /// The fetch is started only when a shared detail is given and its task is discarded; a
        /// null parameter leaves the earlier StopWorkDetails in place.
        /// </summary>
        public void Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            SharedObject = parameter;
            if (SharedObject != null)
            {
                var _ = GetCOWJobStopWorkDetails();
            }
        }

        async Task GetCOWJobStopWorkDetails()
        {
            // Cleared first so the details of an earlier job do not stay visible while loading, on
            // cancellation or when the job id is blank.
            StopWorkDetails = null;
            ReleaseCurrentCancelationToken();
            // The current token is released before it is read, so the fetch uses whatever token
            // the base class returns after release.
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // A blank job id skips the call and leaves StopWorkDetails null.
                if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PpwId))
                {
                    COWJobStopWorkDetailReq request = new COWJobStopWorkDetailReq() { PpwId = SharedObject.PpwId, VesselId = SharedObject.VesselId, SourceId = SharedObject.SourceId, SourceTypeId = SharedObject.SourceTypeId };
                    StopWorkDetails = await VMService.DataService.VesselPMSService.GetCOWJobStopWorkDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs after success, cancellation or error, so the busy state is always released.
                RemoveIsBusy();
            }

        }
    }
}

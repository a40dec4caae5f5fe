/*
 * Loads and shapes the status history of one vessel e-permit for a details view. On each refresh
 * it copies the permit's three identifiers from the selected entity and cleans up the previous
 * tracker list. When all three identifiers are non-blank, it asks the marine data service for the
 * status entries. Each entry is wrapped in a numbered view model, and completed entries are marked
 * Completed or Rejected. Then either the first unfinished entry becomes InProgress or, once
 * anything is rejected, all unfinished entries are removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using TrackerStatus = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.TrackerStatus;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselEPermit
{
    public class VesselEPermitTrackerDetailsViewModel : Common.Module.ViewModel.BaseDetailsViewModel<VesselEPermitResponseViewModel>
    {
        #region [ Fields ]

        /// <summary>
        /// The three identifiers below are filled by ExtractParameters, and a request is only built
        /// when every one is non-blank.
        /// </summary>
        private string _vesselId;

        private string _ephId;

        private string _epmId;

        #endregion

        #region [ Properties ]

        private SpecialisedObservableCollection<VesselEPermitStatusTrackerResponseViewModel> _statusTrackerList;
        public SpecialisedObservableCollection<VesselEPermitStatusTrackerResponseViewModel> StatusTrackerList
        {
            get
            {
                return _statusTrackerList;
            }
            set
            {
                Set(() => StatusTrackerList, ref _statusTrackerList, value);
            }
        }

        #endregion

        #region [ Constructor & Lifecycle Methods ]

        public VesselEPermitTrackerDetailsViewModel(INavigationContext context, bool isVisible) : base(context)
        {
            IsVisible = isVisible;
        }

        /// <summary>
        /// Order matters: the identifiers must be set before the request is built, and the old list
        /// is cleaned up before AddStatuses replaces it with a new one.
        /// </summary>
        protected override async Task Refresh(VesselEPermitResponseViewModel entity, CancellationToken token)
        {
            ExtractParameters(entity);
            CleanupStatusTrackerList();
            await GetVesselEPermitStatusTrackers(token);
        }

        /// <summary>
        /// Left empty because Refresh rebuilds all state itself.
        /// </summary>
        protected override void Reset()
        {
        }

        #endregion

        #region [ Methods ]

        #region [ Private Methods ]

        private void ExtractParameters(VesselEPermitResponseViewModel parameter)
        {
            // A null entity keeps the identifiers from the previous refresh, so the next request
            // reuses them.
            if (parameter != null)
            {
                _ephId = parameter.EphId;
                _epmId = parameter.EpmId;
                _vesselId = parameter.VesselId;            
            }
        }

        private async Task GetVesselEPermitStatusTrackers(CancellationToken token)
        {
            AddIsBusy();

            VesselEPermitStatusTrackerRequest request = GetVesselEPermitStatusTrackerRequest();
            List<VesselEPermitStatusTrackerResponse> response = null;

            try
            {
                // With no request, the call is skipped and response stays null, which yields an
                // empty list below.
                if (request != null)
                {
                    response = await VMService.DataService.SSMarineAPI.GetVesselEPermitStatusTrackers(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // just swalow
            }
            finally
            {
                // Runs on every exit, so the busy counter raised by AddIsBusy is always lowered.
                // Exceptions other than cancellation still leave the method here, before the list
                // is rebuilt.
                RemoveIsBusy();
            }

            // Runs even after a cancellation or a missing request, so the view then shows an empty
            // list rather than stale entries.
            AddStatuses(response);
            MarkStatusesAsComplete();
            // Example: for entries [done, done, open, open] with none rejected, the third becomes
            // InProgress. If the second is rejected, both open entries are removed and two remain.
            if (_statusTrackerList != null && !_statusTrackerList.Any(s => s.CurrentStatus == TrackerStatus.Rejected))
            {
                MakeLastStatusToInProgress();
            }
            else
            {
                MarkLastStatusForRejected();
            }
        }

        private void MarkLastStatusForRejected()
        {
            if (_statusTrackerList != null && _statusTrackerList.Any( s => s.CurrentStatus == TrackerStatus.Rejected ))
            {
                // Drops every unfinished entry, so the tracker ends at the rejection.
                _statusTrackerList.RemoveAll((x) => x.IsCompleted == false);
            }
        }

        private void MarkStatusesAsComplete()
        {
            if (_statusTrackerList != null && _statusTrackerList.Any(s => s.IsCompleted))
            {
                // Only completed entries change. A Rejected permit status maps to
                // TrackerStatus.Rejected and every other status maps to Completed.
                _statusTrackerList.Where(s => s.IsCompleted).ToList().ForEach(s => 
                {
                    if (s.Status == VesEPermitStatus.Rejected)
                    {
                        s.CurrentStatus = TrackerStatus.Rejected;
                    }
                    else
                    {
                        s.CurrentStatus = TrackerStatus.Completed;
                    }
                });
            }
        }

        private void MakeLastStatusToInProgress()
        {
            if (_statusTrackerList != null && _statusTrackerList.Any(s => s.IsCompleted == false))
            {
                // The Any guard above ensures FirstOrDefault finds an entry. Only the earliest
                // unfinished entry in list order is set.
                _statusTrackerList.FirstOrDefault(s => s.IsCompleted == false).CurrentStatus = TrackerStatus.InProgress;
            }
        }

        private void AddStatuses(List<VesselEPermitStatusTrackerResponse> response)
        {
            // Creates a new list every time, even when the response is null or empty.
            InitialiseStatusTrackerList();

            if (_statusTrackerList != null && response != null && response.Any())
            {
                // Numbers follow response order from 1, so three entries get 1, 2 and 3.
                int index = 1;
                foreach (VesselEPermitStatusTrackerResponse status in response)
                {
                    StatusTrackerList.Add(new VesselEPermitStatusTrackerResponseViewModel(status, NavigationContext)
                    {
                        StatusNumber = index++
                    });
                }
            }
        }

        /// <summary>
        /// Maps a permit status to a tracker state: Rejected to Rejected, Expired to Completed, and
        /// anything else or null to Pending.
        /// </summary>
        private TrackerStatus GetTrackerStatus(VesselEPermitStatusTrackerResponse status)
        {
            if (status != null && status.Status == VesEPermitStatus.Rejected)
            {
                return TrackerStatus.Rejected;
            }
            else if (status != null && status.Status == VesEPermitStatus.Expired)
            {
                return TrackerStatus.Completed;
            }

            return TrackerStatus.Pending;
        }

        private VesselEPermitStatusTrackerRequest GetVesselEPermitStatusTrackerRequest()
        {
            if (!string.IsNullOrWhiteSpace(_ephId) &&
               !string.IsNullOrWhiteSpace(_epmId) &&
               !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new VesselEPermitStatusTrackerRequest()
                {
                    VesselId = _vesselId,
                    EphId = _ephId,
                    EpmId = _epmId
                };
            }
            return null;
        }

        #region [ Initialisers ]

        private void InitialiseStatusTrackerList()
        {
            // Assigned through the property so that Set raises a change notification for the view.
            StatusTrackerList = new SpecialisedObservableCollection<VesselEPermitStatusTrackerResponseViewModel>(NavigationContext);
        }

        #endregion

        #region [ Cleanup ]

        private void CleanupStatusTrackerList()
        {
            if (_statusTrackerList != null)
            {
                _statusTrackerList.Cleanup();
                // Setting the field to null ensures the old list is not cleaned up twice.
                _statusTrackerList = null;
            }
        }

        #endregion

        #endregion

        #region [ Event Handlers ]

        public override void Cleanup()
        {
            // The tracker list is released before the base class cleanup runs.
            CleanupStatusTrackerList();
            base.Cleanup();
        }


        #endregion

        #endregion
    }
}

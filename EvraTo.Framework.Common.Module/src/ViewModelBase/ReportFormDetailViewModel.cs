/*
 * Wraps a report form detail entity for the UI and loads its mapped jobs and system areas through
 * the vessel service API. Both loaders cancel the view model's previous request and register a new
 * token before calling the API. Each call is bracketed by AddIsBusy and RemoveIsBusy. A cancelled
 * request is swallowed and treated like an empty result. Selection changes are forwarded to a
 * single SelectionChanged callback, which Cleanup detaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportFormDetailViewModel: BaseEntityWrapper<ReportFormDetail>
    {
        /// <summary>
        /// A public Action field rather than an event, so assigning it replaces any earlier
        /// subscriber; Cleanup sets it to null.
        /// </summary>
        public Action SelectionChanged;
        private bool _isSelected;
        private string _vesselId;
        private List<string> _systemAreaList;
        private SpecialisedObservableCollection<JobDetailViewModel> _mappedJobs;

        private RelayCommand _mappedSystemAreaShowCommand;
        /// <summary>
        /// Built on first access and then reused, so bindings always see the same command instance.
        /// </summary>
        public RelayCommand MappedSystemAreaShowCommand => _mappedSystemAreaShowCommand ?? (_mappedSystemAreaShowCommand = new RelayCommand(MappedSystemAreas));

        private RelayCommand _showMappedJobsCommand;
        public RelayCommand ShowMappedJobsCommand => _showMappedJobsCommand ?? (_showMappedJobsCommand = new RelayCommand(ShowMappedJobs));

        private void OnIsSelectedChanged()
        {
            SelectionChanged?.Invoke();
        }

        private async Task GetMappedJobs()
        {
            // Loads only once: after any attempt, including a cancelled or empty one, MappedJobs
            // is non-null and later calls return without fetching.
            if(MappedJobs == null)
            {
                // Cancels any in-flight request from this view model before a new token is issued,
                // so only the latest call can complete.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                List<JobDetail> jobs = null;

                AddIsBusy();
                try
                {
                    jobs = await VMService.DataService.VesselServiceCoreAPI.GetReportFormMappedJobs(PjlId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Runs even if the call throws, keeping the busy counter balanced with
                    // AddIsBusy.
                    RemoveIsBusy();
                }

                // Null or empty results still produce an empty collection, so bindings get a list
                // rather than null.
                if (jobs != null && jobs.Any())
                {
                    MappedJobs = new SpecialisedObservableCollection<JobDetailViewModel>(NavigationContext,
                        jobs.Select(x => new JobDetailViewModel(x, NavigationContext)).ToList()
                    );
                }
                else
                {
                    MappedJobs = new SpecialisedObservableCollection<JobDetailViewModel>(NavigationContext);
                }
            }
        }

        private async Task GetMappedSystemAreasAsync()
        {
            List<string> systemAreas = null;
            // Falls back to PjlId when FormId is null, for example FormId null and PjlId "P1"
            // sends FormId "P1" with VesselId "".
            var formId = Entity.FormId != null ? Entity.FormId : Entity.PjlId;
            var vesselId = Entity.FormId != null ? VesselId : "";
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var request = new GetSystemAreaForReportFormRequest()
                {
                    FormId = formId,
                    VesselId = vesselId
                    
                };
                systemAreas = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaForReportForm(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or failed result leaves the previous SystemAreaList unchanged instead of
            // clearing it.
            if (systemAreas != null && systemAreas.Any())
            {
                SystemAreaList = systemAreas;
            }
        }

        public override void Cleanup()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged = null;
            }
            base.Cleanup();
        }
    }
}

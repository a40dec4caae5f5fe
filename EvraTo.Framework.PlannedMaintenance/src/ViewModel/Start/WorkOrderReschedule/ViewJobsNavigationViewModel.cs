/*
 * Lists the processed jobs of a reschedule, wrapping each RescheduleMappedWODetail from the
 * "SimultaneousJobsList" refresh parameter in a view model stamped with the "VesselId" parameter.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule
{
    public class ViewJobsNavigationViewModel : BaseNavigationViewModel
    {
        private SpecialisedObservableCollection<RescheduleMappedWODetailViewModel> _associatedJobs = null;
        public SpecialisedObservableCollection<RescheduleMappedWODetailViewModel> AssociatedJobs
        {
            get { return _associatedJobs; }
            set { Set(() => AssociatedJobs, ref _associatedJobs, value); }
        }

        public ViewJobsNavigationViewModel()
            : base("Reschedule Processed Jobs")
        { }

        protected override void Refresh(object parameter)
        {
            var param = parameter as Dictionary<string, object>;
            // A non-dictionary parameter leaves AssociatedJobs unchanged, which is null on the
            // first refresh.
            if (param != null)
            {
                // ContainsKey and the as casts turn a missing key or wrong type into null instead
                // of throwing.
                var associatedJobs = param.ContainsKey("SimultaneousJobsList") ? param["SimultaneousJobsList"] as List<RescheduleMappedWODetail> : null;
                var vesselId = param.ContainsKey("VesselId") ? param["VesselId"] as string : null;
                // A null or empty list still yields an empty collection, so bindings get a
                // non-null object.
                if (associatedJobs != null && associatedJobs.Any())
                {
                    AssociatedJobs = new SpecialisedObservableCollection<RescheduleMappedWODetailViewModel>(NavigationContext, associatedJobs.Select(x => new RescheduleMappedWODetailViewModel(x, NavigationContext) { VesselId = vesselId }));
                }
                else
                {
                    AssociatedJobs = new SpecialisedObservableCollection<RescheduleMappedWODetailViewModel>(NavigationContext);
                }
            }
        }

        public override void Cleanup()
        {
            if (_associatedJobs != null)
            {
                // The collection is cleaned up before the reference is dropped and the base
                // cleanup runs.
                _associatedJobs.Cleanup();
                _associatedJobs = null;
            }

            base.Cleanup();
        }
    }
}

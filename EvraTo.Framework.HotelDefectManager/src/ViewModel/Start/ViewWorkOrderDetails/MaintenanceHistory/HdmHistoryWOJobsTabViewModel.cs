/*
 * Presents a tab titled "RELATED JOBS" that exposes a work order's related job details as an
 * observable collection built with the navigation context. The runtime constructor wraps the
 * supplied list. The parameterless constructor runs against the design context and, in design mode
 * only, fills one sample job. Cleanup releases the collection before the base tab cleans up.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    public class HdmHistoryWOJobsTabViewModel : TabItemViewModel
    {
        private SpecialisedObservableCollection<HDMRelatedJobDetail> _relatedJobs;
        public SpecialisedObservableCollection<HDMRelatedJobDetail> RelatedJobs
        {
            get { return _relatedJobs; }
            set { Set(() => RelatedJobs, ref _relatedJobs, value); }
        }

        public HdmHistoryWOJobsTabViewModel(INavigationContext context, bool changeTabOnDirty,
            List<HDMRelatedJobDetail> relatedJobs)
            : base(context, "RELATED JOBS", changeTabOnDirty, false)
        {
            // A null or empty list leaves RelatedJobs null rather than holding an empty
            // collection, so anything reading it, including Cleanup, must handle null.
            if (relatedJobs != null && relatedJobs.Any())
            {
                RelatedJobs = new SpecialisedObservableCollection<HDMRelatedJobDetail>(context, relatedJobs);
            }
        }

        public HdmHistoryWOJobsTabViewModel()
            : base(NavigationContext.DesignContext(), "RELATED JOBS", false)
        {
            // Outside design mode RelatedJobs stays null.
            if (IsInDesignMode) GetDummyDetails();
        }

        void GetDummyDetails()
        {
            var context = NavigationContext.DesignContext();
            RelatedJobs = new SpecialisedObservableCollection<HDMRelatedJobDetail>(context, new List<HDMRelatedJobDetail>
            {
                new HDMRelatedJobDetail
                {
                    WorkOrderName = "Check of Fan",
                    Interval = 1260,
                    IntervalType = "hours",
                    DueDate = DateTime.Now.AddDays(3),
                    IsJobCompleted = true,
                    ReportFormRequired = true,
                    JobGuidelineText = @"*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***"
                }
            });
        }

        public override void Cleanup()
        {
            // The collection may never have been created, and after the first call it is null, so
            // a second Cleanup does not touch it again.
            if (RelatedJobs != null)
            {
                RelatedJobs.Cleanup();
                RelatedJobs = null;
            }
            base.Cleanup();
        }
    }
}

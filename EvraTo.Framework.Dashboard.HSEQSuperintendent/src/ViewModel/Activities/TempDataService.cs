/*
 * Builds fixed sample vessel activities in memory and serves them either as counts or as lists.
 * There are three lists (overdue, rescheduled and for-approval), and each starts null. A Populate
 * method fills each list on first use, and the list is then kept for the life of the instance, so
 * later calls see the same objects and the same dates. Count methods filter by vessel id, and load
 * methods return the cached list itself. LoadAllActivities joins all three into a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities
{
    class TempDataService
    {
        /// <summary>
        /// Each list stays null until its first Get or Load call; once filled it holds 108 entries,
        /// 27 for each of four vessels.
        /// </summary>
        private List<VesselActivity> _overdueActivities;
        private List<VesselActivity> _rescheduledActivities;
        private List<VesselActivity> _forApprovalActivities;


        /// <summary>
        /// The default null matches no entry, because every generated activity has a vessel id, so
        /// the call falls back to the full count of 108. An id that is present returns only its
        /// matches: "TEST00000102" gives 27. An id that is absent also falls back to the total of
        /// 108, not zero.
        /// </summary>
        public int GetOverdueCount(string vesselId = null)
        {
            if (_overdueActivities == null)
            {
                PopulateOverdueActivities();
            }

            return _overdueActivities.All(activity => activity.VesselId != vesselId) ?
                _overdueActivities.Count : _overdueActivities.Where(activity => activity.VesselId == vesselId).Count();
        }

        /// <summary>
        /// Same lazy fill and vessel filtering as GetOverdueCount, applied to the rescheduled list.
        /// </summary>
        public int GetUpcomingCount(string vesselId = null)
        {
            if (_rescheduledActivities == null)
            {
                PopulateUpcomingActivities();
            }
            return _rescheduledActivities.All(activity => activity.VesselId != vesselId) ?
                _rescheduledActivities.Count : _rescheduledActivities.Where(activity => activity.VesselId == vesselId).Count();
        }

        public int GetForReviewCount(string vesselId = null)
        {
            if (_forApprovalActivities == null)
            {
                PopulateForReviewActivities();
            }

            return _forApprovalActivities.All(activity => activity.VesselId != vesselId) ?
                _forApprovalActivities.Count : _forApprovalActivities.Where(activity => activity.VesselId == vesselId).Count();
        }

        /// <summary>
        /// Returns the cached list itself, not a copy, so any change a caller makes shows up in
        /// later counts and loads from this instance.
        /// </summary>
        public List<VesselActivity> LoadOverdueActivities()
        {
            if (_overdueActivities == null)
            {
                PopulateOverdueActivities();
            }

            return _overdueActivities;
        }
        public List<VesselActivity> LoadUpcomingActivities()
        {
            if (_rescheduledActivities == null)
            {
                PopulateUpcomingActivities();
            }
            return _rescheduledActivities;
        }
        public List<VesselActivity> LoadForReviewActivities()
        {
            if (_forApprovalActivities == null)
            {
                PopulateForReviewActivities();
            }

            return _forApprovalActivities;
        }

        /// <summary>
        /// The lists load in review, upcoming, overdue order, which only decides which Populate
        /// runs first; they are appended as overdue, upcoming, review. The result is a new list of
        /// 324 entries whose elements are the same objects held in the caches.
        /// </summary>
        public List<VesselActivity> LoadAllActivities()
        {
            var needForApprovalActivities = LoadForReviewActivities();
            var upcomingActivities = LoadUpcomingActivities();
            var overDueActivities = LoadOverdueActivities();

            var activities = new List<VesselActivity>();
            activities.AddRange(overDueActivities);
            activities.AddRange(upcomingActivities);
            activities.AddRange(needForApprovalActivities);

            return activities;
        }


        /// <summary>
        /// Repeats the caller's null check, so a second call keeps the existing list. DateTime.Now
        /// is read at fill time, so the dates stay fixed from then on.
        /// </summary>
        private void PopulateOverdueActivities()
        {
            if (_overdueActivities == null)
            {
                _overdueActivities = new List<VesselActivity>();

                // Four vessels, dated one to four months in the past.
                AddVesselData(_overdueActivities, "TEST00000101", "NORTHERN STAR", DateTime.Now.AddMonths(-3));
                AddVesselData(_overdueActivities, "TEST00000102", "NORTHERN WIND", DateTime.Now.AddMonths(-2));
                AddVesselData(_overdueActivities, "TEST00000103", "SOUTHERN CROSS", DateTime.Now.AddMonths(-1));
                AddVesselData(_overdueActivities, "TEST00000104", "SOUTHERN TIDE", DateTime.Now.AddMonths(-4));
            }
        }

        private void PopulateUpcomingActivities()
        {
            if (_rescheduledActivities == null)
            {
                _rescheduledActivities = new List<VesselActivity>();

                AddVesselData(_rescheduledActivities, "TEST00000101", "NORTHERN STAR", DateTime.Now.AddMonths(3));
                AddVesselData(_rescheduledActivities, "TEST00000102", "NORTHERN WIND", DateTime.Now.AddMonths(2));
                AddVesselData(_rescheduledActivities, "TEST00000103", "SOUTHERN CROSS", DateTime.Now.AddMonths(1));
                AddVesselData(_rescheduledActivities, "TEST00000104", "SOUTHERN TIDE", DateTime.Now.AddMonths(4));

            }
        }

        private void PopulateForReviewActivities()
        {
            if (_forApprovalActivities == null)
            {
                _forApprovalActivities = new List<VesselActivity>();

                // Each line reads DateTime.Now again, so the four vessels' dates can differ by the
                // time that passes between calls.
                AddVesselData(_forApprovalActivities, "TEST00000101", "NORTHERN STAR", DateTime.Now);
                AddVesselData(_forApprovalActivities, "TEST00000102", "NORTHERN WIND", DateTime.Now);
                AddVesselData(_forApprovalActivities, "TEST00000103", "SOUTHERN CROSS", DateTime.Now);
                AddVesselData(_forApprovalActivities, "TEST00000104", "SOUTHERN TIDE", DateTime.Now);
            }
        }

        /// <summary>
        /// Appends 27 entries: for each index from 0 to 2 it adds one of each of the nine subtypes
        /// in a fixed order, so entries are grouped by index, not by type. ActivityId is never set
        /// and stays null.
        /// </summary>
        private void AddVesselData(List<VesselActivity> activities, string vesselId, string vesselName, DateTime date)
        {
            for (var i = 0; i < 3; i++)
            {
                activities.Add(new CertificationActivity
                { VesselId = vesselId, VesselName = vesselName, ActivityIdText = string.Format("Certification {0}", i), Date = date, Organization = string.Format("Organization {0}", i) });

                activities.Add(new CriticalMaintenanceActivity
                { VesselId = vesselId, VesselName = vesselName, Date = date, ActivityIdText = string.Format("PM No. {0}", i), Summary = string.Format("Summary {0}", i) });

                activities.Add(new MaintenanceActivity
                { VesselId = vesselId, VesselName = vesselName, Date = date, ActivityIdText = string.Format("PM {0}", i), Summary = string.Format("Summary {0}", i) });

                activities.Add(new InspectionActivity
                { VesselId = vesselId, VesselName = vesselName, Date = date, ActivityIdText = string.Format("Inspection Type {0}", i) });


                activities.Add(new InspectionFindingActivity
                { VesselId = vesselId, VesselName = vesselName, Date = date, ActivityIdText = string.Format("Finding No. {0}", i), Summary = string.Format("Summary {0}", i) });

                // Uses the same ActivityIdText pattern as the finding entry above, so only the
                // runtime type tells the two apart.
                activities.Add(new DefectActivity
                { VesselId = vesselId, VesselName = vesselName, Date = date, ActivityIdText = string.Format("Finding No. {0}", i), Summary = string.Format("Summary {0}", i) });

                activities.Add(new JobSafetyActivity
                { VesselId = vesselId, VesselName = vesselName, Date = date, ActivityIdText = string.Format("Job Safety No. {0}", i), Summary = string.Format("Summary {0}", i) });

                activities.Add(new RiskAssessmentActivity
                { VesselId = vesselId, VesselName = vesselName, Date = date, ActivityIdText = string.Format("Assessment No. {0}", i), Summary = string.Format("Summary {0}", i) });

                activities.Add(new PerformanceReportActivity
                { VesselId = vesselId, VesselName = vesselName, Date = date, ActivityIdText = string.Format("Report {0}", i) });
            }
        }
    }
}

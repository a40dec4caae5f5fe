/*
 * Builds a per-department job count summary for one job type. JobGroupDetail takes a list of work
 * basket entries and groups them by Department. It then creates one JobDetail per group, holding
 * the department name and the group's count. Cleanup later cleans each JobDetail and then the
 * collection.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class JobDetail : BaseViewModel
    {
        private string _departmentName;
        private double _numberOfJobs;

        public string DepartmentName
        {
            get
            {
                return _departmentName;
            }

            set
            {
                Set(() => DepartmentName, ref _departmentName, value);
            }
        }

        /// <summary>
        /// The count is held as a double, so the integer group count from Count() is widened when a
        /// JobDetail is built.
        /// </summary>
        public double NumberOfJobs
        {
            get
            {
                return _numberOfJobs;
            }

            set
            {
                Set(() => NumberOfJobs, ref _numberOfJobs, value);
            }
        }

        public JobDetail(INavigationContext context, string departmentName, double numberOfJobs) : base(context)
        {
            DepartmentName = departmentName;
            NumberOfJobs = numberOfJobs;
        }
    }

    public class JobGroupDetail : BaseViewModel
    {
        private string _jobType;
        private SpecialisedObservableCollection<JobDetail> _jobDetails;

        public string JobType
        {
            get { return _jobType; }
            set { Set(() => JobType, ref _jobType, value); }
        }

        public SpecialisedObservableCollection<JobDetail> JobDetails
        {
            get { return _jobDetails; }
            set { Set(() => JobDetails, ref _jobDetails, value); }
        }

        public JobGroupDetail(INavigationContext context, string jobType, List<WorkBasketDetailResponse> jobList) : base(context)
        {
            JobType = jobType;

            // With a null or empty list, JobDetails stays null rather than empty, so bindings and
            // Cleanup must allow for null.
            if (jobList != null && jobList.Any())
            {
                // Entries sharing a Department value form one group. For example, departments
                // Deck, Engine, Deck give two JobDetails: Deck with 2 and Engine with 1. Groups
                // keep the order in which each department is first met.
                var groupByDepartment = jobList.GroupBy(x => x.Department).ToList();

                JobDetails = new SpecialisedObservableCollection<JobDetail>();

                if (groupByDepartment != null && groupByDepartment.Any())
                {
                    JobDetails.AddRange(groupByDepartment.Select(x => new JobDetail(NavigationContext, x.Key, x.Count())));
                }
            }
        }

        public override void Cleanup()
        {
            if (JobDetails != null)
            {
                // CleanupItems runs before the collection's own Cleanup, and the reference is
                // dropped last.
                JobDetails.CleanupItems();
                JobDetails.Cleanup();
                JobDetails = null;
            }

            base.Cleanup();
        }
    }
}

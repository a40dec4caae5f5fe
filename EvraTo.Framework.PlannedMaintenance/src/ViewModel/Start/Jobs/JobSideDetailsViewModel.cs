/*
 * Loads the job picked in the jobs search into a side panel and exposes it for binding in three
 * forms: a job detail wrapper, a copied list of mapped components and an HTML-ready office
 * description. The base details class calls Refresh with the selected search row and a
 * cancellation token. Refresh asks the vessel service API for the job's right-panel detail and
 * fills the three properties only when a result comes back. Reset and Cleanup both release the
 * wrapper and empty the list, and Cleanup then hands on to the base class.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs
{
    using Common.Module.Model;
    using Common.Module.ViewModel;
    using Common.Module.ViewModelBase;
    using Common.Services;
    using Common.Services.Default;
    using GalaSoft.MvvmLight;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.PlannedMaintenance;

    public class JobSideDetailsViewModel : BaseDetailsViewModel<SearchJobResponseViewModel>
    {
        #region Fields

        private JobDetailViewModel _jobDetails;
        private List<MappedComponentDetail> _mappedComponents;
        private string _officeJobDescription;
        #endregion Fields

        #region Properties

        public JobDetailViewModel JobDetails
        {
            get => _jobDetails;
            set { Set(() => JobDetails, ref _jobDetails, value); }
        }

        /// <summary>
        /// Holds a new list built from the job's components, so emptying it in Reset or Cleanup
        /// leaves the contract object's own list intact.
        /// </summary>
        public List<MappedComponentDetail> MappedComponents
        {
            get => _mappedComponents;
            set { Set(() => MappedComponents, ref _mappedComponents, value); }
        }

        /// <summary>
        /// Text for display as HTML: plain text from the job is passed through the shared HTML
        /// formatter, while text already starting with a doctype is kept as it is.
        /// </summary>
        public string OfficeJobDescription
        {
            get => _officeJobDescription;
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Runtime constructor; the caller sets whether the panel starts visible, and all data
        /// stays null until Refresh runs.
        /// </summary>
        public JobSideDetailsViewModel(INavigationContext context, bool isVisible)
            : base(context)
        {
            IsVisible = isVisible;
        }

        /// <summary>
        /// Design-time constructor: sample data is only built when IsInDesignMode is true,
        /// otherwise every property stays null.
        /// </summary>
        public JobSideDetailsViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                IsVisible = true;
                JobDetails = new JobDetailViewModel(
                    new JobDetail
                    {
                        JobName = "Clean Pantries",
                        IsApproverRequired = true,
                        IsHSEAssessmentRequired = false,
                        IsJobCritical = true,
                        IsOfficeApprovalRequired = true,
                        JobGiudelineText = "standard description",
                        JobDescription = "test it properly",
                        MappedComponentDetail = new List<MappedComponentDetail>
                        {
                            new MappedComponentDetail
                            {
                                ComponentName = "component 1",
                                ModelType = "A2104",
                                Position = "GE3461",
                                SystemArea = "Boilers"
                            },
                            new MappedComponentDetail
                            {
                                ComponentName = "component 2",
                                ModelType = "A2105",
                                Position = "GE3461",
                                SystemArea = "Boilers"
                            },
                            new MappedComponentDetail
                            {
                                ComponentName = "component 3",
                                ModelType = "A2104",
                                Position = "GE3461",
                                SystemArea = "Boilers"
                            },
                            new MappedComponentDetail
                            {
                                ComponentName = "component 4",
                                ModelType = "A2105",
                                Position = "GE3461",
                                SystemArea = "Boilers"
                            }
                        }
                    },
                    NavigationContext.DesignContext());
                // Mirrors the runtime rule that MappedComponents is only assigned when at least
                // one component exists.
                if (JobDetails != null && JobDetails.Entity != null && JobDetails.Entity.MappedComponentDetail != null && JobDetails.Entity.MappedComponentDetail.Any())
                {
                    MappedComponents = new List<MappedComponentDetail>(JobDetails.Entity.MappedComponentDetail);
                }
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Releases the wrapper before dropping it, then empties and drops the component list;
        /// unlike Cleanup it leaves the base class alone.
        /// </summary>
        protected override void Reset()
        {
            if (JobDetails != null)
            {
                JobDetails.Cleanup();

                JobDetails = null;
            }

            if (MappedComponents != null)
            {
                MappedComponents.Clear();

                MappedComponents = null;
            }
        }

        /// <summary>
        /// The busy counter is raised before the API call and lowered in finally, so it stays
        /// balanced on success, cancellation or error.
        /// </summary>
        protected override async Task Refresh(SearchJobResponseViewModel entity, CancellationToken token)
        {
            AddIsBusy();

            EvraTo.Contracts.Custom.PlannedMaintenance.JobDetail result = null;
            try
            {
                // A null row or a blank JobId skips the call, so result stays null and the current
                // properties are left untouched.
                if (entity != null && !string.IsNullOrWhiteSpace(entity.JobId))
                {
                    // On cancellation the catch below swallows the exception and result stays
                    // null, so a cancelled load changes nothing. Any other exception propagates
                    // after the finally block runs.
                    result = await VMService.DataService.VesselServiceCoreAPI.GetJobRightPanelDetail(entity.JobId, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // The properties are only reassigned when data came back. MappedComponents is only
            // replaced when the result lists at least one component.
            if (result != null)
            {
                JobDetails = new JobDetailViewModel(result, NavigationContext);
                if (result.MappedComponentDetail != null && result.MappedComponentDetail.Any()) { MappedComponents = new List<MappedComponentDetail>(result.MappedComponentDetail); }
                OfficeJobDescription = JobDetails.JobDescription;
                // For example, "Check filters" goes through GetJobDescriptionInHtmlFormat, while a
                // value beginning "<!DOCTYPE html" is bound unchanged. The StartsWith check is
                // case-sensitive.
                if (!string.IsNullOrWhiteSpace(OfficeJobDescription) && !OfficeJobDescription.StartsWith("<!DOCTYPE html"))
                {
                    OfficeJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(OfficeJobDescription);
                }
            }
        }

        /// <summary>
        /// Does the same release as Reset, and calls base.Cleanup last so the base class tears down
        /// after this class's objects are gone.
        /// </summary>
        public override void Cleanup()
        {
            if (JobDetails != null)
            {
                JobDetails.Cleanup();

                JobDetails = null;
            }

            if (MappedComponents != null)
            {
                MappedComponents.Clear();

                MappedComponents = null;
            }

            base.Cleanup();
        }

        #endregion Methods
    }
}

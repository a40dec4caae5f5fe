/*
 * Side panel that shows the preview of one job row: the base class passes the selected job to
 * Refresh, which fetches that job's preview for the vessel given at construction. The result is
 * exposed as JobDetails together with a separate copy of its mapped components. Reset and Cleanup
 * both clean up the current preview view model and clear the component list, and Cleanup then runs
 * base cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.Jobs
{
    public class HdmJobSideDetailsViewModel : BaseDetailsViewModel<Common.Module.ViewModelBase.HotelDefectJobResponseViewModel>
    {
        /// <summary>
        /// Set once in the constructor and sent with every preview request; it does not follow
        /// later vessel changes in the list.
        /// </summary>
        private string _vesselId;
        #region properties

        HotelDefectJobPreviewViewModel _jobDetails;
        public HotelDefectJobPreviewViewModel JobDetails
        {
            get { return _jobDetails; }
            set
            {
                Set(() => JobDetails, ref _jobDetails, value);
            }
        }

        /// <summary>
        /// Holds a copy of the preview's component list, so clearing it in Reset or Cleanup leaves
        /// the preview entity's own list untouched.
        /// </summary>
        List<MappedComponentDetail> _mappedComponents;
        public List<MappedComponentDetail> MappedComponents
        {
            get { return _mappedComponents; }
            set
            {
                Set(() => MappedComponents, ref _mappedComponents, value);
            }
        }

        #endregion
        /// <summary>
        /// isVisible sets the panel's initial visibility.
        /// </summary>
        public HdmJobSideDetailsViewModel(Common.Services.INavigationContext context, bool isVisible, string vesselId) : base(context)
        {
            IsVisible = isVisible;
            _vesselId = vesselId;
        }
        /// <summary>
        /// Designer constructor: in design mode it shows a sample job with four mapped components.
        /// </summary>
        public HdmJobSideDetailsViewModel() : base(global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                IsVisible = true;

                // design time preview details
                JobDetails = new HotelDefectJobPreviewViewModel(new Contracts.Custom.HotelDefectManager.HotelDefectJobPreview
                {
                    JobName = "Clean Pantries",
                    IsHODApproverRequired = true,
                    IsCritical = true,
                    IsOfficeApproverRequired = true,
                    JobGuidelineTemplate = "standard description",
                    JobDescription = "test it properly",
                    MappedComponentDetail = new List<MappedComponentDetail> {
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
                        },
                    }
                },
                global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                // Follows the same rule as Refresh, so the designer fills the component list only
                // when the sample has components.
                if (JobDetails?.Entity?.MappedComponentDetail != null && JobDetails.Entity.MappedComponentDetail.Any())
                {
                    MappedComponents = new List<MappedComponentDetail>(JobDetails.Entity.MappedComponentDetail);
                }
            }
        }
        /// <summary>
        /// Cleans up the preview view model before dropping it, and clears the component list
        /// before releasing it.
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
        /// A null entity or blank JobId skips the service call, and result stays null. Busy state
        /// is still added and removed, and a cancelled call is ignored.
        /// </summary>
        protected override async Task Refresh(Common.Module.ViewModelBase.HotelDefectJobResponseViewModel entity, CancellationToken token)
        {
            AddIsBusy();
            Contracts.Custom.HotelDefectManager.HotelDefectJobPreview result = null;
            try
            {
                if (entity != null && !string.IsNullOrWhiteSpace(entity.JobId))
                {
                    result = await VMService.DataService.VesselHDMService.GetHotelDefectJobPreview(new GetHotelDefectJobPreviewRequest
                    {
                        VesselId = _vesselId,
                        HjbId = entity.JobId
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // The description is converted to HTML before it is wrapped, so JobDetails exposes
                // the converted text.
                result.JobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(result.JobDescription);

                JobDetails = new HotelDefectJobPreviewViewModel(result, NavigationContext);
                // With no mapped components, MappedComponents is not assigned here and keeps its
                // current value.
                if (result.MappedComponentDetail != null && result.MappedComponentDetail.Any())
                {
                    MappedComponents = new List<MappedComponentDetail>(result.MappedComponentDetail);
                }
            }

        }

        /// <summary>
        /// Same teardown as Reset, followed by base cleanup.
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
    }
}

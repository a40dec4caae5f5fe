/*
 * View model for a work-order detail panel that shows two HTML-formatted texts: the office job
 * description and the vessel guidelines. On the first Refresh with a non-null work order, it
 * fetches the vessel guidelines from the vessel HDM data service. It then builds the office
 * description from the order's guideline text and job description. Later, a string message sent on
 * the default messenger under this view model's ID replaces the guidelines; the constructor
 * registers for it and Cleanup unregisters. Both navigation commands are enabled only while IsEdit
 * is false.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone.JobReportWorkDone
{
    /// <summary>
    /// Defines the <see cref="HotelJobDescriptionDetailViewModel" />.
    /// </summary>
    public class HotelJobDescriptionDetailViewModel : BaseDetailsViewModel<HDMReportWorkOrder>
    {
        #region fields
        private string _vesselGuidelines;
        private string _officeJobDescription;
        private bool _isEdit;

        /// <summary>
        /// Refresh loads data only while this is true. It is cleared at the end of the first
        /// Refresh call, whether or not that call had an entity, so no later call reloads.
        /// </summary>
        private bool _isInitialLoad = true;

        private RelayCommand _updateOfficeJobDescriptionCommand;
        private RelayCommand _vesselGuidelinesCommand;

        #endregion

        #region Command Properties
        public string VesselGuidelines { get => _vesselGuidelines; set => Set(() => VesselGuidelines, ref _vesselGuidelines, value); }

        public string OfficeJobDescription { get => _officeJobDescription; set => Set(() => OfficeJobDescription, ref _officeJobDescription, value); }

        public bool IsEdit { get => _isEdit; set => Set(() => IsEdit, ref _isEdit, value); }

        /// <summary>
        /// Created on first access and cached; runs NavigateUpdateOfficeJobDescription, gated by
        /// CanNavigateUpdateOfficeJobDescription.
        /// </summary>
        public RelayCommand UpdateOfficeJobDescriptionCommand => _updateOfficeJobDescriptionCommand ?? (_updateOfficeJobDescriptionCommand = new RelayCommand(NavigateUpdateOfficeJobDescription, CanNavigateUpdateOfficeJobDescription));

        public RelayCommand VesselGuidelinesCommand => _vesselGuidelinesCommand ?? (_vesselGuidelinesCommand = new RelayCommand(NavigateVesselGuidelines, CanNavigateVesselGuidelines));
        #endregion

        public HotelJobDescriptionDetailViewModel(INavigationContext navigationContext, bool isDetailVisible, bool isEdit) : base(navigationContext)
        {
            // The ID token limits delivery to string messages sent with this view model's ID,
            // which is also the value passed to NavigateVesselGuidelines.
            Messenger.Default.Register<string>(this, ID, SetVesselGuidelines);
            IsVisible = isDetailVisible;
            IsEdit = isEdit;
        }
        /// <summary>
        /// Designer-only constructor that fills both texts with sample content when IsInDesignMode
        /// is true.
        /// </summary>
        public HotelJobDescriptionDetailViewModel() : base(NavigationContext.DesignContext()) { if (IsInDesignMode) { VesselGuidelines = "Test"; IsVisible = true;
                this._officeJobDescription = "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                this._officeJobDescription += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                this._officeJobDescription += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                this._vesselGuidelines = "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                this._vesselGuidelines += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                this._vesselGuidelines += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
            } }

        /// <summary>
        /// The Reset.
        /// </summary>
        protected override void Reset()
        {

        }
        /// <summary>
        /// The Refresh.
        /// </summary>
        /// <param name="entity">The entity<see cref="HDMReportWorkOrder"/></param>
        /// <returns>The <see cref="Task"/></returns>
        protected override async Task Refresh(HDMReportWorkOrder entity, CancellationToken token)
        {
            if (entity != null)
            {
                if (_isInitialLoad)
                {
                    // The guidelines request is awaited before the office description is built, so
                    // both texts are set by the time Refresh returns.
                    await GetVesselJobDescription(entity.VesId, entity.HjbId, token);
                    // Example: guideline text "A" and description "B" give "A", a newline, then
                    // "B". A null or whitespace guideline text adds no newline, so only the
                    // description (after any whitespace) remains.
                    OfficeJobDescription = entity.JobGuidelineText + (!string.IsNullOrWhiteSpace(entity.JobGuidelineText) ? Environment.NewLine : "") + entity.JobDescription;
                    // Converts the combined text in place, so the property ends up holding the
                    // HTML-formatted version.
                    OfficeJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(OfficeJobDescription);
                }
            }
            // Runs even when entity is null, so the first call alone decides whether data is ever
            // loaded.
            _isInitialLoad = false;
        }
        #region CanNavigateUpdateOfficeJobDescription
        /// <summary>
        /// Both navigation commands share this rule: navigation is allowed only when the panel is
        /// not in edit mode.
        /// </summary>
        private bool CanNavigateUpdateOfficeJobDescription() => !IsEdit;

        #endregion

        #region CanNavigateVesselGuidelines
        private bool CanNavigateVesselGuidelines() => !IsEdit;
        #endregion

        #region NavigateVesselGuidelines
        private void NavigateVesselGuidelines()
        {
            // Passes the current guidelines text together with this view model's ID token.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateVesselGuidelines(NavigationContext, ID, VesselGuidelines);
        }
        #endregion

        #region SetVesselGuidelines
        /// <summary>
        /// Sets the Vessel Guidelines
        /// </summary>
        /// <param name="vesselGuidelines"></param>
        private void SetVesselGuidelines(string vesselGuidelines)
        {
            // Assigned through the property setter, so bound views receive a change notification.
            VesselGuidelines = vesselGuidelines; //Set vessel guidelines
        }
        #endregion

        #region NavigateUpdateOfficeJobDescription
        private void NavigateUpdateOfficeJobDescription()
        {
            // Opens the planned-maintenance job description editor with the current office text
            // and the "Office" label.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateJobDescription(NavigationContext, OfficeJobDescription, "Office");
        }
        #endregion

        #region Get Vessel Job Description
        private async Task GetVesselJobDescription(string vesselId, string jobId, CancellationToken cancelToken)
        {
            try
            {
                // A blank job ID skips the service call, and VesselGuidelines keeps its previous
                // value.
                if (!string.IsNullOrWhiteSpace(jobId))
                {
                    // The service result replaces the guidelines before the formatting step below.
                    VesselGuidelines = await VMService.DataService.VesselHDMService.GetHMMVesselJobDescription(new GetHMMVesselJobDescriptionRequest()
                    {
                        VesselId = vesselId,
                        HjbId = jobId
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException) { /* Do Nothing */ }
            // Also runs after a swallowed cancellation or a skipped call, formatting whatever text
            // the property holds at that point. Exceptions other than cancellation propagate to
            // Refresh.
            if (!string.IsNullOrWhiteSpace(VesselGuidelines))
            {
                //formating the html text.
                VesselGuidelines = SharedFunctions.GetJobDescriptionInHtmlFormat(VesselGuidelines);
            }
        }
        #endregion

        #region cleanup
        /// <summary>
        /// Defines the Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same token and handler as the registration, so only this subscription is
            // removed.
            Messenger.Default.Unregister<string>(this, ID, SetVesselGuidelines);

            // Only this cached command is released; the vessel guidelines command stays cached.
            if (_updateOfficeJobDescriptionCommand != null)
            {
                _updateOfficeJobDescriptionCommand = null;
            }

            // Base cleanup runs after this class's own cleanup.
            base.Cleanup();
        }
        #endregion
    }
}

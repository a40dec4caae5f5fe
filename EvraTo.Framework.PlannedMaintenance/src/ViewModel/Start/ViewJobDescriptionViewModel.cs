/*
 * Shows a job's office description and vessel guidelines. RefreshAsync builds the office text from
 * a PMSNavigationParameter and then loads the vessel guidelines from the vessel service. The
 * constructor subscribes to string messages tokened with this view model's ID, and any such
 * message reloads the guidelines. NavigateVesselGuidelines passes that same ID to the description
 * editor. Cleanup removes the subscription.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start
{
    /// <summary>
    /// View Model for Start in Job Description
    /// </summary>
    public class ViewJobDescriptionViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from the navigation parameter; GetVesselJobDescription skips the fetch while it is
        /// null or blank.
        /// </summary>
        private string _jobId;
        #region  Properties

        #region Data

        private string _vesselGuidelines;

        /// <summary>
        /// Work for this job
        /// </summary>
        public string VesselGuidelines
        {
            get { return _vesselGuidelines; }
            set { Set(() => VesselGuidelines, ref _vesselGuidelines, value); }
        }

        private string _officeJobDescription;

        /// <summary>
        /// Work for this job
        /// </summary>
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        #endregion

        #region Command

        private RelayCommand _vesselGuidelinesCommand;

        /// <summary>
        /// Command for navigating to Vessel Guidelines
        /// </summary>
        public RelayCommand VesselGuidelinesCommand
        {
            get { return _vesselGuidelinesCommand ?? (_vesselGuidelinesCommand = new RelayCommand(NavigateVesselGuidelines, CanNavigateVesselGuidelines)); }
        }

        #endregion

        #endregion

        #region Methods

        #region Constructor

        /// <summary>
        /// Instantiates a ViewJobDescriptionViewModel
        /// </summary>
        public ViewJobDescriptionViewModel()
            : base("View Job Description", "View Job Description", null)
        {
            // The ID token limits delivery to messages sent with this instance's ID; the message
            // content is ignored and only triggers a reload.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, ID, GetUpdatedVesselJobDescription);            
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Setup

        /// <summary>
        /// Refreshes the viewmodel with a new set of data
        /// </summary>
        public override async Task RefreshAsync(Object parameter)
        {            
            // A null parameter or one of another type leaves the job id and office text unchanged,
            // but the vessel guidelines are still reloaded.
            PMSNavigationParameter navigationParameter = parameter as PMSNavigationParameter;
            if (navigationParameter != null)
            {  
                this._jobId = navigationParameter.JobId;
                // Office Guideline added with job Description
                this.OfficeJobDescription = navigationParameter.JobGuidelineText + "<br/>";
                // Plain text such as "Check pump" is converted by GetJobDescriptionInHtmlFormat;
                // text already starting with "<!DOCTYPE html" is appended unchanged, as is a null
                // or blank description.
                if (!string.IsNullOrWhiteSpace(navigationParameter.JobDescription) && navigationParameter.JobDescription.StartsWith("<!DOCTYPE html") == false)
                {
                    this.OfficeJobDescription += SharedFunctions.GetJobDescriptionInHtmlFormat(navigationParameter.JobDescription);
                }
                else
                {
                    this.OfficeJobDescription += navigationParameter.JobDescription;
                }
            }
            await GetVesselJobDescription();
        }

        #endregion

        #region Navigation

        private bool CanNavigateVesselGuidelines()
        {
            return true;
        }

        private void NavigateVesselGuidelines()
        {
            // The final true and the ID are passed on as given; the ID matches the messenger token
            // registered in the constructor.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(NavigationContext, ID, this._jobId, VesselGuidelines, true);
        }

        #endregion

        #region Work
        /// <summary>
        /// To get the updated vessel job decription
        /// </summary>
        private async Task GetVesselJobDescription()
        {
            AddIsBusy();
            // Each load gets a fresh token, created after the previous one is released.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // With no job id, VesselGuidelines keeps its previous value.
                if (!string.IsNullOrWhiteSpace(this._jobId))
                    this.VesselGuidelines = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselJobDescription(this._jobId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on success, cancellation or any other exception, so every AddIsBusy is
                // matched by a RemoveIsBusy.
                RemoveIsBusy();
            }
        }

        private void GetUpdatedVesselJobDescription(string obj)
        {
            // The task is not awaited, so the handler returns before the load finishes.
            var task = GetVesselJobDescription();
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans up the memory for the viewmodel
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same token and handler as the constructor's Register so that exactly that
            // subscription is removed.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<string>(this, ID, GetUpdatedVesselJobDescription);
            _vesselGuidelinesCommand = null;
            base.Cleanup();
        }

        #endregion

        #endregion
    }
}

/*
 * Loads two texts for one maintenance job and lets the view show one of them at a time: the office
 * job description and the vessel's own guidelines, both turned into HTML when they are not already
 * a full HTML document. The constructor copies the vessel, job, work order and work order history
 * ids from the navigation parameter. RefreshAsync runs both fetches at once and only then clears
 * _initialLoad. From that point a changed VesselGuidelines value fires OnVesselGuidelineChanged,
 * so an owner can react to user edits but not to the initial load. Each fetch adds a busy mark and
 * removes it in a finally block.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.OfficeVessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RWDJobDetail
{
    public class RWDJobDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Callback run by the VesselGuidelines setter, only when the value actually changes and
        /// only after the first RefreshAsync has finished.
        /// </summary>
        public Action OnVesselGuidelineChanged;
        /// <summary>
        /// Stays true until the first RefreshAsync completes, so values set before then never reach
        /// OnVesselGuidelineChanged.
        /// </summary>
        private bool _initialLoad = true;
        private string _jobId;
        private string _vesselId;
        private string _workOrderId;
        private string _workOrderHistoryId;
        /// <summary>
        /// Starts hidden while _showJobDescription starts shown; the toggle methods always set both
        /// flags, so exactly one of the two panels is visible.
        /// </summary>
        private bool _showVesselGuildelines = false;
        private string _officeJobDescription;
        private bool _showJobDescription = true;
        private string _vesselGuidelines;
        private RelayCommand _toggleJobDescriptionCommand;
        private RelayCommand _toggleVesselGuidelinesCommand;
        public bool ShowJobDescription { get { return _showJobDescription; } }
        public bool ShowVesselGuildelines { get { return _showVesselGuildelines; } }
        /// <summary>
        /// Get- Set- Office Job Description
        /// </summary>
        public string OfficeJobDescription
        {
            get
            {
                return _officeJobDescription;
            }

            set
            {
                Set(() => OfficeJobDescription, ref _officeJobDescription, value);
            }
        }
        /// <summary>
        /// Get- Set- Vessel Guidelines
        /// </summary>
        public string VesselGuidelines
        {
            get
            {
                return _vesselGuidelines;
            }

            set
            {
                // Set returns false when the new value equals the stored one, so assigning the
                // same text raises neither PropertyChanged nor the callback.
                if (Set(() => VesselGuidelines, ref _vesselGuidelines, value))
                {
                    if (OnVesselGuidelineChanged != null && !_initialLoad)
                    {
                        OnVesselGuidelineChanged();
                    }
                }
            }
        }
        public bool IsInViewMode { get; set; }
        public RelayCommand ToggleJobDescriptionCommand
        {
            get
            {
                return _toggleJobDescriptionCommand
                    ?? (_toggleJobDescriptionCommand = new RelayCommand(ToggleJobDescription));
            }
        }

        public RelayCommand ToggleVesselGuidelinesCommand
        {
            get
            {
                return _toggleVesselGuidelinesCommand
                    ?? (_toggleVesselGuidelinesCommand = new RelayCommand(ToggleVesselGuidelines));
            }
        }
        /// <summary>
        /// With null parameters every id stays null, and both fetches then skip their service calls
        /// and leave the texts empty.
        /// </summary>
        public RWDJobDetailViewModel(INavigationContext navigationContext, PMSNavigationParameter parameters) : base(navigationContext)
        {
            if (parameters != null)
            {
                _vesselId = parameters.VesselId;
                _jobId = parameters.JobId;
                _workOrderId = parameters.WorkOrderId;
                _workOrderHistoryId = parameters.WorkOrderHistoryId;
            }
        }

        public RWDJobDetailViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Shows the office description and hides the guidelines by updating both flags and raising
        /// PropertyChanged for each.
        /// </summary>
        private void ToggleJobDescription()
        {
            ShowOfficeJobDescription(true);
            ShowVesselGuildelinesText(false);
        }
        private void ToggleVesselGuidelines()
        {
            ShowOfficeJobDescription(false);
            ShowVesselGuildelinesText(true);
        }
        private void ShowOfficeJobDescription(bool showJobDescription)
        {
            _showJobDescription = showJobDescription;
            RaisePropertyChanged(() => ShowJobDescription);
        }
        private void ShowVesselGuildelinesText(bool showVesselGuildelines)
        {
            _showVesselGuildelines = showVesselGuildelines;
            RaisePropertyChanged(() => ShowVesselGuildelines);
        }
        /// <summary>
        /// Both fetches run concurrently and _initialLoad is cleared only after both finish. The
        /// token is default, so it never signals cancellation.
        /// </summary>
        public async Task RefreshAsync()
        {
            CancellationToken cancellationToken = default(CancellationToken);
            await Task.WhenAll(
                GetOfficeJobDescription(cancellationToken),
                GetVesselJobDescription(cancellationToken));
            _initialLoad = false;
        }

        /// <summary>
        /// Builds the request from the stored ids and calls the service only when both vessel and
        /// work order ids are non-blank. A cancellation is swallowed and leaves the response null,
        /// so the description is left unchanged.
        /// </summary>
        private async Task GetOfficeJobDescription(CancellationToken token)
        {
            this.AddIsBusy();
            OfficeJobDescriptionResponse officeJobData = null;
            OfficeJobDescriptionRequest request = new OfficeJobDescriptionRequest
            {
                VesselId = _vesselId,
                WorkOrderId = _workOrderId,
                WorkOrderHistoryId = _workOrderHistoryId
            };
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workOrderId))
                {
                    officeJobData = await VMService.DataService.VesselPMSService.GetOfficeJobDescription(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Builds the text as optional guideline text plus a line break, followed by the job
            // description. For example, guideline "Check oil" with description "Replace filter"
            // gives "Check oil<br/>" plus the HTML-formatted "Replace filter".
            if (officeJobData != null)
            {
                if (!string.IsNullOrWhiteSpace(officeJobData.JobGuidelineText))
                {
                    OfficeJobDescription = officeJobData.JobGuidelineText + "<br/>";
                }
                // Plain text is converted with GetJobDescriptionInHtmlFormat. A value that already
                // starts with a DOCTYPE, or a blank or null one, is appended as is.
                if (!string.IsNullOrWhiteSpace(officeJobData.JobDescription) && !officeJobData.JobDescription.StartsWith("<!DOCTYPE html"))
                {
                    OfficeJobDescription += officeJobData.JobDescription.GetJobDescriptionInHtmlFormat(); ;
                }
                else
                {
                    OfficeJobDescription += officeJobData.JobDescription;
                }
            }
        }
        /// <summary>
        /// Fetches the vessel-side guidelines, needing both vessel id and job id. Otherwise, or on
        /// cancellation, the result stays null.
        /// </summary>
        private async Task GetVesselJobDescription(CancellationToken token)
        {
            this.AddIsBusy();
            string vesselJobGuidelines = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_jobId))
                {
                    vesselJobGuidelines = await VMService.DataService.VesselPMSService.GetVesselJobDescription(_vesselId, _jobId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Same rule as the office text: blank or complete HTML documents are kept verbatim,
            // anything else is converted to HTML.
            if (!string.IsNullOrWhiteSpace(vesselJobGuidelines) && !vesselJobGuidelines.StartsWith("<!DOCTYPE html"))
            {
                // Writes the backing field directly rather than the property, so loaded text never
                // goes through the setter or triggers OnVesselGuidelineChanged; the explicit
                // PropertyChanged below updates the view.
                _vesselGuidelines = vesselJobGuidelines.GetJobDescriptionInHtmlFormat();
            }
            else
            {
                _vesselGuidelines = vesselJobGuidelines;

            }
            RaisePropertyChanged(() => VesselGuidelines);
        }

        /// <summary>
        /// Drops the cached commands; the command getters would create new instances if read again.
        /// </summary>
        public override void Cleanup()
        {
            _toggleJobDescriptionCommand = null;
            _toggleVesselGuidelinesCommand = null;
            base.Cleanup();
        }
    }
}

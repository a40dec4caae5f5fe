using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RoundsWorkOrder
{
    /// <summary>
    ///  Wizard Step for the summary.
    /// </summary>
    public class RoundJobRWDSummaryWizardViewModel : WizardStepViewModel<RoundsReportWorkOrderViewModel>
    {
        /// <summary>
        /// ExternalChanges
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Navigation parameters
        /// </summary>
        private PMSNavigationParameter _parameters;

        /// <summary>
        /// Gets and sets the vessel header detail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Gets if show report work done details
        /// </summary>
        public bool ShowReportWorkDoneDetails
        {
            get { return _showReportWorkDoneDetails; }
        }
        /// <summary>
        /// Starts true so the work done details section is the one shown when the summary first
        /// opens, before any toggle command runs.
        /// </summary>
        private bool _showReportWorkDoneDetails = true;

        /// <summary>
        /// Gets if show HSE
        /// </summary>
        public bool ShowHSE
        {
            get { return _showHSE; }
        }
        private bool _showHSE;

        /// <summary>
        /// Gets if show safety precautions
        /// </summary>
        public bool ShowSafetyPrecautions
        {
            get { return _showSafetyPrecautions; }
        }
        private bool _showSafetyPrecautions;

        /// <summary>
        /// Gets if show attachments
        /// </summary>
        public bool ShowAttachments
        {
            get { return _showAttachments; }
        }
        private bool _showAttachments;

        /// <summary>
        /// Gets the command to toggle Report Work Done Details.
        /// </summary>
        public RelayCommand ToggleReportWorkDoneDetailsCommand
        {
            get
            {
                // Created lazily once and cached, so bindings keep the same command instance until
                // Cleanup clears it.
                return _toggleReportWorkDoneDetailsCommand ?? (_toggleReportWorkDoneDetailsCommand = new RelayCommand(ToggleReportWorkDoneDetails));
            }
        }
        private RelayCommand _toggleReportWorkDoneDetailsCommand;

        /// <summary>
        /// Gets the command to toggle HSE details.
        /// </summary>
        public RelayCommand ToggleHSECommand
        {
            get
            {
                return _toggleHSECommand ?? (_toggleHSECommand = new RelayCommand(ToggleHSE));
            }
        }
        private RelayCommand _toggleHSECommand;

        /// <summary>
        /// Gets the command to toggle safety precautions.
        /// </summary>
        public RelayCommand ToggleSafetyPrecautionsCommand
        {
            get
            {
                return _toggleSafetyPrecautionsCommand ?? (_toggleSafetyPrecautionsCommand = new RelayCommand(ToggleSafetyPrecautions));
            }
        }
        private RelayCommand _toggleSafetyPrecautionsCommand;

        /// <summary>
        /// Gets the command to toggle Attachment
        /// </summary>
        public RelayCommand ToggleAttachmentsCommand
        {
            get
            {
                return _toggleAttachmentsCommand ?? (_toggleAttachmentsCommand = new RelayCommand(ToggleAttachments));
            }
        }
        private RelayCommand _toggleAttachmentsCommand;


        /// <summary>
        /// Initializes the instance of <see cref="RoundJobRWDSummaryWizardViewModel"/>
        /// </summary>
        /// <param name="context">The context of the navigation.</param>
        /// <param name="raiseCommandChangesAction">Action to invoke to inform the application that a command action criteria has been modified.</param>
        /// <param name="stepNumber">step number</param>
        /// <param name="parameters">parameters for navigation</param>
        /// <param name="sharedData">sharedata for rounds report work order</param>
        public RoundJobRWDSummaryWizardViewModel(INavigationContext context, Action raiseCommandChangesAction, int stepNumber, PMSNavigationParameter parameters, RoundsReportWorkOrderViewModel sharedData)
            : base(context, "Summary", raiseCommandChangesAction, sharedData, stepNumber)
        {
            this._parameters = parameters;
        }

        /// <summary>
        /// Parameter-free constructor for design time data access.
        /// </summary>
        public RoundJobRWDSummaryWizardViewModel()
           : base(NavigationContext.DesignContext(), "Summary", null, null, 5)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Invoked when the viewmodel is selected  
        /// </summary>
        protected override void OnSelected()
        {
            // SharedData is null when the design-time constructor is used, so it is guarded before
            // being marked activated.
            if (SharedData != null)
            {
                SharedData.IsActivated = true;
            }
            base.OnSelected();
        }

        /// <summary>
        /// Toggle the report work details tab
        /// </summary>
        private void ToggleReportWorkDoneDetails()
        {
            // The four sections act as exclusive tabs: each toggle sets its own flag true and the
            // other three false, so exactly one section is shown afterwards.
            ShowReportWorkDoneDetailsData(true);
            ShowHSEData(false);
            ShowSafetyPrecautionsData(false);
            ShowAttachmentsData(false);
        }

        /// <summary>
        /// Toggle HSE tab
        /// </summary>
        private void ToggleHSE()
        {
            // Same exclusive pattern as the work done toggle; only the HSE flag ends up true.
            ShowReportWorkDoneDetailsData(false);
            ShowHSEData(true);
            ShowSafetyPrecautionsData(false);
            ShowAttachmentsData(false);
        }

        /// <summary>
        /// Toggle safety precaution tab
        /// </summary>
        private void ToggleSafetyPrecautions()
        {
            // Same exclusive pattern; only the safety precautions flag ends up true.
            ShowReportWorkDoneDetailsData(false);
            ShowHSEData(false);
            ShowSafetyPrecautionsData(true);
            ShowAttachmentsData(false);
        }

        /// <summary>
        /// Toggle attachment tab
        /// </summary>
        private void ToggleAttachments()
        {
            // Same exclusive pattern; only the attachments flag ends up true.
            ShowReportWorkDoneDetailsData(false);
            ShowHSEData(false);
            ShowSafetyPrecautionsData(false);
            ShowAttachmentsData(true);
        }

        /// <summary>
        /// To show report done details
        /// </summary>
        /// <param name="showReportWorkDoneDetails">showReportWorkDoneDetails</param>
        private void ShowReportWorkDoneDetailsData(bool showReportWorkDoneDetails)
        {
            // The Show properties have no setters, so the field is written here and the change is
            // raised by hand for the view to refresh.
            _showReportWorkDoneDetails = showReportWorkDoneDetails;
            RaisePropertyChanged(()=> this.ShowReportWorkDoneDetails);
        }

        /// <summary>
        /// To show HSE
        /// </summary>
        /// <param name="showHSE">showHSE</param>
        private void ShowHSEData(bool showHSE)
        {
            _showHSE = showHSE;
            RaisePropertyChanged(() => this.ShowHSE);
        }

        /// <summary>
        /// To show safetie precautions
        /// </summary>
        /// <param name="showSafetyPrecautions">showSafetyPrecautions</param>
        private void ShowSafetyPrecautionsData(bool showSafetyPrecautions)
        {
            _showSafetyPrecautions = showSafetyPrecautions;
            RaisePropertyChanged(() => this.ShowSafetyPrecautions);
        }

        /// <summary>
        /// To show attachment
        /// </summary>
        /// <param name="showAttachments">showAttachments</param>
        private void ShowAttachmentsData(bool showAttachments)
        {
            _showAttachments = showAttachments;
            RaisePropertyChanged(() => this.ShowAttachments);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public override void Cleanup()
        {
            // The header detail is cleaned up before the reference is dropped; the command fields
            // are cleared so any later access builds new commands.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            _toggleReportWorkDoneDetailsCommand = null;
            _toggleHSECommand = null;
            _toggleSafetyPrecautionsCommand = null;
            _toggleAttachmentsCommand = null;
            base.Cleanup();
        }
    }
}

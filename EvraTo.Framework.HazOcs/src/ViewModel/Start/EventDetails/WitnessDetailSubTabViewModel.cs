using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HazOcs.ViewModel.Data;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails
{
    /// <summary>
    /// Witness statements tab. Editing needs the module security key and an incident that is not
    /// closed.
    /// </summary>
    public class WitnessDetailSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        //PROPERTIES
        private bool _isVesselInManagement;

        private bool _isReadOnlyMode;

        /// <summary>
        /// Gets or sets a value indicates whether any of the values on the form are readonly
        /// </summary>
        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => this.IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        private bool _hasPermissions;

        /// <summary>
        /// Gets or sets a value indicates whether has user accesses to edit
        /// </summary>
        public bool HasPermissions
        {
            get { return _hasPermissions; }
            set { Set(() => this.HasPermissions, ref _hasPermissions, value); }
        }

        private WitnessStatementCollectionViewModel _witnessDetails;

        /// <summary>
        /// Gets or sets the collection of witness statements against this entry
        /// </summary>
        public WitnessStatementCollectionViewModel WitnessDetails
        {
            get { return _witnessDetails; }
            set { Set(() => this.WitnessDetails, ref _witnessDetails, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WitnessDetailSubTabViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="isVesselInManagement">Whether the vessel is in management.</param>
        public WitnessDetailSubTabViewModel(INavigationContext navigationContext, bool isVesselInManagement) : base(navigationContext, "WITNESS STATEMENTS", false)
        {
            this.HasPermissions = this.VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            // Read-only mode is fixed at construction from the key alone. Closing the incident
            // later affects only HasPermissions.
            this._isReadOnlyMode = !this.VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            this._isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WitnessDetailSubTabViewModel" /> class.
        /// </summary>
        public WitnessDetailSubTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "WITNESS DETAILS", false)
        {
            if (IsInDesignMode)
            {
                // Only the design-time instance sets up sample data. At runtime this constructor
                // leaves the collection null until Refresh.
                this._isReadOnlyMode = !this.VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
                this.WitnessDetails = new WitnessStatementCollectionViewModel();
            }
        }


        /// <summary>
        /// Refreshes the tab using the specified parameter
        /// </summary>
        /// <param name="parameter">The specified parameter</param>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            SetPermissions();
            // The collection is rebuilt on every refresh so it picks up the new parameter. The
            // earlier one is cleaned up first.
            CleanupWitnessDetails();
            InitialiseWitnessDetails();
            WitnessDetails.Refresh();
        }

        /// <summary>
        /// Set the security key based on whether or not the incident is closed
        /// </summary>
        private void SetPermissions()
        {      
            {
                if (Parameter != null && Parameter.IncidentCommon != null)
                {
                    // Can only narrow permissions: once false, it stays false for this instance
                    // even if the incident is reopened.
                    this.HasPermissions = !Parameter.IncidentCommon.IsClosed && this.HasPermissions;
                }
            }
        }

        /// <summary>
        /// Initialises the witness details
        /// </summary>
        private void InitialiseWitnessDetails()
        {
            if (WitnessDetails == null)
            {
                WitnessDetails = new WitnessStatementCollectionViewModel(NavigationContext, Parameter, _isVesselInManagement);
            }
        }


        /// <summary>
        /// Cleans this instance up.
        /// </summary>
        public override void Cleanup()
        {
            CleanupWitnessDetails();
            base.Cleanup();
        }


        /// <summary>
        /// Cleans up the witness details
        /// </summary>
        private void CleanupWitnessDetails()
        {
            if (_witnessDetails != null)
            {
                _witnessDetails.Cleanup();
                _witnessDetails = null;
            }
        }
    }
}

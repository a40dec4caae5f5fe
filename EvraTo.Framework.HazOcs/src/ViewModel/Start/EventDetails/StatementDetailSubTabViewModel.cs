using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.HazOcs.ViewModel.Data;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails
{
    /// <summary>
    /// The Statement Details View Model
    /// </summary>
    public class StatementDetailSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StatementDetailSubTabViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">navigationContext as parameter</param>
        /// <param name="isVesselInManagement">isVesselInManagement as parameter</param>
        public StatementDetailSubTabViewModel(INavigationContext navigationContext, bool isVesselInManagement)
            : base(navigationContext, "INJURED PARTY STATEMENTS", false)
        {
            // Permission is looked up once here; read-only mode is its inverse.
            _isReadOnlyMode = !VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public StatementDetailSubTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "INJURED PARTY STATEMENTS", false)
        {
            // Sample data for design time instance.
            if (IsInDesignMode)
            {
                StatementDetails = new InjuredPartyStatementCollectionViewModel();
            }
        }

        #endregion Constructor

        #region Properties

        private bool _isVesselInManagement;

        private bool _isReadOnlyMode;

        /// <summary>
		/// Gets or sets the value for IsReadOnlyMode
        /// </summary>
        public bool IsReadOnlyMode
        {
            get
            {
                return _isReadOnlyMode;
            }
            set
            {
                Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value);
            }
        }

        /// <summary>
        /// The injured party statements
        /// </summary>
        private InjuredPartyStatementCollectionViewModel _statementDetails;

        /// <summary>
        /// Gets or sets the injured party statements
        /// </summary>
        public InjuredPartyStatementCollectionViewModel StatementDetails
        {
            get
            {
                return _statementDetails;
            }
            set
            {
                Set(() => StatementDetails, ref _statementDetails, value);
            }
        }

        private bool _hasPermissions;

        /// <summary>
        /// Gets or sets a value indicating whether user has permissions.
        /// </summary>
        public bool HasPermissions
        {
            get
            {
                return _hasPermissions;
            }
            set
            {
                Set(() => HasPermissions, ref _hasPermissions, value);
            }
        }

        #endregion Properties

        #region Navigation Method

        /// <summary>
        /// Called when [refresh].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            SetPermissions();

            if (parameter != null)
            {
                // A new collection is built on every refresh with this incident's vessel, id and
                // date; the old one is replaced without Cleanup being called.
                StatementDetails = new InjuredPartyStatementCollectionViewModel(NavigationContext, parameter.VesselId, parameter.Identifier, parameter.IncidentDate, _isVesselInManagement);
                StatementDetails.Refresh();
            }
        }

        /// <summary>
        /// Sets the permissions.
        /// </summary>
        private void SetPermissions()
        {
            // Uses the previously stored Parameter, which may still be the old incident when this
            // runs before the base stores the new one.
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                // Only narrows permission: once an incident is closed HasPermissions stays false
                // for this tab, even if a later incident is open.
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
            }
        }

        #endregion Navigation Method

        #region Base

        /// <summary>
        /// Cleans up.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the field directly skips the property change notification, as the tab is
            // being torn down.
            if (_statementDetails != null)
            {
                _statementDetails.Cleanup();
                _statementDetails = null;
            }
            base.Cleanup();
        }

        #endregion Base
    }
}

/*
 * Backs the actions tab of an incident preview. Each refresh clears dirty flags and narrows
 * permissions, then reads the incident's identifiers from the preview response. It creates the
 * action list and side-details child view models only if they don't exist yet, and then refreshes
 * both. Read-only mode combines the report's closed status with a module security key lookup.
 * Cleanup tears down both children and nulls them, so the next Refresh builds new ones.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Actions
{
    public class ActionsTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Variable declaration

        private string _vesselId;
        private string _incidentId;
        private DateTime? _incidentDate = null;
        private readonly bool _isVesselInManagement;
        private bool _hasPermissions = false;
        private bool _isReadOnlyMode = false;
        private ActionsCollectionViewModel _incidentActionsList;
        private ActionSideDetailsViewModel _actionSideDetails;
        private bool _isActionDetailOpen;

        #endregion

        #region Properties

        public bool HasPermissions
        {
            get => _hasPermissions;
            set => Set(() => HasPermissions, ref _hasPermissions, value);
        }

        public bool IsReadOnlyMode
        {
            get => _isReadOnlyMode;
            set => Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value);
        }

        /// <summary>
        /// Incident action list
        /// </summary>
        public ActionsCollectionViewModel IncidentActionsList
        {
            get => _incidentActionsList;
            set => Set(() => IncidentActionsList, ref _incidentActionsList, value);
        }

        /// <summary>
        /// Action detail
        /// </summary>
        public ActionSideDetailsViewModel ActionSideDetails
        {
            get => _actionSideDetails;
            set => Set(() => ActionSideDetails, ref _actionSideDetails, value);
        }

        /// <summary>
        /// Action detail is open
        /// </summary>
        public bool IsActionDetailOpen
        {
            get => _isActionDetailOpen;
            set => Set(() => IsActionDetailOpen, ref _isActionDetailOpen, value);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Read-only mode starts as the inverse of the security key permission, and HasPermissions
        /// as the permission itself. The read-only value is written to the backing field, bypassing
        /// the property setter.
        /// </summary>
        public ActionsTabViewModel(INavigationContext navigationContext, bool isVesselInManagement) : base(navigationContext, "ACTIONS", false, false)
        {
            _isReadOnlyMode = !VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Parameterless constructor with a design context; the child view models are created only
        /// in design mode, so the designer has something to bind to.
        /// </summary>
        public ActionsTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "ACTIONS", false)
        {
            if (IsInDesignMode)
            {
                IncidentActionsList = new ActionsCollectionViewModel();
                ActionSideDetails = new ActionSideDetailsViewModel();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Dirty flags are cleared first, on this tab and on the navigation context, so refreshed
        /// data does not leave the tab marked as edited.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            ClearIsDirty();
            if (NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
            }

            // Uses the stored Parameter rather than the argument.
            SetPermissions();

            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _incidentId = parameter.Identifier;
                _incidentDate = parameter.IncidentDate;

                // The list is built only from the first non-null parameter; later refreshes reuse
                // it and only update the captured vessel, incident and date fields.
                if (IncidentActionsList == null)
                {
                    IncidentActionsList = new ActionsCollectionViewModel(NavigationContext, parameter, _isVesselInManagement);
                }

                // For example, a Closed report is read-only even with the permission, and an open
                // report without the permission is read-only too.
                IsReadOnlyMode = parameter.StatusId == HazOccReportStatus.Closed.GetKeyValue() || !VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            }

            if (ActionSideDetails == null)
            {
                ActionSideDetails = new ActionSideDetailsViewModel(NavigationContext, parameter.Identifier);
            }

            // The task is not awaited, so Refresh returns before the side details finish loading;
            // the action list refresh inside GetTabData runs synchronously.
            Task tabDataTask = GetTabData();
        }

        private void SetPermissions()
        {
            if (Parameter != null)
            {
                if (Parameter.IncidentCommon != null)
                {
                    // Because the current value is ANDed in, a closed incident turns
                    // HasPermissions off; only the constructor ever sets it from the security key
                    // again.
                    HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
                }
            }
        }

        private async Task GetTabData()
        {
            if (IncidentActionsList != null)
            {
                IncidentActionsList.Refresh();
            }
            if (ActionSideDetails != null)
            {
                await ActionSideDetails.Refresh();
            }
        }

        /// <summary>
        /// Re-runs Refresh with the stored Parameter only when the flag is true.
        /// </summary>
        private void RefreshTab(bool flag)
        {
            if (flag)
            {
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// Fields are nulled after cleanup so that Refresh creates fresh children if the tab is
        /// used again.
        /// </summary>
        public override void Cleanup()
        {
            if (_incidentActionsList != null)
            {
                _incidentActionsList.Cleanup();
                _incidentActionsList = null;
            }

            if (_actionSideDetails != null)
            {
                _actionSideDetails.Cleanup();
                _actionSideDetails = null;
            }

            base.Cleanup();
        }
        #endregion



    }
}

/*
 * Represents one work-planning entry for a vessel and exposes the actions that can start from it.
 * The constructor stores the vessel id, vessel name, plan id and parent id. OpenLink, CreateMOC
 * and CreateJSA read those fields at call time and pass them to the matching module navigation
 * service. CanOpenLink decides whether OpenLink is allowed by reading the Permission flag of a
 * security key for the PlannedMaintenance module.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class WorkPlanningItem : BaseViewModel
    {
        #region Local Variables
        /// <summary>
        /// Set only by the constructor, since no property exposes it.
        /// </summary>
        string _parentId;
        string _vesselId;
        string _vesselName;
        string _ppwId;
       
        #endregion

        #region Overrides
        #endregion

        #region Protected Methods

        #endregion

        #region Public methods

        public bool CanOpenLink()
        {
            // The result comes straight from the Permission flag on the security key looked up by
            // module name and key string.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "308DF7F5-CCA1-4B6B-96E9-FF63DA693DFC").Permission;
        }

        public void OpenLink()
        {
            // The parameter marks the source as WorkPlanningSource.PlanForWeek by converting that
            // enum value with EnumsHelper.GetKeyValue.
            var parameters = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = _parentId,
                WorkPlanningId = _ppwId,
                SourceTypeId = DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningSource.PlanForWeek)
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, parameters);
        }

        public void HotworksPermit()
        {
        }

        public void CreateMOC()
        {
            // The vessel is passed as a Vessel-type UserMenuItem built from the stored id and
            // name, which becomes the SelectedVessel of the parameter.
            VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationAddMOC(NavigationContext, 
                new ManagementOfChangeParameter()
            {
                SelectedVessel = new UserMenuItem()
                {
                    Identifier = _vesselId,
                    UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel,
                    DisplayText = _vesselName
                }
            });
        }
        public void CreateJSA()
        {
            // Only the vessel id and name are passed on; the plan and parent ids are not used for
            // a JSA.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCreateJobWizardView(NavigationContext, new JSANavigationParameter()
            {
                vesselId = _vesselId,
                vesselName = _vesselName
            });
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The parameter order (vesselId, ppwId, parentId, vesselName) differs from the order of
        /// the fields, so callers must match it by position carefully.
        /// </summary>
        public WorkPlanningItem(INavigationContext context,
            string vesselId, string ppwId,
            string parentId, string vesselName)
            : base(context)
        {
            this._vesselId = vesselId;
            this._ppwId = ppwId;
            this._parentId = parentId;
            this._vesselName = vesselName;
        }
        #endregion
        #region Overrides
        #endregion
        #region Protected Methods

        #endregion
        #region public properties

        /// <summary>
        /// Because the actions read the fields when they run, changing VesselId, VesselName or
        /// PpwId through these setters affects every later navigation.
        /// </summary>
        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }


        public string PpwId
        {
            get => _ppwId;
            set => Set(() => PpwId, ref _ppwId, value);
        }
        #endregion
    }
}

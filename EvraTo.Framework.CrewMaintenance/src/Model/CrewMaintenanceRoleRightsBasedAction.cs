/*
 * Decides whether the current user may use a crew maintenance control. It looks up the control's
 * security key in the module service under the CrewMaintenance module and reads its Permission
 * flag. The lookup runs again on every property read, so no answer is cached.
 */
namespace EvraTo.Framework.CrewMaintenance.Model
{
    using CommonServiceLocator;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Data;
    using EvraTo.Framework.CrewMaintenance.ViewModel.Data;

    public static class CrewMaintenanceRoleRightsBasedAction
    {
        /// <summary>
        /// Resolved through the service locator on each access rather than held in a field.
        /// </summary>
        private static IViewModelService VMService => ServiceLocator.Current.GetInstance<IViewModelService>();

        #region Section - Show Button Section        
        public static bool AddCrewExpenseAttachment => GetControlAccessByName("FF913573-E6F5-4F93-9DB4-67B97D663CE5");
        #endregion


        #region Private Methods

        private static bool GetControlAccessByName(string controlName)
        {
            return VMService.ModuleService.GetSecurityKey("CrewMaintenance", controlName).Permission;
        }
        #endregion
    }
}

/*
 * Turns callback-based UI interactions into awaitable calls: the working-list type view, confirm
 * dialogs and alert dialogs. Each method starts the interaction with a callback that sets a local
 * variable, then polls that variable with Task.Delay until the callback has run. The returned task
 * therefore completes only after the user acts, and never completes if the callback is never
 * invoked.
 */
#region using

using System;
using System.Threading.Tasks;

using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Resource.Controls.UserControls.Dialog;

#endregion

namespace EvraTo.Framework.Common.Module.Helper
{
    public static partial class NavigationHelper
    {
        private static IViewModelService _vmService;

        /// <summary>
        /// The view model services, taken from the container on first use.
        /// </summary>
        private static IViewModelService VMService => _vmService ?? (_vmService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IViewModelService>());

        public static async Task<CrewWorkingListType?> GetWorkingListTypeFromUserAsync(CrewWorkingListType defaultTypeSelectionOnLoad, INavigationContext context, IModuleNavigationService moduleNavigationService)
        {
            CrewWorkingListType? selectedType = null;
            bool isValueInputedByUser = false;

            // The view reports the choice through OnApplyType. The flag, not selectedType, ends
            // the wait, so a null choice still completes the call.
            moduleNavigationService.Common.NavigateToGetWorkingListTypeFromUserView(context, new WorkingListParameters
            {
                DefaultTypeSelectionOnLoad = defaultTypeSelectionOnLoad,
                OnApplyType = (value) =>
                {
                    selectedType = value;
                    isValueInputedByUser = true;
                }
            });

            // Polled every 300 ms, so the result can arrive up to that long after the user applies
            // it.
            while (!isValueInputedByUser)
            {
                await Task.Delay(300);
            }

            return selectedType;
        }

        public static async Task<bool> GetConfirmationFromUserAsync(string message)
        {   
            bool? isConfirmed = null;

            // A null dialog result counts as not confirmed.
            VMService.DialogService.Confirm(message, value =>
            {
                isConfirmed = value.GetValueOrDefault();
            });

            while (!isConfirmed.HasValue)
            {
                await Task.Delay(500);
            }

            return isConfirmed.Value;
        }

        public static async Task<bool> GetConfirmationFromUserAsync(DialogParameters parameters)
        {
            bool? isConfirmed = null;

            // Replaces any Closed handler the caller already set on these parameters.
            parameters.Closed = value =>
            {
                isConfirmed = value.GetValueOrDefault();
            };

            // A null dialog result counts as false here as well. The loop polls every 500 ms.
            VMService.DialogService.Confirm(parameters);

            while (!isConfirmed.HasValue)
            {
                await Task.Delay(500);
            }

            return isConfirmed.Value;
        }

        public static async Task ShowAlertAsync(string message)
        {
            bool isDialogOpen = true;

            VMService.DialogService.Alert(new DialogParameters()
            {
                Content = message, 
                Closed = (value) =>
                {
                    // Any close result ends the wait. The alert's result value is not used.
                    isDialogOpen = false;
                }
            });

            while (isDialogOpen)
            {
                await Task.Delay(500);
            }
        }
    }
}

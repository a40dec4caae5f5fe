/*
 * Loads the crews missing a contract for a pay identifier into a new bindable list, and applies a
 * region or owners-company menu choice as a filter. Each load drops the previous list and fills
 * the new one only if it is still current after the await, so a slower earlier call cannot fill a
 * list that has since been replaced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{

    public partial class AwaitingReviewInOfficeViewModel : BaseNavigationViewModel
    {
        private async void GetCrewMissingContractList(string payId)
        {
            // Clearing first means a blank pay identifier leaves the list null.
            if (CrewMissingContractList != null)
            {
                CrewMissingContractList.Cleanup();
                CrewMissingContractList = null;
            }
            if (!string.IsNullOrWhiteSpace(payId))
            {
                CrewMissingContractList = new SpecialisedObservableCollection<CrewProfileDetailResponseViewModel>();
                // Local reference kept so the finally block can tell whether a later call swapped
                // in another list.
                var missingContractList = CrewMissingContractList;
                List<CrewProfileDetailResponse> result = null;
                ReleaseCurrentCancelationToken();
                CrewMissingContractList.AddIsBusy();

                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewMissingContractList(payId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    //Task cancelled. There's nothing to do.
                }
                finally
                {
                    // A null or empty result adds nothing, as does a result for a list that has
                    // been replaced.
                    if (result != null && result.Any() && ReferenceEquals(missingContractList, CrewMissingContractList))
                    {
                        missingContractList.AddRange(result.Select(x => new CrewProfileDetailResponseViewModel(x, NavigationContext)));
                    }
                    // Busy state is cleared on this call's list in every outcome, including
                    // cancellation.
                    missingContractList.RemoveIsBusy();
                }
            }
        }

        private void OnMenuSelectionChanged(PayrollMenuHierarchyItem item)
        {
            // Null items and other menu types are ignored and keep the previous selection.
            if (item != null && (item.MenuItemType == UserMenuItemType.Region || item.MenuItemType == UserMenuItemType.OwnersCompany))
            {
                _selectedMenu = item;
                // A region passes its identifier; an owners company passes null.
                string regionOrOwnersCompanyIdentifier = _selectedMenu == null ? null
                                  : _selectedMenu.MenuItemType == UserMenuItemType.OwnersCompany ? null
                                  : _selectedMenu.MenuItemType == UserMenuItemType.Region ? _selectedMenu.Identifier : null;
                SelectedItemDisplayText = _selectedMenu.Description;
                FilterVisibility(_payrollStatus, regionOrOwnersCompanyIdentifier);
            }
        }

    }
}

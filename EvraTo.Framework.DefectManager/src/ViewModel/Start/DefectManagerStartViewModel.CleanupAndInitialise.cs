/*
 * Tears down and rebuilds the state of the defect manager start screen. Cleanup asks each child
 * view model to clean itself up and then drops the reference. It also drops cached commands and
 * requests, detaches the pending-reviews busy handlers and finally runs the base cleanup.
 * InitialiseAsync, in a vessel view, first selects the current vessel and loads its header. It
 * then applies the transformed navigation parameter, creates or refreshes the side filter, and
 * builds a new pending-reviews view model. ViewDefectListWithOpenActions builds the open-actions
 * dialog parameter from the vessel selection and from the fleet chosen in the side filter.
 */
using GalaSoft.MvvmLight.Command;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel.Start
{
    public partial class DefectManagerStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Children that own resources get their Cleanup call before being set to null, so they
        /// release their own state first. Command and request fields are only set to null.
        /// base.Cleanup runs last, after every member of this class has been released.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselDefectManagerCommand != null)
            {
                _vesselDefectManagerCommand = null;
            }

            if (_navigateDefectOrderCommand != null)
            {
                _navigateDefectOrderCommand = null;
            }

            if (_navigateWorkBasketCommand != null)
            {
                _navigateWorkBasketCommand = null;
            }

            if (OrderDetails != null)
            {
                OrderDetails.Cleanup();
                OrderDetails = null;
            }

            if (_defectRequest != null)
            {
                _defectRequest = null;
            }

            if (SelectedVesselDefect != null)
            {
                SelectedVesselDefect.Cleanup();
                SelectedVesselDefect = null;
            }

            if (DefectDetails != null)
            {
                DefectDetails.Cleanup();
                DefectDetails = null;
            }

            if (DefectsFilterView != null)
            {
                DefectsFilterView.Cleanup();
                DefectsFilterView = null;
            }

            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (VesselDefectDetails != null)
            {
                VesselDefectDetails.Cleanup();
                VesselDefectDetails = null;
            }

            if (_vesselDetailsCommand != null)
            {
                _vesselDetailsCommand = null;
            }

            if (_navigatePositionListCommand != null)
            {
                _navigatePositionListCommand = null;
            }

            if (DashboradDetails != null)
            {
                DashboradDetails = null;
            }

            // InitialiseAsync subscribes AddIsBusy and RemoveIsBusy to these events, so they are
            // detached before cleanup. Otherwise the pending reviews instance would keep a
            // reference back to this view model.
            if(_pendingReviews != null)
            {
                PendingReviews.OnWorkOrderClosing -= AddIsBusy;
                PendingReviews.OnWorkOrderClosed -= RemoveIsBusy;
                _pendingReviews.Cleanup();
                _pendingReviews = null;
            }
            if (OpenDefectStatisticsList != null)
            {
                OpenDefectStatisticsList.Cleanup();
                OpenDefectStatisticsList = null;
            }

            if (OpenCocFlagStatisticsList != null)
            {
                OpenCocFlagStatisticsList.Cleanup();
                OpenCocFlagStatisticsList = null;
            }

            if (ApprovalPendingStatisticsList != null)
            {
                ApprovalPendingStatisticsList.Cleanup();
                ApprovalPendingStatisticsList = null;
            }

            if (PlannedForStatisticsList != null)
            {
                PlannedForStatisticsList.Cleanup();
                PlannedForStatisticsList = null;
            }

            if (VOIStatisticsList != null)
            {
                VOIStatisticsList.Cleanup();
                VOIStatisticsList = null;
            }

            if (_defectOpenActionsScrollCollection != null)
            {
                _defectOpenActionsScrollCollection.Cleanup();
                _defectOpenActionsScrollCollection = null;
            }

            if (_daughterCraftDefectDetails != null)
            {
                _daughterCraftDefectDetails.Cleanup();
                _daughterCraftDefectDetails = null;
            }

            if (_daughterCraftDefectStatisticsList != null)
            {
                _daughterCraftDefectStatisticsList.Cleanup();
                _daughterCraftDefectStatisticsList = null;
            }

            if (_daughterCraftDefectFilters != null)
            {
                _daughterCraftDefectFilters.Cleanup();
                _daughterCraftDefectFilters = null;
            }

            // These are set to null without a null check, because setting a field that is already
            // null has no effect.
            _headerStatisticsRequest = null;
            _headerStatisticsCommand = null;
            _navigateDaughterCraftWorkBasketCommand = null;
            _filterDaughterCraftDefectCommand = null;

            _refreshCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// VesselId is filled only when the selection is a vessel item, and is null otherwise.
        /// FleetId comes separately from the side filter's selection.
        /// </summary>
        private void ViewDefectListWithOpenActions()
        {
            DefectManagerStartParameter parameters = new DefectManagerStartParameter()
            {
                VesselId = SelectedVessel != null && SelectedVessel.UserMenuItemType == UserMenuItemType.Vessel ? SelectedVessel.Identifier : null,
                UserMenuType = GetVesselMenuType(),
                FleetId = GetFleetId(),
                VesselName = SelectedVessel != null ? SelectedVessel.DisplayText : null
            };
            VMService.ModuleNavigationService.DefectManager.NavigateToDefectOpenActionsDialogView(NavigationContext, parameters);
        }

        /// <summary>
        /// Returns the identifier of the side filter's selected item when that item is not a
        /// vessel, for example a fleet entry. It returns an empty string, not null, when the
        /// filter, its selection or a vessel selection leaves no fleet.
        /// </summary>
        private string GetFleetId()
        {
            if (DefectsFilterView!=null && DefectsFilterView.SelectedMenuItem != null && DefectsFilterView.SelectedMenuItem.UserMenuItemType != UserMenuItemType.Vessel)
            {
                return DefectsFilterView.SelectedMenuItem.Identifier;
            }
            return string.Empty;
        }

        public override async Task InitialiseAsync(object parameter)
        {
            // In a vessel view, SelectedVessel is set and the header is loaded only when the
            // module service holds a non-blank vessel id. Otherwise the current selection stays as
            // it is and no header request is made.
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    SelectedVessel = new UserMenuItem
                    {
                        Identifier = VMService.ModuleService.VesselDetails.VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };

                    await GetVesselHeaderDetail(VMService.ModuleService.VesselDetails.VesselId);
                }
            }

            var para = await ViewModelLocator.ParameterTransform.Transform(parameter);
            // The VOI id list starts empty on every initialisation, so ids from a previous
            // navigation are not carried over.
            _voiIds = new List<string>();
            // On the first call the filter is created, the navigation values are applied and the
            // filter initialises itself. On later calls the existing filter is reused and
            // RefreshDetails is called directly, because the filter's initialisation is not
            // repeated.
            if (DefectsFilterView == null)
            {
                DefectsFilterView = new DefectManagerDashboardSideFilterViewModel(NavigationContext);
                SetNavigationParameterValues(para);

                // The handler is attached only when the filter is created, so repeated
                // InitialiseAsync calls do not attach RefreshDetails more than once.
                DefectsFilterView.ApplyFilterAction += RefreshDetails;
                await DefectsFilterView.InitialiseAsync();
            }
            else
            {
                SetNavigationParameterValues(para);
                RefreshDetails();
            }

            // A vessel id is passed only in a vessel view; when no vessel was selected, the
            // null-conditional also yields null. Outside a vessel view the reviews are not limited
            // to one vessel.
            PendingReviews = new EvraTo.Framework.DefectManager.ViewModel.Start.PendingReviews.DefectPendingReviewsViewModel(NavigationContext, IsVesselView ? SelectedVessel?.Identifier : null);
            // The busy indicator is raised while a work order is closing and cleared once it has
            // closed. Cleanup detaches both handlers.
            PendingReviews.OnWorkOrderClosing += AddIsBusy;
            PendingReviews.OnWorkOrderClosed += RemoveIsBusy;
        }
    }
}

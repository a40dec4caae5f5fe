/*
 * Runs the Engine Log Book start screen as a list/detail view of vessel voyage previews, shown
 * beside a vessel picker tree. Picking a fleet entry or a looked-up vessel in the tree pushes that
 * vessel's id into the side list. Refresh takes the vessel id and date from the module's current
 * vessel details in vessel view, or from the navigation parameter otherwise, and then links the
 * side list to the detail. Cleanup releases the tree and next-position view models before the base
 * cleanup.
 */
using System;
using System.Windows;

using GalaSoft.MvvmLight.Messaging;

using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ModuleNavigation.EngineLogBook;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start
{
    /// <summary>
    /// The side list and detail come from CreateSideList and CreateDetail, and the rest of the
    /// class casts them back to those Engine Log Book types.
    /// </summary>
    public class EngineLogBookStartViewModel:ListDetailViewModel<BaseScrollItem<VesselVoyagePreview>>
    {
        private VesselPostionViewModel _vesselNextPosition;
        /// <summary>
        /// Replaced with a new view model each time a vessel is picked from the lookup; a fleet
        /// pick leaves it unchanged.
        /// </summary>
        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set { Set(() => VesselNextPosition, ref _vesselNextPosition, value); }
        }

        private EngineLogBook.EngineLogBookVesselsSideViewModel _vesselsTree;
        public EngineLogBook.EngineLogBookVesselsSideViewModel VesselsTree
        {
            get { return _vesselsTree; }
            set { Set(() => VesselsTree, ref _vesselsTree, value); }
        }

        public EngineLogBookStartViewModel() : base("Engine Log Book", "Engine Log Book", new ResourceIcon("EngineLogBook"))
        {
            // Building the tree only when none exists keeps the filter handler from being attached
            // twice.
            if (VesselsTree == null)
            {
                VesselsTree = new EngineLogBook.EngineLogBookVesselsSideViewModel(NavigationContext);

                VesselsTree.ApplyFilterAction += () =>
               {
                   // The && chain short-circuits, so each null check guards the next member
                   // access; this branch needs a selected, Fleet-type menu item and sends its
                   // Identifier as the vessel id.
                   if (VesselsTree != null && VesselsTree.Vessels != null && VesselsTree.Vessels.SelectedItem != null && VesselsTree.Vessels.SelectedItem.Entity != null && VesselsTree.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Fleet) && VesselsTree.Vessels.SelectedItem.IsSelected)
                   {
                       VesselsTree.IsVesselsOpen = false;
                       if (SideList as EngineLogBook.EngineLogBookSideListViewModel != null)
                       {
                           ((EngineLogBook.EngineLogBookSideListViewModel)SideList).VesselId=
                          (VesselsTree.Vessels.SelectedItem.Entity.Identifier);
                       }
                   }
                   else if (VesselsTree != null && VesselsTree.VesselLookup != null && VesselsTree.VesselLookup.SelectedItem != null && VesselsTree.VesselLookup.SelectedItem.Entity != null)
                   {
                       // Reached for a lookup pick, and also when a Fleet item is not selected; it
                       // sends VesselId rather than Identifier and builds the next-position view
                       // model.
                       VesselsTree.IsVesselsOpen = false;
                       ((EngineLogBook.EngineLogBookSideListViewModel)SideList).VesselId=(VesselsTree.VesselLookup.SelectedItem.Entity.VesselId);
                       VesselNextPosition = new VesselPostionViewModel(NavigationContext, VesselsTree.VesselLookup.SelectedItem.Entity.VesselId, VesselsTree.VesselLookup.SelectedItem.Entity.VesselName);
                   }
               };
                // The handler is attached before Initialise is called, and the picker then starts
                // open.
                VesselsTree.Initialise();
                VesselsTree.IsVesselsOpen = true;
            }
        }

        protected override void Refresh(object parameter)
        {
            var viewParameter = parameter as EngineLogbookNavigationParameter;
            // In vessel view the id comes from the module's VesselDetails: with no parameter only
            // VesselId is set, and with one the parameter's date is applied too. A null
            // VesselDetails or a blank id leaves the side list unchanged.
            if (IsVesselView)
            {
                if (viewParameter == null && VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    if (SideList as EngineLogBook.EngineLogBookSideListViewModel != null)
                    {
                        ((EngineLogBook.EngineLogBookSideListViewModel)SideList).VesselId=(VMService.ModuleService.VesselDetails.VesselId);
                    }
                }
                else if (viewParameter != null && VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    if (SideList as EngineLogBook.EngineLogBookSideListViewModel != null)
                    {
                        ((EngineLogBook.EngineLogBookSideListViewModel)SideList).SetParameters(VMService.ModuleService.VesselDetails.VesselId, viewParameter.SelectedDate.Value);
                    }
                }
            }
            else
            {
                // Outside vessel view the vessel id comes from the parameter itself and the picker
                // closes; without a parameter nothing changes.
                if (viewParameter != null)
                {
                    if (SideList as EngineLogBook.EngineLogBookSideListViewModel != null)
                    {
                        ((EngineLogBook.EngineLogBookSideListViewModel)SideList).SetParameters(viewParameter.VesselId, viewParameter.SelectedDate.Value);
                        if (VesselsTree != null)
                        {
                            VesselsTree.IsVesselsOpen = false;
                        }
                    }
                }
               
            }

            // Runs after either branch: when both children are the Engine Log Book types, the
            // detail's SetInitiateLogbook receives the side list's NavigateToSetInitailData.
            if (SideList as EngineLogBook.EngineLogBookSideListViewModel != null && Detail as EngineLogBook.EngineLogBookDetailViewModel != null)
            {
                ((EngineLogBook.EngineLogBookDetailViewModel)Detail).SetInitiateLogbook = ((EngineLogBook.EngineLogBookSideListViewModel)SideList).NavigateToSetInitailData;
            }
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new EngineLogBook.EngineLogBookSideListViewModel(NavigationContext);
        }


        protected override INavigationChild CreateDetail()
        {
            return new EngineLogBook.EngineLogBookDetailViewModel(NavigationContext);
        }

        /// <summary>
        /// Writes the backing fields directly so no change notifications fire, and nulls them so a
        /// second Cleanup skips them; base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselsTree != null)
            {
                _vesselsTree.Cleanup();
                _vesselsTree = null;
            }

            if (_vesselNextPosition != null)
            {
                _vesselNextPosition.Cleanup();
                _vesselNextPosition = null;
            }

            base.Cleanup();
        }
    }
}

/*
 * Top-level list/detail screen for the HOB report manager. The base class builds the side list and
 * the detail pane through CreateSideList and CreateDetail. A manage menu with Refresh and HOB
 * Maintainer actions is built on first access. Refresh hands any dictionary parameter to the
 * detail's Param before the base refresh runs. Cleanup releases the menu and clears static data on
 * the vessel view class.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewHOB.ViewModel.Data;
using EvraTo.Framework.Common.Module.Patterns;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager
{
    public class HOBReportManagerStartViewModel : ListDetailViewModel<UserVesselHierarchyItem>
    {
        private MenuItem _manageActions;

        public MenuItem ManageActions
        {
            get
            {
                // Lazily builds the menu once and reuses it until Cleanup clears the field.
                return _manageActions ?? (_manageActions = CreateManageActions());
            }
        }

        public HOBReportManagerStartViewModel() : base("HOB Report Manager", "HOB Report Manager", new ResourceIcon(@"SelectForPaymentGeometry"))
        {
        }

        private MenuItem CreateManageActions()
        {
            var manageActions = new MenuItem();

            manageActions.Items.Add(new MenuItem("Refresh", "Refresh The HOB Report Details List", @"RefreshGeometry", new GalaSoft.MvvmLight.Command.RelayCommand(RefreshHOBReportDetails),
                                        new MenuItem[] {
                                        })
            {
                DisplaySize = DisplaySize.FullSize,
            });

            manageActions.Items.Add(new MenuItem("HOB Maintainer", "HOB Maintainer", @"SelectForPaymentGeometry", new GalaSoft.MvvmLight.Command.RelayCommand(NavigateHOBSystemMaintainer),
                                        new MenuItem[] {
                                        })
            {
                DisplaySize = DisplaySize.FullSize,
            });

            return manageActions;
        }

        /// <summary>
        /// Delegates to RefreshGrid on the detail; the command does nothing if Detail is of any
        /// other type.
        /// </summary>
        private void RefreshHOBReportDetails()
        {
            if (Detail != null && Detail is HOBReportManagerStartItemViewModel)
            {
                var detailVM = Detail as HOBReportManagerStartItemViewModel;
                detailVM.RefreshGrid();
            }
        }

        private void NavigateHOBSystemMaintainer()
        {
            VMService.ModuleNavigationService.CrewHOBNavigation.NavigateToHOBSystemMaintainer();
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new HOBReportManagerStartItemsViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            return new HOBReportManagerStartItemViewModel(NavigationContext);
        }

        protected override void Refresh(object parameter)
        {
            var detailVM = Detail != null && Detail is HOBReportManagerStartItemViewModel ? Detail as HOBReportManagerStartItemViewModel : null;

            // Only a non-null Dictionary<string, object> reaches Param, which also meets that
            // setter's non-null requirement. Other parameters go only to the base refresh.
            if (detailVM != null && parameter != null && parameter is System.Collections.Generic.Dictionary<string, object>)
            {
                // Param is set before base.Refresh, so the filters are already in place when the
                // base refresh runs.
                detailVM.Param = parameter as System.Collections.Generic.Dictionary<string, object>;
            }

            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // Reading ManageActions builds the menu if it was never opened, so this check passes
            // and the menu is cleaned before the field is cleared.
            if (ManageActions != null)
            {
                ManageActions.Cleanup();
                _manageActions = null;
            }

            // A static call, so it runs whether or not a vessel view was ever created on this
            // screen.
            HOBReportManagerStartItemHOBGroupVesselViewModel.CleanupStaticData();

            base.Cleanup();
        }

    }
}

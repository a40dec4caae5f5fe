/*
 * Drives the position list start screen as a list-detail view model, with a side list, a detail
 * pane and a command that opens port planning for the selected side-list node. Each refresh starts
 * loading the user's module list and passes a position list parameter to the base refresh. When
 * the load ends, command states are raised again, so the port planning command is enabled only
 * once a module named PortPlanning has been found. Cleanup drops the command and the module list
 * before the base cleanup runs.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PositionList.ViewModel.Start;
using EvraTo.Framework.PositionList.ViewModel.Start.Wrappers;
using EvraTo.Framework.Common.ModuleNavigation.PositionList;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.DataServices.Shared.Contracts.Common;
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.PositionList.ViewModel
{
    /// <summary>
    /// View model for the start view.
    /// </summary>
    public class StartViewModel : ListDetailViewModel<VesselPreviewViewModel>
    {
        #region Navigation Lists ViewModels
        /// <summary>
        /// Kept from CreateSideList so NavigatePortPlanning can read the selected node.
        /// </summary>
        private StartItemsViewModel _startItems;
        #endregion

        private RelayCommand _navigatePortPlanningCommand;
        public RelayCommand NavigatePortPlanningCommand
        {
            get
            {
                // Created on first access; its enabled state comes from CanNavigatePortPlanning.
                return _navigatePortPlanningCommand ?? (_navigatePortPlanningCommand = new RelayCommand(NavigatePortPlanning, CanNavigatePortPlanning));
            }
        }

        /// <summary>
        /// Stays null until the first module load completes, and is reset to null by Cleanup.
        /// </summary>
        private List<Module> _moduleList;

        /// <summary>
        /// Constructs a start view model.
        /// </summary>
        public StartViewModel()
            : base("Position List", "Position List Module", new ResourceIcon("LocationGeometry"))
        {
        }

        /// <summary>
        /// Creates the list sub view model that is to be used.
        /// </summary>
        /// <returns>An instance of <see cref="INavigationChildCollection"/>.</returns>
        protected override INavigationChildCollection CreateSideList()
        {
            _startItems = new StartItemsViewModel(NavigationContext);
            return _startItems;
        }

        /// <summary>
        /// Creates the detail sub view model that is to be used.
        /// </summary>
        /// <returns>An instance of <see cref="INavigationChild"/>.</returns>
        protected override INavigationChild CreateDetail()
        {
            return new StartDetailViewModel(NavigationContext);
        }
        protected override void Refresh(object parameter)
        {
            // A null parameter, or one of any other type, is replaced with a default
            // PositionListParameter.
            var logParameter = parameter as PositionListParameter ?? new PositionListParameter();

            // Not awaited, so the base refresh goes ahead while the module list is still loading.
            Task getPortPlanningModuleAccess = GetPortPlanningModuleAccess();

            base.Refresh(logParameter);
        }

        public override void RaiseCommandChanges()
        {
            // The command is created lazily, so if it was never requested there is nothing to
            // notify.
            if (_navigatePortPlanningCommand != null)
            {
                _navigatePortPlanningCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private bool CanNavigatePortPlanning()
        {
            // False before the load finishes, after Cleanup, or when no module name matches
            // "PortPlanning" exactly.
            return _moduleList != null && _moduleList.Any(x => x.ModuleName == "PortPlanning");
        }

        private void NavigatePortPlanning()
        {
            // Does nothing when the side list has not been created or no node is selected.
            if (_startItems != null)
            {
                var selectedMenuItem = _startItems.GetSelectedNode();
                if (selectedMenuItem != null)
                {
                    // The selected node is handed to port planning under the key
                    // "UserMenuItemParam".
                    Dictionary<string, object> parameters = new Dictionary<string, object>
                    {
                        { "UserMenuItemParam", selectedMenuItem }
                    };

                    VMService.ModuleNavigationService.PortPlanning.NavigatePortPlanningOverviewFromPositionList(NavigationContext, parameters);
                }
            }
        }

        private async Task GetPortPlanningModuleAccess()
        {
            // Swaps in a fresh cancellation token and marks the view model busy before the load
            // begins.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();

            try
            {
                _moduleList = await VMService.ModuleService.GetModules();
            }
            catch (OperationCanceledException)
            {
                // Handled due to cancelable
            }
            finally
            {
                // The busy mark is removed whether the load succeeded or was canceled.
                RemoveIsBusy();
            }
            // Also runs after a cancel, re-evaluating the command against whatever _moduleList
            // holds.
            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // The next access to NavigatePortPlanningCommand builds a new command.
            _navigatePortPlanningCommand = null;
            if (_moduleList != null)
            {
                _moduleList.Clear();
                _moduleList = null;
            }
            base.Cleanup();
        }
    }
}

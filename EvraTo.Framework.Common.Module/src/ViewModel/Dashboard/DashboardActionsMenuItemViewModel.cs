using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModel.Dashboard
{
    /// <summary>
    ///     A base <see cref="BaseViewModel" /> which encapsulates standard dashboard actions.
    /// </summary>
    public partial class DashboardActionsMenuItemViewModel : BaseViewModel
    {
        /// <summary>
        ///     The dashboard's Refresh action.
        /// </summary>
        private Action _refreshAction;

        /// <summary>
        ///     Provides a <see cref="MenuItem" /> of standard dashboard actions.
        /// </summary>
        private MenuItem _actions;

        /// <summary>
        ///     Creates the dashboard actions around the dashboard's Refresh action.
        /// </summary>
        /// <param name="refreshAction">The dashboard's Refresh action.</param>
        public DashboardActionsMenuItemViewModel(Action refreshAction)
        {
            _refreshAction = refreshAction;
            BuildMenuItems();
        }

        /// <summary>
        ///     Refreshes the dashboard's resource.
        /// </summary>
        private void RefreshDashboard()
        {
            // Without a refresh action the menu item does nothing instead of throwing.
            if (!CanRefreshDashboard())
                return;

            _refreshAction();
        }

        /// <summary>
        ///     Indicates whether <see cref="RefreshDashboard" /> may be executed.
        /// </summary>
        private bool CanRefreshDashboard()
        {
            return null != _refreshAction;
        }

        /// <summary>
        ///     Builds the <see cref="MenuItem" /> which provides a list of dashboard actions.
        /// </summary>
        private void BuildMenuItems()
        {
            // The menu holds only the Refresh item, and the built menu replaces any previous
            // Actions.
            var menu = new MenuItem
            {
                DisplaySize = DisplaySize.Expanded
            };

            menu.Items.Add(BuildRefreshItem());

            Actions = menu;
        }

        /// <summary>
        ///     Builds the dashboard's Refresh action.
        /// </summary>
        private MenuItem BuildRefreshItem()
        {
            // The command has no can-execute check, so the item stays enabled and the guard in
            // RefreshDashboard decides whether anything happens.
            return new MenuItem(
                "Refresh",
                "Refresh the current selection.",
                new ResourceIcon("RefreshGeometry"),
                new RelayCommand(RefreshDashboard))
            {
                DisplaySize = DisplaySize.Expanded
            };
        }

        public override void Cleanup()
        {
            // Clearing the action first means a refresh that arrives during or after cleanup is
            // ignored.
            if (null != _refreshAction)
                _refreshAction = null;

            // Actions is cleaned up before it is released so its child items can free their
            // commands.
            if (Actions != null)
            {
                Actions.Cleanup();
                Actions = null;
            }

            base.Cleanup();
        }

        public MenuItem Actions
        {
            get { return _actions; }
            set
            {
                _actions = value;
                RaisePropertyChanged(() => Actions);
            }
        }
    }
}

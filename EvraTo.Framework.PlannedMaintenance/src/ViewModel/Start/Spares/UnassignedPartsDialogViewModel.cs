/*
 * A dialog that lists the spares of a vessel whose components were deleted, with commands to open
 * one of them in edit or view mode. Refresh takes the vessel from a UserMenuItem, builds a new
 * scroll collection for it and loads it. The collection's selection change calls
 * RaiseCommandChanges, which re-checks both commands against the current selection. Either command
 * navigates to the spare details for the selected VivId and then closes the dialog.
 */
using EvraTo.Contracts.Custom;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class UnassignedPartsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the vessel from the last UserMenuItem passed to Refresh; it is used both to build
        /// the list and for navigation.
        /// </summary>
        UserMenuItem _selectedVessel;

        #region Properties
        private DelectedComponentSpareScrollCollection _deletedComponentsList;
        public DelectedComponentSpareScrollCollection DeletedComponentsList
        {
            get
            {
                return _deletedComponentsList;
            }
            set { Set(() => DeletedComponentsList, ref _deletedComponentsList, value); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _editSpareCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand EditSpareCommand
        {
            // The command is created on first read; both commands share one can-execute check and
            // differ only in the view-mode flag.
            get { return _editSpareCommand ?? (_editSpareCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => NavigateSpareDetails(false), CanNavigateSpareDetails)); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _viewSpareCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewSpareCommand
        {
            get { return _viewSpareCommand ?? (_viewSpareCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => NavigateSpareDetails(true), CanNavigateSpareDetails)); }
        }

        #endregion
        public UnassignedPartsDialogViewModel() : base("Unassigned Spares", "Unassigned Spares", null)
        {
            if (IsInDesignMode)
            {
                DeletedComponentsList = new DelectedComponentSpareScrollCollection();
            }
        }

        #region Refresh
        /// <summary>
        /// A parameter that is not a UserMenuItem keeps the vessel stored earlier, so the list is
        /// rebuilt for that vessel; when no vessel is stored, nothing is loaded.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);

            if (_selectedVessel != null)
            {
                DeletedComponentsList = new DelectedComponentSpareScrollCollection(NavigationContext, _selectedVessel.Identifier);
                // The callback is wired before Refresh, so selection changes during or after
                // loading update the command states.
                DeletedComponentsList.SelectedItemChanged = RaiseCommandChanges;
                DeletedComponentsList.Refresh();
            }
        }

        public override void RaiseCommandChanges()
        {
            // The backing fields are checked so that commands not yet requested by a binding are
            // not created just to be notified.
            if (_editSpareCommand != null)
            {
                EditSpareCommand.RaiseCanExecuteChanged();
            }

            if (_viewSpareCommand != null)
            {
                ViewSpareCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region Extract Parameters
        void ExtractParameters(object parameter)
        {
            if (parameter is UserMenuItem)
            {
                _selectedVessel = parameter as UserMenuItem;
            }
        }
        #endregion

        #region Navigations
        private bool CanNavigateSpareDetails()
        {
            // Both commands stay disabled until the list exists and has a selected item.
            return DeletedComponentsList != null && DeletedComponentsList.SelectedItem != null;
        }

        private void NavigateSpareDetails(bool isInViewMode)
        {
            // The dialog is closed right after navigation is requested; the two null arguments are
            // passed as they stand.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, _selectedVessel, DeletedComponentsList.SelectedItem.VivId, null, null, isInViewMode);
            CloseAfterSave();
        }
        #endregion

        #region Finalise
        public override void Cleanup()
        {
            if (DeletedComponentsList != null)
            {
                DeletedComponentsList.Cleanup();
                DeletedComponentsList = null;
            }

            _selectedVessel = null;

            // Dropping the commands means any later read builds new command instances.
            _editSpareCommand = null;
            _viewSpareCommand = null;  

            base.Cleanup();
        }
        #endregion
    }
}

/*
 * The dialog behind the fleet tree report input. Refresh reads an object array holding the
 * caller's callback, the parameter's JSON and the previous item. It builds a
 * FleetTreeListViewModel that reports changes through RaiseCommandChanges. Select passes the
 * tree's selected item to the callback and closes; clear passes null and closes. Cleanup drops the
 * commands and the callback and cleans up the tree list.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input
{
    using System;
    using GalaSoft.MvvmLight.Command;
    using Newtonsoft.Json;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Module.ViewModel.Filters;
    using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data;
    using EvraTo.Framework.Common.ViewModel;

    public partial class ReportFleetTreeControlDialog : BaseNavigationViewModel
    {
        /// <summary>
        /// The caller's callback. The input casts what it receives to VesselFilterItem, and treats
        /// null as a cleared selection.
        /// </summary>
        public Action<object> selectedItemChanged;
        private FleetTreeListViewModel _listViewModel;
        private VesselFilterItem _selectedItem;
        private RelayCommand _selectCommand;
        private RelayCommand _clearSelectedItemsCommand;

        public RelayCommand SelectCommand
        {
            get { return this._selectCommand ?? (this._selectCommand = new RelayCommand(this.SelectVessel, this.CanSelectVessel)); }
        }

        public RelayCommand ClearSelectedItemsCommand
        {
            get { return this._clearSelectedItemsCommand ?? (this._clearSelectedItemsCommand = new RelayCommand(this.ClearSelectedItems, this.CanClearSelectedItems)); }
        }

        /// <summary>
        /// The report input opens the dialog with its callback, the parameter's JSON (the menu item
        /// types the tree offers at its top level, none for the default ones) and the item it last chose.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var parameters = parameter as object[];
            // A parameter that is not an object array leaves ListViewModel unset, so Select stays
            // disabled.
            if (parameters != null)
            {
                this.selectedItemChanged = parameters[0] as Action<object>;
                var json = parameters[1] as string;
                this._selectedItem = parameters[2] as VesselFilterItem;
                // Blank JSON gives null, meaning the tree's default types. Otherwise the string is
                // parsed as an array of UserMenuItemType values, such as a JSON array of two enum
                // values giving two top-level types. RaiseCommandChanges is passed so the tree can
                // re-enable Select when its selection changes.
                this.ListViewModel = new FleetTreeListViewModel(this.NavigationContext, false, this.RaiseCommandChanges, string.IsNullOrWhiteSpace(json) ? null : JsonConvert.DeserializeObject<UserMenuItemType[]>(json));
            }
        }

        private void SelectVessel()
        {
            if (this.selectedItemChanged != null)
            {
                // The tree's current SelectedTreeItem is what the input receives.
                this.selectedItemChanged(this.ListViewModel.SelectedTreeItem);
            }

            this.CloseAfterSave();
        }

        private bool CanSelectVessel()
        {
            // Select needs a built tree with a node selected.
            return this.ListViewModel != null && this.ListViewModel.SelectedTreeItem != null;
        }

        public override void RaiseCommandChanges()
        {
            if (this._selectCommand != null)
            {
                this._selectCommand.RaiseCanExecuteChanged();
            }

            if (this._clearSelectedItemsCommand != null)
            {
                this._clearSelectedItemsCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The selection can be cleared when the dialog was opened with a caller to tell.
        /// </summary>
        private bool CanClearSelectedItems()
        {
            return this.selectedItemChanged != null;
        }

        private void ClearSelectedItems()
        {
            if (this.selectedItemChanged != null)
            {
                // Null makes the input clear its text, its value and its fleet type.
                this.selectedItemChanged(null);
            }

            // The dialog closes through the same path as a selection.
            this.CloseAfterSave();
        }

        public override void Cleanup()
        {
            if (this._selectCommand != null)
            {
                this._selectCommand = null;
            }

            if (this.ListViewModel != null)
            {
                // The tree list is cleaned up before the reference is dropped.
                this.ListViewModel.Cleanup();
                this.ListViewModel = null;
            }

            if (this.selectedItemChanged != null)
            {
                this.selectedItemChanged = null;
            }

            this._clearSelectedItemsCommand = null;
        }

        public FleetTreeListViewModel ListViewModel
        {
            get { return _listViewModel; }
            set
            {
                _listViewModel = value;
                RaisePropertyChanged(() => ListViewModel);
            }
        }
    }
}

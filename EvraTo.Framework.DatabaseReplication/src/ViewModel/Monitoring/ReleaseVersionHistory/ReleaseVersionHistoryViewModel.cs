/*
 * Lists release version history records filtered by VersionNo and IsActive, and opens the add/edit
 * dialog for new or selected entries. SearchHistory starts GetReleaseHistoryList, which queries
 * ReplicationCoreAPI and rebuilds ReleaseHistoryList as detail view models. The same SearchHistory
 * method is stored in _action and handed to the dialog, so a successful save there re-runs the
 * current search. Selecting a row re-evaluates the Edit command, which is also offered through a
 * one-entry context menu.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ReleaseVersionHistory
{
    public class ReleaseVersionHistoryViewModel : BaseNavigationViewModel
    {
        #region <<< Fields >>>
        private string _versionNo;
        private bool? _isActive;
        private SpecialisedObservableCollection<ReleaseVersionHistoryDetailViewModel> _releaseHistoryList;
        private ReleaseVersionHistoryDetailViewModel _releaseHistorySelectedItem;
        private SpecialisedObservableCollection<MenuItem> _contextMenu;
        private Action _action;
        private RelayCommand _searchHistoryCommand;
        private RelayCommand _addReleaseHistoryCommand;
        private RelayCommand _editReleaseHistoryCommand;
        #endregion

        #region <<< Properties >>>
        public string VersionNo
        {
            get { return _versionNo; }
            set { Set(() => VersionNo, ref _versionNo, value); }
        }
        public bool? IsActive
        {
            get { return _isActive; }
            set { Set(() => IsActive, ref _isActive, value); }
        }
        public SpecialisedObservableCollection<ReleaseVersionHistoryDetailViewModel> ReleaseHistoryList
        {
            get { return _releaseHistoryList; }
            set { Set(() => ReleaseHistoryList, ref _releaseHistoryList, value); }
        }
        public ReleaseVersionHistoryDetailViewModel ReleaseHistorySelectedItem
        {
            get { return _releaseHistorySelectedItem; }
            set
            {
                // Set returns true only on a real change, so Edit availability follows the
                // selection.
                if (Set(() => ReleaseHistorySelectedItem, ref _releaseHistorySelectedItem, value))
                    RaiseCommandChanges();
            }
        }
        public SpecialisedObservableCollection<MenuItem> ContextMenu
        {
            // Built on first access; its Edit item shares EditReleaseHistoryCommand, so the menu
            // entry is enabled and disabled together with that command.
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }
        public RelayCommand SearchHistoryCommand
        {
            get { return _searchHistoryCommand ?? (_searchHistoryCommand = new RelayCommand(SearchHistory)); }
        }
        public RelayCommand AddReleaseHistoryCommand
        {
            get { return _addReleaseHistoryCommand ?? (_addReleaseHistoryCommand = new RelayCommand(AddReleaseHistory)); }
        }
        public RelayCommand EditReleaseHistoryCommand
        {
            get { return _editReleaseHistoryCommand ?? (_editReleaseHistoryCommand = new RelayCommand(EditReleaseHistory, CanEditReleaseHistory)); }
        }
        #endregion
        public ReleaseVersionHistoryViewModel() : base("Release History", "Release History", new ResourceIcon("VesselReleaseVersionGeometry"))
        {
            if (IsInDesignMode)
            {
                IsActive = true;
            }
            // Searches start filtered to active records; the design-mode branch sets the same
            // value.
            IsActive = true;
            // Stored here so it is the callback passed to every add or edit dialog this screen
            // opens.
            _action = SearchHistory;
        }

        #region <<< Private Members >>>
        private SpecialisedObservableCollection<MenuItem> InitialiseContextMenu()
        {
            SpecialisedObservableCollection<MenuItem> contextMenu = new SpecialisedObservableCollection<MenuItem>();
            contextMenu.Add(new MenuItem()
            {
                Label = "Edit",
                Command = EditReleaseHistoryCommand,
                Icon = new ResourceIcon("EditGeometry"),
                EllipseSize = 15
            });
            return contextMenu;
        }
        private bool CanEditReleaseHistory()
        {
            // Edit needs a selection with a non-empty release version, since that version is the
            // identifier the dialog loads by.
            return ReleaseHistorySelectedItem != null && !string.IsNullOrEmpty(ReleaseHistorySelectedItem.ReleaseVersion);
        }
        private void SearchHistory()
        {
            // The task is not awaited; the command returns while the query runs and the list
            // updates when it completes.
            var action = GetReleaseHistoryList();
        }
        private void AddReleaseHistory()
        {
            // A null version gives the dialog no identifier to load, so it opens in add mode.
            NavigateReleaseHistory(null);
        }
        private void EditReleaseHistory()
        {
            if (ReleaseHistorySelectedItem != null && !string.IsNullOrEmpty(ReleaseHistorySelectedItem.ReleaseVersion))
            {
                NavigateReleaseHistory(ReleaseHistorySelectedItem.ReleaseVersion);
            }
        }
        private void NavigateReleaseHistory(string versionName)
        {
            VMService.ModuleNavigationService.DatabaseReplication
                .NavigateToAddEditReleaseVersionHistoryDialog(NavigationContext, versionName, _action);
        }
        private async Task GetReleaseHistoryList()
        {
            AddIsBusy();

            List<ReleaseVersionHistoryDetail> releaseHistoryList = new List<ReleaseVersionHistoryDetail>();


            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            try
            {
                // Both filters are passed as they stand, including a null or empty VersionNo and a
                // null IsActive.
                releaseHistoryList = await VMService.DataService.ReplicationCoreAPI.GetReleaseVersionHistoryList(VersionNo, IsActive, token);
            }
            catch (OperationCanceledException) { }


            // The list is replaced only when rows come back; an empty result or a cancelled call
            // leaves the previously shown rows in place. Example: searching a VersionNo that
            // matches nothing keeps the last search's rows on screen.
            if (releaseHistoryList != null && releaseHistoryList.Any())
            {
                // A new collection is assigned rather than the old one cleared, so the property
                // change tells bindings to take the whole new list.
                ReleaseHistoryList = new SpecialisedObservableCollection<ReleaseVersionHistoryDetailViewModel>();

                ReleaseHistoryList.AddRange(releaseHistoryList
                                    .Select(x => new ReleaseVersionHistoryDetailViewModel(x, NavigationContext, false)).ToList());
            }
            RemoveIsBusy();
        }
        #endregion

        #region <<< Public Members >>>
        public override void RaiseCommandChanges()
        {
            if (_addReleaseHistoryCommand != null)
            {
                _addReleaseHistoryCommand.RaiseCanExecuteChanged();
            }
            if (_editReleaseHistoryCommand != null)
            {
                _editReleaseHistoryCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        public override void Cleanup()
        {
            if (ReleaseHistoryList is not null)
            {
                ReleaseHistoryList.Cleanup();
                ReleaseHistoryList = null;
            }
            // The selected item is cleaned separately from the list; setting it to null goes
            // through the setter and so re-raises command state once more.
            if (ReleaseHistorySelectedItem is not null)
            {
               ReleaseHistorySelectedItem.Cleanup();
               ReleaseHistorySelectedItem = null;
            }
            _action = null;
            _searchHistoryCommand = null;
            _addReleaseHistoryCommand = null;
            _editReleaseHistoryCommand = null;
            base.Cleanup();
        }
    }
}

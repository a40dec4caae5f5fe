/*
 * Lists one user's saved templates for one preference category and lets the user search, select
 * and delete them. Refresh asks the port planning service for the templates, wraps each in a view
 * model, keeps a copy in _allTemplates and selects the first. Search and ClearSearch then filter
 * that copy locally without another service call. Every selection change is sent through the
 * messenger with the screen's context ID and updates the commands' enabled states. Deleting asks
 * for confirmation first and reloads the list afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;
using GalaSoft.MvvmLight.Messaging;
using System.Threading;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Documents.Spreadsheet.Functions;

namespace EvraTo.Framework.Common.Module.Patterns.TemplatesView
{
    public partial class TemplatesSideListViewModel : SpecialisedObservableCollection<UserPreferenceCategoryDetailReposneViewModel>
    {
        #region Fields

        /// <summary>
        /// Called after each public Refresh that ends normally or by cancellation; cleared in
        /// Cleanup.
        /// </summary>
        public Action OnRefreshComplete;

        /// <summary>
        /// Snapshot of the last non-empty load, which search filters; null until a load returns at
        /// least one template, and left as it was by a load that returns none.
        /// </summary>
        private List<UserPreferenceCategoryDetailReposneViewModel> _allTemplates = null;

        private string _userId;
        private string _moduleId;
        private string _searchText;

        private UserPreferenceCategoryDetailReposneViewModel _selectedItem;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The saved templates of the given user in the given preference category (module).
        /// </summary>
        public TemplatesSideListViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string userId, string moduleId)
            : base(navigationContext)
        {
            _userId = userId;
            _moduleId = moduleId;
            // Routes the base collection's selection callback to the virtual method below, so
            // subclasses can add to selection handling.
            base.OnSelectedItemChanged = item => OnSelectedItemChanged();
        }

        #endregion Constructors

        #region Commands

        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            get
            {
                // Commands are made on first use; RaiseCommandChanges skips any not yet made.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _clearSearchCommand;

        public RelayCommand ClearSearchCommand
        {
            get
            {
                return _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(ClearSearch, CanClearSearch));
            }
        }

        private RelayCommand _deleteCommand;

        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));
            }
        }

        #endregion Commands

        #region Initialisation / Data Loading

        /// <summary>
        /// async void, so DeleteSelectedItem and other callers cannot wait for the reload to
        /// finish.
        /// </summary>
        public sealed override async void Refresh()
        {
            AddIsBusy();

            try
            {
                // The list is reset and a new cancellation token made before each load, so results
                // are not added to an earlier load's items.
                Reset();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // A cancelled load is swallowed here, so busy state is still removed and
                // OnRefreshComplete still fires; any other exception removes busy state and is
                // rethrown, skipping OnRefreshComplete.
                await Refresh(token);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                RemoveIsBusy();
                throw;
            }

            // Busy is removed here; the private Refresh adds and removes its own busy count
            // around the service call, so each AddIsBusy is paired with one RemoveIsBusy.
            RemoveIsBusy();

            RaiseOnRefreshComplete();
        }

        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        private async Task Refresh(CancellationToken token)
        {
            // Stays null when the call is cancelled, so nothing is added below.
            List<UserPreferenceCategoryDetailReposne> result = null;

            var request = GetRequest();

            AddIsBusy();

            try
            {
                // GetRequest always builds a request, from the module given at construction and
                // the current user id.
                if(request != null)
                    result = await VMService.DataService.PortPlanningService.GetUserPreferenceTemplate(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or missing result leaves the list empty with no new selection and keeps the
            // earlier snapshot.
            if (result != null && result.Any())
            {
                AddRange(result.Select(template => new UserPreferenceCategoryDetailReposneViewModel(template, NavigationContext)));

                // Taken after AddRange, so the snapshot holds exactly the items just loaded.
                SetAllTemplates();

                SelectFirstItem();
            }
        }

        /// <summary>
        /// Selects the first shown template, or clears the selection when none is shown, so a
        /// search that matches nothing leaves nothing selected.
        /// </summary>
        private void SelectFirstItem()
        {
            if (this.Any())
            {
                SelectedItem = this.FirstOrDefault();
            }
            else
            {
                SelectedItem = null;
            }
        }

        private UserPreferenceCategoryDetailRequest GetRequest()
        {
            var request = new UserPreferenceCategoryDetailRequest() { UserId = _userId, UpcIdentifier = _moduleId };
            return request;
        }

        #endregion Initialisation / Data Loading

        #region Events / Messages

        protected virtual void OnSelectedItemChanged()
        {
            if (NavigationContext != null)
            {
                // Without a navigation context no message is sent, but command states are still
                // updated.
                Messenger.Default.Send(new SelectionMessage<UserPreferenceCategoryDetailReposneViewModel>(SelectedItem, NavigationContext.ID));
            }

            RaiseCommandChanges();
        }

        #endregion Events / Messages

        #region Action Methods

        /// <summary>
        /// Case-insensitive match on part of the name. Example: with Alpha and Beta loaded, "AL"
        /// shows only Alpha, blank text shows both, and "x" matches none and leaves the list empty.
        /// Before any load it only resets the list.
        /// </summary>
        protected virtual void Search()
        {
            Reset();

            if (_allTemplates != null)
            {
                if (!string.IsNullOrWhiteSpace(SearchText) && _allTemplates.Any(template => template.Name.ToLower().Contains(_searchText.ToLower())))
                {
                    AddRange(_allTemplates.Where(template => template.Name.ToLower().Contains(_searchText.ToLower())).ToList());
                }
                else if (string.IsNullOrWhiteSpace(_searchText))
                {
                    AddRange(_allTemplates.ToList());
                }

                SelectFirstItem();
            }
        }

        /// <summary>
        /// Empties the search text and shows every loaded template again.
        /// </summary>
        private void ClearSearch()
        {
            // Setting SearchText does not search by itself, so Search runs next to show every
            // loaded template.
            SearchText = string.Empty;
            Search();
            // The clear command's state is raised here because SearchText's setter does not do it.
            RaiseCommandChanges();
        }

        #endregion Action Methods

        #region Helper Methods

        /// <summary>
        /// Keeps the loaded templates, so that a search filters them without calling the service again.
        /// </summary>
        private void SetAllTemplates()
        {
            _allTemplates = this.ToList();
        }

        /// <summary>
        /// A search needs loaded templates to filter.
        /// </summary>
        private bool CanSearch()
        {
            return _allTemplates != null && _allTemplates.Any();
        }

        private bool CanClearSearch()
        {
            return !string.IsNullOrWhiteSpace(SearchText);
        }

        private bool CanDelete()
        {
            return SelectedItem != null;
        }

        private string GetDeleteMessage()
        {
            return $"Are you sure you want to delete the template '{SelectedItem?.Name}'?";
        }

        /// <summary>
        /// Only commands already created are raised, so this never creates them.
        /// </summary>
        protected virtual void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (_clearSearchCommand != null)
            {
                ClearSearchCommand.RaiseCanExecuteChanged();
            }

            if (_deleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Helper Methods

        #region Delete

        private void Delete()
        {
            // The check is repeated so no confirmation is asked when no template is selected.
            if (CanDelete())
            {
                VMService.DialogService.Confirm(GetDeleteItemDialogParameters());
            }
        }

        private DialogParameters GetDeleteItemDialogParameters()
        {
            return new DialogParameters
            {
                CancelButtonContent = "No",
                Closed = OnDeleteConfirmationClosed,
                Content = GetDeleteMessage(),
                OkButtonContent = "Yes"
            };
        }

        private void OnDeleteConfirmationClosed(bool? shouldDelete)
        {
            // Only an explicit Yes deletes; No or a dialog closed without an answer gives false or
            // null and does nothing.
            if (shouldDelete == true)
            {
                var task = DeleteSelectedItem();
            }
        }

        private async Task DeleteSelectedItem()
        {
            await ExecuteDelete(SelectedItem);
            // Reloads from the service, which resets the list, clears any search result and
            // selects the first template again.
            Refresh();
        }

        protected async Task ExecuteDelete(UserPreferenceCategoryDetailReposneViewModel selectedItem)
        {
        }

        #endregion Delete

        public override void Cleanup()
        {
            // Commands and the completion callback are dropped; RaiseCommandChanges then skips the
            // commands.
            _searchCommand = null;
            _clearSearchCommand = null;
            _deleteCommand = null;
            OnRefreshComplete = null;

            if (_allTemplates != null)
            {
                if (_allTemplates.Any())
                {
                    // The snapshot holds every loaded template, including those a search hid, so
                    // each is cleaned up through it.
                    _allTemplates.ForEach(template => template.Cleanup());
                }

                _allTemplates = null;
            }

            base.Cleanup();
        }

        public string UserId
        {
            get { return _userId; }
            set
            {
                // Changing the user does not reload; the next Refresh uses it in its request.
                _userId = value;
                RaisePropertyChanged(() => UserId);
            }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                // No search runs and no command state is raised here; callers trigger those.
                _searchText = value;
                RaisePropertyChanged(() => SearchText);
            }
        }
    }
}

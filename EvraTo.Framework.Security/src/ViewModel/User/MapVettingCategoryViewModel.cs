/*
 * Lets a user's vetting categories be moved between two lists and then saved. Refresh reads the
 * user id from the navigation parameters and starts a load. The load fetches the user name, the
 * categories available to the user and those already mapped, then refills both
 * CategoryCollectionViewModel lists. The Add and Remove commands pass the current selection to the
 * opposite list's MapSelectedItems, and Initialise routes each list's TransferMapping event to the
 * other list's UnmapSelectedItems. Save sends the identifiers of everything in MappedCategories as
 * the user's mapping. Initialise must run before the load, because the load clears both lists
 * without a null check.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;


using System.Threading;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;

namespace EvraTo.Framework.Security.ViewModel.User
{
    public class MapVettingCategoryViewModel : BaseNavigationViewModel
    {
        #region Fields        
        private string _userName;
        private CategoryCollectionViewModel _availableCategories;
        private CategoryCollectionViewModel _mappedCategories;
        /// <summary>
        /// Id of the user being edited. Refresh takes it from the "SelectedId" navigation
        /// parameter, and every load and save request sends it.
        /// </summary>
        private string _selectedUserId;

        /// <summary>
        /// The three command fields are filled lazily by their properties and nulled in Cleanup, so
        /// the next property read creates new commands.
        /// </summary>
        private RelayCommand<IEnumerable> _addCategoryCommand;
        private RelayCommand<IEnumerable> _removeCategoryCommand;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties
        public string UserName
        {
            get => _userName;
            set => Set(() => UserName, ref _userName, value);
        }

        public CategoryCollectionViewModel AvailableCategories
        {
            get => _availableCategories;
            set => Set(() => AvailableCategories, ref _availableCategories, value);
        }

        public CategoryCollectionViewModel MappedCategories
        {
            get => _mappedCategories;
            set => Set(() => MappedCategories, ref _mappedCategories, value);
        }

        public RelayCommand<IEnumerable> AddCategoryCommand
        {
            get
            {
                return _addCategoryCommand ?? (_addCategoryCommand = new RelayCommand<IEnumerable>(AddCategory, CanAddCategory));
            }
        }

        public RelayCommand<IEnumerable> RemoveCategoryCommand
        {
            get
            {
                return _removeCategoryCommand ?? (_removeCategoryCommand = new RelayCommand<IEnumerable>(RemoveCategory, CanRemoveCategory));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructor
        public MapVettingCategoryViewModel() : base("Map Vetting Category", "Map Vetting Category", null)
        {
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Sends the identifiers of every item now in MappedCategories, so the request holds the
        /// full mapping rather than the changes. For example, with items A and B mapped CategoryIds
        /// is [A, B], and with none mapped it is an empty list. Runs as async void straight from
        /// the command.
        /// </summary>
        private async void Save()
        {
            var isSaveSuccess = false;

            // Releases the previous token before creating the token for this save; the load uses
            // the same pair of calls.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            List<string> mappedCategories = new List<string>();

            if (MappedCategories != null && MappedCategories.Any())
            {
                MappedCategories.ToList().ForEach(x =>
                {
                    mappedCategories.Add(x.Entity.Identifier);
                });                
            }

            AddIsBusy();
            // The dirty flag is cleared before the request is sent, whatever its outcome.
            ClearIsDirty();
              
            try
            {
                isSaveSuccess = await VMService.DataService.ShipsureMaintainerService.MapCategoriesToUser(new MapCategoriesToUserRequest() { UserId = _selectedUserId, CategoryIds = mappedCategories }, token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }
            
            // A cancelled request leaves isSaveSuccess false, so cancellation shows the error
            // alert; only a successful save closes the view.
            if (isSaveSuccess)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, "Category mapped successfully.");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Unable to map category");
            }
        }


        private bool CanSave()
        {
            // Enabled only when both lists exist and something is dirty: either list, any item in
            // MappedCategories, or this view model itself. Right after a load the mapped items
            // have had RemoveIsDirty called, so they do not count toward this check.
            return MappedCategories != null && AvailableCategories != null && (MappedCategories.IsDirty || MappedCategories.Any(x => x.IsDirty) || AvailableCategories.IsDirty || IsDirty);
        }

        private void MappedCategoryPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Re-evaluates all three commands when a mapped item's property changes, so an edit on
            // an item can enable Save.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Fetches the user, the available categories and the mapped categories one after another,
        /// all with one token. If the token is cancelled partway, the results not yet fetched stay
        /// null.
        /// </summary>
        private async Task GetCategoryDetils()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            List<EvraTo.Framework.Common.Module.ViewModelBase.LookupViewModel> availableCategories = default;
            List<EvraTo.Framework.Common.Module.ViewModelBase.LookupViewModel> mappedCategories = default;
            DataServices.Shared.Contracts.Common.UserSearchResponse userDetails = null;
            List<DataServices.Shared.Contracts.Common.Lookup> categories = default;
            List<DataServices.Shared.Contracts.Common.Lookup> mappedCategory = default;

            AddIsBusy();
            try
            {
                userDetails = await VMService.DataService.SSSharedAPI.GetUserSearchResponseById(_selectedUserId, token);
                categories = await VMService.DataService.ShipsureMaintainerService.GetAvailableCategoriesForUser(_selectedUserId, token);
                mappedCategory = await VMService.DataService.ShipsureMaintainerService.GetMappedCategoriesForUser(_selectedUserId, token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

            if (userDetails != null)
            {
                UserName = userDetails.UserName;
            }

            if (categories != null && categories.Any())
            {
                availableCategories = new List<LookupViewModel>();

                categories.ForEach(x =>
                {
                    availableCategories.Add(new LookupViewModel { Entity = x });
                });
            }

            // Both lists are cleared even when nothing came back, so a failed or cancelled fetch
            // leaves them empty rather than holding earlier data.
            AvailableCategories.Clear();

            if (availableCategories != null && availableCategories.Any())
            {
                AvailableCategories.AddRange(availableCategories);   
            }

            if (mappedCategory != null && mappedCategory.Any())
            {
                mappedCategories = new List<LookupViewModel>();

                mappedCategory.ForEach(x =>
                {
                    mappedCategories.Add(new LookupViewModel { Entity = x });
                });
            }
            
            MappedCategories.Clear();

            if (mappedCategories != null && mappedCategories.Any())
            {
                MappedCategories.AddRange(mappedCategories);

                // Loaded items start clean and are hooked to MappedCategoryPropertyChanged.
                // Cleanup unhooks the handler from whatever items MappedCategories holds at that
                // time.
                foreach (var category in MappedCategories)
                {
                    category.RemoveIsDirty();
                    category.PropertyChanged += MappedCategoryPropertyChanged;
                }
            }

            // Commands are re-evaluated once the lists are refilled, so Save, Add and Remove
            // reflect the new contents.
            RaiseCommandChanges();
        }

        private bool CanAddCategory(IEnumerable selectedParts)
        {
            // The parameter is ignored. The check uses the list's own SelectedItems, needs at
            // least one LookupViewModel among them and needs the list not to be busy.
            return AvailableCategories != null && !AvailableCategories.IsBusy
                && AvailableCategories.SelectedItems != null && AvailableCategories.SelectedItems.OfType<LookupViewModel>().Any();
        }

        private void AddCategory(IEnumerable selectedRoles)
        {
            if (MappedCategories != null)
            {
                // The selection is handed to MappedCategories as the target list; RemoveCategory
                // does the mirror step into AvailableCategories.
                MappedCategories.MapSelectedItems(selectedRoles);
            }
        }

        private bool CanRemoveCategory(IEnumerable selectedParts)
        {
            return MappedCategories != null && !MappedCategories.IsBusy
                && MappedCategories.SelectedItems != null && MappedCategories.SelectedItems.OfType<LookupViewModel>().Any();
        }

        private void RemoveCategory(IEnumerable selectedCategories)
        {
            if (AvailableCategories != null)
            {
                AvailableCategories.MapSelectedItems(selectedCategories);
            }
        }
        #endregion

        #region Protected Method
        protected override void Initialise()
        {

            AvailableCategories = new CategoryCollectionViewModel(NavigationContext);
            MappedCategories = new CategoryCollectionViewModel(NavigationContext);

            // Raising TransferMapping on either list runs UnmapSelectedItems on the other list,
            // which links the two lists.
            AvailableCategories.TransferMapping += MappedCategories.UnmapSelectedItems;
            MappedCategories.TransferMapping += AvailableCategories.UnmapSelectedItems;

            // A selection change in either list re-checks the commands, and this is what enables
            // Add and Remove.
            AvailableCategories.OnSelectedItemsChanged += RaiseCommandChanges;
            MappedCategories.OnSelectedItemsChanged += RaiseCommandChanges;
        }

        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> navigationParameter)
            {
                // Throws if the dictionary has no "SelectedId" entry or if its value is null.
                _selectedUserId = navigationParameter["SelectedId"].ToString();
                if (!string.IsNullOrWhiteSpace(_selectedUserId))
                {
                    // The load task is not awaited, so base.Refresh runs while the requests are
                    // still in flight.
                    var userDetailsTask = GetCategoryDetils();
                }
                
                base.Refresh(parameter);
            }
        }

        /// <summary>
        /// Called on selection changes, on mapped-item property changes and at the end of a load.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            AddCategoryCommand.RaiseCanExecuteChanged();
            RemoveCategoryCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
        }

        public override void Cleanup()
        {
            if (AvailableCategories != null)
            {
                AvailableCategories.OnSelectedItemsChanged -= RaiseCommandChanges;
                AvailableCategories.Cleanup();
            }

            if (MappedCategories != null)
            {
                MappedCategories.OnSelectedItemsChanged -= RaiseCommandChanges;
                MappedCategories.ToList().ForEach(x => x.PropertyChanged -= MappedCategoryPropertyChanged);
                MappedCategories.Cleanup();
            }

            // The lists are dropped after their handlers are removed, so a reused instance must
            // pass through Initialise again before a load can clear them.
            AvailableCategories = null;
            MappedCategories = null;
            _saveCommand = null;
            _addCategoryCommand = null;
            _removeCategoryCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// Category lookup screen for search,selection and single category selection.
    /// </summary>
    public partial class TOMCategoryLookupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The _search text.
        /// </summary>
        private string _searchText;

        /// <summary>
        /// The _status list.
        /// </summary>
        private List<LookupViewModel> _statusList;

        /// <summary>
        /// The _selected status.
        /// </summary>
        private bool? _selectedStatus;

        /// <summary>
        /// The _category level.
        /// </summary>
        private List<int> _categoryLevel;

        /// <summary>
        /// The _selected category level.
        /// </summary>
        private int _selectedCategoryLevel;

        /// <summary>
        /// The _category list.
        /// </summary>
        private SpecialisedObservableCollection<PtomcategoryDetailMainViewModel> _categoryList;

        /// <summary>
        /// The _selected category.
        /// </summary>
        private PtomcategoryDetailMainViewModel _selectedCategory;

        /// <summary>
        /// The _can change category level.
        /// </summary>
        private bool _canChangeCategoryLevel;

        /// <summary>
        /// The _can change status.
        /// </summary>
        private bool _canChangeStatus;

        /// <summary>
        /// The _on selected category change.
        /// </summary>
        private Action<PtomcategoryDetailMainViewModel> _onSelectedCategoryChange;

        /// <summary>
        /// The search command.
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// The select command.
        /// </summary>
        private RelayCommand _selectCommand;

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        public string SearchText
        {
            get
            {
                return this._searchText;
            }

            set
            {
                // The Select button's enabled state is refreshed only when the text actually
                // changes.
                if (this.Set(() => this.SearchText, ref this._searchText, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the status list.
        /// </summary>
        public List<LookupViewModel> StatusList
        {
            get
            {
                return this._statusList;
            }

            set
            {
                this.Set(() => this.StatusList, ref this._statusList, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether selected status.
        /// </summary>
        public bool? SelectedStatus
        {
            get
            {
                return this._selectedStatus;
            }

            set
            {
                this.Set(() => this.SelectedStatus, ref this._selectedStatus, value);
            }
        }

        /// <summary>
        /// Gets or sets the category level.
        /// </summary>
        public List<int> CategoryLevel
        {
            get
            {
                return this._categoryLevel;
            }

            set
            {
                Set(() => this.CategoryLevel, ref this._categoryLevel, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected category level.
        /// </summary>
        public int SelectedCategoryLevel
        {
            get
            {
                return this._selectedCategoryLevel;
            }

            set
            {
                this.Set(() => this.SelectedCategoryLevel, ref this._selectedCategoryLevel, value);
            }
        }

        /// <summary>
        /// Gets or sets the category list.
        /// </summary>
        public SpecialisedObservableCollection<PtomcategoryDetailMainViewModel> CategoryList
        {
            get
            {
                return this._categoryList;
            }

            set
            {
                this.Set(() => this.CategoryList, ref this._categoryList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected category.
        /// </summary>
        public PtomcategoryDetailMainViewModel SelectedCategory
        {
            get
            {
                return this._selectedCategory;
            }

            set
            {
                // Changing the selection toggles whether Select can run, so the commands are
                // re-evaluated.
                if (this.Set(() => this.SelectedCategory, ref this._selectedCategory, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether can change category level.
        /// </summary>
        public bool CanChangeCategoryLevel
        {
            get
            {
                return this._canChangeCategoryLevel;
            }

            set
            {
                Set(() => this.CanChangeCategoryLevel, ref this._canChangeCategoryLevel, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether can change status.
        /// </summary>
        public bool CanChangeStatus
        {
            get
            {
                return _canChangeStatus;
            }

            set
            {
                Set(() => CanChangeStatus, ref this._canChangeStatus, value);
            }
        }

        /// <summary>
        /// Gets the search command.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // The command is created lazily on first access. Cleanup nulls it, so a later
                // access builds a new one.
                return this._searchCommand
                       ?? (this._searchCommand = new RelayCommand(this.Search, this.CanSearch));
            }
        }

        /// <summary>
        /// Gets the select command.
        /// </summary>
        public RelayCommand SelectCommand
        {
            get
            {
                return this._selectCommand
                       ?? (this._selectCommand = new RelayCommand(this.OnSelected, this.CanSelect));
            }
        }

        /// <summary>
        /// The on selected.
        /// </summary>
        private void OnSelected()
        {
            // If nothing is selected, the callback is skipped but the screen still closes.
            var vessel = this.SelectedCategory;
            if (vessel != null && this._onSelectedCategoryChange != null)
            {
                // Refresh supplies the callback; without it the screen just closes.
                this._onSelectedCategoryChange.Invoke(vessel);
            }

            this.RaiseCommandChanges();
            this.Close();
        }

        /// <summary>
        /// Clears the previous results and loads the matching categories.
        /// </summary>
        private void Search()
        {
            this.CategoryList.Clear();
            this.GetSearchResult();
        }

        private bool CanSearch()
        {
            return this.CategoryList != null;
        }

        /// <summary>
        /// The can select.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool CanSelect()
        {
            // Select is enabled only when results exist and one of them is selected.
            return this.CategoryList != null && this.CategoryList.Any() && this.SelectedCategory != null;
        }

        /// <summary>
        /// Loads the categories matching the search text, the selected status and the selected level
        /// and adds them to the category list.
        /// </summary>
        private async void GetSearchResult()
        {
            // Cancels any search still in flight before starting a new one, so an older response
            // cannot append after a newer search.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            this.AddIsBusy();

            var categoryFilter = new CategoryListFilter
            {
                SearchText = this.SearchText,
                IsActive = this.SelectedStatus,
                CategoryLevel = this.SelectedCategoryLevel,
            };
            List<EvraTo.Contracts.DtoClasses.PtomcategoryDetailMain> items = null;
            try
            {
                items = await this.VMService.DataService.PurchasingDataserviceAPI.GetTOMCategoryList(categoryFilter, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Results are appended, not replaced, so the list is not cleared here between
            // searches.
            if (items != null && items.Any())
            {
                CategoryList.AddRange(items.Select(x => new PtomcategoryDetailMainViewModel(x, NavigationContext)));
            }
            else
            {
                // Clearing the initial-load flag lets the view tell "no matches" apart from "not
                // searched yet".
                CategoryList.IsInitialLoad = false;
            }
        }

        /// <summary>
        /// The initialise.
        /// </summary>
        protected override void Initialise()
        {
            // "All" has a null Identifier and maps to a null SelectedStatus. The other entries use
            // the bool's ToString text, so they map back to true and false.
            this.StatusList = new List<LookupViewModel>()
                              {
                                  new LookupViewModel(
                                          new Lookup { Identifier = default(string), Description = "All" },
                                          this.NavigationContext),
                                  new LookupViewModel(
                                          new Lookup { Identifier = true.ToString(), Description = "Active" },
                                          this.NavigationContext),
                                  new LookupViewModel(
                                          new Lookup { Identifier = false.ToString(), Description = "Inactive" },
                                          this.NavigationContext),
                              };

            this.SelectedStatus = default(bool?);
            // Levels 1 to 3 are offered. The level stays at 0 until one is picked or Refresh fixes
            // it.
            this.CategoryLevel = new List<int>()
            {
                1, 2, 3,
            };
            this.CanChangeCategoryLevel = true;
            this.CanChangeStatus = true;
            // The collection must exist before any search, because GetSearchResult appends to it
            // without a null check.
            this.CategoryList = new SpecialisedObservableCollection<PtomcategoryDetailMainViewModel>();
            base.Initialise();
        }

        /// <summary>
        /// The refresh.
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The dictionary must contain the IsActive, CategoryLevel and Action keys. A
                // missing key throws KeyNotFoundException, and a parameter that is not a
                // dictionary gives a NullReferenceException.
                var parameters = parameter as Dictionary<string, object>;
                var isActive = parameters["IsActive"] as bool?;
                var level = parameters["CategoryLevel"] as int?;
                this._onSelectedCategoryChange = (Action<PtomcategoryDetailMainViewModel>)parameters["Action"];

                // A level supplied by the caller is locked so the user cannot widen the search.
                // The same applies to the status below.
                if (level != null)
                {
                    this.CanChangeCategoryLevel = false;
                    this.SelectedCategoryLevel = level.Value;
                }

                if (isActive != null)
                {
                    this.CanChangeStatus = false;
                    this.SelectedStatus = isActive;
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// The raise command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading the property creates the command if it is missing, so this check never finds
            // null.
            if (this.SelectCommand != null)
            {
                this.SelectCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this._searchCommand != null)
            {
                this._searchCommand = null;
            }

            if (this._selectCommand != null)
            {
                this._selectCommand = null;
            }

            // The lists are cleared and released so the view stops binding to them after the
            // screen closes.
            if (this.CategoryLevel != null)
            {
                this.CategoryLevel.Clear();
                this.CategoryLevel = null;
            }

            if (CategoryList != null)
            {
                // Cleans up each item view model before the collection is dropped.
                CategoryList.CleanupItems();
                CategoryList = null;
            }

            if (this.StatusList != null)
            {
                this.StatusList.Clear();
                this.StatusList = null;
            }

            if (this._onSelectedCategoryChange != null)
            {
                this._onSelectedCategoryChange = null;
            }

            base.Cleanup();
        }
    }
}

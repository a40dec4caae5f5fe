/*
 * Backs a form that creates or edits a purchasing category at level 1, 2 or 3 and picks its
 * parents through two cascading lists. RefreshAsync loads the category by id, or starts a blank
 * active one, and then loads the active level-1 categories. Choosing a parent loads the level-2
 * categories under it. While _isInitialLoad is set, restoring the saved parent selections does not
 * mark the form dirty. Save copies the parent id that fits the level into the category, validates
 * it, sends it to the purchasing data service and broadcasts the saved record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.AddEditCategory
{
    public class AddEditCategoryViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// True from the start of loading an existing category until its saved parent selection is
        /// restored. While it is set, selection changes do not mark the form dirty.
        /// </summary>
        private bool _isInitialLoad;
        private CategoryDetailViewModel _categoryDetails;
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CategoryDetailViewModel> _parentCategoryList;
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CategoryDetailViewModel> _subParentCategoryList;
        private CategoryDetailViewModel _selectedParentCategory;
        private CategoryDetailViewModel _selectedSubParentCategory;
        private RelayCommand _saveCommand;

        public CategoryDetailViewModel CategoryDetails
        {
            get => this._categoryDetails;
            set
            {
                // Marks the form dirty only for a real change after data has loaded, not when
                // RefreshAsync assigns the loaded or new category.
                if (!(Set<CategoryDetailViewModel>(() => this.CategoryDetails, ref this._categoryDetails, value)) || !this.IsDataLoaded || this._isInitialLoad)
                  return;
                this.AddIsDirty();
            }
        }

        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CategoryDetailViewModel> ParentCategoryList
        {
            get => this._parentCategoryList;
            set => Set<EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CategoryDetailViewModel>>(() => this.ParentCategoryList, ref this._parentCategoryList, value);
        }

        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CategoryDetailViewModel> SubParentCategoryList
        {
            get => this._subParentCategoryList;
            set => Set<EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CategoryDetailViewModel>>(() => this.SubParentCategoryList, ref this._subParentCategoryList, value);
        }

        public CategoryDetailViewModel SelectedParentCategory
        {
            get => this._selectedParentCategory;
            set
            {
                if (!(Set<CategoryDetailViewModel>(() => this.SelectedParentCategory, ref this._selectedParentCategory, value)))
                  return;
                if (this.IsDataLoaded && !this._isInitialLoad)
                  this.AddIsDirty();
                // A level-2 category has no sub-parent to restore, so restoring its parent ends
                // the initial load. For other levels the flag stays set while the level-2 list
                // loads below.
                if (this._isInitialLoad && this.CategoryDetails.CategoryLevel == 2)
                    this._isInitialLoad = false;
                if (this.CategoryDetails == null || this.CategoryDetails.CategoryLevel == 2)
                    return;
                // Reloads the level-2 list, filtered by the new parent, without awaiting it.
                // Example: for a level-3 category the level-1 match on Level1ParentCategoryId
                // lands here, and the level-2 load then selects the entry matching
                // ParentCategoryId.
                Task @do = this.GetCategoryList(2);
            }
        }

        public CategoryDetailViewModel SelectedSubParentCategory
        {
            get => this._selectedSubParentCategory;
            set
            {
                if (!(Set<CategoryDetailViewModel>(() => this.SelectedSubParentCategory, ref this._selectedSubParentCategory, value)))
                  return;
                if (this.IsDataLoaded && !this._isInitialLoad)
                  this.AddIsDirty();
                // Restoring the sub-parent is the last step of loading a level-3 category, so the
                // flag is cleared here.
                if (!this._isInitialLoad)
                  return;
                this._isInitialLoad = false;
            }
        }

        public AddEditCategoryViewModel()
          : base("", "", (Common.Model.Icons.BaseIconViewModel) null)
        {
        }

        /// <summary>
        /// Created on first access; CanSave enables it only while the navigation context is dirty.
        /// </summary>
        public RelayCommand SaveCommand => this._saveCommand ?? (this._saveCommand = new RelayCommand(Save, CanSave));

        protected override void OnIsDirtyChanged()
        {
          // Re-evaluates SaveCommand so that the save action follows the dirty state.
          RaiseCommandChanges();
          base.OnIsDirtyChanged();
        }

        private async Task GetCategoryList(int level)
        {
          this.AddIsBusy();
          // The current token is released and a fresh one is created before the request. A
          // swallowed OperationCanceledException leaves categoryList null, so both lists keep
          // their previous contents while busy state is still removed.
          this.ReleaseCurrentCancelationToken();
          System.Threading.CancellationToken token = this.CreateCurrentCancelationToken();
          List<CategoryDetail> categoryList = null;
          try
          {
            CategoryListFilter categoryFilter = new CategoryListFilter();
            categoryFilter.IsActive = new bool?(true);
            categoryFilter.CategoryLevel = new int?(level);
            // Both levels filter by the selected parent when it has an id, so a level-2 request
            // returns only children of that parent.
            if (this.SelectedParentCategory != null && !string.IsNullOrWhiteSpace(this.SelectedParentCategory.CategoryId))
              categoryFilter.ParentCategoryId = this.SelectedParentCategory.CategoryId;
            categoryList = await this.VMService.DataService.PurchasingDataserviceAPI.GetCategoryList(categoryFilter, this.CreateCurrentCancelationToken());
          }
          catch (OperationCanceledException)
          {
          }
          if (categoryList != null)
          {
            if (level == 1)
            {
              // The level-1 list is refilled in place, while the level-2 list below is replaced
              // with a new collection.
              this.ParentCategoryList.Clear();
              this.ParentCategoryList.AddRange(categoryList.Select(x => new CategoryDetailViewModel(x, this.NavigationContext, false)));
              // A level-3 category's first list holds its grandparent, so it matches on
              // Level1ParentCategoryId, and other levels match on ParentCategoryId. With no match,
              // an empty list or no current category, the selection becomes null.
              if (this.ParentCategoryList != null && this.ParentCategoryList.Any<CategoryDetailViewModel>() && this.CategoryDetails != null)
                this.SelectedParentCategory = ParentCategoryList.Where(x => x.CategoryId == (this.CategoryDetails.CategoryLevel == 3 ? this.CategoryDetails.Level1ParentCategoryId : this.CategoryDetails.ParentCategoryId)).FirstOrDefault();
              else
                this.SelectedParentCategory = null;
            }
            else
            {
              this.SubParentCategoryList = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CategoryDetailViewModel>(categoryList.Select(x => new CategoryDetailViewModel(x, this.NavigationContext, false)));
              if (this.SubParentCategoryList != null && this.SubParentCategoryList.Any<CategoryDetailViewModel>() && this.CategoryDetails != null)
                this.SelectedSubParentCategory = SubParentCategoryList.Where(x => x.CategoryId == this.CategoryDetails.ParentCategoryId).FirstOrDefault();
              else
                this.SelectedSubParentCategory = null;
            }
          }
          this.RemoveIsBusy();
        }

        private void Save()
        {
          // Starts the save without awaiting it, because the RelayCommand action is synchronous.
          Task d = this.SaveCategoryAsync();
        }

        private async Task SaveCategoryAsync()
        {
          // Keeps only the parent that fits the level. Level 2 takes the level-1 selection, level
          // 3 takes the level-2 selection, and any other level gets no parent.
          if (CategoryDetails.CategoryLevel == 2)
            CategoryDetails.ParentCategoryId = _selectedParentCategory != null ? _selectedParentCategory.CategoryId : null;
          else if (CategoryDetails.CategoryLevel == 3)
            CategoryDetails.ParentCategoryId = _selectedSubParentCategory != null ? _selectedSubParentCategory.CategoryId : null;
          else
            CategoryDetails.ParentCategoryId = null;
          // Both validations run before either result is tested, so neither is skipped when the
          // other fails.
          var validData = Validate();
          var validEntity = CategoryDetails.Validate();
          if (!validData || !validEntity || CategoryDetails == null) return;
          var result = "";
          var request = new PtomcategoryDetailMain()
          {
            CatId = CategoryDetails.CategoryId,
            Name = CategoryDetails.CategoryName,
            CatParentId = CategoryDetails.ParentCategoryId,
            Level = CategoryDetails.CategoryLevel,
            Status = CategoryDetails.IsActive
          };
          try
          {
            result = await VMService.DataService.PurchasingDataserviceAPI.SaveCategoryDetail(request, CreateCurrentCancelationToken());
          }
          catch (OperationCanceledException)
          {
          }
          if (result == null) return;
          // The string returned by the service is written into CatId. The record is then broadcast
          // through the default Messenger to recipients registered for PtomcategoryDetailMain.
          request.CatId = result;
          // Dirty state is cleared on both the entity and the form before closing, so CanSave
          // turns false.
          CategoryDetails.ClearIsDirty();
          ClearIsDirty();
          Messenger.Default.Send(request);
          CloseAfterSave();
          VMService.DialogService.AlertOnUI(MessageType.Information, "Category saved successfully.");
        }

        /// <summary>
        /// Closing is blocked while a load is in progress.
        /// </summary>
        public  override bool CanClose() => !this.IsBusy;

        private bool CanSave() => this.NavigationContext != null && this.NavigationContext.IsDirty;

        private void CategoryDetailsOnPropertyChanged(
          object sender,
          PropertyChangedEventArgs e)
        {
          this.RaiseCommandChanges();
        }

        private void AddValidationRules()
        {
          if (this.CategoryDetails == null)
            return;
          // Rules are keyed by property name and read CategoryDetails only when evaluated, so they
          // follow level changes made after they are added. Levels 2 and 3 require a parent; only
          // level 3 requires a sub-parent.
          this.ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName<CategoryDetailViewModel>(() => this.SelectedParentCategory), () =>
          {
            if (this.CategoryDetails.CategoryLevel != 2 && this.CategoryDetails.CategoryLevel != 3)
              return null;
            return this.SelectedParentCategory == null ? "Parent category is mandatory." : null;
          }
          );
          this.ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName<CategoryDetailViewModel>(() => this.SelectedSubParentCategory), () =>
          {
            if (this.CategoryDetails.CategoryLevel != 3)
              return null;
            return this.SelectedSubParentCategory == null ? "Sub-parent category is mandatory." : null;
          }
          );
        }

        protected override void Initialise()
        {
          // Both collections exist before any load, because RefreshAsync and GetCategoryList clear
          // or fill them without a null check.
          this.SubParentCategoryList = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CategoryDetailViewModel>();
          this.ParentCategoryList = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<CategoryDetailViewModel>();
          base.Initialise();
        }

        public override async Task RefreshAsync(object parameter)
        {
          // The parameter must be a dictionary that holds a CategoryId key. A null or blank id
          // opens a new, active category.
          Dictionary<string, object> parameterDictionary = parameter as Dictionary<string, object>;
          string categoryId = parameterDictionary["CategoryId"] as string;
          if (!string.IsNullOrWhiteSpace(categoryId))
          {
            // Set before any selection is restored, so the cascading setters do not mark the form
            // dirty.
            this._isInitialLoad = true;
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = this.CreateCurrentCancelationToken();
            CategoryDetail categoryDetails = null;
            try
            {
              categoryDetails = await this.VMService.DataService.PurchasingDataserviceAPI.GetCategoryDetailById(categoryId, token);
            }
            catch (OperationCanceledException)
            {
            }
            this.RemoveIsBusy();
            if (categoryDetails != null)
              this.CategoryDetails = new CategoryDetailViewModel(categoryDetails, this.NavigationContext, false);
            if (this.CategoryDetails != null)
            {
              this.ParentCategoryList.Clear();
              this.SubParentCategoryList.Clear();
            }
            else
            {
              // When nothing is found, the form reports an error and closes; the remaining steps
              // still run, and the null check further down skips dirty tracking.
              this.VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
              this.Close();
            }
          }
          else
          {
            this.CategoryDetails = new CategoryDetailViewModel(this.NavigationContext, false);
            this.CategoryDetails.IsActive = true;
          }
          // Not awaited: the level-1 list loads while the title, validation rules and dirty
          // tracking are set up.
          Task task = this.GetCategoryList(1);
          this.Title = "Edit Category";
          this.Description = "Edit category";
          this.AddValidationRules();
          if (this.CategoryDetails == null)
            return;
          // Dirty tracking starts from the loaded values, and any property change on the category
          // re-evaluates the save command.
          this.CategoryDetails.SetStartMarkDirty();
          this.CategoryDetails.PropertyChanged += new PropertyChangedEventHandler(this.CategoryDetailsOnPropertyChanged);
        }

        public override void RaiseCommandChanges()
        {
          // Raised only if SaveCommand has already been created.
          RelayCommand saveCommand = this._saveCommand;
          if (saveCommand != null)
            saveCommand.RaiseCanExecuteChanged();
          base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
          if (this.ParentCategoryList != null)
          {
            this.ParentCategoryList.Cleanup();
            this.ParentCategoryList = null;
          }
          if (this.SelectedParentCategory != null)
          {
            this.SelectedParentCategory.Cleanup();
            this.SelectedParentCategory = null;
          }
          if (this.SubParentCategoryList != null)
          {
            this.SubParentCategoryList.Cleanup();
            this.SubParentCategoryList = null;
          }
          if (this.SelectedSubParentCategory != null)
          {
            this.SelectedSubParentCategory.Cleanup();
            this.SelectedSubParentCategory = null;
          }
          if (this.CategoryDetails != null)
          {
            // The handler is detached before the category is cleaned up and dropped.
            this.CategoryDetails.PropertyChanged -= new PropertyChangedEventHandler(this.CategoryDetailsOnPropertyChanged);
            this.CategoryDetails.Cleanup();
            this.CategoryDetails = null;
          }
          if (this._saveCommand != null)
            this._saveCommand = null;
          base.Cleanup();
        }
    }
}

/*
 * Adds a child category under a category picked from a tree. Initialise creates the list, starts
 * loading the tree without awaiting it, and registers validation. The load builds an "All
 * Category" root over the level-1 nodes, and each node holds its children matched by parent id,
 * with level-3 nodes left out. Typing a name marks the view dirty, which enables Save. Saving
 * needs Validate to pass and a selected parent, posts the new category one level below its parent,
 * and when an id comes back it broadcasts the record through the Messenger and closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.NTechnical.TomPurchasing;
using EvraTo.Framework.Resource.Resources.TOM.StandardMessage;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer.AddEditCategory
{
    public class AddCategoryViewModel : BaseNavigationViewModel
    {
        #region ===============================================================variable===============================================================
        private string _categoryName;
        private SpecialisedObservableCollection<PtomcategoryDetailMainViewModel> _categoryList;
        private PtomcategoryDetailMainViewModel _selectedCategory;
        private RelayCommand _saveCommand;
        #endregion ===============================================================variable===============================================================

        public string CategoryName
        {
            get { return _categoryName; }
            set
            {
                // Set returns true only when the value actually changed, so the dirty flag and the
                // command refresh happen only on real edits; CanSave depends on that flag.
                if (Set(() => CategoryName, ref _categoryName, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        public SpecialisedObservableCollection<PtomcategoryDetailMainViewModel> CategoryList
        {
            get => _categoryList;
            set => Set(() => CategoryList, ref _categoryList, value);
        }
        public PtomcategoryDetailMainViewModel SelectedCategory
        {
            get { return _selectedCategory; }
            set { Set(() => SelectedCategory, ref _selectedCategory, value); }
        }
        public RelayCommand SaveCommand
        {
            // Created on first use; it is enabled only while IsDirty is set.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        public AddCategoryViewModel() : base("Add Category", "Add Category", null)
        {
        }

        private async Task GetCategoryList()
        {
            AddIsBusy();
            List<PtomcategoryDetailMainViewModel> categoryList = new List<PtomcategoryDetailMainViewModel>();
            List<PtomcategoryDetailMain> data = null;

            PtomcategoryDetailMainViewModel firstAllNode = new PtomcategoryDetailMainViewModel(new PtomcategoryDetailMain()
            {
                Name = "All Category",
                Status = true
            }, NavigationContext);

            firstAllNode.IsExpanded = true;

            // The old token is released before a fresh one is taken, so this load runs under its
            // own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            try
            {
                data = await VMService.DataService.PurchasingDataserviceAPI.GetTOMCategoryList(new CategoryListFilter(), token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // In finally, so the busy count drops whether the call succeeds, is cancelled or
                // throws.
                RemoveIsBusy();
            }

            // When the call is cancelled or returns nothing, the root is still added, but with no
            // children.
            if (data != null && data.Any())
            {
                // Level-3 nodes are dropped, so they never show in the tree and cannot be picked
                // as a parent; for example, nodes at levels 1, 2, 3 and 2 leave the two level-2
                // nodes and the level-1 node.
                categoryList.AddRange(data.Select(x => new PtomcategoryDetailMainViewModel(x, NavigationContext)).Where(x => x.Level != 3).ToList());

                // Each node gets a new child list built from the filtered list by matching
                // CatParentId to its CatId; for example, a node with CatId "10" collects every
                // node whose CatParentId is "10".
                foreach (var c in categoryList)
                {
                    c.IsExpanded = false;
                    c.Categories = new List<PtomcategoryDetailMainViewModel>();
                    c.Categories.AddRange(categoryList.Where(x => x.CatParentId == c.CatId));
                }
                // The root holds only level-1 nodes; deeper nodes are reached through their
                // parents' Categories.
                firstAllNode.Categories = new List<PtomcategoryDetailMainViewModel>(categoryList.Where(x => x.Level == 1));
            }
            CategoryList.Add(firstAllNode);
        }

        private void Save()
        {
            // The task is not awaited, so the command returns at once while the save runs.
            Task task = SaveCategory();
        }

        private async Task SaveCategory()
        {
            // Nothing happens unless Validate returns true.
            if (Validate())
            {
                string result = null;
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();

                // With no parent picked, the error is shown and the following check skips the
                // save.
                if (SelectedCategory == null)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, $"At least one category should be selected.");
                }

                if (SelectedCategory != null)
                {
                    // The new category sits one level below its parent, so a level-1 parent gives
                    // level 2; CatId stays unset until the service returns one.
                    PtomcategoryDetailMain request = new PtomcategoryDetailMain()
                    {
                       
                        Name = CategoryName,
                        Level = SelectedCategory.Level + 1,
                        CatParentId = SelectedCategory.CatId,
                        Status = true
                    };
             
                    AddIsBusy();
                    try
                    {
                        result = await VMService.DataService.PurchasingDataserviceAPI.SaveCategoryDetail(request, token);
                    }
                    catch (OperationCanceledException)
                    { }

                    // result starts as null, so after a cancelled call nothing is saved or sent.
                    if (result != null)
                    {
                        // The returned string becomes the new category's id before the broadcast,
                        // so recipients get a complete record.
                        request.CatId = result;
                        // CanSave reads IsDirty, so once this is cleared Save reports that it
                        // cannot run.
                        ClearIsDirty();
                        // Delivered to every recipient registered for PtomcategoryDetailMain
                        // messages.
                        Messenger.Default.Send(request);
                        CloseAfterSave();
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, $"Category saved successfully.");
                    }
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Validation and the parent selection are checked only when the save runs.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty;
        }

        public void AddValidationRules()
        {
            // The rule returns the error text for a blank or whitespace name, and null when the
            // name is valid.
            ValidationRules.Add(nameof(CategoryName), () => string.IsNullOrWhiteSpace(CategoryName) ? "Category name is required." : null);
        }

        /// <summary>
        /// The list must exist before the load starts, because the load adds the root to it; the
        /// load is not awaited, so validation and base initialisation run while it is in flight.
        /// </summary>
        protected override void Initialise()
        {
            CategoryList = new SpecialisedObservableCollection<PtomcategoryDetailMainViewModel>();
            Task task = GetCategoryList();
            AddValidationRules();
           
            base.Initialise();
        }

        public override void RaiseCommandChanges()
        {
            SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Items in the list are cleaned up before the list is cleared and dropped, and the
        /// selected node is cleaned up as well; nulling the command field makes the getter build a
        /// new command on its next use.
        /// </summary>
        public override void Cleanup()
        {
            if (CategoryList != null)
            {
                CategoryList.Cleanup();
                CategoryList.Clear();
                CategoryList = null;
            }

            if (SelectedCategory != null)
            {
                SelectedCategory.Cleanup();
                SelectedCategory = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            base.Cleanup();
        }

    }
}

/*
 * Loads the category list for the left panel and turns it into either a tree or a flat list,
 * depending on whether a filter is set. GetItems sends the current CategoryName and SelectedStatus
 * to the purchasing data service. With no filter, it links each category to its children and puts
 * the top-level ones under a built "All Category" root. With a filter, it returns the matches as
 * they are. The search and clear commands only change the filter state and call Refresh, which
 * leads back to GetItems. PtomcategoryDetailMain messages from the default Messenger set
 * _updatedCategory, which the next load reselects and expands; Cleanup unregisters that handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer
{
    /// <summary>
    /// SideListViewModel is abstract class which has been derived from base classes. Main purpose of this  class is implemented some
    /// functionality to show the Category list on left panel.
    /// </summary>
    public class CategoryStartItemsViewModel : SideListViewModel<PtomcategoryDetailMainViewModel>
    {
        #region Private Field(s)

        /// <summary>
        /// Maps display text to the IsActive filter value; the null entry means no status filter.
        /// </summary>
        private Dictionary<string, bool?> _statusList;
        private bool? _selectedStatus;
        private string _categoryName;
        private SpecialisedObservableCollection<MenuItem> _manageAction;
        private bool _isClearVisible;
        /// <summary>
        /// Category to reselect after the next load. It is set only by RefeshCategoryDetail and
        /// stays set across later loads until Cleanup.
        /// </summary>
        PtomcategoryDetailMain _updatedCategory;
        private RelayCommand _searchCategoryCommand;
        private RelayCommand _clearSeachCommand;
        private RelayCommand _editCategoryCommand;

        #endregion

        #region Public Field(s)

        public Dictionary<string, bool?> StatusList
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

        public bool? SelectedStatus
        {
            get
            {
                return this._selectedStatus;
            }
            set
            {
                // Set returns true only when the value actually changed. Only then is the search
                // command told to re-query CanSearchCategory, which reads this property.
                if (this.Set(() => this.SelectedStatus, ref this._selectedStatus, value))
                {
                    // The backing field is checked instead of the property, so the lazy getter
                    // does not create the command just to notify it.
                    if (this._searchCategoryCommand != null)
                    {
                        this.SearchCategorytCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        public string CategoryName
        {
            get
            {
                return this._categoryName;
            }
            set
            {
                if (this.Set(() => this.CategoryName, ref this._categoryName, value))
                {
                    if (this._searchCategoryCommand != null)
                    {
                        this.SearchCategorytCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }
        public bool IsClearVisible
        {
            get
            {
                return this._isClearVisible;
            }
            set
            {
                this.Set(() => this.IsClearVisible, ref this._isClearVisible, value);
            }
        }
        public bool IsDataFound
        {
            get
            {
                return this._isDataFound;
            }
            set
            {
                this.Set(() => this.IsDataFound, ref this._isDataFound, value);
            }
        }

        public SpecialisedObservableCollection<MenuItem> ManageAction
        {
            get
            {
                return this._manageAction;
            }

            set
            {
                this.Set(() => this.ManageAction, ref this._manageAction, value);
            }
        }

        /// <summary>
        /// GetItems sets this to true when a load yields no rows (including a cancelled load) and
        /// to false when it yields any.
        /// </summary>
        private bool _isDataFound = false;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// The base class receives the fixed panel title.
        /// </summary>
        public CategoryStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Category Tree View")
        {
            this._isClearVisible = false;
            // Paired with the Unregister call in Cleanup.
            Messenger.Default.Register<PtomcategoryDetailMain>(this, RefeshCategoryDetail);
        }

        #endregion

        #region Commands

        public RelayCommand SearchCategorytCommand
        {
            get
            {
                // Created on first access; Cleanup nulls the field, so a later access builds a new
                // command.
                return this._searchCategoryCommand ??
                       (this._searchCategoryCommand = new RelayCommand(SearchCategory, CanSearchCategory));
            }
        }

        public RelayCommand ClearSearchCommand
        {
            get
            {
                return this._clearSeachCommand ??
                       (this._clearSeachCommand = new RelayCommand(ClearSearch, CanClearSearch));
            }
        }

        public RelayCommand EditCategoryCommand
        {
            get
            {
                return this._editCategoryCommand ??
                       (this._editCategoryCommand = new RelayCommand(Edit, CanEdit));
            }
        }

        #endregion

        /// <summary>
        /// A non-null message makes that category the one to reselect. A null message falls back to
        /// the current selection's entity, or null if nothing is selected. Both cases then reload
        /// the list.
        /// </summary>
        private void RefeshCategoryDetail(PtomcategoryDetailMain category)
        {
            if(category!=null)
            {
                _updatedCategory = category;
                this.Refresh();
            }
            else
            {
               _updatedCategory = this.SelectedItem != null ? this.SelectedItem.Entity : null;
               this.Refresh();
            }        
        }

        private bool CanClearSearch()
        {
            return true;
        }

        /// <summary>
        /// Clearing both filters makes CanSearchCategory false, so the following Refresh goes down
        /// the tree-building branch of GetItems.
        /// </summary>
        private void ClearSearch()
        {
            this.IsClearVisible = false;
            this.CategoryName = null;
            this.SelectedStatus = null;
            this.Refresh();
        }

        private void AddCategory()
        {
            VMService.ModuleNavigationService.ProcurementTOM.ProcurementTOMNavigationAddCategory(this.NavigationContext);
        }

        /// <summary>
        /// Repeats the CanEdit check so SelectedItem is known to be non-null before CatId is read.
        /// </summary>
        private void Edit()
        {
            if (CanEdit())
            {
                VMService.ModuleNavigationService.ProcurementTOM.ProcurementTOMNavigationEditCategory(this.NavigationContext, this.SelectedItem.CatId);
            }
        }

        /// <summary>
        /// Items with Level 0 cannot be edited. The "All Category" root built in GetItems sets no
        /// Level on its entity.
        /// </summary>
        private bool CanEdit()
        {
            return this.SelectedItem != null && this.SelectedItem.Level != 0;
        }

        private bool CanSearchCategory()
        {
            // True when the name has visible text or a status is chosen. For example, CategoryName
            // "  " with SelectedStatus null gives false, while null name with status false gives
            // true.
            return !string.IsNullOrWhiteSpace(this.CategoryName) || this.SelectedStatus != null;
        }

        /// <summary>
        /// Method is use to search the data on the basis of select search criteria
        /// </summary> 
        private void SearchCategory()
        {
            if (CanSearchCategory())
            {
                // Shows the clear button, which ClearSearch hides again.
                this.IsClearVisible = true;
                this.Refresh();
            }
        }

        /// <summary>
        /// Method is used to get the list of actions available in the search pane
        /// </summary>
        private void GetMenuItems()
        {
            // The Add entry appears only when the module's security key grants permission.
            var authentication = VMService.ModuleService.GetSecurityKey(
                   "ProcurementTOM",
                   "FB705E9D-0DEE-4AF3-A7D3-FCC0246B93F8");
            if (authentication.Permission)
            {
                this.ManageAction.Add(new MenuItem("Add", "Add Category", "PlusGeometry", new RelayCommand(this.AddCategory))
                {
                    DisplaySize = DisplaySize.SmallMediumLarge
                });
            }

            // Actions items are appended after Add, so Add always comes first in ManageAction.
            if (this.Actions != null && this.Actions.Items != null && this.Actions.Items.Any())
            {
                this.ManageAction.AddRange(this.Actions.Items);
            }
        }

        #region Overrided Method(s)

        /// <summary>
        ///  This Method is perform when page are initilise first time
        /// </summary>
        public override void Initialise()
        {
            // The status list is rebuilt on every Initialise. The null entry maps to no filter, as
            // in SelectedStatus.
            this.StatusList = new Dictionary<string, bool?>();
            StatusList.Add(Constant.NullValue, null);
            StatusList.Add(Constant.TrueValue, true);
            StatusList.Add(Constant.FalseValue, false);

            this.Actions.IsEnabled = true;
            // ManageAction must exist before GetMenuItems adds to it.
            ManageAction = new SpecialisedObservableCollection<MenuItem>();
            this.GetMenuItems();

            base.Initialise();
        }

        protected override MenuItem CreateActions()
        {
            // With no permission, an empty MenuItem is returned, so Actions has no items.
            var actions = new MenuItem();
            var authentication = VMService.ModuleService.GetSecurityKey(
                 "ProcurementTOM",
                 "256BB0C0-ADC2-4253-9CEA-DE35F9CDD62F");

            if (authentication.Permission)
            {
                actions.Items.Add(new MenuItem("Edit", "Edit Category", "EditGeometry", this.EditCategoryCommand)
                {
                    DisplaySize = DisplaySize.SmallMediumLarge
                });
            }
            return actions;
        }

        /// <summary>
        ///  This method is use to search the result on the basis following criteria.
        /// </summary>
        /// <param name="request">Request is describe that which page of record user is requested.</param>
        /// <param name="parameter">Parameter is other input for searching.</param>
        /// <param name="token">Token is break the operation when search is canceled</param>
        protected override async Task<ScrollResult<List<PtomcategoryDetailMainViewModel>>> GetItems
           (EvraTo.DataServices.Shared.Contracts.PagedRequest request, object parameter, System.Threading.CancellationToken token)
        {
            List<PtomcategoryDetailMainViewModel> categoryList = new List<PtomcategoryDetailMainViewModel>();
            List<PtomcategoryDetailMain> data = null;
            this.AddIsBusy();

            try
            {
                // An empty or null SearchText and a null IsActive both reach the service
                // unchanged.
                Contracts.Custom.Purchasing.CategoryListFilter filter = new Contracts.Custom.Purchasing.CategoryListFilter
                {
                    SearchText = CategoryName,
                    IsActive = SelectedStatus
                };
                // The caller's token is passed through, so cancelling it ends in the
                // OperationCanceledException catch below.
                data = await this.VMService.DataService.PurchasingDataserviceAPI.GetTOMCategoryList(filter, token);
            }
            catch (OperationCanceledException)
            {
                //Cancelation is expected, do nothing 
            }
            finally
            {
                // Balances AddIsBusy whether the call succeeds, is cancelled or throws; other
                // exceptions still propagate after this.
                this.RemoveIsBusy();
            }

            // A cancelled or failed call leaves data null, which falls through to the empty result
            // with IsDataFound set to true.
            if (data != null && data.Any())
            {
                categoryList.AddRange(data.Select(x => new PtomcategoryDetailMainViewModel(x, NavigationContext)).ToList());
                this.IsDataFound = false;

                //On both combo search value are null
                if (string.IsNullOrWhiteSpace(this.CategoryName) && this.SelectedStatus == null)
                {

                    // Builds the tree by linking each category to the items whose CatParentId
                    // equals its CatId. For example, A(id 1), B(id 2, parent 1) and C(id 3, parent
                    // 2) give A.Categories = [B] and B.Categories = [C]. Each pass scans the whole
                    // list.
                    foreach (PtomcategoryDetailMainViewModel category in categoryList)
                    {
                        //this is to refresh detail panel
                        if (_updatedCategory != null && category.CatId == _updatedCategory.CatId)
                        {
                            //to navigate to reload detail panel
                            category.IsExpanded = true;
                            // Selects the updated category, then expands its parent and
                            // grandparent so that a category up to three levels deep is visible.
                            SelectedItem = categoryList.Where(x => x.CatId == _updatedCategory.CatId).FirstOrDefault();

                            PtomcategoryDetailMainViewModel parentCategory = categoryList.Where(x => x.CatId == category.CatParentId).FirstOrDefault();

                            if (parentCategory != null)
                            {
                                parentCategory.IsExpanded = true;
                                PtomcategoryDetailMainViewModel mainCategory = categoryList.Where(x => x.CatId == parentCategory.CatParentId).FirstOrDefault();
                                if (mainCategory != null)
                                {
                                    mainCategory.IsExpanded = true;
                                }
                            }
                        }
                        // Children are rebuilt on every load, because each load creates new view
                        // models from the service data.
                        category.Categories = new List<PtomcategoryDetailMainViewModel>();
                        category.Categories.AddRange(categoryList.Where(x => x.CatParentId == category.CatId));
                    }

                    // Only Level 1 items become direct children of the root; deeper items are
                    // reached through the Categories links set above.
                    PtomcategoryDetailMainViewModel firstAllNode = new PtomcategoryDetailMainViewModel(new PtomcategoryDetailMain { Name = "All Category", Status = true }, NavigationContext);
                    firstAllNode.IsExpanded = true;
                    firstAllNode.Categories = new List<PtomcategoryDetailMainViewModel>(categoryList.Where(x => x.Level == 1));

                    List<PtomcategoryDetailMainViewModel> _categoryList = new List<PtomcategoryDetailMainViewModel>();
                    _categoryList.Add(firstAllNode);

                    // The tree branch returns a single root item instead of the flat list.
                    return new ScrollResult<List<PtomcategoryDetailMainViewModel>>(_categoryList, 1, 1, 1, 1);
                }
                else
                {
                    // In the filtered branch, if the updated category is not among the matches,
                    // FirstOrDefault gives null and the selection is cleared.
                    if (_updatedCategory != null)
                    {
                        SelectedItem = categoryList.Where(x => x.CatId == _updatedCategory.CatId).FirstOrDefault();
                    }
                    else
                    {
                        // With no category to restore, the first match is selected; on a non-empty
                        // list this is never null.
                        SelectedItem = categoryList.FirstOrDefault();
                    }
                }
                return new ScrollResult<List<PtomcategoryDetailMainViewModel>>(categoryList, 1, 1, 1, 1);
            }
            else
            {
                this.IsDataFound = true;
            }

            return ScrollResult<List<PtomcategoryDetailMainViewModel>>.EmptyResult();
        }

        /// <summary>
        /// EditCategoryCommand's CanExecute reads SelectedItem, so it is re-queried on each
        /// selection change before the base handling runs.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        #endregion

        /// <summary>
        ///  Raise the comment changes if action changed
        /// </summary>
        private void RaiseCommandChanges()
        {
            // The field is checked so the command is not created just to notify it.
            if (this._editCategoryCommand != null)
            {
                this._editCategoryCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Destroy all object which create.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the commands makes the getters build fresh ones if they are used after
            // Cleanup.
            this._editCategoryCommand = null;
            this._clearSeachCommand = null;
            this._searchCategoryCommand = null;

            if (_updatedCategory != null)
            {
                _updatedCategory = null;
            }
            if(StatusList != null)
            {
                StatusList = null;
            }
            if (ManageAction != null)
            {
                // Items are cleaned up before the collection is cleared and released.
                this.ManageAction.Cleanup();
                this.ManageAction.Clear();
                ManageAction = null;
            }

            // Removes the registration made in the constructor, so messages no longer reach this
            // instance after Cleanup.
            Messenger.Default.Unregister<PtomcategoryDetailMain>(this, RefeshCategoryDetail);
            base.Cleanup();
        }
    }
}

using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer.Tabs;
using System;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer
{
    /// <summary>
    /// The detail panel shows the record detail of the selected record in the left scroll panel.
    /// </summary>
    public class CategoryStartItemViewModel : DetailViewModel
    {
        #region Private Field(s)

        private SpecialisedObservableCollection<string> _categoryHierarchyList;

        private string _headerCategoryTitle;

        //Tabs
        private CategoryMappedSystemAreaTabViewModel _mappedComponents;
        private CategoryMappedRolesTabViewModel _mappedRoles;

        private bool _isInitialLoad = true;

        #endregion

        #region Public Field(s)

        /// <summary>
        /// True until the tabs have been created for the first time.
        /// </summary>
        public bool IsInitialLoad
        {
            get
            {
                return this._isInitialLoad;
            }
            set
            {
                this.Set(() => this.IsInitialLoad, ref this._isInitialLoad, value);
            }
        }

        public SpecialisedObservableCollection<string> CategoryHierarchyList
        {
            get
            {
                return this._categoryHierarchyList;
            }
            set
            {
                this.Set(() => this.CategoryHierarchyList, ref this._categoryHierarchyList, value);
            }
        }

        /// <summary>
        /// This is title of the detail panel. It displays the name of the selected category.
        /// </summary>
        public string HeaderCategoryTitle
        {
            get
            {
                return this._headerCategoryTitle;
            }
            set
            {
                this.Set(() => this.HeaderCategoryTitle, ref this._headerCategoryTitle, value);
            }
        }
        #endregion

        #region Constructor(s)
        public CategoryStartItemViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
            this.CategoryHierarchyList = new SpecialisedObservableCollection<string>();
        }

        #endregion

        #region Method(s)

        #region Async Method(s)

        /// <summary>
        /// async void: exceptions other than cancellation are not caught here and are not returned
        /// to Refresh.
        /// </summary>
        private async void GetParent(string categoryId)
        {
            this.AddIsBusy();
            // Cancels any earlier lookup so a slower previous response cannot replace the chain of
            // the new selection.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            try
            {
                if (categoryId != null)
                {
                    // A second token is created for the call, separate from the one stored in
                    // token above.
                    CategoryDetail data = await this.VMService.DataService.PurchasingDataserviceAPI.GetCategoryDetailById(categoryId, this.CreateCurrentCancelationToken());


                    // The chain always holds two entries, top-level parent then direct parent,
                    // even when either name is null.
                    if (data != null)
                    {
                        this.CategoryHierarchyList.Clear();
                        this.CategoryHierarchyList.Add(data.Level1ParentCategoryName);
                        this.CategoryHierarchyList.Add(data.ParentCategoryName);
                    }
                    

                }
            }
            catch (OperationCanceledException)
            {
                //Cancelation is expected, do nothing
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        #endregion

        #region Overriden Method(s)

        /// <summary>
        /// This method is used to Initilise all Tab respective spacific information.
        /// </summary>
        /// <returns name="returnValue">Return: Prepare and deliver the respective data to (i) tab.</returns>
        protected override INavigationChildCollection InitialiseItems()
        {
            //Tabs
            _mappedComponents = new CategoryMappedSystemAreaTabViewModel(this.NavigationContext);
            _mappedRoles = new CategoryMappedRolesTabViewModel(this.NavigationContext);

            //Prepare Tabs
            var returnValue = new Common.Module.Patterns.Tabs.TabCollectionViewModel(
                this.NavigationContext,
                new Common.Module.Patterns.Tabs.TabItemViewModel[] { _mappedComponents, _mappedRoles });

            //Intial load
            this.IsInitialLoad = false;

            //Return the response.
            return returnValue;
        }

        /// <summary>
        /// This method is called when a record in left panel is selected in the scrolllist view. 
        /// </summary>
        /// <param name="parameter">
        /// The parameter contains the selected row from the scrolllist view. It will be null if no row is selected.
        /// When selection is changed, this property contains the new selected record.
        /// </param>
        public override void Refresh(object parameter)
        {
            // With no selection the header and chain keep their previous values; only the base
            // refresh runs.
            if (parameter != null)
            {
                // A parameter of another type makes p null, and reading p.Name then throws.
                var p = parameter as PtomcategoryDetailMainViewModel;
                this.HeaderCategoryTitle = p.Name;
                // Not awaited: the header updates at once and the chain fills in later.
                GetParent(p.CatId);
            }
            base.Refresh(parameter);

        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (this.CategoryHierarchyList != null)
            {
                this.CategoryHierarchyList.CleanupItems();
                // Set to null after cleanup, so a GetParent still running would fail on Clear once
                // it resumes.
                this.CategoryHierarchyList = null;
            }
            if (_mappedComponents != null)
            {
                _mappedComponents = null;
            }
            if (_mappedRoles != null)
            {
                _mappedRoles = null;
            }
            base.Cleanup();
        }

        #endregion

        #endregion
    }
}

/*
 * Backs the module search screen: a name box, an availability choice of All, Available or Not
 * Available, and the module collection that shows the results. Initialise builds the three-entry
 * choice list, selects All and creates the collection. The search command turns the choice into a
 * nullable flag and hands it with the name to the collection's SetFilters. It then asks the
 * collection to reload. Cleanup tears down the collection, the choice entries and the selection.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.ApplicationModule
{
    public class ApplicationModuleListViewModel : BaseNavigationViewModel
    {
        #region Class Variables

        /// <summary>
        /// Fixed three entries built in InitialiseModuleAvailableStatusList; their Identifier
        /// strings are what SearchApplicationModule compares against.
        /// </summary>
        private List<LookupViewModel> _moduleAvailableStatusList;
        private LookupViewModel _selectedModuleAvailableStatus;
        private string _moduleName;
        private ApplicationModuleCollectionViewModel _applicationModuleList;
        private RelayCommand _searchApplicationModuleCommand;

        #endregion Class Variables

        #region Properties


        public List<LookupViewModel> ModuleAvailableStatusList
        {
            get { return _moduleAvailableStatusList; }
            set { Set(() => ModuleAvailableStatusList, ref _moduleAvailableStatusList, value); }
        }

        public LookupViewModel SelectedModuleAvailableStatus
        {
            get { return _selectedModuleAvailableStatus; }
            set
            {
                // Null is replaced by the first entry whenever the list has items, so while the
                // list exists the search always has a choice to read.
                if (value == null && ModuleAvailableStatusList != null && ModuleAvailableStatusList.Any()) value = ModuleAvailableStatusList.FirstOrDefault();
                Set(() => SelectedModuleAvailableStatus, ref _selectedModuleAvailableStatus, value);
            }
        }

        public string ModuleName
        {
            get { return _moduleName; }
            set { Set(() => ModuleName, ref _moduleName, value); }
        }

        public ApplicationModuleCollectionViewModel ApplicationModuleList
        {
            get { return _applicationModuleList; }
            set { Set(() => ApplicationModuleList, ref _applicationModuleList, value); }
        }

        #endregion Properties

        #region Commands

        public RelayCommand SearchApplicationModuleCommand
        {
            get { return _searchApplicationModuleCommand ?? (_searchApplicationModuleCommand = new RelayCommand(SearchApplicationModule, CanSearchApplicationModule)); }
        }

        #endregion Commands

        #region Constructor

        public ApplicationModuleListViewModel()
            : base("Manage Module", "Manage Module", new ResourceIcon("ManageModulesGeometry"))
        {
        }

        #endregion Constructor

        #region Methods

        private void InitialiseModuleAvailableStatusList()
        {
            ModuleAvailableStatusList = new List<LookupViewModel>()
            {
                new LookupViewModel(new DataServices.Shared.Contracts.Common.Lookup()
                {
                    Identifier = "All",
                    Description = "All"
                }, NavigationContext),
                new LookupViewModel(new DataServices.Shared.Contracts.Common.Lookup()
                {
                    Identifier = "Available",
                    Description = "Available"
                }, NavigationContext),
                new LookupViewModel(new DataServices.Shared.Contracts.Common.Lookup()
                {
                    Identifier = "Not Available",
                    Description = "Not Available"
                }, NavigationContext)
            };

            // Selects "All", so a search run before any change sends a null availability flag.
            SelectedModuleAvailableStatus = ModuleAvailableStatusList.FirstOrDefault();
        }

        private bool CanSearchApplicationModule()
        {
            // Searching is always allowed, including with an empty name.
            return true;
        }

        private void SearchApplicationModule()
        {
            if (ApplicationModuleList != null)
            {
                // Maps "All" to null, "Available" to true and any other identifier to false; for
                // example, choosing "Not Available" sends false.
                bool? isAvailable = SelectedModuleAvailableStatus.Identifier == "All" ? null : SelectedModuleAvailableStatus.Identifier == "Available" ? true : false;
                ApplicationModuleList.SetFilters(ModuleName, isAvailable);
                // SetFilters must run first because the collection's reload reads the stored
                // criteria.
                ApplicationModuleList.Refresh();
            }
        }

        protected override void Initialise()
        {
            InitialiseModuleAvailableStatusList();
            // The collection shares this view model's NavigationContext, which its edit and map
            // commands pass on when navigating.
            ApplicationModuleList = new ApplicationModuleCollectionViewModel(NavigationContext);
        }

        public override void Cleanup()
        {
            if (ApplicationModuleList != null)
            {
                ApplicationModuleList.Cleanup();
                ApplicationModuleList = null;
            }
            if (ModuleAvailableStatusList != null)
            {
                foreach (LookupViewModel x in ModuleAvailableStatusList)
                {
                    x.Cleanup();
                }
                ModuleAvailableStatusList.Clear();
                // The list is nulled before the selection, so assigning null to
                // SelectedModuleAvailableStatus below is not replaced by the first entry.
                ModuleAvailableStatusList = null;
            }
            if (SelectedModuleAvailableStatus != null)
            {
                SelectedModuleAvailableStatus.Cleanup();
                SelectedModuleAvailableStatus = null;
            }
            _searchApplicationModuleCommand = null;
            base.Cleanup();
        }
        #endregion Methods
    }
}

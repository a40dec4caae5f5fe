/*
 * Backs the Controls screen: a search form with a name box and a module picker above a
 * ControlCollectionViewModel. Initialise creates the collection, and Refresh loads the module list
 * once the view model is initialised before calling the base refresh. The search command pushes
 * the entered name and the selected module's identifier into the collection's filters and reloads
 * it. Cleanup releases the collection, the module wrappers, the selection and the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Security.ViewModel.EntityWrapper;

namespace EvraTo.Framework.Security.ViewModel.Controls
{
    public class ControlListViewModel : BaseNavigationViewModel
    {
        #region Members
        string _controlName;
        ControlCollectionViewModel _controlList;
        List<ModuleDetailsViewModel> _moduleList;
        ModuleDetailsViewModel _selectedModule;
        RelayCommand _searchControlCommand;
        #endregion Members

        #region Properties

        public string ControlName
        {
            get { return _controlName; }
            set { Set(() => ControlName, ref _controlName, value); }
        }

        public ControlCollectionViewModel ControlList
        {
            get { return _controlList; }
            set { Set(() => ControlList, ref _controlList, value); }
        }

        public List<ModuleDetailsViewModel> ModuleList
        {
            get { return _moduleList; }
            set { Set(() => ModuleList, ref _moduleList, value); }
        }

        /// <summary>
        /// Unlike the add/edit form, changing this selection has no side effect until a search is
        /// run.
        /// </summary>
        public ModuleDetailsViewModel SelectedModule
        {
            get { return _selectedModule; }
            set { Set(() => SelectedModule, ref _selectedModule, value); }
        }

        public RelayCommand SearchControlCommand
        {
            get
            {
                return _searchControlCommand ?? (_searchControlCommand = new RelayCommand(SearchControl, CanSearchControl));
            }
        }
        #endregion Properties

        #region Constructor

        public ControlListViewModel() : base("Controls", "Controls", new ResourceIcon("ControlsGeometry"))
        {

        }

        #endregion Constructor 

        #region InitialiseViewModel
        /// <summary>
        /// Refresh does not await this method; ModuleList is set when the call completes and keeps
        /// its old value if the call is cancelled or returns null.
        /// </summary>
        private async void GetModuleList()
        {
            ReleaseCurrentCancelationToken();
            // A fresh token replaces the previous one before the module request.
            CancellationToken token = CreateCurrentCancelationToken();
           
            List<ModuleDetails> moduleList = null;

            try
            {
                moduleList = await VMService.DataService.SSSharedAPI.GetModules(new ModuleRequest() { ModuleName = "" }, token);
            }
            catch (OperationCanceledException) { }

            if (moduleList != null)
            {
                ModuleList = moduleList.Select(x => new ModuleDetailsViewModel(x, NavigationContext)).ToList();
            }
        }
        #endregion InitialiseViewModel

        #region Command Methods
        bool CanSearchControl()
        {
            // Search is always allowed, including with an empty name and no module selected.
            return true;
        }

        void SearchControl()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                if (ControlList != null)
                {
                    // With no module selected, a null module identifier is passed as the filter.
                    ControlList.SetFilters( ControlName, SelectedModule?.ModuleIdentifier);
                    // Runs a reload with the filters just set.
                    ControlList.Refresh();
                }
            }
            catch (OperationCanceledException) { }

            RemoveIsBusy();
        }

        #endregion Command Methods

        #region Overrides

        protected override void Initialise()
        {
            // The collection exists from initialisation on; SearchControl's null check covers
            // calls made before this or after Cleanup.
            ControlList = new ControlCollectionViewModel(NavigationContext);
        }
        protected override void Refresh(object parameter)
        {
            // Modules are loaded only once the view model is initialised, while base.Refresh runs
            // in every case.
            if (IsInitialised)
            {
                GetModuleList();
            }

            base.Refresh(parameter);
        }
        public override void Cleanup()
        {
            if (ControlList != null)
            {
                // The collection is cleaned up before the property is cleared so that it releases
                // its own items and commands.
                ControlList.Cleanup();
                ControlList = null;
            }

            if (ModuleList != null)
            {
                ModuleList.ForEach(x => x.Cleanup());
                ModuleList.Clear();
                ModuleList = null;
            }

            if (SelectedModule != null)
            {
                // Goes through the setter so bound views see the selection cleared.
                SelectedModule = null;
            }

            _searchControlCommand = null;

            base.Cleanup();
        }
        #endregion Overrides
    }
}

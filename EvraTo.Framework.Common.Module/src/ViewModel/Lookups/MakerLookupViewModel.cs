using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// Maker Lookup View Model
    /// </summary>
    public partial class MakerLookupViewModel : BaseNavigationViewModel
    {
        private static MakerLookupViewModel _instance;

        /// <summary>
        /// Gets the one instance that the view binds to when it is created outside navigation; navigation
        /// sets the view's own view model instead.
        /// </summary>
        public static MakerLookupViewModel Instance
        {
            get { return _instance ?? (_instance = new MakerLookupViewModel()); }
        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MakerLookupViewModel"/> class.
        /// </summary>
        public MakerLookupViewModel() : base("Maker Lookup", "Maker Lookup", null)
        {
            // Design-time only: seeds a sample search so the designer shows a populated list.
            if (this.IsInDesignMode)
            {
                this.MakerName = "a";
                this.MakerList = new MakerLookupPreviewViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "A & A MANUFACTURING COMPANY");
                this.MakerList.Refresh();
            }
        }

        #endregion

        #region MakerCode Properties

        /// <summary>
        /// The is initial load
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is initial load.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is initial load; otherwise, <c>false</c>.
        /// </value>
        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set { this.Set(() => this.IsInitialLoad, ref _isInitialLoad, value); }
        }

        /// <summary>
        /// The maker list
        /// </summary>
        private MakerLookupPreviewViewModel _makerList;
        /// <summary>
        /// Gets or sets the maker list.
        /// </summary>
        /// <value>
        /// The maker list.
        /// </value>
        public MakerLookupPreviewViewModel MakerList
        {
            get { return _makerList; }
            set
            {
                this.Set(() => this.MakerList, ref _makerList, value);
            }
        }

        /// <summary>
        /// The maker name
        /// </summary>
        private string _makerName;
        /// <summary>
        /// Gets or sets the maker name.
        /// </summary>
        /// <value>
        /// The maker name.
        /// </value>
        public string MakerName
        {
            get { return _makerName; }
            // Search and select availability depend on the name, so command states are
            // re-evaluated only when the value actually changes.
            set { if (this.Set(() => this.MakerName, ref _makerName, value)) { this.RaiseCommandChanges(); } }
        }


        /// <summary>
        /// The on selected maker change.
        /// </summary>
        public Action<BaseScrollItem<Lookup>> OnSelectedMakerChange;

        private RelayCommand<string> _navigateToMakerDetailsCommand;
        /// <summary>
        /// Gets the navigate to maker details command.
        /// </summary>
        /// <value>
        /// The navigate to maker details command.
        /// </value>
        public RelayCommand<string> NavigateToMakerDetailsCommand
        {
            // Created lazily on first access; the command has no can-execute check, so any maker
            // id, including null, is passed straight to navigation.
            get { return _navigateToMakerDetailsCommand ?? (_navigateToMakerDetailsCommand = new RelayCommand<string>(this.NavigateToMakerDetails)); }
        }
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // Search is enabled only while MakerName holds non-whitespace text, as CanSearch
            // decides.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(this.Search, this.CanSearch)); }
        }
        private RelayCommand _selectCommand;
        /// <summary>
        /// Gets the select command.
        /// </summary>
        /// <value>
        /// The select command.
        /// </value>
        public RelayCommand SelectCommand
        {
            // Select is enabled only once the preview list has a selected item.
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(this.OnSelected, this.CanSelect)); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            // Marks that no search has run yet; Search clears this on its first run.
            this.IsInitialLoad = true;

            // The preview list is created with whatever MakerName holds at this point, which may
            // be null before any text is entered.
            this.MakerList = new MakerLookupPreviewViewModel(NavigationContext, this.MakerName);
            // This handler is removed again in Cleanup so the preview list does not keep this view
            // model alive.
            this.MakerList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            
            // The command getters create the commands on demand, so these null checks always pass
            // and accessing them here may instantiate them.
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Reads the caller's callback from the parameter the lookup is opened with.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            this.ExtractParameters(parameter);
        }

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(object parameter)
        {
            // Only a CommonViewNavigationParameter carries the callback; any other parameter type
            // is ignored and the callback stays as it was.
            if (parameter is CommonViewNavigationParameter)
            {
                CommonViewNavigationParameter navigationParameter = parameter as CommonViewNavigationParameter;
                if (navigationParameter != null)
                {
                    this.OnSelectedMakerChange = navigationParameter.OnSelectedItemChanged;
                }
            }
        }

        /// <summary>
        /// Raises the on selected maker change.
        /// </summary>
        private void RaiseOnSelectedMakerChange()
        {
            // The selected item passed on may be null; the callback receives whatever the preview
            // list currently holds.
            if (this.OnSelectedMakerChange != null && this.MakerList != null)
            {
                this.OnSelectedMakerChange.Invoke(this.MakerList.SelectedItem);
            }
        }

        /// <summary>
        /// Navigates to maker details.
        /// </summary>
        private void NavigateToMakerDetails(string makerId)
        {
            VMService.ModuleNavigationService.Common.NavigateToMakerDetailsView(NavigationContext, makerId);
        }

        /// <summary>
        /// Gets a value indicating whether [can search].
        /// </summary>
        /// <returns></returns>
        private bool CanSearch()
        {
            return !String.IsNullOrWhiteSpace(this.MakerName);
        }

        /// <summary>
        /// Searches the maker lookup
        /// </summary>
        private void Search()
        {
            AddIsBusy();
            // The flag is only ever cleared here, so it stays false after the first search.
            if (this.IsInitialLoad)
            {
                this.IsInitialLoad = false;
            }
            // The text is copied to the preview list before Refresh, so the refresh queries with
            // the new name.
            this.MakerList.MakerName = this.MakerName;
            this.MakerList.Refresh();
            // Busy is removed straight after Refresh returns, so it may not cover all of the
            // loading the refresh starts.
            this.RemoveIsBusy();
            // Refreshed command states pick up any selection change caused by the new results.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can select.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can select; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSelect()
        {
            return this.MakerList != null && this.MakerList.SelectedItem != null;
        }

        /// <summary>
        /// Called when [select].
        /// </summary>
        private void OnSelected()
        {
            // Without a selection the dialog still closes, but the callback is not invoked.
            if (CanSelect())
            {
                RaiseOnSelectedMakerChange();
            }

            this.RaiseCommandChanges();
            // Closing comes after the callback, so the caller receives the pick while this view
            // model is still intact.
            this.Close();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (MakerList != null)
            {
                // Unsubscribe first so that teardown of the list cannot call back into this view
                // model.
                MakerList.OnSelectedItemChange -= OnSelectedItemChanged;
                MakerList.CleanupItems();
                // Items are cleaned before the list is cleared and the view model itself is
                // disposed last; MakerList is then nulled, so CanSelect returns false afterwards.
                MakerList.Clear();
                MakerList.Cleanup();
                MakerList = null;
            }

            if (OnSelectedMakerChange != null)
            {
                OnSelectedMakerChange = null;
            }

            // Clearing the backing fields means the getters would build fresh commands if they
            // were accessed after cleanup.
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_selectCommand != null)
            {
                _selectCommand = null;
            }


            base.Cleanup();
        }
        #endregion
    }
}

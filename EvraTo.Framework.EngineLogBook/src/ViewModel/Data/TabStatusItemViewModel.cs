/*
 * Tab view model carrying a completion status and a read-only flag. On its first selection it runs
 * Initialise and awaits InitialiseAsync; every selection then refreshes with Parameter.
 */
using System;

using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class TabStatusItemViewModel : TabItemViewModel
    {
        /// <summary>
        /// Set only after InitialiseAsync completes, so a reselection before that runs
        /// initialisation again.
        /// </summary>
        private bool _isTabInitialised { get; set; }

        #region Status Property
        private CompletionStatus _status;

        public CompletionStatus Status
        {
            get => _status;
            set => Set(() => Status, ref _status, value);
        }
        #endregion

        #region IsTabReadOnly Property
        private bool _isTabReadOnly;

        public bool IsTabReadOnly
        {
            get => _isTabReadOnly;
            set => Set(() => IsTabReadOnly, ref _isTabReadOnly, value);
        }
        #endregion

        #region Constructor
        public TabStatusItemViewModel(INavigationContext navigationContext, string title) : base(navigationContext, title, false)
        {
        }

        public TabStatusItemViewModel()
        {
            //for xaml purposes
        }
        #endregion

        /// <summary>
        /// On the first selection, Refresh runs only after the awaited initialisation completes.
        /// </summary>
        protected override async void OnSelected()
        {
            if (!_isTabInitialised)
            {
                Initialise();
                await InitialiseAsync();
                _isTabInitialised = true;
            }
            Refresh(Parameter);
        }
    }
}

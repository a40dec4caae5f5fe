/*
 * Holds the contract-name text of the side list's filter and publishes it through FilterChanged
 * whenever the base class asks for a filter change. A search stores the typed text as the name.
 * Clearing empties the name before the base class runs its own clear logic.
 */
using System;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractMaintainer
{
    public class SideListFilterViewModel : BaseFilterViewModel
    {
        #region Fields

        private string _contractName;

        #endregion

        #region Properties

        public string ContractName
        {
            get { return _contractName; }
            set { Set(() => ContractName, ref _contractName, value); }
        }

        #endregion

        #region Events

        /// <summary>
        /// Initialised with an empty handler so raising the event needs no null check.
        /// </summary>
        public event EventHandler<EventArgs<string>> FilterChanged = (send, args) => { };

        #endregion

        #region Constructors

        public SideListFilterViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        #endregion

        protected override void RaiseFilterChange()
        {
            FilterChanged(this, new EventArgs<string>(ContractName));
        }

        protected override void OnClearSearch()
        {
            // Only a non-blank name is reset to empty; a null or whitespace name is left as it is.
            if (!string.IsNullOrWhiteSpace(ContractName))
            {
                ContractName = string.Empty;
            }

            base.OnClearSearch();
        }

        protected override void OnSearch(string searchText)
        {
            // The name is stored before the base search runs, so anything that search triggers
            // reads the new text.
            ContractName = searchText;
            base.OnSearch(searchText);
        }

        public override void Cleanup()
        {
            _contractName = null;
            base.Cleanup();
        }

    }

}

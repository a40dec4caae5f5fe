/*
 * Loads and shows the companies present at one port or location in a tab. Refresh starts an
 * asynchronous fetch keyed by the port id in Parameter and replaces Companies with view models
 * built from the returned CompanyAtPortDetails records. When the tab becomes selected, the
 * OnTabSelected callback runs first and the base handling second. Each fetch adds and removes a
 * busy marker around it and uses a new cancellation token. Cleanup disposes of the collection and
 * drops the callback.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public class PortServicesCompaniesTabViewModel : TabItemViewModel<string>
    {
        /// <summary>
        /// Owner-assigned handler that is given this tab on selection. Cleanup sets it to null.
        /// </summary>
        public Action<TabItemViewModel> OnTabSelected;
        #region Private Fields
        private SpecialisedObservableCollection<CompanyAtPortDetailsViewModel> _companies;
        /// <summary>
        /// Only GetPortCompanies assigns this, and only to true, when the fetch returns one or more
        /// companies.
        /// </summary>
        private bool _hasCompanies;
        #endregion Private Fields

        #region Public Porperties
        public SpecialisedObservableCollection<CompanyAtPortDetailsViewModel> Companies
        {
            get { return _companies; }
            set { Set(() => Companies, ref _companies, value); }
        }
        public bool HasCompanies
        {
            get { return _hasCompanies; }
            set { Set(() => HasCompanies, ref _hasCompanies, value); }
        }
        #endregion Public Porperties

        #region Constructors
        public PortServicesCompaniesTabViewModel() : base(NavigationContext.DesignContext(), "COMPANIES AT PORT/LOCATION", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        public PortServicesCompaniesTabViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : base(context, "COMPANIES AT PORT/LOCATION", false)
        {
        }
        #endregion Constructors

        /// <summary>
        /// Both steps run only while IsSelected is true, and the callback always comes before
        /// base.OnSelected.
        /// </summary>
        protected override void OnSelected()
        {
            if (IsSelected)
            {
                RaiseOnTabSelected();
            }
            if (IsSelected)
            {
                base.OnSelected();
            }
        }
        private void RaiseOnTabSelected()
        {
            if (OnTabSelected != null)
            {
                OnTabSelected(this);
            }
        }
        /// <summary>
        /// The argument is ignored in favour of the Parameter property. The task is discarded, so
        /// the caller does not wait for the companies.
        /// </summary>
        public override void Refresh(string parameter)
        {
            var task = GetPortCompanies();
        }

        #region Private Methods
        private async Task GetPortCompanies()
        {
            AddIsBusy();
            // The old token is released first, then a new one is created for this fetch and passed
            // to the service.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            List<Contracts.Custom.PortPlanning.CompanyAtPortDetails> result = null;
            try
            {
                // If Parameter is blank or null, no service call is made, and the method falls
                // through to publish an empty collection.
                if (!string.IsNullOrWhiteSpace(Parameter))
                {
                    result = await VMService.DataService.MaintainerService.GetCompaniesAtPortByPortId(Parameter, token);
                }
            }
            catch (OperationCanceledException)
            {
                // dont do anything since the opeartion was canceld
            }
            finally
            {
                // Because this is in finally, the busy marker is removed even when the service
                // throws.
                RemoveIsBusy();
            }

            // Example: a result of two records sets HasCompanies to true and fills Companies with
            // two CompanyAtPortDetailsViewModel items, both given this tab's NavigationContext.
            if (result != null && result.Any())
            {
                HasCompanies = true;
                Companies = new SpecialisedObservableCollection<CompanyAtPortDetailsViewModel>(NavigationContext, result.Select(agent => new CompanyAtPortDetailsViewModel(agent, NavigationContext)));
            }
            else
            {
                // A null or empty result gets a new empty collection; the previous one is
                // replaced, not cleared.
                Companies = new SpecialisedObservableCollection<CompanyAtPortDetailsViewModel>(NavigationContext);
            }
        }
        #endregion Private Methods

        #region Overriden Methods
        /// <summary>
        /// The collection is cleaned up and the field is nulled directly, bypassing the Companies
        /// setter. Nulling OnTabSelected releases the owner's handler before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_companies != null)
            {
                _companies.Cleanup();
                _companies = null;
            }
            OnTabSelected = null;
            base.Cleanup();

        }
        #endregion Overriden Methods
    }
}

/*
 * Loads a vessel's management company details and the country and currency lookups that their form
 * needs. RefreshAsync reads the vessel and management ids from a dictionary parameter, fetches the
 * company details, and wraps them in a VesselManagementCompanyDetailViewModel. When a wrapper
 * exists, it then loads both lookups in parallel. Each load step marks the view model busy and
 * replaces the shared cancellation token, and it swallows cancellation, so a cancelled refresh
 * leaves earlier data in place. The lookups are fetched once and cached until Cleanup releases
 * them.
 */
using CefSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class ManagementCompanyDetailsViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Ids taken from the last RefreshAsync parameter.
        /// </summary>
        private string _vesselId;
        private string _managementId;
        private VesselManagementCompanyDetailViewModel _vesselManagementContractSetup;
        /// <summary>
        /// Cached lookup lists; null means not yet loaded, which is the condition that triggers a
        /// fetch.
        /// </summary>
        private List<Lookup> _countries;
        private List<Lookup> _currencies;

        #endregion Fields

        #region Properties

        public VesselManagementCompanyDetailViewModel VesselManagementContractSetup
        {
            get
            {
                return _vesselManagementContractSetup;
            }
            set
            {
                Set(() => VesselManagementContractSetup, ref _vesselManagementContractSetup, value);
            }
        }

        public List<Lookup> Countries
        {
            get
            {
                return _countries;
            }
            set
            {
                Set(() => Countries, ref _countries, value);
            }
        }

        public List<Lookup> Currencies
        {
            get
            {
                return _currencies;
            }
            set
            {
                Set(() => Currencies, ref _currencies, value);
            }
        }
        #endregion Properties

        #region Constructor

        public ManagementCompanyDetailsViewModel()
            : base("Company Details", "Company Details", null)
        {

        }

        #endregion Constructor

        #region Methods
        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; holding both "VesselId" and "ManagementId"
        /// keys. Any other parameter type makes the refresh do nothing, and a missing key makes the
        /// indexer throw KeyNotFoundException.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var managementParameter = parameter as Dictionary<string, object>;

            if (managementParameter != null)
            {
                _vesselId = Convert.ToString(managementParameter["VesselId"]);
                _managementId = Convert.ToString(managementParameter["ManagementId"]);

                await GetManagementDetails(_managementId);
                // Checks the property rather than the fetch result, so after a cancelled or empty
                // fetch, a setup from an earlier refresh still triggers the lookup load.
                if (VesselManagementContractSetup != null)
                {
                    await GetCompanyDetailsDropDowns();
                }
            }
        }
        private async Task GetCompanyDetailsDropDowns()
        {
            AddIsBusy();
            // Replaces the token created by the details load with a new one, which both lookup
            // calls share.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // Runs both lookups concurrently; each swallows its own cancellation, and the
                // outer catch covers a cancellation raised outside them.
                await Task.WhenAll(
                    GetCurrenciesDropdown(token),
                    GetCountriesDropdown(token)
                    );
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetCurrenciesDropdown(CancellationToken token)
        {
            try
            {
                // Fetches only while the cache is empty, so repeated refreshes reuse the first
                // list; assigning through the property raises change notification.
                if (_currencies == null) Currencies = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException) { }
        }

        private async Task GetCountriesDropdown(CancellationToken token)
        {
            try
            {
                // Same caching rule as the currencies lookup.
                if (_countries == null) Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, token);
            }
            catch (OperationCanceledException) { }
        }

        private async Task GetManagementDetails(string managementId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            // Stays null if the call is cancelled or returns nothing; in that case the current
            // VesselManagementContractSetup is left unchanged.
            VesselManagementCompanyDetail managementContract = null;
            try
            {
                managementContract = await VMService.DataService.VesselServiceCoreAPI.GetVesselManagementCompanyDetails(
                    managementId,
                    cancelToken
                    );
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (managementContract != null)
            {
                // Replaced with a new wrapper on each successful fetch.
                VesselManagementContractSetup = new VesselManagementCompanyDetailViewModel(managementContract, NavigationContext, false);
            }
        }


        /// <summary>
        /// Cleans up the contract wrapper and empties the cached lookups, so a later RefreshAsync
        /// fetches both lists again.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselManagementContractSetup != null)
            {
                VesselManagementContractSetup.Cleanup();
                VesselManagementContractSetup = null;
            }

            if (_countries != null)
            {
                _countries.Clear();
                _countries = null;
            }
            if (_currencies != null)
            {
                _currencies.Clear();
                _currencies = null;
            }
            base.Cleanup();
        }
        #endregion Methods
    }
}

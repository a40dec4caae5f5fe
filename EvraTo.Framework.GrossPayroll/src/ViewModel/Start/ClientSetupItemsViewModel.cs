/*
 * Drives the side list of client setups and its filter panel. The constructor builds one search
 * filter object that asks for vessel data, hooks the refresh-complete callback, and then creates
 * the side filter and issues the first refresh. Each page request sends the paging data together
 * with that filter to the gross payroll service and wraps every row in a view-model. After each
 * refresh, global settings are loaded once and cached. They decide whether every row's
 * multi-vessel flag is cleared, and they are copied onto the selected row. Picking a row
 * broadcasts its client identifier through the MvvmLight messenger. Applying the side filter
 * rewrites the status and search text into the same filter object and refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    /// <summary>
    /// View-Model for client setup item list.
    /// </summary>
    public class ClientSetupItemsViewModel : Common.Module.Patterns.ListDetailView.SideListViewModel<ClientSetUpResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// One filter instance is sent with every page request. GetStatusFilter and the
        /// apply-filter handler change it in place; it is never rebuilt.
        /// </summary>
        private ClientSetUpListFilter _searchFilter;

        /// <summary>
        /// Cached global settings, null until the first load after a refresh completes. While it is
        /// null, selecting a row neither sets the multi-vessel flag nor sends the client message.
        /// </summary>
        private GlobalSettings _globalSettingsMultiVessel;

        private ClientSetupFilterViewModel _sideFilter;

        #endregion Fields

        #region Properties

        /// <summary>
        /// The side filter.
        /// </summary>
        public ClientSetupFilterViewModel SideFilter
        {
            get { return _sideFilter; }
            set { Set(() => SideFilter, ref _sideFilter, value); }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initialises a new instance of the <see cref="ClientSetupItemsViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="title">The title of the view.</param>
        public ClientSetupItemsViewModel(INavigationContext context, string title) : base(context, title)
        {
            AutoPage = true;
            _searchFilter = new ClientSetUpListFilter();
            // Hooked up before InitialiseFilter, which issues the first Refresh, so the callback
            // is already in place for that initial load.
            OnRefreshComplete = OnClientSetupRefreshComplete;
            // Set before the first refresh, so every page request from the start asks for vessel
            // data.
            _searchFilter.IncludeVessel = true;
            InitialiseFilter();
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="ClientSetupItemsViewModel"/> class.
        /// Constructor for unit/Design tests.
        /// </summary>
        /// <remarks>Use for unit/Design tests ONLY</remarks>
        public ClientSetupItemsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Client Setup")
        {
            // Design-time sample filter and rows only; no service is called.
            if (IsInDesignMode)
            {
                SideFilter = new ClientSetupFilterViewModel(NavigationContext);
                SideFilter.IsSearchVisible = true;
                SideFilter.SearchText = "Coral meridian";
                GetItemsForDisplay();
            }
        }

        #endregion Constructor

        #region Commands

        /// <summary>
        /// Gets the items for a particular page.
        /// </summary>
        /// <param name="request">The paged request with the information, which page to get.</param>
        /// <param name="parameter">The object parameter.</param>
        /// <param name="token">The cancellation token.</param>
        /// <returns>A page of results</returns>
        protected override async Task<ScrollResult<List<ClientSetUpResponseViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Stays null when the request is cancelled, which then falls through to an empty page.
            PagedResponse<List<ClientSetUpResponse>> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetClientSetUpListPaged(new CorePagedRequest<ClientSetUpListFilter>(request, _searchFilter), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, a null list or zero rows all give the empty result. Otherwise the
            // paging figures from the response are passed through unchanged.
            if (result != null && result.Result != null && result.Result.Any())
            {
                return new ScrollResult<List<ClientSetUpResponseViewModel>>(result.Result.Select(x => new ClientSetUpResponseViewModel(x, NavigationContext, false)).ToList(), result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<ClientSetUpResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Fires if selected item changed.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // Both values are needed. Before the settings arrive, a selection change still reaches
            // the base class but sends no message and sets no flag.
            if (SelectedItem != null && _globalSettingsMultiVessel != null)
            {
                SelectedItem.IsAllowMultiVesselProcessing = _globalSettingsMultiVessel.IsAllowMultiVesselProcessing;
                // Receivers get the identifier only if they register with this exact token string.
                Messenger.Default.Send(SelectedItem.ClientIdentifier, "ClientIdUpdted");
            }

            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Function to set the selected client.
        /// </summary>
        /// <param name="clientIdentifier">The client identifier.</param>
        public void SetSelectedClient(string clientIdentifier)
        {
            if (Items != null)
            {
                // Matching uses string.Equals, which is ordinal and case-sensitive. With no match,
                // including a null argument, the first row is chosen. For example, "7" against
                // rows "1" and "2" selects the "1" row, while an empty list gives null and clears
                // the selection.
                var dataContext = Items.Any(x => !string.IsNullOrWhiteSpace(x.ClientIdentifier) && x.ClientIdentifier.Equals(clientIdentifier))
                              ? Items.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.ClientIdentifier) && x.ClientIdentifier.Equals(clientIdentifier))
                              : Items.FirstOrDefault();

                if (dataContext != null && _globalSettingsMultiVessel != null)
                {
                    // Set before the row becomes SelectedItem, so the flag is already present when
                    // selection handlers run.
                    dataContext.IsAllowMultiVesselProcessing = _globalSettingsMultiVessel.IsAllowMultiVesselProcessing;
                }

                SelectedItem = dataContext;
            }
        }

        #endregion Commands

        #region Functions

        /// <summary>
        /// Intias the Filter.
        /// </summary>
        private void InitialiseFilter()
        {
            // The side filter and its apply handler are created only once, so repeated calls do
            // not stack handlers. Refresh below still runs on every call.
            if (SideFilter == null)
            {
                SideFilter = new ClientSetupFilterViewModel(NavigationContext);
                GetStatusFilter();

                SideFilter.ApplyFilterAction += () =>
                {
                    GetStatusFilter();
                    // Status is re-read first, then the trimmed search text is stored, so the
                    // refresh below pages with both current values.
                    _searchFilter.SearchText = SideFilter.SearchText.Trim();
                    Refresh();
                };
            }

            Refresh();
        }

        /// <summary>
        /// Gets the status filter.
        /// </summary>
        private void GetStatusFilter()
        {
            if (SideFilter.Status != null && SideFilter.Status.Items != null)
            {
                // Looks for the group labelled "Status" among the filter's groups. If none exists,
                // IsActive keeps its previous value.
                var statusCollection = SideFilter.Status.Items.Where(x => x != null).Any(x => x.Label.Equals("Status"))
                                       ? SideFilter.Status.Items.Where(x => x != null && x.Label.Equals("Status")).FirstOrDefault() : null;

                if (statusCollection != null && statusCollection.Items != null && statusCollection.Items.Any())
                {
                    // IsActive is set only when some, but not all, options are checked. It becomes
                    // true when the first checked label equals the Active description. With two
                    // options, checking only Active gives true, checking only the other gives
                    // false, and checking both or neither gives null, meaning no status filter.
                    if (statusCollection.Items.Count() != statusCollection.Items.Where(x => x.IsChecked).Count() && statusCollection.Items.Any(x => x.IsChecked))
                    {
                        _searchFilter.IsActive = statusCollection.Items.FirstOrDefault(x => x.IsChecked) != null && statusCollection.Items.FirstOrDefault(x => x.IsChecked).Label == ClientSetupStatus.Active.GetDescription();
                    }
                    else
                    {
                        _searchFilter.IsActive = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets hard coded for UI design and development.
        /// </summary>
        private void GetItemsForDisplay()
        {
            // Hard-coded sample rows used only by the design-time constructor.
            List<ClientSetUpResponseViewModel> dataContext = new List<ClientSetUpResponseViewModel>()
            {
                new ClientSetUpResponseViewModel(new ClientSetUpResponse()
                {
                   ClientIdentifier  = "1",
                   ClientName = "Northwind Mariner",
                   IsActive = true,
                   VesselName="Northwind Mariner"
                }, NavigationContext),
                new ClientSetUpResponseViewModel(new ClientSetUpResponse()
                {
                   ClientIdentifier  = "2",
                   ClientName = "BLUEWATER HOLDINGS CO",
                   IsActive = true,
                   VesselName="Coral Meridian"
                }, NavigationContext),
                new ClientSetUpResponseViewModel(new ClientSetUpResponse()
                {
                   ClientIdentifier  = "1",
                   ClientName = "OCEANIC CARGO CORP",
                   IsActive = true,
                   VesselName="SILVER GULL - 1001"
                }, NavigationContext),
                new ClientSetUpResponseViewModel(new ClientSetUpResponse()
                {
                   ClientIdentifier  = "2",
                   ClientName = "Chief Officer Engineer",
                   IsActive = false,
                   VesselName="Example Cruise Lines"
                }, NavigationContext),
                new ClientSetUpResponseViewModel(new ClientSetUpResponse()
                {
                   ClientIdentifier  = "1",
                   ClientName = "Harborline  Group",
                   IsActive = true,
                   VesselName="EASTERN PEARL"
                }, NavigationContext),
                new ClientSetUpResponseViewModel(new ClientSetUpResponse()
                {
                   ClientIdentifier  = "2",
                   ClientName = "Jane Doe",
                   IsActive = false,
                   VesselName="Harborline Group"
                }, NavigationContext),
                new ClientSetUpResponseViewModel(new ClientSetUpResponse()
                {
                   ClientIdentifier  = "1",
                   ClientName = "Buenos Aires",
                   IsActive = true,
                   VesselName="Harborline Group"
                }, NavigationContext),
                new ClientSetUpResponseViewModel(new ClientSetUpResponse()
                {
                   ClientIdentifier  = "2",
                  ClientName = "Example Cruise Lines",
                   IsActive = false,
                   VesselName="Harborline Group"
                }, NavigationContext),
                new ClientSetUpResponseViewModel(new ClientSetUpResponse()
                {
                   ClientIdentifier  = "2",
                   ClientName = "4th Engineer",
                   IsActive = false,
                   VesselName="Harborline Group"
                }, NavigationContext),
            };

            AddRange(dataContext);
            // The first sample row is selected, so the detail view has something to show.
            SelectedItem = Items.FirstOrDefault();
        }

        /// <summary>
        /// Fires when the items are refreshed.
        /// </summary>
        private void OnClientSetupRefreshComplete()
        {
            // Not awaited, so settings are applied after the refresh callback has already
            // returned.
            var task = InitialiseGlobalSettings();
        }

        /// <summary>
        /// Async function to initialise Global Settings.
        /// </summary>
        private async Task InitialiseGlobalSettings()
        {
            // Fetched at most once while it succeeds. A cancelled or null result leaves it null,
            // so the next completed refresh tries again.
            if (_globalSettingsMultiVessel == null)
            {
                AddIsBusy();
                try
                {
                    _globalSettingsMultiVessel = await VMService.UserSessionData.GetGlobalSettings();
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // When multi-vessel processing is off, every row currently in Items has IsMultiVessel
            // cleared after each refresh, including rows added by later pages.
            if (_globalSettingsMultiVessel != null && !_globalSettingsMultiVessel.IsAllowMultiVesselProcessing)
            {
                if (Items != null && Items.Any())
                {
                    foreach (var item in Items)
                    {
                        item.IsMultiVessel = false;
                    }
                }
            }

            // A row may have been selected before the settings arrived, so the flag is applied to
            // it here.
            if (SelectedItem != null && _globalSettingsMultiVessel != null)
            {
                SelectedItem.IsAllowMultiVesselProcessing = _globalSettingsMultiVessel.IsAllowMultiVesselProcessing;
            }
        }

        #endregion Functions

        #region Cleanup

        /// <summary>
        /// The clean up procedures will stop all background activities and remove object references.
        /// </summary>
        public override void Cleanup()
        {
            // Drops the shared filter object and cleans up the side filter along with its apply
            // handler.
            _searchFilter = null;

            if (SideFilter != null)
            {
                SideFilter.Cleanup();
                SideFilter = null;
            }
        }

        #endregion Cleanup
    }
}

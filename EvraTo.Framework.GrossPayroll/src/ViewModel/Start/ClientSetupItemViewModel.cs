/*
 * Shows the detail panel for one client setup entry picked in the list. Refresh receives the
 * selected row's view-model, clears the navigation context's dirty flag and starts a header lookup
 * from the gross payroll service without waiting for it. When the lookup returns data, the header
 * values are copied onto that same row object, and only then does the base refresh run with it.
 * The tab set is built once in InitialiseItems, with the details tab selected first. Cleanup
 * releases the held client detail before the base cleanup runs.
 */
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    /// <summary>
    /// ViewModel for Client setup item.
    /// </summary>
    public class ClientSetupItemViewModel : Common.Module.Patterns.ListDetailView.DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Holds the object passed to Refresh itself, not a copy, so the header values written
        /// later by GetClientHeaderDetail land on that same instance.
        /// </summary>
        private ClientSetUpResponseViewModel _clientDetail;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the client detail.
        /// </summary>
        public ClientSetUpResponseViewModel ClientDetail
        {
            get
            {
                return _clientDetail;
            }

            set
            {
                Set(() => ClientDetail, ref _clientDetail, value);
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initialises a new instance of the <see cref="ClientSetupItemViewModel" /> class.
        /// </summary>
        public ClientSetupItemViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="ClientSetupItemViewModel" /> class.
        /// Constructor for unit/Design tests.
        /// </summary>
        /// <remarks>Use for unit/Design tests ONLY</remarks>
        public ClientSetupItemViewModel() : base(NavigationContext.DesignContext())
        {
            // Gives the designer a filled-in header without any service call; at run time this
            // constructor leaves ClientDetail unset.
            if (IsInDesignMode)
            {
                ClientDetail = new ClientSetUpResponseViewModel(new ClientSetUpResponse()
                {
                    IsActive = false,
                    VesselName = "NORTHWIND MARINER",
                    AccountingCompanyName = "0001 - ORION",
                    FrequencyDescription = "Monthly (1/30)",
                    IsVesselITF = true
                }, NavigationContext, false);
            }
        }
        #endregion Constructor

        #region Refresh

        /// <summary>
        /// Refreshes the specified ad hoc data.
        /// </summary>
        /// <param name="parameter">The object parameter.</param>
        public override void Refresh(object parameter)
        {
            // Resets the context's dirty flag before the next client is shown, so changes tracked
            // for the previous client do not carry over.
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            // A parameter of any other type, or null, leaves ClientDetail null, and then no header
            // lookup is started.
            ClientDetail = parameter as ClientSetUpResponseViewModel;

            if (ClientDetail != null)
            {
                // The task is not awaited, so Refresh returns at once and the header fields and
                // base refresh follow later when the service answers.
                var task = GetClientHeaderDetail(ClientDetail.ClientIdentifier);
            }
        }

        /// <summary>
        /// Function to initialise the Items Collection Manager.
        /// </summary>
        /// <returns> The INavigation Child collection.</returns>
        protected override INavigationChildCollection InitialiseItems()
        {
            // The array order is the tab order on screen; the details tab is marked selected so it
            // opens first.
            return new Common.Module.Patterns.Tabs.TabCollectionViewModel(NavigationContext,
                new Common.Module.Patterns.Tabs.TabItemViewModel[]
                {
                    new ClientSetupDetailsTabViewModel(NavigationContext)
                    {
                        IsSelected = true,
                    },
                    new ClientSetupMappedVesselTabViewModel(NavigationContext),
                    new AccountMappedTabViewModel(NavigationContext),
                    new ContributionsDetailsTabViewModel(NavigationContext),
                    new LeaveManagementDetailsTabViewModel(NavigationContext),
                    new ClientSetupAuditLogTabViewModel(NavigationContext)
                });
        }

        /// <summary>
        /// To get client header details.
        /// </summary>
        /// <param name="clientId">The client Id.</param>
        private async Task GetClientHeaderDetail(string clientId)
        {
            // A blank or null identifier skips the lookup entirely, and then base.Refresh is not
            // reached for this call.
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                // Swaps in a fresh token for this request; that token is what the service call
                // below observes for cancellation.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                ClientSetUpResponse clientEntity = null;

                // Paired with RemoveIsBusy in the finally block, so the busy state is released
                // even when the call is cancelled or throws.
                AddIsBusy();
                try
                {
                    PayrollClientHeaderRequest request = new PayrollClientHeaderRequest()
                    {
                        ClientId = clientId
                    };

                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, token);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Stays null when the request was cancelled, in which case nothing is copied and
                // the base refresh is skipped. Fields are assigned one by one onto the existing
                // object rather than replacing it. Note that IsMultiVessel from the response goes
                // into CanUserAddMultipleVessel.
                if (clientEntity != null)
                {
                    ClientDetail.AccountingCompanyId = clientEntity.AccountingCompanyId;
                    ClientDetail.AccountingCompanyName = clientEntity.AccountingCompanyName;
                    ClientDetail.FrequencyIdentifier = clientEntity.FrequencyIdentifier;
                    ClientDetail.FrequencyDescription = clientEntity.FrequencyDescription;
                    ClientDetail.IsVesselITF = clientEntity.IsVesselITF;
                    ClientDetail.CanUserAddMultipleVessel = clientEntity.IsMultiVessel;
                    ClientDetail.IsTimesheetApplicable = clientEntity.IsTimesheetApplicable;
                    ClientDetail.ClientStartDate = clientEntity.ClientStartDate;
                    ClientDetail.ClientEndDate = clientEntity.ClientEndDate;
                    ClientDetail.VesselManagmentId = clientEntity.VesselManagmentId;
                    ClientDetail.VesselIdentifier = clientEntity.VesselIdentifier;
                    // Runs only after the header values are merged, so the base refresh is handed
                    // the completed detail.
                    base.Refresh(ClientDetail);
                }
            }
        }
        #endregion Refresh

        #region Cleanup

        /// <summary>
        /// The clean up procedures will stop all background activities and remove object references.
        /// </summary>
        public override void Cleanup()
        {
            // The detail is cleaned up and released before the base cleanup runs.
            if (ClientDetail != null)
            {
                ClientDetail.Cleanup();
                ClientDetail = null;
            }

            base.Cleanup();
        }

        #endregion Cleanup
    }
}

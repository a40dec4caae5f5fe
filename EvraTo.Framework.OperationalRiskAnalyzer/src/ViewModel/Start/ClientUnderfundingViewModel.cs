/*
 * Loads the underfunding detail rows for one client and exposes them as an observable list for
 * binding. RefreshAsync turns the navigation parameter into a string, asks the accounts service
 * for matching rows and replaces the list's contents while a busy counter is held. Cleanup
 * releases the list and leaves it null, so RefreshAsync must not run after Cleanup.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Start
{
    public class ClientUnderfundingViewModel : BaseNavigationViewModel
    {
        #region Properties

        private SpecialisedObservableCollection<ClientUnderfundingDetail> _clientUnderfundingDetailList;
        public SpecialisedObservableCollection<ClientUnderfundingDetail> ClientUnderfundingDetailList { get => _clientUnderfundingDetailList; set => Set(() => ClientUnderfundingDetailList, ref _clientUnderfundingDetailList, value); }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Both labels get the same text, and the list is created here so that RefreshAsync can
        /// clear it without a null check.
        /// </summary>
        public ClientUnderfundingViewModel() : base("Client Underfunding", "Client Underfunding", null)
        {
            ClientUnderfundingDetailList = new SpecialisedObservableCollection<ClientUnderfundingDetail>();
        }

        #endregion Constructor

        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter leaves the list and the busy indicator untouched.
            if (parameter != null)
            {
                AddIsBusy();
                // If the call is cancelled, the catch below swallows it before Clear runs, so the
                // previous rows stay. Any other exception reaches the caller only after
                // RemoveIsBusy has run.
                try
                {
                    // Rows from this call replace whatever the list already holds.
                    var clientUnderfundingDetailList = await VMService.DataService.AccountsServiceCoreAPI.GetClientUnderfundingDetail(parameter.ToString());
                    ClientUnderfundingDetailList.Clear();
                    // A null or empty result leaves the list empty after the Clear above.
                    if (clientUnderfundingDetailList != null && clientUnderfundingDetailList.Any())
                    {
                        ClientUnderfundingDetailList.AddRange(clientUnderfundingDetailList);
                    }
                }
                catch (System.OperationCanceledException)
                {

                }
                finally
                {
                    // Balances the AddIsBusy above on every path through the try block.
                    RemoveIsBusy();
                }
            }
        }

        public override void Cleanup()
        {
            if (ClientUnderfundingDetailList != null)
            {
                ClientUnderfundingDetailList.Cleanup();
                // Nulling the list after its own Cleanup means a second Cleanup call skips this
                // block.
                ClientUnderfundingDetailList = null;
            }
            base.Cleanup();
        }
    }
}

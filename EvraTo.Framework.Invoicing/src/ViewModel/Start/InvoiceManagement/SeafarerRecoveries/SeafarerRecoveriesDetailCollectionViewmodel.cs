/*
 * Shows an editable list of seafarer recovery consume lines, each wrapped in a detail view model
 * that carries the shared text. The list is first filled from the lines passed to the constructor,
 * and can later be reloaded from the finance API for the seafarer id given through
 * SetSeafarerDetails, so that method must run before RefreshItems. Every collection change calls
 * the owner's command-refresh and header-total callbacks, which Cleanup detaches.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    public class SeafarerRecoveriesDetailCollectionViewModel : BaseEditableCollection<ViewModel.Start.InvoiceManagement.EntityInvoice.SeafarerRecoveriesDetailWrapperViewModel>
    {
        private Action _raisedCommandChanges;
        private Action _calculateHeaderAmounts;
        private string _indId;
        private string _text;

        public SeafarerRecoveriesDetailCollectionViewModel(INavigationContext navigationContext, string text, Action raisedCommandChanges , List<SeafarerRecoveryDetailsForConsumeResponse> seafarerRecoveryConsumeLines, Action calculateHeaderAmounts) : base(navigationContext)
        {
            // The callbacks are stored before AddRange so that any collection-change notification
            // raised while loading the initial lines already reaches them.
            _raisedCommandChanges = raisedCommandChanges;
            _calculateHeaderAmounts = calculateHeaderAmounts;
            _text = text;
            AddRange(new SpecialisedObservableCollection<ViewModel.Start.InvoiceManagement.EntityInvoice.SeafarerRecoveriesDetailWrapperViewModel>(seafarerRecoveryConsumeLines.Select(vm => new ViewModel.Start.InvoiceManagement.EntityInvoice.SeafarerRecoveriesDetailWrapperViewModel(vm, NavigationContext, _text))));
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            List<EvraTo.Framework.Common.Model.Finance.SeafarerRecoveryDetailsForConsumeResponse> data = null;
            AddIsBusy();
            try
            {
                // Uses the id stored by SetSeafarerDetails; if it was never called, _indId is
                // still null when passed to the API.
                data = await VMService.DataService.SSFinanceAPI.GetSeafarerRecoveryDetailsForConsume(_indId, null, token);
            }
            catch (OperationCanceledException)
            {
                //do nothing as this is normal
            }
            finally
            {
                // Runs in finally so the busy count stays balanced whether the call succeeds, is
                // cancelled or throws.
                RemoveIsBusy();
            }

            // After a cancellation data stays null, and an empty result adds nothing, so in both
            // cases the items are left as they were.
            if (data is not null)
            {
                if (data.Any())
                {
                    AddRange(data.Select(x => new ViewModel.Start.InvoiceManagement.EntityInvoice.SeafarerRecoveriesDetailWrapperViewModel(x, NavigationContext, _text)).ToList());
                }
            }
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The owner's callbacks run before the base raises the change, so command states and
            // header totals are updated first.
            _raisedCommandChanges?.Invoke();
            _calculateHeaderAmounts?.Invoke();
            base.OnCollectionChanged(e);
        }
        public void SetSeafarerDetails(string indId)
        {
            _indId = indId;
        }
        public override void Cleanup()
        {
            // Dropping the callbacks means later collection changes no longer call back into the
            // owner.
            _raisedCommandChanges = null;
            _calculateHeaderAmounts = null;
            base.Cleanup();
        }
    }
}

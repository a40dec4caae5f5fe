/*
 * Drives a side panel that shows the detail lines of one sales invoice. When the base class hands
 * Refresh an entity with a non-blank InvoiceId, a new line collection is built for that invoice
 * and loaded asynchronously while a busy flag is held. Reset empties the current lines, and
 * Cleanup releases the collection before the base cleanup runs.
 */
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.Accounts;

using System.Runtime.CompilerServices;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class MasterInvoiceSideDetailsViewModel
        : BaseDetailsViewModel<SalesInvoiceSearchDetailViewModel>
    {
        private InvoiceDetailLinesCollectionViewModel _masterInvoiceDetails;

        public InvoiceDetailLinesCollectionViewModel MasterInvoiceDetails
        {
            get { return _masterInvoiceDetails; }
            set { Set(() => MasterInvoiceDetails, ref _masterInvoiceDetails, value); }
        }

        public MasterInvoiceSideDetailsViewModel(
            INavigationContext context, bool isDetailVisible)
            : base(context)
        {

            IsVisible = isDetailVisible;
        }

        /// <summary>
        /// If the entity is null or its InvoiceId is blank, the previous MasterInvoiceDetails is
        /// left as it is. A cancelled load is swallowed, and RemoveIsBusy runs in finally so every
        /// AddIsBusy is paired with a removal even if the load throws.
        /// </summary>
        protected override async Task Refresh(SalesInvoiceSearchDetailViewModel entity, System.Threading.CancellationToken token)
        {
            if (entity != null && !string.IsNullOrWhiteSpace(entity.InvoiceId))
            {
                MasterInvoiceDetails = new InvoiceDetailLinesCollectionViewModel(NavigationContext, entity.InvoiceId);
                AddIsBusy();

                try
                {
                    await MasterInvoiceDetails.RefreshAsync();
                }
                catch (System.OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Each line is cleaned up before it is removed. The collection object itself is kept for
        /// reuse.
        /// </summary>
        protected override void Reset()
        {
            if (MasterInvoiceDetails != null && MasterInvoiceDetails.Any())
            {
                MasterInvoiceDetails.CleanupItems();
                MasterInvoiceDetails.Clear();
            }
        }

        /// <summary>
        /// Cleans up and empties the collection, then drops the reference before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_masterInvoiceDetails != null)
            {
                _masterInvoiceDetails.Cleanup();
                _masterInvoiceDetails.Clear();
                _masterInvoiceDetails = null;
            }

            base.Cleanup();
        }
    }
}

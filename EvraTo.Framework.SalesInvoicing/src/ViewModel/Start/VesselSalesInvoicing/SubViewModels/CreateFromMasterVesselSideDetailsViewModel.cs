/*
 * Shows the details of a master vessel sales invoice picked from a search, so that a new invoice
 * can be created from it. The constructor copies company, chart, currency and credit-note settings
 * out of the input dictionary. On each Refresh the previous wrapper is cleaned up and the invoice
 * is fetched by id with ExcludeAux false. The result is wrapped in a
 * VesselSalesInvoiceHeaderWrapperViewModel flagged CreateFromMaster, and the wrapper's service
 * data is loaded. Reset empties the wrapper entity's detail lines, and Cleanup disposes of the
 * wrapper and drops it.
 */
#region References

using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Text;

using EvraTo.Contracts.DtoClasses.VessInvoiceHeaderTemporaryMainTypes;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.CreateSalesInvoice;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.Common.Model.Finance;
using GalaSoft.MvvmLight.Messaging;
#endregion

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels
{
    public class CreateFromMasterVesselSideDetailsViewModel : BaseDetailsViewModel<SalesInvoiceSearchDetailViewModel>
    {
        private VesselSalesInvoiceHeaderWrapperViewModel _masterInvoiceDetails;
        private string _coyId;
        private string _chartHeaderId;
        private string _supplierCompanyName;
        private string _baseCurrency;
        private string _localCurrency;
        /// <summary>
        /// Taken from the "IsCreditNote" entry. Refresh reads it with .Value when it builds the
        /// wrapper.
        /// </summary>
        private bool? _isCreaditNote;

        public VesselSalesInvoiceHeaderWrapperViewModel MasterInvoiceDetails
        {
            get { return _masterInvoiceDetails; }
            set { Set(() => MasterInvoiceDetails, ref _masterInvoiceDetails, value); }
        }

        public CreateFromMasterVesselSideDetailsViewModel(INavigationContext context, bool isDetailVisible, Dictionary<string, object> inputParameter)
            : base(context)
        {
            IsVisible = isDetailVisible;
            // Every key must be in the dictionary, or the indexer throws KeyNotFoundException. A
            // value of another type throws InvalidCastException. A null value passes through as
            // null.
            _coyId = (string)inputParameter["AccountingCompanyId"];
            _chartHeaderId = (string)inputParameter["ChartHeaderId"];
            _supplierCompanyName = (string)inputParameter["AccountingCompanyName"];
            _baseCurrency = (string)inputParameter["BaseCurrency"];
            _localCurrency = (string)inputParameter["LocalCurrency"];
            _isCreaditNote = (bool?)inputParameter["IsCreditNote"];
        }

        /// <summary>
        /// Leaves every setting null.
        /// </summary>
        public CreateFromMasterVesselSideDetailsViewModel()
        { }

        protected override async Task Refresh(SalesInvoiceSearchDetailViewModel entity, System.Threading.CancellationToken token)
        {
            // The old wrapper is cleaned up first but stays assigned until a non-null result
            // replaces it.
            if ((MasterInvoiceDetails != null))
            {
                MasterInvoiceDetails.Cleanup();
            }

            VessInvoiceHeaderTemporaryMain result = null;
            AddIsBusy();

            try
            {
                // A cancelled request is swallowed and leaves result null, so no new wrapper is
                // built. Other exceptions propagate after the finally block.
                result = await VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesInvoiceById(new GetVesselSalesInvoiceByIdRequest { InvoiceHeaderId = entity.InvoiceId, ExcludeAux = false }, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                // Runs in finally, so the busy count set by AddIsBusy is released on success,
                // cancellation and failure alike.
                RemoveIsBusy();
            }

            if (result != null)
            {
                MasterInvoiceDetails = new VesselSalesInvoiceHeaderWrapperViewModel(new VesselSalesInvoiceHeaderWrapperParameters
                {
                    Context = NavigationContext,
                    Entity = result,
                    BaseCurrency = _baseCurrency,
                    ChartHeaderId = _chartHeaderId,
                    SupplierCoyId = _coyId,
                    SupplierCompanyName = _supplierCompanyName,
                    IsCreditNote = _isCreaditNote.Value,
                    LocalCurrency = _localCurrency,
                    CreateFromMaster = true,
                });
                // Awaited, so Refresh completes only after the new wrapper has loaded its service
                // data.
                await MasterInvoiceDetails.GetAllServiceData();
            }
        }

        protected override void Reset()
        {
            // Clears the detail collection in place on the entity the wrapper holds. The header
            // and the wrapper are kept.
            if ((MasterInvoiceDetails != null && MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries != null))
            {
                MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries.Clear();
            }
        }

        public override void Cleanup()
        {
            if ((MasterInvoiceDetails != null))
            {
                MasterInvoiceDetails.Cleanup();
                // Set to null after cleanup, so later Refresh, Reset or Cleanup calls skip the
                // disposed wrapper.
                MasterInvoiceDetails = null;
            }
            base.Cleanup();
        }
    }
}

/*
 * Hosts the vessel invoice operations screen as a list-detail pair, with a side list of start
 * items and a detail view that both share the navigation context. It also listens on the default
 * messenger, under the token "IssueInvoiceGeometry", for a string response id. When one arrives,
 * it stores the id and subscribes to queue responses from the notification service. It
 * unsubscribes once a response carrying that id comes back. Cleanup removes the messenger
 * registration.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing
{
    public class VesselInvoiceOperationNavigationViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        private string _responseId;
        public VesselInvoiceOperationNavigationViewModel()
        : base("Invoice Operations", "Invoice Operations", new ResourceIcon("InvoiceManagementGeometry"))
        {
            Messenger.Default.Register<string>(this, "IssueInvoiceGeometry", RegisterQueueresponse);
        }

        private void RegisterQueueresponse(string responseId)
        {
            // Only the latest id is kept, so a response matching an earlier id no longer ends the
            // subscription.
            _responseId = responseId;
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += new System.EventHandler<CustomQueueResponse>(OnQueueResponseReceived);
        }

        private void OnQueueResponseReceived(object sender, CustomQueueResponse queueResponse)
        {
          if (queueResponse.ResponseId == _responseId)
            {
                // Removing with a freshly built delegate works because delegates compare equal by
                // target and method. Responses with other ids leave the subscription in place.
                ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= new System.EventHandler<CustomQueueResponse>(OnQueueResponseReceived);
            }

        }

        protected override INavigationChild CreateDetail()
        {
            return new VesselInvoiceOperationStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new VesselInvoiceOperationStartItemsViewModel(NavigationContext);
        }

        protected override void Refresh(object parameter)
        {
            SalesInvoicingAccountingCompanyPreviewViewModel param = parameter as SalesInvoicingAccountingCompanyPreviewViewModel;
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "IssueInvoiceGeometry", RegisterQueueresponse);
            base.Cleanup();
        }
    }
}

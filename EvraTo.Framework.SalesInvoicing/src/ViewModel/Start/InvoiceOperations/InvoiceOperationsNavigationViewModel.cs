/*
 * Sets up the invoice operations list/detail screen, pairing a side list of start items with a
 * start-item detail view that both use the shared navigation context. It also listens on the
 * default messenger for string messages under the "IssueInvoiceGeometry" token. On each message it
 * stores the id and subscribes to the notification service's queue responses, then unsubscribes
 * when a response carrying the stored id arrives. Cleanup removes the messenger registration
 * before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations
{
    public class InvoiceOperationsNavigationViewModel : ListDetailViewModel<SalesInvoicingAccountingCompanyPreviewViewModel>
    {
        /// <summary>
        /// Id of the queue response being awaited; each new message overwrites it, so only the
        /// latest id is matched.
        /// </summary>
        private string _responseId;
        public InvoiceOperationsNavigationViewModel()
            : base("Invoice Operations", "Invoice Operations", new ResourceIcon("InvoiceManagementGeometry"))
        {
            Messenger.Default.Register<string>(this, "IssueInvoiceGeometry", RegisterQueueresponse);
            
        
        }

        private void RegisterQueueresponse(string responseId)
        {
            _responseId = responseId;
            // The subscription stays in place until a response with the stored id arrives.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += OnQueueResponseReceived;


        }

        private void OnQueueResponseReceived(object sender, Common.Model.CustomQueueResponse queueResponse)
        {
            // Responses carrying any other id are ignored and leave the subscription attached.
            if (queueResponse.ResponseId == _responseId)
            {
                ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= OnQueueResponseReceived;
            }
        }

        protected override INavigationChild CreateDetail()
        {
            return new InvoiceOperationsStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new StartItemsViewModel(NavigationContext);
        }

        protected override void Refresh(object parameter)
        {
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // Removes the registration made in the constructor so the messenger stops calling this
            // instance.
            Messenger.Default.Unregister<string>(this, "IssueInvoiceGeometry", RegisterQueueresponse);
            base.Cleanup();
        }

    }
}

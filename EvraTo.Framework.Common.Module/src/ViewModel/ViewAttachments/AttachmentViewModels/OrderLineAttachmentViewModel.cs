namespace EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels
{
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary> The OrderLine Attachment ViewModel. </summary>
    public class OrderLineAttachmentViewModel : BaseViewModel
    {
        /// <summary> backing for order line. </summary>
        private GoodReceiptDetailResponseViewModel _orderLine;

        /// <summary> Wraps the order line whose attachments are shown. </summary>
        public OrderLineAttachmentViewModel(INavigationContext context, GoodReceiptDetailResponseViewModel orderLine)
            : base(context)
        {
            _orderLine = orderLine;
        }

        /// <summary> property for order line. </summary>
        public GoodReceiptDetailResponseViewModel OrderLine
        {
            get
            {
                return this._orderLine;
            }
            set
            {
                this.Set(() => this.OrderLine, ref this._orderLine, value);
            }
        }
    }
}

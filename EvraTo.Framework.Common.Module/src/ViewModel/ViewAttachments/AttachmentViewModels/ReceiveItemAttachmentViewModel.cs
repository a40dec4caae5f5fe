namespace EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels
{
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary> The receive item attachment viewmodel. </summary>
    public class ReceiveItemAttachmentViewModel : BaseViewModel
    {
        /// <summary> The backing for receive Item viewmodel. </summary>
        private ReceiveItemDetailViewModel _receiveItem;

        /// <summary> The attachment template of the given received item. </summary>
        public ReceiveItemAttachmentViewModel(EvraTo.Framework.Common.Services.INavigationContext context, ReceiveItemDetailViewModel receiveItem)
            : base(context)
        {
            this._receiveItem = receiveItem;
        }

        /// <summary> The property for receive item viewmodel. </summary>
        public ReceiveItemDetailViewModel ReceiveItem
        {
            get
            {
                return this._receiveItem;
            }
            set
            {
                this.Set(() => this.ReceiveItem, ref this._receiveItem, value);
            }
        }
    }
}

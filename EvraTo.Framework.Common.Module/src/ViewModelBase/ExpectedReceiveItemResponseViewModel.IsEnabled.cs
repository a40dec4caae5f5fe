namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ExpectedReceiveItemResponseViewModel
    {
        private bool _isEnabled = true;

        /// <summary>
        /// Whether the row may still be chosen; false once it has been added.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }
    }
}

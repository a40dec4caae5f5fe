/*
 * Wraps a PartDetail for binding and adds BarcodeText, a value kept on this view model rather than
 * on the wrapped part.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen wrapper over a PartDetail, with the barcode text shown beside the part.
    /// </summary>
    public class PartDetailViewModel : BaseEntityWrapper<PartDetail>
    {
        /// <summary>
        /// Held only here, so it is not written into the PartDetail entity.
        /// </summary>
        private string _barcodeText;

        public PartDetailViewModel(PartDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Starts from a new empty PartDetail; unlike the other constructor it passes true as the
        /// first flag.
        /// </summary>
        public PartDetailViewModel(INavigationContext context)
            : base(new PartDetail(), context, true, true, true)
        {
        }

        public string BarcodeText
        {
            get { return _barcodeText; }
            set { Set(() => BarcodeText, ref _barcodeText, value); }
        }
    }
}

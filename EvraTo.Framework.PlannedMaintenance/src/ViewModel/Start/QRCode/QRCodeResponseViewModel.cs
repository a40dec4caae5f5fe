/*
 * Generic wrapper that pairs a view model entity with a flag recording whether a QR code was
 * generated. Both properties raise change notifications through Set.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.QRCode
{
    public class QRCodeResponseViewModel<T> : BaseViewModel where T : BaseViewModel
    {
        private T _entity;
        private bool _isQrCodeGenerated;

        public T Entity
        {
            get
            {
                return _entity;
            }
            set
            {
                Set(() => this.Entity, ref _entity, value);
            }
        }

        public bool IsQrCodeGenerated
        {
            get
            {
                return _isQrCodeGenerated;
            }
            set
            {
                Set(() => this.IsQrCodeGenerated, ref _isQrCodeGenerated, value);
            }
        }

        public QRCodeResponseViewModel(T entity, INavigationContext context) : base(context)
        {
            // Assigns the field directly, so no change notification is raised during construction.
            _entity = entity;
        }

        public QRCodeResponseViewModel(INavigationContext context) : base(context)
        {
        }

        public QRCodeResponseViewModel()
        {
        }

        public override void Cleanup()
        {
            // The entity is cleaned up before being cleared, and clearing it through the property
            // raises a notification.
            if (Entity != null)
            {
                Entity.Cleanup();
                Entity = null;
            }
            base.Cleanup();
        }
    }
}

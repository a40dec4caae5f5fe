/*
 * Hosts the pending certificate dialog as a pair of tabs, one for spares and one for services. In
 * design mode the tabs are built against a design-time navigation context so the designer has
 * content. At runtime the tabs are built on Refresh, and the parameter is forwarded to them.
 * Cleanup releases the tabs before the base cleanup runs.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.PendingCertificate
{
    using System.Linq;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Threading;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Models;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.PendingCertificate;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Services;

    public class ViewPendingCertificateDialogViewModel : BaseNavigationViewModel
    {
        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get
            {
                return this._items;
            }
            private set
            {
                // Set raises property-changed, so the view rebinds whenever Refresh replaces the
                // collection.
                Set(() => this.Items, ref this._items, value);
            }
        }

        public ViewPendingCertificateDialogViewModel()
            : base("Pending Certificates", "Pending Certificates", null)
        {
            if (this.IsInDesignMode)
            {
                INavigationContext navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                this.Items = new TabCollectionViewModel(navigationContext, new PendingCertificateSpareTabViewModel(navigationContext), new PendingCertificateServiceTabViewModel(navigationContext));
            }
        }

        protected override void Refresh(object parameter)
        {
            // Each refresh builds a new collection with fresh tab instances rather than reusing
            // the existing ones.
            this.Items = new TabCollectionViewModel(NavigationContext, true, new PendingCertificateSpareTabViewModel(NavigationContext), new PendingCertificateServiceTabViewModel(NavigationContext));
            if (this.Items != null && this.Items.Any())
            {
                this.Items.Refresh(parameter);
            }
        }

        public override void Cleanup()
        {
            if (_items != null)
            {
                // Child tabs are cleaned up first, and the field is cleared directly, so no
                // property-changed event is raised during cleanup.
                this._items.Cleanup();
                this._items = null;
            }
            base.Cleanup();
        }
    }
}

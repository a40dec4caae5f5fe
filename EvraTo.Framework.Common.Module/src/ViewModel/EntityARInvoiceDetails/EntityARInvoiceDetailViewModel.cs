/*
 * Hosts the three tabs of a receivable invoice detail view: details, memo and audit. The details
 * tab decides whether the memo tab shows. The memo tab starts hidden, and after each header load
 * the details tab calls SetMemoTabVisibilty with whether the header has an id. The memo tab is
 * kept in a field for that callback and is cleaned before the base cleanup.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityARInvoiceDetails
{
    public partial class EntityARInvoiceDetailViewModel : DetailViewModel
    {
        private EntityARInvoiceMemoTabViewModel _entityARInvoiceMemoTabViewModel;

        public EntityARInvoiceDetailViewModel()
        {
        }

        public EntityARInvoiceDetailViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        protected override INavigationChildCollection InitialiseItems()
        {
            // Kept in a field so SetMemoTabVisibilty can reach it; hidden until a load reports a
            // header id.
            _entityARInvoiceMemoTabViewModel = new EntityARInvoiceMemoTabViewModel(NavigationContext) { IsVisible = false };
            if (IsInDesignMode)
            {

                // Design mode uses the parameterless tab constructors, which fill sample data and
                // take no callback.
                return new TabCollectionViewModel(NavigationContext,
                    new EntityARInvoiceDetailTabViewModel(),
                    new EntityARInvoiceMemoTabViewModel(),
                    new EntityARInvoiceAuditTabViewModel());
            }
            else
                return new TabCollectionViewModel(NavigationContext,
                    new EntityARInvoiceDetailTabViewModel(NavigationContext, new Action<bool>(SetMemoTabVisibilty)),
                    _entityARInvoiceMemoTabViewModel,
                    new EntityARInvoiceAuditTabViewModel(NavigationContext));
        }

        /// <summary>
        /// Ignored after Cleanup has cleared the memo tab field.
        /// </summary>
        private void SetMemoTabVisibilty(bool isVisible)
        {
            if (_entityARInvoiceMemoTabViewModel != null)
            {
                _entityARInvoiceMemoTabViewModel.IsVisible = isVisible;
            }

        }

        public override void Cleanup()
        {
            if (_entityARInvoiceMemoTabViewModel != null)
            {
                _entityARInvoiceMemoTabViewModel.Cleanup();
                _entityARInvoiceMemoTabViewModel = null;
            }
            base.Cleanup();
        }
    }
}

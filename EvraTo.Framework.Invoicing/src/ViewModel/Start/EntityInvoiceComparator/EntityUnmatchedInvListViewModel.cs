/*
 * Owns one unmatched-invoice collection and coordinates its refreshes. An edit reports the edited
 * invoice id through OnEditComplete, and UmiId holds that id until the collection's next refresh
 * completes. The completion handler then reloads module rights, reselects the stored row, clears
 * the id and re-raises command states.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator
{
    public class EntityUnmatchedInvListViewModel : DetailViewModel
    {
        public string UmiId;
        private EntityUnmatchedInvCollectionViewModel _unmatchedInvoicesList;
        public EntityUnmatchedInvCollectionViewModel UnmatchedInvoicesList
        {
            get { return _unmatchedInvoicesList; }
            set { Set(() => UnmatchedInvoicesList, ref _unmatchedInvoicesList, value); }
        }

        public EntityUnmatchedInvListViewModel(INavigationContext context) : base(context)
        {
            if (UnmatchedInvoicesList == null)
            {
                // The collection receives this view's context and OnEditComplete as its edit
                // callback.
                UnmatchedInvoicesList = new EntityUnmatchedInvCollectionViewModel(NavigationContext, OnEditComplete);
                
            }
        }

        /// <summary>
        /// Design-time constructor; no collection is created, so UnmatchedInvoicesList stays null
        /// and Refresh skips it.
        /// </summary>
        public EntityUnmatchedInvListViewModel():base(NavigationContext.DesignContext()){}

        public override void Refresh(object parameter)
        {
            
            // Setting the property to null and back raises two change notifications for the same
            // instance, so bindings re-read it.
            var plTemp = UnmatchedInvoicesList;
            UnmatchedInvoicesList = null;
            UnmatchedInvoicesList = plTemp;

            if(UnmatchedInvoicesList != null)
            {
                // The completion handler is reattached before every refresh so the stored edit id
                // is applied when loading finishes.
                UnmatchedInvoicesList.OnRefreshComplete = UnmatchedInvoicesList_OnRefreshComplete;
                UnmatchedInvoicesList.Refresh();
            }

            base.Refresh(parameter);
        }

        private void OnEditComplete(string umiId)
        {
            UmiId = umiId;
        }

        private void UnmatchedInvoicesList_OnRefreshComplete()
        {
            // Rights are loaded without awaiting, so selection happens before HasPurchasingRights
            // is known. Clearing UmiId afterwards means a later plain refresh selects the first
            // row: an edit of "U7" reselects U7 once only.
            _ = UnmatchedInvoicesList.GetModuleRights();
            UnmatchedInvoicesList.SetSelectedItemById(UmiId);
            UmiId = null;
            UnmatchedInvoicesList.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if(_unmatchedInvoicesList != null)
            {
                // The child collection is cleaned up before the base cleanup.
                _unmatchedInvoicesList.Cleanup();
                _unmatchedInvoicesList = null;
            }

            base.Cleanup();
        }
    }
}

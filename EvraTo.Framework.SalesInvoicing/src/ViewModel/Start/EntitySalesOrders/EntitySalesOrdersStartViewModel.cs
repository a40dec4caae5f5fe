/*
 * Sales Quotes & Order screen pairing a side list of orders with an
 * EntitySalesOrdersStartItemViewModel detail pane. Preview messages sent on the navigation
 * context's ID reselect the matching order by SloId and refresh the screen, or refresh with null
 * when nothing can be matched. The detail's _orderActions event is wired so the selected side-list
 * item receives the detail's Actions collection. Cleanup removes the message registration using
 * the same token.
 */
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System.Linq;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders
{
    public class EntitySalesOrdersStartViewModel : ListDetailViewModel<EntitySalesOrdersPreviewViewModel>
    {
        #region Constructors

        /// <summary>
        /// Title and icon are fixed here; the message registration happens only if a
        /// NavigationContext exists at construction time.
        /// </summary>
        public EntitySalesOrdersStartViewModel() : base("Sales Quotes & Order", "Sales Quotes & Order", new ResourceIcon("EntitySalesOrderGeometry"))
        {
            if (NavigationContext != null)
            {
                Messenger.Default.Register<EntitySalesOrdersPreviewViewModel>(this, NavigationContext.ID, RefreshOnMessage);
            }
        }
        #endregion

        #region Overrides
        protected override INavigationChild CreateDetail()
        {
            return new EntitySalesOrdersStartItemViewModel(NavigationContext);
        }

        /// <summary>
        /// The detail hook is attached only when Detail already exists as the side list is created.
        /// </summary>
        protected override INavigationChildCollection CreateSideList()
        {
            if (Detail != null)
            {
                (Detail as EntitySalesOrdersStartItemViewModel)._orderActions += _startItemViewModel_OrderActions;
            }
            return new EntitySalesOrdersStartItemsViewModel(NavigationContext);
        }

        protected override void Initialise()
        {
            // Using the context ID as token limits this screen to messages for its own navigation
            // context.
            Messenger.Default.Register<EntitySalesOrdersPreviewViewModel>(this, NavigationContext.ID, RefreshOnMessage);
            base.Initialise();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// With a selection and a message, the order whose SloId matches is reselected and
        /// refreshed, e.g. SloId 42 found gives Refresh(msg), and not found leaves nothing selected
        /// and no refresh; a null message or no selection gives Refresh(null).
        /// </summary>
        private void RefreshOnMessage(EntitySalesOrdersPreviewViewModel msg)
        {
            if (SideList != null && (SideList as EntitySalesOrdersStartItemsViewModel).SelectedItem != null)
            {
                EntitySalesOrdersStartItemsViewModel entityQuoteOrder = (EntitySalesOrdersStartItemsViewModel)SideList;
                if (msg != null)
                {
                    // Clearing first means the next assignment changes the value even when the
                    // same order is found again.
                    entityQuoteOrder.SelectedItem = null;
                    entityQuoteOrder.SelectedItem = entityQuoteOrder.FirstOrDefault(item => item.SloId == msg.SloId);
                    if (entityQuoteOrder.SelectedItem != null)
                    {
                        Refresh(msg);
                    }
                }
                else
                {
                    Refresh(null);
                }
            }
            else
            {
                Refresh(null);
            }
        }

        /// <summary>
        /// Copies the detail's Actions reference onto the selected side-list item, so both show the
        /// same menu collection.
        /// </summary>
        private void _startItemViewModel_OrderActions()
        {
            if (SideList != null && (SideList as EntitySalesOrdersStartItemsViewModel).SelectedItem != null)
            {
                (SideList as EntitySalesOrdersStartItemsViewModel).SelectedItem.Actions = (Detail as EntitySalesOrdersStartItemViewModel).Actions;
            }
        }

        public override void Cleanup()
        {
            // Uses the same context ID token as the registration.
            Messenger.Default.Unregister<EntitySalesOrdersPreviewViewModel>(this, NavigationContext.ID, RefreshOnMessage);
            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Builds the three-tab invoice detail view (detail, memos, audit) and lets the detail tab show or
 * hide the memo tab. It keeps its own reference to the memo tab, and hands SetMemoTabVisibilty to
 * the detail tab as a callback. The showVChat flag is stored before Initialise runs, so it is
 * already set if that call builds the tabs.
 */
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Messaging;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Interfaces;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.DataServices.Shared.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails
{
    public class EntityInvoiceDetailViewModel : DetailViewModel
    {
        private EntityInvoiceMemoTabViewModel _entityInvoiceMemoTabViewModel;

        /// <summary>
        /// The detail tab gets this value once, when it is built; the ShowVChat setter only updates
        /// this field.
        /// </summary>
        private bool _showVChat;

        public EntityInvoiceDetailViewModel(INavigationContext context,bool showVChat) : base(context)
        {
            _showVChat = showVChat;
            Initialise();
        }

        protected override INavigationChildCollection InitialiseItems()
        {
            // The memo tab starts hidden. Its reference is kept so later calls to
            // SetMemoTabVisibilty can reach it.
            _entityInvoiceMemoTabViewModel = new EntityInvoiceMemoTabViewModel(NavigationContext) { IsVisible = false };

            if (IsInDesignMode)
            {
                // Design-time tabs are built with parameterless constructors, so they get no
                // navigation context and no visibility callback.
                return new TabCollectionViewModel(NavigationContext
                                              , new EntityInvoiceDetailTabViewModel()
                                              , new EntityInvoiceMemoTabViewModel()
                                              , new EntityInvoiceAuditTabViewModel());
            }
            // The memo instance placed in the collection is the same one held in the field, so the
            // detail tab's callback toggles the tab that is actually shown.
            return new TabCollectionViewModel(NavigationContext
                                            , new EntityInvoiceDetailTabViewModel(NavigationContext, SetMemoTabVisibilty) { ShowVChat = _showVChat }
                                            , _entityInvoiceMemoTabViewModel
                                            , new EntityInvoiceAuditTabViewModel(NavigationContext));
        }

        /// <summary>
        /// Cleanup sets the field to null, so the null check stops a late callback from the detail
        /// tab from throwing.
        /// </summary>
        public void SetMemoTabVisibilty(bool isVisible)
        {
            if (_entityInvoiceMemoTabViewModel != null)
            {
                _entityInvoiceMemoTabViewModel.IsVisible = isVisible;
            }
        }

        #region Cleanup Methods

        public override void Cleanup()
        {
            // The memo tab is cleaned and dropped before base.Cleanup runs.
            if (_entityInvoiceMemoTabViewModel != null)
            {
                _entityInvoiceMemoTabViewModel.Cleanup();
                _entityInvoiceMemoTabViewModel = null;
            }
            base.Cleanup();
        }

        #endregion


        /// <summary>
        /// Changing this after construction raises a notification but does not pass the value on to
        /// the detail tab already built.
        /// </summary>
        public bool ShowVChat
        {
            get { return _showVChat; }
            set
            {
                _showVChat = value;
                RaisePropertyChanged(() => ShowVChat);
            }
        }
    }

}

/*
 * Builds the detail view of a vessel consolidated receivables invoice from three tabs: invoice
 * details, memos and audit. The constructor stores the caller's three flags and then initialises
 * the view. The memo flags go to the memo tab, and the chat flag seeds the details tab. The
 * details tab gets its own copy of the chat flag, so the two values can differ later.
 */
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselConsolidatedInvoiceDetail
{
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.InvoicePosting;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Resource;

    /// <summary>
    /// Detail view for a vessel consolidated AR invoice. It holds a details tab, a memo tab and an
    /// audit tab.
    /// </summary>
    public class VesselConsARInvoiceDetailViewModel : DetailViewModel
    {
        #region variables

        /// <summary>
        /// Passed to the memo tab as its second argument, alongside _isCoyInactive.
        /// </summary>
        private bool _allowToCreateOrReplyToMemo;
        private bool _isCoyInactive;
        /// <summary>
        /// Copied into the details tab's ShowVChat when the tabs are built. After that, this field
        /// and the tab's property are separate values.
        /// </summary>
        private bool _showVChat;
        #endregion

        #region Constructor
        /// <summary>
        /// The flags are stored before Initialise, because InitialiseItems reads them when building
        /// the tabs.
        /// </summary>
        public VesselConsARInvoiceDetailViewModel(INavigationContext context, bool allowToCreateOrReplyToMemo, bool isCoyInactive, bool showVChat)
            : base(context)
        {
            _allowToCreateOrReplyToMemo = allowToCreateOrReplyToMemo;
            _isCoyInactive = isCoyInactive;
            _showVChat = showVChat;
            // Runs last, so the tab collection built here sees the flags assigned just above.
            Initialise();
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Initialises the items.
        /// </summary>
        /// <returns></returns>
        protected override INavigationChildCollection InitialiseItems() => new TabCollectionViewModel
                                                                                (
                                                                                    this.NavigationContext,
                                                                                    new TabItemViewModel[] 
                                                                                    {
                                                                                        new VesselConsARInvoiceDetailTabViewModel(this.NavigationContext)
                                                                                        {
                                                                                            // Seeds ShowVChat before the tab refreshes. Refresh
                                                                                            // only narrows this value by the chat permission and
                                                                                            // never turns it on.
                                                                                            ShowVChat = _showVChat
                                                                                        },
                                                                                        new InvoiceMemoTabViewModel(this.NavigationContext, _allowToCreateOrReplyToMemo, _isCoyInactive, true),
                                                                                        new InvoiceAuditTabViewModel(this.NavigationContext, true, true)
                                                                                    }
                                                                                );


        #endregion

        /// <summary>
        /// Exposes the chat flag of this view, not of the details tab.
        /// </summary>
        public bool ShowVChat
        {
            get { return _showVChat; }
            // The setter has no equality check, so it raises a change notification even when the
            // value is unchanged. The details tab already copied the flag when it was built, so
            // setting this later leaves that tab's ShowVChat as it was.
            set
            {
                _showVChat = value;
                RaisePropertyChanged(() => ShowVChat);
            }
        }
    }
}

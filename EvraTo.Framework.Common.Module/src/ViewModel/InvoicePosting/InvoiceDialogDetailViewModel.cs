/*
 * Builds the tab set for the invoice dialog body from flags fixed at construction. Both
 * constructors copy their arguments into fields and then call Initialise, so anything it triggers
 * sees the final values. InitialiseItems reads those fields to pick one of three layouts:
 * design-time sample tabs, post-fixture detail and audit, or detail, memo and audit. ShowVChat is
 * the only flag exposed again after construction.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using GalaSoft.MvvmLight.Ioc;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Icons;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Module.Patterns;

namespace EvraTo.Framework.Common.Module.ViewModel.InvoicePosting
{
    /// <summary>
    /// Dialog body that chooses its tab set from the flags passed in by InvoiceMainDialogViewModel.
    /// </summary>
    public class InvoiceDialogDetailViewModel : DetailViewModel 
    {

        #region Private Properties

        /// <summary>
        /// Used only in the standard layout, where it goes to the detail tab; the shorter
        /// constructor leaves it null.
        /// </summary>
        private Action _showViewPayrollTitle;
        private bool _allowToCreateOrReplyToMemo;
        private bool _showRecharge;
        private bool _isCoyInactive;
        private bool _isPostFixture;
        private bool _showVChat;
        /// <summary>
        /// Null unless the longer constructor supplies a value, and passed on only in the standard
        /// layout.
        /// </summary>
        private AwaitingApprovalInvoiceTypeEnum? _awaitingApprovalInvoiceType;

        #endregion

        #region Initialization

        /// <summary>
        /// Older overload: it leaves post-fixture and VChat off and passes no awaiting-approval
        /// type or title callback.
        /// </summary>
        public InvoiceDialogDetailViewModel(INavigationContext context, bool allowToCreateOrReplyToMemo, bool showRecharge, bool isCoyInactive)
            : base(context)
        {
            _allowToCreateOrReplyToMemo = allowToCreateOrReplyToMemo;
            _showRecharge = showRecharge;
            _isCoyInactive = isCoyInactive;
            Initialise();
        }

        public InvoiceDialogDetailViewModel(INavigationContext context, bool allowToCreateOrReplyToMemo, bool showRecharge, bool isCoyInactive, bool isPostFixture, bool showVChat, AwaitingApprovalInvoiceTypeEnum? awaitingApprovalInvoiceType, Action showViewPayrollTitle)
            : base(context)
        {
            _allowToCreateOrReplyToMemo = allowToCreateOrReplyToMemo;
            _showRecharge = showRecharge;
            _isCoyInactive = isCoyInactive;
            _isPostFixture = isPostFixture;
            _showVChat = showVChat;
            _awaitingApprovalInvoiceType = awaitingApprovalInvoiceType;
            _showViewPayrollTitle = showViewPayrollTitle;
            // Called last, after every field is assigned, so the tabs are built from these values
            // rather than from defaults.
            Initialise();
        }

        #endregion

        #region BaseClassOverrideMethods

        /// <summary>
        /// Post-fixture invoices get no memo tab, and the memo flags are ignored for them. In both
        /// runtime layouts, audit is built with both flags false.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            // Design mode wins over every flag and uses parameterless tabs that have no navigation
            // context.
            if (IsInDesignMode)
            {
                return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
                         {
                             new InvoiceDetailTabViewModel(),
                             new InvoiceMemoTabViewModel(),
                             new InvoiceAuditTabViewModel()
                         });
            }
            else if (_isPostFixture)
            {
                // Here the detail tab gets _isPostFixture instead of the awaiting-approval type,
                // the title callback or the VChat flag.
                return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
                         {
                             new InvoiceDetailTabViewModel(NavigationContext,_showRecharge,_isPostFixture),
                             new InvoiceAuditTabViewModel(NavigationContext,false,false)
                         });
            }
            else
            {
                // The callback lets the detail tab change the owning dialog's title.
                return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
                         {
                             new InvoiceDetailTabViewModel(NavigationContext,_showRecharge,_awaitingApprovalInvoiceType,_showViewPayrollTitle){ ShowVChat = _showVChat},
                             new InvoiceMemoTabViewModel(NavigationContext,_allowToCreateOrReplyToMemo,_isCoyInactive),
                             new InvoiceAuditTabViewModel(NavigationContext,false,false)
                         });
            }
        }

        #endregion

        /// <summary>
        /// Setting this after construction only raises the change notification. It does not by
        /// itself update the detail tab's ShowVChat, which was assigned from the field when the
        /// tabs were built.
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

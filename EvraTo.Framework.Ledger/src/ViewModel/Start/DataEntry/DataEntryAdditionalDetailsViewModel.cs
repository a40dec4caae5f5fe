/*
 * Builds the additional-details area of a ledger data-entry screen as a tab collection with a
 * summary tab and an attachment tab. The summary tab comes first and starts selected. Refreshing
 * with an entry hands it to the tab collection, and Cleanup tears that collection down before the
 * base cleanup. The parameterless constructor builds the same two tabs on a design-time navigation
 * context with no data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;

using System.Linq.Expressions;
using GalaSoft.MvvmLight.Ioc;
using Unity;
using System.Threading;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    /// <summary>
    /// Additional Info TabControl
    /// </summary>
    public class DataEntryAdditionalDetailsViewModel : BaseDetailsViewModel<GeneralLedgerAddEditViewModel>
    {
        private TabCollectionViewModel _tabItems;
        /// <summary>
        /// Gets/sets the Tab items.
        /// </summary>
        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set { Set(() => TabItems, ref _tabItems, value); }
        }

        public DataEntryAdditionalDetailsViewModel(INavigationContext navigationContext, DataEntrySummary summary, GeneralLedgerVoucherHeaderViewModel voucherHeader, bool isEditable, List<GeneralLedgerAddEditViewModel> items, AccountingCompanyType accountingCompanyType) : base(navigationContext)
        {
            // The attachment tab gets the voucher header, the editability flag, the company type
            // and the item list, and it passes these on to each document list it builds.
            TabItems = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] {
                new DataEntrySummaryViewModel(NavigationContext, summary) { IsSelected = true}
                ,new DataEntryAttachmentViewModel(NavigationContext, voucherHeader, isEditable,accountingCompanyType,items)
            });
        }

        /// <summary>
        /// This constructor is for design-time use: it passes a null summary, a null header and a
        /// null item list, sets editing off and uses the ShipOwner company type.
        /// </summary>
        public DataEntryAdditionalDetailsViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            TabItems = new TabCollectionViewModel(Common.Services.Default.NavigationContext.DesignContext(), new TabItemViewModel[] {
                new DataEntrySummaryViewModel(Common.Services.Default.NavigationContext.DesignContext(), null) { IsSelected = true}
                ,new DataEntryAttachmentViewModel(Common.Services.Default.NavigationContext.DesignContext(), null, false,AccountingCompanyType.ShipOwner,null)
            });
        }

        protected override void Reset()
        {
        }

        protected override async Task Refresh(GeneralLedgerAddEditViewModel entity, CancellationToken token)
        {
            // Only the tab collection is refreshed with the entity, and the token is not used in
            // this body.
            TabItems.Refresh(entity);    
        }

        public void Refresh(GeneralLedgerAddEditViewModel entity)
        {
            // The public synchronous overload gets a fresh token from
            // CreateCurrentCancelationToken, so callers never supply one.
            Refresh(entity, CreateCurrentCancelationToken());
        }

        public override void Cleanup()
        {
            // After a first Cleanup, TabItems is null, so a second call skips straight to the base
            // cleanup.
            if (TabItems != null)
            {
                TabItems.Cleanup();
                TabItems = null;
            }
            base.Cleanup();
        }
    }
}

/*
 * Hosts the collection of invoice detail lines for an entity invoice and exposes flags that decide
 * which columns and options the detail grid shows. The main constructor builds an
 * EntityLineDetailsCollectionViewModel from its arguments and derives the recharge/recovery flag
 * from global settings and the quick-allocation mode; the parameterless one serves design-time
 * data. Loading goes through GetDetails, which ends in the collection's RefreshAsync, and Reset
 * and Cleanup both clean up and drop the collection.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;
using EvraTo.Framework.Resource.Model;
using static EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice
{
    public class EntityInvoiceDetailsControlViewModel : BaseDetailsViewModel<InvoiceDetailEditEntityResponse>
    {
        /// <summary>
        /// Owns the detail rows; the allocate dialog reaches their edit state and entities through
        /// InvoiceDetails on the header.
        /// </summary>
        private EntityLineDetailsCollectionViewModel _invoiceDetails;
        private bool _isEntityAndQuickAccountAllocation;
        private bool _showRechargeRecovery;
        private bool _isLineNoVisible;
        private bool _forAgentInvoices;
        private bool _showLineNo;
        private bool _isNewInvoice;
        #region Properties

        public EntityLineDetailsCollectionViewModel InvoiceDetails
        {
            get
            {
                return _invoiceDetails;
            }
            set
            {
                Set(() => InvoiceDetails, ref _invoiceDetails, value);
            }
        }

        public bool IsRechargeVisible
        {
            // Evaluates as (setting && collection present) ? !quick : false, so it is false
            // whenever the setting is off, the collection is null or quick allocation is on. These
            // derived getters raise no change notification of their own.
            get { return VMService.ModuleService.GlobalSettings.IsVesselAccountRechargeAvailable && _invoiceDetails != null ? !_invoiceDetails.IsQuickAccountAllocation : false; }
        }
        public bool IsRecoveryVisible
        {
            get { return VMService.ModuleService.GlobalSettings.IsVesselAccountRecoveryAvailable && _invoiceDetails != null ? !_invoiceDetails.IsQuickAccountAllocation : false; }
        }

        /// <summary>
        /// True when either recharge or recovery is visible.
        /// </summary>
        public bool IsRechargeAndRecoveryVisible
        {
            get { return IsRecoveryVisible || IsRechargeVisible; }
        }

        public bool IsEntityAndQuickAccountAllocation
        {
            get
            {
                return _isEntityAndQuickAccountAllocation;
            }
            set
            {
                // Quick allocation forces this flag on: setting false while the collection is in
                // quick-allocation mode still stores true. The collection must exist before this
                // setter runs.
                value = value || _invoiceDetails.IsQuickAccountAllocation;
                Set(() => IsEntityAndQuickAccountAllocation, ref _isEntityAndQuickAccountAllocation, value);
            }
        }

        public bool ShowRechargeRecovery
        {
            get
            {
                return _showRechargeRecovery;
            }
            set
            {
                Set(() => ShowRechargeRecovery, ref _showRechargeRecovery, value);
            }
        }

        public bool IsLineNoVisible
        {
            get
            {
                return _isLineNoVisible;
            }
            set
            {
                Set(() => IsLineNoVisible, ref _isLineNoVisible, value);
            }
        }

        public bool ForAgentInvoices
        {
            get
            {
                return _forAgentInvoices;
            }
            set
            {
                Set(() => ForAgentInvoices, ref _forAgentInvoices, value);
            }
        }

        public bool ShowLineNo
        {
            get
            {
                return _showLineNo;
            }
            set
            {
                Set(() => ShowLineNo, ref _showLineNo, value);
            }
        }

        public bool IsNewInvoice
        {
            get
            {
                return _isNewInvoice;
            }
            set
            {
                Set(() => IsNewInvoice, ref _isNewInvoice, value);
            }
        }

        #endregion

        /// <summary>
        /// Most arguments pass straight into the line collection; only the agent, line-number and
        /// new-invoice flags are kept on this view model.
        /// </summary>
        public EntityInvoiceDetailsControlViewModel(INavigationContext context, Action<CurrencyValues> onDetailAmountChanged, bool isQuickAccountAllocation, bool showLineNo, bool isForAgentInvoices, AddEditEntityInvoiceHeaderViewModel invoiceParent, Action raiseDialogCommandChanges,string chartHeaderId, bool isCopyCreditNote, List<FNAttributeLookupCodeDetails> crewSpecificAccountType, bool isNewInvoice)
                                : base(context)
        {
            IsVisible = true;
            InvoiceDetails = new EntityLineDetailsCollectionViewModel(context, invoiceParent, onDetailAmountChanged, raiseDialogCommandChanges, chartHeaderId, isQuickAccountAllocation, isCopyCreditNote, crewSpecificAccountType, isNewInvoice);
            ForAgentInvoices = isForAgentInvoices;
            ShowLineNo = showLineNo;
            // For example, AccEntityRecharges on with quick allocation on gives false, and both
            // settings off also give false.
            ShowRechargeRecovery = (VMService.ModuleService.GlobalSettings.AccEntityRecharges || VMService.ModuleService.GlobalSettings.AccEntityRecoveries) && !isQuickAccountAllocation;
            IsNewInvoice = isNewInvoice;
        }

        /// <summary>
        /// Design-time constructor; the collection is created only in design mode, so at run time
        /// InvoiceDetails stays null.
        /// </summary>
        public EntityInvoiceDetailsControlViewModel()
            : base(DesignContext())
        {
            if (IsInDesignMode)
            {
                InvoiceDetails = new EntityLineDetailsCollectionViewModel();
            }
        }

        /// <summary>
        /// Cleans up the collection and then drops it, so InvoiceDetails is null afterwards.
        /// </summary>
        protected override void Reset()
        {
            if (InvoiceDetails != null)
            {
                InvoiceDetails.Cleanup();
                InvoiceDetails = null;
            }
        }

        /// <summary>
        /// Passes a blank entity because Refresh ignores its arguments and reloads through the
        /// collection.
        /// </summary>
        public async Task GetDetails(CancellationToken token)
        {
            await Refresh(new InvoiceDetailEditEntityResponse(), token);
        }

        /// <summary>
        /// Uses neither the entity nor the token; the collection's own RefreshAsync does the
        /// loading.
        /// </summary>
        protected override async Task Refresh(InvoiceDetailEditEntityResponse entity, CancellationToken token)
        {
            await InvoiceDetails.RefreshAsync();
        }

        /// <summary>
        /// Works on the field directly, so no property change notification is raised, then lets the
        /// base class finish.
        /// </summary>
        public override void Cleanup()
        {
            if (_invoiceDetails != null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }

            base.Cleanup();
        }
    }
}

/*
 * Shows the recharge/recovery lines for an invoiced company and lets the user pick some of them;
 * Add sends the picked lines to whichever view model listens on the parent navigation context's
 * ID, then closes the dialog. Refresh must receive a dictionary parameter, from which it builds
 * the lines collection with any additional lines, sets the invoiced company ids and loads it. The
 * Add command's enablement follows line selection through the collection's selection callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class RecoveriesAndRechargeDialogViewModel : BaseNavigationViewModel
    {
        private EntityRechargeRecoveryLinesCollectionViewModel _rechargeRecoveryLineDetails;
        public EntityRechargeRecoveryLinesCollectionViewModel RechargeRecoveryLineDetails
        {
            get { return _rechargeRecoveryLineDetails; }
            set { Set(() => RechargeRecoveryLineDetails, ref _rechargeRecoveryLineDetails, value); }
        }

        private string _baseCurrency;
        public string BaseCurrency
        {
            get { return _baseCurrency; }
            set { Set(() => BaseCurrency, ref _baseCurrency, value); }
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ??
                    (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }

        /// <summary>
        /// In design mode a single hand-filled sample line is added directly, without a Refresh.
        /// </summary>
        public RecoveriesAndRechargeDialogViewModel()
           : base("Recharge/Recovery", "Recharge/Recovery", new ResourceIcon("SalesInvoicingGeometry"))
        {
            if (IsInDesignMode)
            {
                RechargeRecoveryLineDetails = new EntityRechargeRecoveryLinesCollectionViewModel("MK03", null, null);

                EntityRechargeRecoveryLinesResultViewModel line = new EntityRechargeRecoveryLinesResultViewModel(new EvraTo.Contracts.Custom.Accounts.EntityRechargeRecoveryLinesResult(), NavigationContext);
                line.AccountId = "123465";
                line.AmtInLineCurr = 350.00m;
                line.AmtInBaseCurr = 350.00m;
                line.DateEntered = DateTime.Now;
                line.LineText = "Test";
                line.GltId = "136669";

                RechargeRecoveryLineDetails.Add(line);
            }
        }

        /// <summary>
        /// The parameter must be a Dictionary&lt;string, object&gt; containing all five keys,
        /// because the indexer throws on a missing key. Values of the wrong type become null
        /// through the "as" casts instead of throwing.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                string CoyId = string.Empty;
                string InvoicedCmpid = string.Empty;
                string InvoicedCoyid = string.Empty;

                Dictionary<string, object> param = parameter as Dictionary<string, object>;

                CoyId = param["Coy Id"] as string;
                InvoicedCmpid = param["Invoiced Company Id"] as string;
                InvoicedCoyid = param["InvoicedCoyId"] as string;
                BaseCurrency = param["BaseCurrency"] as string;
                List<Lookup> AdditionalLines = param["Copy Edit Invoice Line Items"] as List<Lookup>;

                // The invoiced company ids are set before Refresh so that the load is filtered by
                // them. AdditionalLines is null whenever its entry is not a List<Lookup>.
                RechargeRecoveryLineDetails = new EntityRechargeRecoveryLinesCollectionViewModel(CoyId, AdditionalLines, this.OnDetailsSelectedItemChanged);
                RechargeRecoveryLineDetails.RechargeRecoveryCmpId = InvoicedCmpid;
                RechargeRecoveryLineDetails.RechargeRecoveryCoyId = InvoicedCoyid;
                RechargeRecoveryLineDetails.Refresh();
            }

            base.Refresh(parameter);
        }

        private void OnDetailsSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        private bool CanAdd()
        {
            return RechargeRecoveryLineDetails != null && RechargeRecoveryLineDetails.SelectedItems != null && RechargeRecoveryLineDetails.SelectedItems.Any();
        }
        
        /// <summary>
        /// The selected items are sent with the parent context's ID as the messenger token, so only
        /// recipients registered with that token receive them. CloseAfterSave then closes the
        /// dialog.
        /// </summary>
        private void Add()
        {
            if (CanAdd())
            {
                var selectedItems = RechargeRecoveryLineDetails.SelectedItems;
                Messenger.Default.Send(selectedItems, NavigationContext.ParentNavigationContext.ID);

                CloseAfterSave();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Null while the view has not requested the command yet, or after Cleanup.
            if (_addCommand != null)
            { _addCommand.RaiseCanExecuteChanged(); }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The backing field is cleared directly, so no property-changed notification is raised
        /// during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_rechargeRecoveryLineDetails != null)
            {
                _rechargeRecoveryLineDetails.Cleanup();
                _rechargeRecoveryLineDetails = null;
            }

            _addCommand = null;

            base.Cleanup();
        }
    }
}

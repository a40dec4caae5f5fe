/*
 * Keeps one editable aux-code item for every pairing of a customer in CompanyList with a line in
 * MasterLines, built in memory rather than fetched. RefreshCustomerAux is the entry point: callers
 * set CompanyList, MasterLines and SetMarkIsDirty first, then call it to drop items for customers
 * no longer listed, cross-join newly listed customers with every master line, and re-sort by
 * customer. Command and selection changes are forwarded to the parent through
 * RaiseParentCommandChanges, and GetAuxiliariesCommand loads lookups for a single item.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels {

   public class CompleteAuxCodeCollectionViewModel : BaseEditableCollection<AuxCodeWrapperViewModel> {

      /// <summary>
      /// Handler handed to every item, both when it is created and again at the end of each
      /// RefreshCustomerAux.
      /// </summary>
      public Action SetMarkIsDirty;
      /// <summary>
      /// Called before the base notification whenever this collection's commands or selected item
      /// change.
      /// </summary>
      public Action RaiseParentCommandChanges;
      /// <summary>
      /// Customers, as key and value pairs, that should own items; it must be non-null before
      /// RefreshCustomerAux runs, and its keys are compared with each item's Customer.Key.
      /// </summary>
      public List<KeyValuePair<string, string>> CompanyList;
      /// <summary>
      /// Lines crossed with newly added customers; when null, a refresh adds no items.
      /// </summary>
      public List<InvoiceDetailTemporaryMain> MasterLines;

      private string _accountingCompanyId;
      public string AccountingCompanyId {
         get { return _accountingCompanyId; }
      }

      private string _invoiceHeaderCurrency;
      public string InvoiceHeaderCurrency {
         get { return _invoiceHeaderCurrency; }
      }

      /// <summary>
      /// accountingCompanyId is passed to every item this class creates.
      /// </summary>
      public CompleteAuxCodeCollectionViewModel(INavigationContext context, string accountingCompanyId, string invoiceHeaderCurrency) : base(context) {
         _accountingCompanyId = accountingCompanyId;
         _invoiceHeaderCurrency = invoiceHeaderCurrency;
      }

      protected override void RaiseCommandChanges() {
         if (RaiseParentCommandChanges != null) {
            RaiseParentCommandChanges?.Invoke();
         }
         base.RaiseCommandChanges();
      }


      public void RefreshCustomerAux() {

         IEnumerable<KeyValuePair<string, string>> customerAddList = CompanyList.Except(CompanyList.Where(x => this.ToList().Any(c => c.Customer.Key == x.Key)).ToList());
         // Items whose customer key is not in CompanyList, which are the D items in the example
         // above.
         IEnumerable<AuxCodeWrapperViewModel> customerItemsToBeRemoved = this.Except(this.Where(x => CompanyList.ToList().Any(c => c.Key == x.Customer.Key)).ToList());
         RemoveRange(customerItemsToBeRemoved);
       
         // Only newly listed customers are joined, so customers already present keep their
         // existing items even if MasterLines has changed.
         CustomerMasterLineCrossJoin(customerAddList.ToList(), MasterLines);

         // Snapshot sorted by the customer's Value, then cleared and re-added so the collection
         // itself follows that order.
         var customers = this.OrderBy(x => x.Customer.Value).ToList();
         RemoveRange(customers.ToList()); AddRange(customers);
            
         if (Items != null && Items.Any()) {
            // Reassigned on every item so that items kept from earlier refreshes also use the
            // current handler.
            Items.ToList().ForEach(x => x.SetMarkIsDirty = SetMarkIsDirty);
         }
      }

      private void CustomerMasterLineCrossJoin(List<KeyValuePair<string, string>> customer, List<InvoiceDetailTemporaryMain> masterLines) {
         if (customer != null && masterLines != null) {
            // Creates one item per line and customer; two lines and three new customers give six
            // items, each carrying its line's header-currency amount and description.
            masterLines.ForEach(invDet => { 
                  customer.ForEach(cust => {
                     AuxCodeWrapperViewModel newVM = new AuxCodeWrapperViewModel(
                        new AuxiliaryParameter() {
                           CustomerId = cust.Key,
                           LineNumber = invDet.LineNumber,
                           AccountCode = invDet.AccountId,
                           AuxiliaryDetail = new AuxiliaryDetail()
                        }, 
                        NavigationContext,
                        _accountingCompanyId) {
                        Amount = invDet.HeaderCurrencyAmount,
                        Description = invDet.ItemDescription,
                        Customer = new KeyValuePair<string, string>(cust.Key, cust.Value),
                        AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(NavigationContext, false) {
                                             Vessel = invDet.IsVessel,
                                             Department = invDet.IsDepartment,
                                             Employee = invDet.IsEmployee,
                                             Project = invDet.IsProject,
                                             Group = invDet.IsGroup,
                                             Expense = invDet.IsExpense,
                                             Aux7 = invDet.IsAux7,
                                             Aux8 = invDet.IsAux8,
                                             Aux9 = invDet.IsAux9,
                                             Hfmc1 = invDet.IsAuxHfmc1,
                                             Hfmc3 = invDet.IsAuxHfmc3,
                        },
                        AuxiliaryCount = GetAuxCount(invDet)
                     };
                     // Raised after the initializer so the flags and AuxiliaryCount are already
                     // set when the notification fires.
                     newVM.RaiseIsAuxIncompleteChanged();
                     newVM.SetMarkIsDirty = SetMarkIsDirty;
                     Add(newVM);
                  });
            });
         }
      }

      public override Task RefreshItems(CancellationToken token) {
         // Do not remove this override.
         // This will override the logic in the parent class
         // that fetch items on run time (as we do not know when is the right time
         // to refresh the Aux codes because it is dependent on the selected
         // master lines)
         return null;
      }

      /// <summary>
      /// Gets the debit aux descriptions.
      /// </summary>
      /// <param name="detailLevelViewModel">The detail level view model.</param>
      private async void GetDebitAuxiliaryDescriptions(AuxCodeWrapperViewModel detailLevelViewModel) {
         // Null parameters are ignored; otherwise the item's own lookups load its auxiliaries.
         // This runs as the GetAuxiliariesCommand action.
         if (detailLevelViewModel != null) {
            await detailLevelViewModel.AuxiliaryLookups.GetAuxiliaries();
         }
      }

      /// <summary>
      /// Gets all customers.
      /// </summary>
      /// <returns>The distinct customer ids.</returns>
      public List<string> GetAllCustomers() {
         var customers = new List<string>();

         if (Items != null) {
            // Empty list when Items is null; duplicates collapse because each customer has one
            // item per master line.
            customers = Items.Select(x => x.Customer.Key).Distinct().ToList();
         }

         return customers;
      }

      /// <summary>
      /// Gets all account code.
      /// </summary>
      /// <returns>The distinct account codes.</returns>
      public List<string> GetAllAccountCode() {
         var accountCodes = new List<string>();

         if (Items != null) {
            // An item without an Entity contributes a null, which Distinct keeps once.
            accountCodes = Items.Select(x => x.Entity?.AccountCode).Distinct().ToList();
         }

         return accountCodes;
      }

      public int GetAuxCount(InvoiceDetailTemporaryMain invoiceDetail) {
         // Counts flags that are true; null and false both count as zero. Example: IsVessel true,
         // IsProject true and all others null gives 2, which is stored as AuxiliaryCount on each
         // new item.
         int combinations = 0;

         if (invoiceDetail != null) {
            if (invoiceDetail.IsAux7 != null && invoiceDetail.IsAux7 != false) combinations++;
            if (invoiceDetail.IsAux8 != null && invoiceDetail.IsAux8 != false) combinations++;
            if (invoiceDetail.IsAux9 != null && invoiceDetail.IsAux9 != false) combinations++;
            if (invoiceDetail.IsAuxHfmc1 != null && invoiceDetail.IsAuxHfmc1 != false) combinations++;
            if (invoiceDetail.IsAuxHfmc3 != null && invoiceDetail.IsAuxHfmc3 != false) combinations++;
            if (invoiceDetail.IsDepartment != null && invoiceDetail.IsDepartment != false) combinations++;
            if (invoiceDetail.IsEmployee != null && invoiceDetail.IsEmployee != false) combinations++;
            if (invoiceDetail.IsExpense != null && invoiceDetail.IsExpense != false) combinations++;
            if (invoiceDetail.IsGroup != null && invoiceDetail.IsGroup != false) combinations++;
            if (invoiceDetail.IsProject != null && invoiceDetail.IsProject != false) combinations++;
            if (invoiceDetail.IsVessel != null && invoiceDetail.IsVessel != false) combinations++;
         }

         return combinations;
      }

      protected override void OnSelectedItemChanged() {
         if (RaiseParentCommandChanges != null) {
            RaiseParentCommandChanges?.Invoke();
         }
         base.OnSelectedItemChanged();
      }

      public override void Cleanup() {
         // Dropping the cached command lets the getter build a new one if it is read after
         // cleanup.
         _getAuxiliariesCommand = null;
         base.Cleanup();
      }

      #region Commands
      private RelayCommand<AuxCodeWrapperViewModel> _getAuxiliariesCommand;
      /// <summary>
      /// Gets the get auxiliaries command.
      /// </summary>
      public RelayCommand<AuxCodeWrapperViewModel> GetAuxiliariesCommand {
         get {
            // Created on first read and cached in the field.
            return _getAuxiliariesCommand ?? (_getAuxiliariesCommand = new RelayCommand<AuxCodeWrapperViewModel>(GetDebitAuxiliaryDescriptions));
         }
      }
      #endregion
   }
}

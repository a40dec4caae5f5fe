/*
 * Drives a dialog that loads one entity invoice by accounting company and voucher number, lets the
 * user change account codes on its detail rows, and saves it back. RefreshAsync reads the
 * navigation parameters and loads the crew-specific account-type lookup first, because GetInvoice
 * hands that lookup to the header view model it builds. Property changes on the header and its
 * rows re-evaluate SaveCommand, which is enabled while the navigation context is dirty. A
 * successful save copies the rows' entities into the header entity, broadcasts an update message
 * for the approval list and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice
{
    public class EntityAllocateAccountDialogViewModel : BaseNavigationViewModel
    {
        #region Properties
        #region Private
        /// <summary>
        /// Built by GetInvoice from the loaded invoice, and null until that load finishes, so Save
        /// and SaveConfirmation expect the load to have completed.
        /// </summary>
        private AddEditEntityInvoiceHeaderViewModel _invoiceHeader;

        /// <summary>
        /// Parsed by name from the "InvoiceApprovalStatus" refresh parameter.
        /// </summary>
        private InvoiceApprovalStatus _groupApprovalStatus;

        /// <summary>
        /// Cast directly from the "InvoiceSourceType" refresh parameter, so that entry must hold
        /// this enum value rather than a string.
        /// </summary>
        AwaitingApprovalInvoiceTypeEnum _invoiceSourceType;
        /// <summary>
        /// Account-type lookup fetched before the invoice loads and passed into the header view
        /// model; a cancelled fetch leaves it as it was.
        /// </summary>
        private List<FNAttributeLookupCodeDetails> _crewSpecificAccountType;
        #endregion

        #region Public
        public AddEditEntityInvoiceHeaderViewModel InvoiceHeader
        {
            get
            {
                return _invoiceHeader;
            }
            set
            {
                Set(() => InvoiceHeader, ref _invoiceHeader, value);
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// Starts with a blank invoice number and company in the title; RefreshAsync replaces the
        /// title once the parameters are known.
        /// </summary>
        public EntityAllocateAccountDialogViewModel()
           : base(string.Format("Allocate Account Code - {0} ({1})", string.Empty, string.Empty), string.Format("Allocate Account Code - {0} ({1})", string.Empty, string.Empty), null)
        {
        }

        #region Commands
        #region Save
        private RelayCommand _saveCommand;

        /// <summary>
        /// Created lazily on first access; RaiseCommandChanges does nothing while the field is
        /// still null, and Cleanup clears it.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ??
                                           (_saveCommand = new RelayCommand(Save,
                                                                            CanSave));

        /// <summary>
        /// Refuses to save while a detail row is still being edited, so half-entered values never
        /// reach the entity copy made in SaveConfirmation.
        /// </summary>
        private void Save()
        {
            if (_invoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.IsInEditMode)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Commit invoice detail row before save.");
                return;
            }
            SaveConfirmation(true);
        }

        /// <summary>
        /// Enabled only while the navigation context reports unsaved changes; with no context the
        /// command stays disabled.
        /// </summary>
        private bool CanSave()
        {
            if (NavigationContext != null)
            {
                return NavigationContext.IsDirty;
            }
            return false;
        }
        #endregion
        #endregion
        /// <summary>
        /// Runs only for a true reply; null or false does nothing. Being async void, callers cannot
        /// await it.
        /// </summary>
        private async void SaveConfirmation(bool? reply)
        {
            if (reply != null && reply.Value)
            {
                InvoiceHeaderEditEntityResponse entity = new InvoiceHeaderEditEntityResponse();

                entity = InvoiceHeader.Entity;

                if (InvoiceHeader != null && InvoiceHeader.EntityInvoiceDetailsControlViewModel != null && InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null)
                {
                    // Replaces the entity's detail list with the current row entities; with zero
                    // rows the entity's existing details are left as they are.
                    if (InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any())
                    {
                        if (entity.InvoiceDetail != null)
                        {
                            entity.InvoiceDetail.Clear();
                        }
                        else
                        {
                            entity.InvoiceDetail = new List<InvoiceDetailEditEntityResponse>();
                        }

                        entity.InvoiceDetail.AddRange(InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Select(x => x.Entity).ToList());
                    }
                }

                // Replaces the view model's current cancellation token with a fresh one before the
                // request; the load methods use the same token slot.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                AddIsBusy();
                EntityPostingResult saveResult = null;
                try
                {
                    // Cancellation leaves saveResult null, which matches neither branch below, so
                    // the dialog stays open without a message.
                    saveResult = await VMService.DataService.AccountsServiceCoreAPI.SaveEntityInvoice(entity, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // Success requires a non-null, empty error list; a null list counts as neither
                // success nor failure.
                if (saveResult != null &&
                    saveResult.ValidationErrors != null &&
                    !saveResult.ValidationErrors.Any())
                {
                    IMessenger messenger = Messenger.Default;

                    // Builds an approval-row view model holding just the voucher and company, so
                    // listeners can find the row that changed.
                    EntityNonPOInvoiceForApprovalViewModel invoice = new EntityNonPOInvoiceForApprovalViewModel(new EntityCostApprovalDetailsResult { InvoiceVoucherNumber = _invoiceHeader.InhVoucher, AccountingCompanyId = _invoiceHeader.CoyId }, NavigationContext.ParentNavigationContext, null);

                    // Tagged with this context's ID as the sender, or with an empty string when
                    // there is no context.
                    messenger.Send(new EntityChangedMessage<EntityNonPOInvoiceForApprovalViewModel>(invoice, ChangeTypes.Updated, NavigationContext != null ? NavigationContext.ID : string.Empty));

                    CloseAfterSave();
                    VMService.DialogService.Alert("Account code changed successfully.");
                }
                else if (saveResult != null && saveResult.ValidationErrors != null)
                {
                    // All errors are shown in one alert separated by spaces; for example, errors
                    // "A" and "B" become "A B".
                    string errorsToDisplay = string.Join(" ", saveResult.ValidationErrors);
                    VMService.DialogService.AlertOnUI(MessageType.Error, errorsToDisplay);
                }
            }
        }

        /// <summary>
        /// Expects a string-keyed dictionary and ignores any other parameter type. A missing key
        /// throws, and an approval status that is not an enum name makes Enum.Parse throw.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            Dictionary<string, object> refreshParameter = parameter as Dictionary<string, object>;

            if (refreshParameter != null)
            {
                string accountingCompanyId = (string)refreshParameter["CoyId"];
                string voucherNumber = (string)refreshParameter["VoucherNumber"];
                string invoiceNumber = (string)refreshParameter["InvoiceNumber"];
                _groupApprovalStatus = (InvoiceApprovalStatus)Enum.Parse(typeof(InvoiceApprovalStatus), (string)refreshParameter["InvoiceApprovalStatus"]);
                _invoiceSourceType = (AwaitingApprovalInvoiceTypeEnum)refreshParameter["InvoiceSourceType"];
                // For invoice "INV1" in company "C01" the title becomes "Allocate Account Code -
                // INV1 (C01)".
                Title = string.Format("Allocate Account Code - {0} ({1})", invoiceNumber, accountingCompanyId);

                // Awaited first because GetInvoice passes _crewSpecificAccountType into the header
                // view model's constructor.
                await GetAsyncCrewSpecificAccountType();
                // Not awaited: GetInvoice is async void, so RefreshAsync returns before the
                // invoice arrives.
                GetInvoice(accountingCompanyId, voucherNumber);
            }
        }

        /// <summary>
        /// Shows any failure other than cancellation as an error alert; a null invoice leaves
        /// InvoiceHeader unchanged.
        /// </summary>
        async void GetInvoice(string accountingCompanyId, string voucherNumber)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            InvoiceHeaderEditEntityResponse invoice = null;
            try
            {
                invoice = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceByCoyAndVoucher(new EntityInvoiceByCoyAndVoucherRequest { AccountingCompanyId = accountingCompanyId, VoucherNumber = voucherNumber }, token);
                if (invoice != null)
                {
                    // RaiseCommandChanges is passed as the callback so edits inside the header can
                    // refresh SaveCommand; the invoice type argument is fixed at NONPO.
                    InvoiceHeader = new AddEditEntityInvoiceHeaderViewModel(invoice, NavigationContext, true, RaiseCommandChanges, false, VMService.ModuleService.GlobalSettings.EGroupINVCurrRestriction, AwaitingApprovalInvoiceTypeEnum.NONPO, _crewSpecificAccountType);
                    InvoiceHeader.PropertyChanged += InvoiceHeader_PropertyChanged;

                    // Subscribes the rows present at load time; ToList takes a snapshot of the
                    // collection for the ForEach.
                    InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.ToList().ForEach(id => id.PropertyChanged += InvoiceHeader_PropertyChanged);
                }
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void InvoiceHeader_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void InvoiceDetails_CollectionRangeChanged(object sender, NotifyCollectionRangeChangedEventArgs<EditInvoiceDetailViewModel> e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Makes the Save button re-query CanSave so it follows the dirty state.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Requests only the AccountType lookup code.
        /// </summary>
        private async Task GetAsyncCrewSpecificAccountType()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<FinanceAttributeLookupCode> financeAttributeLookupCodes = new List<FinanceAttributeLookupCode>()
            {
                FinanceAttributeLookupCode.AccountType,
            };

            if (financeAttributeLookupCodes != null)
            {
                AddIsBusy();
                try
                {
                    _crewSpecificAccountType = await VMService.DataService.AccountsServiceCoreAPI.GetFinanceAttributeByLookupCode(new GetFinanceAttributeByLookupCodeRequest() { LookupCodeList = financeAttributeLookupCodes }, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Cleans up the header before dropping it, then lets the base class finish.
        /// </summary>
        public override void Cleanup()
        {
            if (_invoiceHeader != null)
            {
                _invoiceHeader.Cleanup();
                _invoiceHeader = null;
            }

            if (_crewSpecificAccountType != null)
            {
                _crewSpecificAccountType = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
    }
}

/*
 * Lists a company's bank details and drives add, edit, view, delete, change-history and IBAN
 * validation for the selected row. Refresh loads rows for the stored company id from the
 * maintainer service and then sets IsReadOnly from the company's type details, and CanAdd, CanEdit
 * and CanDelete all read that flag. Add, edit and view navigate to detail views with a keyed
 * parameter dictionary, and add and edit pass RefreshDetails as the callback. Delete asks for
 * confirmation, sends the row's entity flagged as deleted and reloads on success. The extra
 * commands are created lazily, RaiseCommandChanges re-queries only those already built, and
 * Cleanup drops them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class CommonBankDetailsCollectionViewModel : BaseEntityCollection<ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel>
    {
        public CommonBankDetailsCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Set through CompanyId; while it is null or whitespace, Refresh loads nothing.
        /// </summary>
        string _companyId;

        /// <summary>
        /// Backs IsReadOnly; the parent sets it, and Refresh may overwrite it from the company's
        /// type details.
        /// </summary>
        private bool _isReadOnly;

        #region Commands
        private RelayCommand _viewCommand;
        /// <summary>
        /// Each command is built on first access and kept until Cleanup clears its field.
        /// </summary>
        public RelayCommand ViewCommand => _viewCommand ?? (_viewCommand = new RelayCommand(ViewBankDetails, CanViewBankDetails));
        private RelayCommand _changeHistoryCommand;
        public RelayCommand ChangeHistoryCommand => _changeHistoryCommand ?? (_changeHistoryCommand = new RelayCommand(NavigateChangeHistory, CanNavigateChangeHistory));
        private RelayCommand _validateIbanCommand;
        public RelayCommand ValidateIbanCommand => _validateIbanCommand ?? (_validateIbanCommand = new RelayCommand(ValidateIban, CanValidateIban));
        
        /// <summary>
        /// Takes the row as its parameter and has no CanExecute, so it stays enabled; OpenIbanView
        /// does its own checks.
        /// </summary>
        private RelayCommand<ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel> _openIbanViewCommand;
        public RelayCommand<ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel> OpenIbanViewCommand => _openIbanViewCommand ?? (_openIbanViewCommand = new RelayCommand<ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel>(OpenIbanView));
        #endregion
        protected override void ExecuteAdd()
        {
            // Add sends only the company id, with null bank detail, vetting request and Vix ids,
            // and "View" false; RefreshDetails is handed over as the callback.
            var navPara = new Dictionary<string, object> { { "View", false } , {"CompanyBankDetailId", null }, {"CompanyId", CompanyId }, {"VettingRequestId", null }, {"VixBankDetailId", null} };
            VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateAddEditBankDetailsView(NavigationContext, navPara, RefreshDetails);
        }

        protected override void ExecuteEdit(ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel item)
        {
            // Same keys as add, but filled from the selected row's entity, with its bank detail
            // id, vetting request id and Vix id.
            var navPara = new Dictionary<string, object> { { "View", false } , { "CompanyBankDetailId", SelectedItem.Entity.BankDetail.BankDetailId },  { "CompanyId", CompanyId }, { "VettingRequestId",  SelectedItem.Entity.VettingRequestId }, { "VixBankDetailId", SelectedItem.Entity.VixBankDetailId } };
            VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateAddEditBankDetailsView(NavigationContext, navPara, RefreshDetails);
        }

        /// <summary>
        /// Returns as soon as the confirmation is shown; the delete itself runs in the Closed
        /// callback after the user answers.
        /// </summary>
        protected override async System.Threading.Tasks.Task ExecuteDelete(ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel item)
        {
            DialogParameters dialogParameters = new DialogParameters()
            {
                Content = "Are you sure you want to delete the selected Bank Details?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = new Action<bool?>(async (value) =>
                {
                    // A null answer (dialog dismissed) and false ("No") both stop here; only true
                    // goes on to delete.
                    if (!value.HasValue || object.Equals(value, false))
                        return;
                    AddIsBusy();
                    bool success = false;
                    try
                    {
                        // The selected entity itself is flagged deleted and stamped with the
                        // current CompanyId before it is sent to the service.
                        SelectedItem.Entity.IsDeleted = true;
                        SelectedItem.Entity.CompanyId = CompanyId;
                        UpdateResponse<bool> response = await VMService.DataService.ShipsureMaintainerService.DeleteBankDetails(SelectedItem.Entity);
                        // Any exception is swallowed and leaves success false, so the flow ends in
                        // the failure alert.
                        success = response.OperationSuccess;
                    }
                    catch (Exception)
                    {
                    }
                    // The busy flag is released before either alert is shown.
                    RemoveIsBusy();
                    if (success)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Attention, string.Format("{0} deleted successfully", "Company Bank Detail"));
                        // Passing true makes ChildCloseAction reload the list.
                        ChildCloseAction(success);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} delete failed", "Company Bank Detail"));
                    }
                })
            };

            VMService.DialogService.Confirm(dialogParameters);
        }

        protected override bool CanDelete()
        {
            // Rows linked to a vetting request (non-blank VettingRequestId) cannot be deleted, and
            // nothing can be deleted in read-only mode.
            return SelectedItem != null && SelectedItem.Entity!=null && string.IsNullOrWhiteSpace(SelectedItem.Entity.VettingRequestId) && !IsReadOnly;
        }
        protected override bool CanAdd()
        {
            return !IsReadOnly;
        }
        protected override bool CanEdit()
        {
            // Keeps the base selection rules and adds the read-only check.
            return base.CanEdit() && !IsReadOnly;
        }

        /// <summary>
        /// Both service calls run one after the other; a null or empty bank list adds no rows, and
        /// each entity is wrapped with group data built from its BankDetail.
        /// </summary>
        protected override async System.Threading.Tasks.Task Refresh(CancellationToken token)
        {
            if (!String.IsNullOrWhiteSpace(_companyId))
            {
                AddIsBusy();
                try
                {
                    var request = new BankAccountRequest { CompanyId = _companyId };
                    var companyBankDetails = await VMService.DataService.ShipsureMaintainerService.GetBankDetailsByCompanyId(request);
                    var companyTypeDetails = await VMService.DataService.ShipsureMaintainerService.GetCompanyTypeDetailsByCompanyId(_companyId);
                    if (companyBankDetails != null && companyBankDetails.Any())
                    {
                        AddRange(companyBankDetails.Select(x => new ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel(x, NavigationContext, new CompanyBankDetailGroupData((x.BankDetail)))).ToList());
                    }
                    if(companyTypeDetails != null)
                    {
                        // The server flag replaces whatever the parent set before calling Refresh;
                        // null type details keep the earlier value.
                        IsReadOnly = companyTypeDetails.isDisableBankAddEdit;
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        public override void Cleanup()
        {
            // Clearing the fields makes the getters build fresh commands if they are used again.
            _viewCommand = null;
            _changeHistoryCommand = null;
            _openIbanViewCommand = null;
            _validateIbanCommand = null;
            base.Cleanup();
        }

        protected override void RaiseCommandChanges()
        {
            // The backing fields are checked so that commands never created are not built just to
            // raise CanExecuteChanged.
            if (_viewCommand != null)
            {
                ViewCommand.RaiseCanExecuteChanged();
            }
            if (_validateIbanCommand != null)
            {
                ValidateIbanCommand.RaiseCanExecuteChanged();
            }
            if (_changeHistoryCommand != null)
            {
                ChangeHistoryCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private bool CanNavigateChangeHistory()
        {
            // Change history is offered only for entities flagged IsChangeHistory.
            return SelectedItem != null && SelectedItem.Entity != null && SelectedItem.Entity.IsChangeHistory;
        }
        private void NavigateChangeHistory()
        {
            // Re-checks the rule and uses the row view model's BankDetail for the id, not
            // Entity.BankDetail.
            if (CanNavigateChangeHistory() && SelectedItem.BankDetail!=null)
            {
                VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateBankDetailsChangeHistoryView(NavigationContext, CompanyId, SelectedItem.BankDetail.BankDetailId);
            }
        }

        private void ViewBankDetails()
        {
            // "View" true selects read-only viewing; no callback is passed, so the list does not
            // reload afterwards.
            var navPara = new Dictionary<string, object> { { "View", true }, { "CompanyBankDetailId", SelectedItem.Entity.BankDetail.BankDetailId }, { "CompanyId", CompanyId } ,{ "VettingRequestId", SelectedItem.Entity.VettingRequestId }, { "VixBankDetailId", SelectedItem.Entity.VixBankDetailId } };
            VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateViewBankDetailsView(NavigationContext, navPara);
        }
        private bool CanViewBankDetails()
        {
            return SelectedItem != null;
        }


        /// <summary>
        /// async void: a service exception is swallowed, result stays null and nothing is shown to
        /// the user.
        /// </summary>
        private async void ValidateIban()
        {
            // The request carries the IBAN together with the "BANKDET" source-table tag and the
            // bank detail's id.
            IBANNoValidateRequest request = new IBANNoValidateRequest { IBANNo = SelectedItem.Entity.BankDetail.Iban, RequestSourceTable = "BANKDET", RequestSourceMatchedId = SelectedItem.Entity.BankDetail.BankDetailId };
            IBANValidateResponse result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.ValidateIBANNumberAndUpdateSourceTable(request);
            }
            catch (Exception)
            {
                
            }
            finally
            {
                RemoveIsBusy();
            }

            if(result != null)
            {
                // No failure messages, whether null or empty, counts as success: the IBAN view
                // opens for the returned history id and the list reloads.
                if(result.IBANReqFailedMessage == null || !result.IBANReqFailedMessage.Any())
                {
                    VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateBankDetailsIbanView(NavigationContext, result.IBANRequestHistoryId, null, false);
                    RefreshDetails();
                }
                else
                {
                    // Only the first failure message is shown.
                    VMService.DialogService.AlertOnUI(MessageType.Error, result.IBANReqFailedMessage.FirstOrDefault().Message);
                }
                    
            }

        }

        private void OpenIbanView(ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel company)
        {
            // Nothing opens when the row has no IBAN request history id.
            if (company != null && company.BankDetail != null && !string.IsNullOrWhiteSpace(company.BankDetail.IBANRequestHistoryId))
            {
                VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateBankDetailsIbanView(NavigationContext, company.BankDetail.IBANRequestHistoryId, null, false);
            }
        }

        private bool CanValidateIban()
        {
            // Validation is allowed only before the bank detail has an IBAN request history id,
            // and only when both the IBAN and the bank detail id are non-blank.
            return SelectedItem != null && SelectedItem.Entity != null && SelectedItem.Entity.BankDetail != null
                && string.IsNullOrWhiteSpace(SelectedItem.Entity.BankDetail.IBANRequestHistoryId)
                && !string.IsNullOrWhiteSpace(SelectedItem.Entity.BankDetail.Iban)
                && !string.IsNullOrWhiteSpace(SelectedItem.Entity.BankDetail.BankDetailId);
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }

        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        /// <summary>
        /// The company's bank details are loaded again, e.g. after an edit or an IBAN request.
        /// </summary>
        private void RefreshDetails()
        {
            Refresh();
        }

        /// <summary>
        /// A successful change by a child view reloads the list.
        /// </summary>
        private void ChildCloseAction(bool success)
        {
            if (success)
            {
                Refresh();
            }
        }
    }
}

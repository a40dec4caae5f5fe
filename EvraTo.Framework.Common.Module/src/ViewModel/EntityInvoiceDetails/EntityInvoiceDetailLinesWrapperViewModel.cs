/*
 * Presents one invoice line for a grid that splits it into debit and credit columns. The journal
 * type given to the constructor and the sign of the base amount decide which side shows the
 * account, its description and its auxiliary count; OriginalAmount and BaseAmount are shown
 * without sign. ShowAuxDetailCommand loads the auxiliary lookups for a line id into AuxiliaryList,
 * and GetCompany fetches company details into a private field; both release the shared
 * cancellation token first and hold the busy state during the call.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails
{
    public class EntityInvoiceDetailLinesWrapperViewModel : EntityInvoiceDetailsViewModel
    {
        /// <summary>
        /// Journal type key compared with the CreditNotes and Refund keys; any other value,
        /// including null, uses the normal sign rule.
        /// </summary>
        private string _jrnType;
        private string _selectedCompanyName;
        private List<Lookup> _auxiliaryList;
        private CompanyEntityDetails _companyResult;

        /// <summary>
        /// Wraps one invoice line; the journal type decides how its debit and credit are shown.
        /// </summary>
        public EntityInvoiceDetailLinesWrapperViewModel(EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, string jrnType)
            : base(entity, context)
        {
            _jrnType = jrnType;
        }

        public string SelectedCompanyName
        {
            get => _selectedCompanyName;
            set
            {
                Set(() => SelectedCompanyName, ref _selectedCompanyName, value);
            }
        }
        public List<Lookup> AuxiliaryList
        {
            get => _auxiliaryList;
            set
            {
                Set(() => AuxiliaryList, ref _auxiliaryList, value);
            }
        }

        /// <summary>
        /// Worked sign rule: in a normal journal AmountBase 50 puts AccountId here and
        /// CreditAccount is null, while -50 does the reverse, zero counting as a debit. For credit
        /// notes the sides swap, with -50 a debit and 50 or 0 a credit. For refunds the account is
        /// shown here and CreditAccount is null whatever the sign.
        /// </summary>
        public string DebitAccount
        {
            get
            {
                if (_jrnType != null && (_jrnType == JournalType.CreditNotes.GetKeyValue() || _jrnType == JournalType.Refund.GetKeyValue()))
                {
                    if (_jrnType == JournalType.CreditNotes.GetKeyValue())
                    {
                        return base.Entity.AmountBase < 0 ? base.Entity.AccountId : null;
                    }
                    else
                    {
                        return base.Entity.AccountId;
                    }
                }
                else
                {
                    return base.Entity.AmountBase >= 0 ? base.Entity.AccountId : null;
                }
            }
        }

        public string CreditAccount
        {
            get
            {
                if (_jrnType != null && (_jrnType == JournalType.CreditNotes.GetKeyValue() || _jrnType == JournalType.Refund.GetKeyValue()))
                {
                    return _jrnType == JournalType.CreditNotes.GetKeyValue() ?
                           base.Entity.AmountBase >= 0 ? base.Entity.AccountId : null
                         : null;
                }
                else
                {
                    return base.Entity.AmountBase < 0 ? base.Entity.AccountId : null;
                }
            }
        }

        public string DebitAccountDescription
        {
            get
            {
                // Follows DebitAccount, so the description is hidden whenever that side has no
                // account or its id is whitespace.
                return string.IsNullOrWhiteSpace(DebitAccount) ? null : base.Entity.AccountDescription;
            }
        }

        public string CreditAccountDescription
        {
            get
            {
                return string.IsNullOrWhiteSpace(CreditAccount) ? null : base.Entity.AccountDescription;
            }
        }

        /// <summary>
        /// Same side rule as DebitAccount, giving 0 where the account is not shown on this side.
        /// </summary>
        public int DebitAuxiliaryCount
        {
            get
            {
                if (_jrnType != null && (_jrnType == JournalType.CreditNotes.GetKeyValue() || _jrnType == JournalType.Refund.GetKeyValue()))
                {
                    if (_jrnType == JournalType.CreditNotes.GetKeyValue())
                    {
                        return base.Entity.AmountBase < 0 ? Entity.AuxiliaryCount : 0;
                    }
                    else
                    {
                        return Entity.AuxiliaryCount;
                    }
                }
                else
                {
                    return base.Entity.AmountBase >= 0 ? Entity.AuxiliaryCount : 0;
                }
            }
        }

        /// <summary>
        /// Mirrors CreditAccount: credit notes with AmountBase of 0 or more and normal lines with a
        /// negative AmountBase show the count, and refunds always give 0.
        /// </summary>
        public int CreditAuxiliaryCount
        {
            get
            {
                return _jrnType != null && (_jrnType == JournalType.CreditNotes.GetKeyValue() || _jrnType == JournalType.Refund.GetKeyValue()) ?
                        (_jrnType == JournalType.CreditNotes.GetKeyValue() ?
                                base.Entity.AmountBase >= 0 ? Entity.AuxiliaryCount : 0
                              : 0
                        ) : base.Entity.AmountBase < 0 ? Entity.AuxiliaryCount : 0;
            }
        }

        public decimal OriginalAmount
        {
            get
            {
                // Magnitude of Amount, so -120.50 shows as 120.50.
                return base.Entity.Amount < 0 ? base.Entity.Amount * -1 : base.Entity.Amount;
            }
        }

        public decimal BaseAmount
        {
            get
            {
                // The sign test uses Amount, not AmountBase: with Amount -100 and AmountBase -80
                // it shows 80.
                return base.Entity.Amount < 0 ? base.Entity.AmountBase * -1 : base.Entity.AmountBase;
            }
        }

        public string Text
        {
            get
            {
                // Trims on read only; the setter writes the value to the entity untrimmed.
                return base.Entity.Text != null ? base.Entity.Text.Trim() : null;
            }
            set
            {
                base.Entity.Text = value;
            }
        }

        public bool IsRecovery => base.Entity.HasRecoveryLines;

        /// <summary>
        /// Defined only for non-credit lines with an advance amount: Amount 500 and advance 300
        /// give 200; otherwise null.
        /// </summary>
        public decimal? DifferenceAmount => (!base.Entity.IsCreditLine && base.Entity.IndAdvanceAmount.HasValue) ? (base.Entity.Amount - base.Entity.IndAdvanceAmount) : null;

        public string DrCrValue
        {
            get
            {
                return base.Entity.IsCreditLine ? "Credit Lines of Advance" : "Invoice Lines";
            }
        }

        public string TaxCodeAndDescription
        {
            get
            {
                // Short code "V1" and description "Vat" give "V1 - Vat"; with no short code the
                // result is " Vat" with a leading space.
                return string.Format("{0} {1}", (!string.IsNullOrWhiteSpace(TaxShortCode) ? TaxShortCode + " -" : string.Empty), TaxDescription);
            }
        }

        public decimal? TaxAmountForLineHavingTaxDesc {
            get {
                // Null when the line has neither a tax short code nor a tax description, so those
                // rows show no tax amount.
                return string.IsNullOrWhiteSpace(TaxShortCode) && string.IsNullOrWhiteSpace(TaxDescription) ? null : (TaxAmount);
            }
        }

        GalaSoft.MvvmLight.Command.RelayCommand<string> _showAuxDetailCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand<string> ShowAuxDetailCommand => _showAuxDetailCommand ??
            (_showAuxDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand<string>(ShowAuxDetails));

        /// <summary>
        /// Releases the current token before creating a new one, then replaces AuxiliaryList with
        /// the lookups for indId; a cancelled call leaves the old list.
        /// </summary>
        private async void ShowAuxDetails(string indId)
        {
            //Progress Start
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            this.AddIsBusy();

            try
            {
                this.AuxiliaryList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuxDetailByIndId(indId, token);
            }
            catch (OperationCanceledException)
            { }

            this.RemoveIsBusy();
            // Progress End
        }

        /// <summary>
        /// Stores the company entity details for companyId in _companyResult; a cancelled call
        /// leaves the previous value.
        /// </summary>
        private async Task GetCompany(string companyId)
        {
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            this.AddIsBusy();

            try
            {
                this._companyResult = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothing incase of cancel.
            }

            this.RemoveIsBusy();
        }


        public override void Cleanup()
        {
            // Drops the cached company details and auxiliary list before the base cleanup runs.
            if (this._companyResult != null)
            {
                this._companyResult = null;
            }

            if (this._auxiliaryList != null)
            {
                this._auxiliaryList = null;
            }

            base.Cleanup();
        }

    }
}

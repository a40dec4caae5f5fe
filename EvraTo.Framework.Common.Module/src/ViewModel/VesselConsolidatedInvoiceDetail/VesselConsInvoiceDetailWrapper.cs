/*
 * Presents one invoice detail line for display. The line's account and auxiliary count go to
 * either a debit or a credit column, chosen by journal type and by the sign of AmountBase. Amounts
 * are shown as magnitudes, and credit lines are labelled apart from invoice lines. The constructor
 * parses the journal type, and the four debit/credit getters read it. ShowAuxDetailCommand loads
 * auxiliary lookups for a given id through the wrapper's cancellation token and busy count, which
 * GetCompany also uses.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselConsolidatedInvoiceDetail
{
    public class VesselConsInvoiceDetailWrapper : BaseWrapper<InvDetail>
    {
        /// <summary>
        /// Null means the plain sign-based split. CreditNote and DebitNote change the split in the
        /// four debit/credit getters.
        /// </summary>
        private JournalType? _journalType;

        private string _selectedCompanyName;
        public string SelectedCompanyName
        {
            get => _selectedCompanyName;
            set => Set(() => SelectedCompanyName, ref _selectedCompanyName, value);
        }

        /// <summary>
        /// Filled by GetCompany and released in Cleanup.
        /// </summary>
        private CompanyEntityDetails _companyResult;


        private string _selectedCompanyType;
        public string SelectedCompanyType
        {
            get => _selectedCompanyType;
            set => Set(() => SelectedCompanyType, ref _selectedCompanyType, value);
        }

        private List<CompanyTypeEnum> _companyTypeList;
        public List<CompanyTypeEnum> CompanyTypeList
        {
            get => _companyTypeList;
            set => Set(() => CompanyTypeList, ref _companyTypeList, value);
        }


        /// <summary>
        /// With no journal type, AmountBase 0 or more goes to debit. CreditNote debits only
        /// negative amounts, and DebitNote always debits. For example, AmountBase -50 with no type
        /// gives null here and AccountId in CreditAccount.
        /// </summary>
        public string DebitAccount
        {
            get
            {
                if (_journalType == global::EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.CreditNote)
                {
                    return Entity.AmountBase < 0 ? Entity.AccountId : null;
                }
                if (_journalType == global::EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.DebitNote)
                {
                    return Entity.AccountId;
                }
                return Entity.AmountBase >= 0 ? Entity.AccountId : null;
            }
        }

        /// <summary>
        /// The mirror of DebitAccount: for every journal type and sign, exactly one of the two
        /// returns AccountId. Under CreditNote, an AmountBase of 0 lands on credit.
        /// </summary>
        public string CreditAccount
        {
            get
            {
                if (_journalType == global::EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.CreditNote)
                {
                    return Entity.AmountBase >= 0 ? Entity.AccountId : null;
                }
                if (_journalType == global::EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.DebitNote)
                {
                    return null;
                }
                return Entity.AmountBase < 0 ? Entity.AccountId : null;
            }
        }

        /// <summary>
        /// Follows the same split as DebitAccount, giving 0 when the line falls on the credit side.
        /// </summary>
        public int DebitAuxiliaryCount
        {
            get
            {
                if (_journalType == global::EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.CreditNote)
                {
                    return Entity.AmountBase < 0 ? Entity.AuxiliaryCount : 0;
                }
                if (_journalType == global::EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.DebitNote)
                {
                    return Entity.AuxiliaryCount;
                }
                return Entity.AmountBase >= 0 ? Entity.AuxiliaryCount : 0;
            }
        }

        /// <summary>
        /// Follows the same split as CreditAccount. It is always 0 for DebitNote.
        /// </summary>
        public int CreditAuxiliaryCount
        {
            get
            {
                if (_journalType == global::EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.CreditNote)
                {
                    return Entity.AmountBase >= 0 ? Entity.AuxiliaryCount : 0;
                }
                if (_journalType == global::EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.DebitNote)
                {
                    return 0;
                }
                return Entity.AmountBase < 0 ? Entity.AuxiliaryCount : 0;
            }
        }

        /// <summary>
        /// The magnitude of Amount, so -120 shows as 120.
        /// </summary>
        public decimal OriginalAmount
        {
            get
            {
                if (Entity.Amount < 0)
                {
                    return Entity.Amount * -1;
                }
                return Entity.Amount;
            }
        }

        /// <summary>
        /// The sign test uses Amount, not AmountBase. Amount -100 with AmountBase -80 gives 80.
        /// </summary>
        public decimal BaseAmount
        {
            get
            {
                if (Entity.Amount < 0)
                {
                    return Entity.AmountBase * -1;
                }
                return Entity.AmountBase;
            }
        }

        /// <summary>
        /// Reads are trimmed, but writes store the value as given and raise no change notification.
        /// </summary>
        public string Text
        {
            get
            {
                if (Entity.Text != null)
                {
                    return Entity.Text.Trim();
                }
                return null;
            }
            set { Entity.Text = value; }
        }

        /// <summary>
        /// Amount minus IndAdvanceAmount for invoice lines. For example, 100 - 60 gives 40. Credit
        /// lines, or a null advance amount, give null.
        /// </summary>
        public decimal? DifferenceAmount => !Entity.IsCreditLine ? (Entity.IndAdvanceAmount != null ? Entity.Amount - Entity.IndAdvanceAmount : new decimal?()) : new decimal?();

        public string DrCrValue => Entity.IsCreditLine ? "Credit Lines of Advance" : "Invoice Lines";

        private List<Lookup> _auxiliaryList;
        public List<Lookup> AuxiliaryList
        {
            get => _auxiliaryList;
            set => Set(() => AuxiliaryList, ref _auxiliaryList, value);
        }

        public string IndVoyCode => Entity.IndVoyCode;

        private string _indCoyId;
        public string IndCoyId
        {
            get => _indCoyId;
            set => Set(() => IndCoyId, ref _indCoyId, value);
        }

        private string _vesselAccountingCompannyName;
        public string VesselAccountingCompanyName
        {
            get => _vesselAccountingCompannyName;
            set => Set(() => VesselAccountingCompanyName, ref _vesselAccountingCompannyName, value);
        }

        private RelayCommand<string> _showAuxDetailCommand;
        public RelayCommand<string> ShowAuxDetailCommand
        {
            // Created on first access and reused afterwards.
            get => _showAuxDetailCommand ?? (_showAuxDetailCommand = new RelayCommand<string>(ShowAuxDetails));
        }

        public VesselConsInvoiceDetailWrapper(InvDetail entity, INavigationContext context, string journalType) : base(entity, context)
        {
            _journalType = null;
            if (journalType != null)
            {
                // The incoming string is a JournalType description, not a member name. It is
                // mapped to the member name first, then parsed.
                _journalType = (JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromDescription(typeof(JournalType), journalType));
            }

            // A fixed choice of three company types, built anew for each wrapper.
            CompanyTypeList = new List<CompanyTypeEnum> { CompanyTypeEnum.PortAgent, CompanyTypeEnum.Bank, CompanyTypeEnum.Custom};
        }

        /// <summary>
        /// Replaces any request still pending on this wrapper's token, including one from
        /// GetCompany. Every exception is swallowed, so on failure AuxiliaryList keeps its previous
        /// value.
        /// </summary>
        private async void ShowAuxDetails(string indId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                AuxiliaryList = await VMService.DataService.AccountsServiceCoreAPI.GetVesselAuxDetailByIndId(indId, token);
            }
            catch (OperationCanceledException) { }
            catch (Exception) { }
            finally
            {
                // This sits in a finally, so every exit lowers the busy count.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Stores the fetched company details in _companyResult. On cancellation the previous value
        /// stays.
        /// </summary>
        private async System.Threading.Tasks.Task GetCompany(string companyId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                _companyResult = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, token);
            }
            catch (OperationCanceledException) { }

            RemoveIsBusy();
        }

        #region Diposable Support - Cleanup all objects here

        /// <summary>
        /// The list is emptied before it is dropped, and only then does the base cleanup run.
        /// </summary>
        public override void Cleanup()
        {
            if (_companyResult != null)
            {
                _companyResult = null;
            }

            if (_companyTypeList != null)
            {
                _companyTypeList.Clear();
                _companyTypeList = null;
            }
            base.Cleanup();
        }
        #endregion Diposable Support - Cleanup all objects here

        /// <summary>
        /// Assigning here raises only JournalType's notification. DebitAccount, CreditAccount and
        /// the auxiliary counts raise none of their own.
        /// </summary>
        public JournalType? JournalType
        {
            get { return _journalType; }
            set
            {
                _journalType = value;
                RaisePropertyChanged(() => JournalType);
            }
        }
    }
}

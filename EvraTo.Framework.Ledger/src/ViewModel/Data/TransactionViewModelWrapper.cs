/*
 * Wraps one general-ledger transaction detail for display and editing in a list, adding selection
 * state, a lazily computed running balance, voucher-document loading and auxiliary-field
 * validation on top of the base detail view model. The owning collection takes part through two
 * callbacks from the third constructor. One runs on every IsSelected assignment. The other fills
 * RunningBalance the first time it is read while still null. Auxiliary handling has two layouts
 * chosen by company type: Management uses one set of fields, any other type a second set, and
 * several Glt fields are shared by both under different lookups. AuxiliaryEditable must be
 * assigned before auxiliary rules are evaluated or AuxChanged, CheckAuxiliaryValid or
 * RemoveBlankAuxiliaries are called, since each dereferences it.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class TransactionViewModelWrapper : GeneralLedgerTransactionDetailViewModel
    {
        /// <summary>
        /// Built by GetLineDetailsList each time the command runs, replacing and cleaning up any
        /// earlier list; Cleanup releases it too.
        /// </summary>
        private LedgerDocumentCollectionViewModel _voucherDocumentList;
        /// <summary>
        /// Set only by the constructor that takes callbacks; invoked with this row on every
        /// IsSelected assignment, never by SelectTransactionWithoutUpdatingTotal.
        /// </summary>
        private Action<TransactionViewModelWrapper> _selectionChangedAction;
        /// <summary>
        /// Callback the owning collection supplies to compute this row's balance; the
        /// RunningBalance getter calls it while the cached value is null and then reads
        /// _runningBalance, so the callback must assign RunningBalance for the getter to return a
        /// number.
        /// </summary>
        private Action<TransactionViewModelWrapper> _getRunningBalanceFromCollection;
        private bool _isSelected;
        /// <summary>
        /// Null means not yet computed, which is what makes the RunningBalance getter consult the
        /// collection.
        /// </summary>
        private decimal? _runningBalance;
        private decimal? _runningBalanceOrig;
        private string _baseCurrency;
        private string _localCurrency;
        /// <summary>
        /// Assigned only by the constructor that receives a TransactionparticularViewModel; there
        /// is no setter, so other constructors leave it null.
        /// </summary>
        TransactionparticularViewModel _transactionPart;
        /// <summary>
        /// Holds the required-flags, the lookups and the Entity.Auxiliary id fields that the
        /// validation rules, AuxChanged, CheckAuxiliaryValid and RemoveBlankAuxiliaries all read or
        /// write.
        /// </summary>
        private AuxiliaryLookupsViewModel _auxiliaryEditable;
        private List<CashAccountHeaderDocumentRes> _vcaDocEtt;

        public LedgerDocumentCollectionViewModel VoucherDocumentList
        {
            get { return _voucherDocumentList; }
            // MvvmLight Set stores the value and raises PropertyChanged only when the new value
            // differs from the current one.
            set { Set(() => VoucherDocumentList, ref _voucherDocumentList, value); }
        }

        /// <summary>
        /// Nullable for binding, but the stored state is always true or false; null is coerced to
        /// false before storing.
        /// </summary>
        public bool? IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value == null)
                    value = false;

                // The cast is safe here because the null case was replaced with false just above.
                _isSelected = (bool)value;

                // The owner callback runs on every assignment, even when the value is unchanged,
                // and before the change notification below is raised.
                OnIsSelectedChanged();

                RaisePropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Trimmed GltText, or null when GltText is null or empty; whitespace-only text yields an
        /// empty string rather than null.
        /// </summary>
        public string Text
        {
            get
            {
                if (!string.IsNullOrEmpty(GltText))
                {
                    return GltText.Trim();
                }

                return null;
            }
        }

        /// <summary>
        /// Trimmed reference read from the entity, or null when GltRef is null or empty; a
        /// reference of only spaces comes back as an empty string.
        /// </summary>
        public string Reference
        {
            get
            {

                if (!string.IsNullOrEmpty(GltRef))
                {
                    return this.Entity.GltRef.Trim();
                }

                return null;

            }
        }

        /// <summary>
        /// Lazily filled: while _runningBalance is null each read calls the collection callback
        /// with this row, then returns whatever _runningBalance now holds. Without a callback, or
        /// if the callback does not assign it, the result stays null and the next read asks again.
        /// </summary>
        public decimal? RunningBalance
        {
            get
            {
                if (_runningBalance == null)
                {
                    if (_getRunningBalanceFromCollection != null)
                    {
                        _getRunningBalanceFromCollection(this);
                    }

                    return _runningBalance;
                }
                else
                    return _runningBalance;

            }
            // Assigning through Set also raises PropertyChanged, so a callback that sets
            // RunningBalance from inside the getter notifies bindings of the computed value.
            set { Set(() => RunningBalance, ref _runningBalance, value); }
        }

        /// <summary>
        /// Stored and notified only; nothing in this class derives or reads it.
        /// </summary>
        public decimal? RunningBalanceOrig
        {
            get
            { return _runningBalanceOrig; }
            set { Set(() => RunningBalanceOrig, ref _runningBalanceOrig, value); }
        }

        public string BaseCurrency
        {
            get
            { return _baseCurrency; }
            set { Set(() => BaseCurrency, ref _baseCurrency, value); }
        }

        public string LocalCurrency
        {
            get
            { return _localCurrency; }
            set { Set(() => LocalCurrency, ref _localCurrency, value); }
        }

        public TransactionparticularViewModel TransactionPart
        {
            get
            { return this._transactionPart; }
        }

        /// <summary>
        /// True only when GltOpen has a value greater than zero; for example null, 0 or a negative
        /// value all give false, while 1 gives true.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                if (GltOpen != null && GltOpen > 0)
                {
                    return true;
                }

                return false;

            }
        }

        /// <summary>
        /// True when the journal type exists and its category, after trimming, equals "Invoice"
        /// exactly; " Invoice " matches, "invoice" does not because the comparison is
        /// case-sensitive.
        /// </summary>
        public bool HasInvoice
        {
            get { return JournalType != null && !string.IsNullOrEmpty(JournalType.JrnCategory) && JournalType.JrnCategory.Trim().Equals("Invoice"); }
        }

        /// <summary>
        /// Shows the voucher-document link only when the row has no invoice document id (null or
        /// empty) and at least one document counted.
        /// </summary>
        public bool ShowVoucherDocument
        { get { return string.IsNullOrEmpty(InvoiceDocumentId) && DocumentCount > 0; } }

        public AuxiliaryLookupsViewModel AuxiliaryEditable
        {
            get
            {
                return _auxiliaryEditable;
            }
            set
            {
                // Uses the name-based Set overload; like the expression overloads it raises
                // PropertyChanged only on a real change.
                Set(ref _auxiliaryEditable, value, nameof(AuxiliaryEditable));
            }
        }

        public List<CashAccountHeaderDocumentRes> VcaDocEtt
        {
            get
            {
                return _vcaDocEtt;
            }
            set
            {
                Set(() => VcaDocEtt, ref _vcaDocEtt, value);
            }
        }

        /// <summary>
        /// Created on first access to GetVoucherDocumentsCommand and reset to null by Cleanup, so a
        /// later access builds a fresh command.
        /// </summary>
        private RelayCommand<TransactionViewModelWrapper> _getVoucherDocumentsCommand;

        public RelayCommand<TransactionViewModelWrapper> GetVoucherDocumentsCommand
        {
            get
            {
                // The command passes its parameter to GetLineDetailsList, which loads documents
                // for that parameter's company and voucher rather than this row's own values.
                return _getVoucherDocumentsCommand ?? (_getVoucherDocumentsCommand = new RelayCommand<TransactionViewModelWrapper>(GetLineDetailsList));
            }
        }

        /// <summary>
        /// The only constructor that registers the mandatory-text rule; isStartMarkingDirty is
        /// forwarded to the base class, and no callbacks are wired.
        /// </summary>
        public TransactionViewModelWrapper(GeneralLedgerTransactionDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isStartMarkingDirty)
        {
            AddValidationRule();
        }

        /// <summary>
        /// Keeps the supplied particulars view model for TransactionPart; no callbacks and no
        /// validation rule are added.
        /// </summary>
        public TransactionViewModelWrapper(GeneralLedgerTransactionDetail entity, INavigationContext context, TransactionparticularViewModel trasnsactionPart)
            : base(entity, context)
        {
            _transactionPart = trasnsactionPart;
        }

        /// <summary>
        /// Wires both owner callbacks, which enables selection notifications to the owner and lazy
        /// running-balance computation.
        /// </summary>
        public TransactionViewModelWrapper(GeneralLedgerTransactionDetail entity, INavigationContext context, Action<TransactionViewModelWrapper> selectionChangedAction, Action<TransactionViewModelWrapper> getRunningBalanceFromCollection)
            : base(entity, context)
        {
            _selectionChangedAction = selectionChangedAction;
            _getRunningBalanceFromCollection = getRunningBalanceFromCollection;
        }

        public TransactionViewModelWrapper(GeneralLedgerTransactionDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Parameterless form leaves the base entity and context to the base class defaults and
        /// sets nothing here.
        /// </summary>
        public TransactionViewModelWrapper()
        {
        }

        private void AddValidationRule()
        {
            // The rule returns the mandatory-text message when GltText is null, empty or only
            // whitespace, and null otherwise, which marks the field as valid.
            AddPropertyValidation(() => GltText, () => { if (string.IsNullOrWhiteSpace(GltText)) { return Messages.TextIsMandatoryMessage; } return null; });
        }

        /// <summary>
        /// Lets the owner test for a missing balance without reading RunningBalance, which would
        /// invoke the collection callback.
        /// </summary>
        public bool IsRunningBalanceNull() { return _runningBalance == null; }

        private void OnIsSelectedChanged()
        {
            // Nothing happens for rows built without callbacks, so selecting them affects only
            // this row's state.
            if (_selectionChangedAction != null)
            {
                _selectionChangedAction(this);
            }
        }

        /// <summary>
        /// Changes selection and notifies bindings but skips the owner callback, so the owner can
        /// update many rows at once and handle the aggregate itself.
        /// </summary>
        public void SelectTransactionWithoutUpdatingTotal(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Async handler behind GetVoucherDocumentsCommand: it releases any previous document list,
        /// builds a new one for the parameter's CoyId and GltVoucher, loads it, then notifies
        /// again.
        /// </summary>
        private async void GetLineDetailsList(TransactionViewModelWrapper parameter)
        {
            if (VoucherDocumentList != null)
            {
                // Cleans up the old list before it is replaced, so its resources are released even
                // though a new list is assigned immediately after.
                VoucherDocumentList.Cleanup();
                VoucherDocumentList = null;
            }

            // Assigning through the property raises a notification at once, while the list is
            // still empty.
            VoucherDocumentList = new LedgerDocumentCollectionViewModel(NavigationContext, parameter.CoyId, parameter.GltVoucher);
            await VoucherDocumentList.GetData();
            // A second notification after GetData finishes, so bindings re-read the list now that
            // it holds data.
            RaisePropertyChanged(() => VoucherDocumentList);
        }

        /// <summary>
        /// Registers one rule per auxiliary field for the given company layout. Each rule reads the
        /// required flag from AuxiliaryEditable when it is evaluated, not when registered, so later
        /// flag changes such as RemoveBlankAuxiliaries alter the outcome. A field fails only when
        /// its flag is set and its value is null, empty or whitespace.
        /// </summary>
        public void AddAuxiliaryValidationRules(AccountingCompanyType coyType)
        {
            if (coyType == AccountingCompanyType.Management)
            {
                // Management layout: GltVessel carries the entity vessel.
                AddPropertyValidation(() => GltVessel,
                      () =>
                      {
                          if (AuxiliaryEditable.IsAuxiliaryEntityVesselRequired && string.IsNullOrWhiteSpace(GltVessel))
                          {
                              return AuxiliaryEditable.GetValidationError(Auxiliary.EntityVessel);
                          }

                          return null;
                      });

                // In this layout GltAuxGen1 holds the department; the other layout uses the same
                // field for General1.
                AddPropertyValidation(() => GltAuxGen1,
                      () =>
                      {
                          if (AuxiliaryEditable.IsAuxiliaryDepartmentRequired && string.IsNullOrWhiteSpace(GltAuxGen1))
                          {
                              return AuxiliaryEditable.GetValidationError(Auxiliary.Department);
                          }

                          return null;
                      });

                // GltAuxgen2 (employee) is validated only for Management companies.
                AddPropertyValidation(() => GltAuxgen2,
                   () =>
                   {
                       if (AuxiliaryEditable.IsAuxiliaryEmployeeRequired && string.IsNullOrWhiteSpace(GltAuxgen2))
                       {
                           return AuxiliaryEditable.GetValidationError(Auxiliary.Employee);
                       }

                       return null;
                   });

                // GltAuxgen3 is the project here and General3 in the other layout.
                AddPropertyValidation(() => GltAuxgen3,
                  () =>
                  {
                      if (AuxiliaryEditable.IsAuxiliaryProjectRequired && string.IsNullOrWhiteSpace(GltAuxgen3))
                      {
                          return AuxiliaryEditable.GetValidationError(Auxiliary.Project);
                      }

                      return null;
                  });

                // GltAuxVessel is the group here, while non-management companies use it for the
                // vessel.
                AddPropertyValidation(() => GltAuxVessel,
                    () =>
                    {
                        if (AuxiliaryEditable.IsAuxiliaryGroupRequired && string.IsNullOrWhiteSpace(GltAuxVessel))
                        {
                            return AuxiliaryEditable.GetValidationError(Auxiliary.Group);
                        }

                        return null;
                    });

                // GltSeasonal holds the expense code for Management companies and the seasonal
                // code otherwise.
                AddPropertyValidation(() => GltSeasonal,
                      () =>
                      {
                          if (AuxiliaryEditable.IsAuxiliaryExpenseRequired && string.IsNullOrWhiteSpace(GltSeasonal))
                          {
                              return AuxiliaryEditable.GetValidationError(Auxiliary.Expense);
                          }

                          return null;
                      });

                // GltNationality and GltRank carry Aux7 and Aux8 here, and nationality and rank in
                // the other layout.
                AddPropertyValidation(() => GltNationality,
                   () =>
                   {
                       if (AuxiliaryEditable.IsAuxiliaryAux7Required && string.IsNullOrWhiteSpace(GltNationality))
                       {
                           return AuxiliaryEditable.GetValidationError(Auxiliary.Aux7);
                       }

                       return null;
                   });

                AddPropertyValidation(() => GltRank,
                  () =>
                  {
                      if (AuxiliaryEditable.IsAuxiliaryAux8Required && string.IsNullOrWhiteSpace(GltRank))
                      {
                          return AuxiliaryEditable.GetValidationError(Auxiliary.Aux8);
                      }

                      return null;
                  });

                // Aux9 is stored in AuoShortCode, which only the Management layout validates.
                AddPropertyValidation(() => AuoShortCode,
                  () =>
                  {
                      if (AuxiliaryEditable.IsAuxiliaryAux9Required && string.IsNullOrWhiteSpace(AuoShortCode))
                      {
                          return AuxiliaryEditable.GetValidationError(Auxiliary.Aux9);
                      }

                      return null;
                  });
                // The two Hfmc fields below are checked only for Management companies.
                AddPropertyValidation(() => GltHfmc1,
                      () =>
                      {
                          if (AuxiliaryEditable.IsAuxiliaryHfmc1Required && string.IsNullOrWhiteSpace(GltHfmc1))
                          {
                              return AuxiliaryEditable.GetValidationError(Auxiliary.Hfmc1);
                          }

                          return null;
                      });

                AddPropertyValidation(() => GltHfmc3,
                      () =>
                      {
                          if (AuxiliaryEditable.IsAuxiliaryHfmc3Required && string.IsNullOrWhiteSpace(GltHfmc3))
                          {
                              return AuxiliaryEditable.GetValidationError(Auxiliary.Hfmc3);
                          }

                          return null;
                      });
            }
            else
            {
                // Any company type other than Management uses this layout; GltClaims, the
                // insurance claim, is validated only here.
                AddPropertyValidation(() => GltClaims,
                   () =>
                   {
                       if (AuxiliaryEditable.IsAuxiliaryInsuranceClaimRequired && string.IsNullOrWhiteSpace(GltClaims))
                       {
                           return AuxiliaryEditable.GetValidationError(Auxiliary.InsuranceClaim);
                       }

                       return null;
                   });
                // Same field as the Management group rule above, but checked against the vessel
                // required-flag and message.
                AddPropertyValidation(() => GltAuxVessel,
                       () =>
                       {
                           if (AuxiliaryEditable.IsAuxiliaryVesselRequired && string.IsNullOrWhiteSpace(GltAuxVessel))
                           {
                               return AuxiliaryEditable.GetValidationError(Auxiliary.Vessel);
                           }

                           return null;
                       });

                AddPropertyValidation(() => GltAuxGen1,
                    () =>
                    {
                        if (AuxiliaryEditable.IsAuxiliaryGeneral1Required && string.IsNullOrWhiteSpace(GltAuxGen1))
                        {
                            return AuxiliaryEditable.GetValidationError(Auxiliary.General1);
                        }

                        return null;
                    });

                AddPropertyValidation(() => GltAuxgen3,
                      () =>
                      {
                          if (AuxiliaryEditable.IsAuxiliaryGeneral3Required && string.IsNullOrWhiteSpace(GltAuxgen3))
                          {
                              return AuxiliaryEditable.GetValidationError(Auxiliary.General3);
                          }

                          return null;
                      });

                AddPropertyValidation(() => GltNationality,
                   () =>
                   {
                       if (AuxiliaryEditable.IsAuxiliaryNationalityRequired && string.IsNullOrWhiteSpace(GltNationality))
                       {
                           return AuxiliaryEditable.GetValidationError(Auxiliary.Nationality);
                       }

                       return null;
                   });

                AddPropertyValidation(() => GltRank,
                  () =>
                  {
                      if (AuxiliaryEditable.IsAuxiliaryRankRequired && string.IsNullOrWhiteSpace(GltRank))
                      {
                          return AuxiliaryEditable.GetValidationError(Auxiliary.Rank);
                      }

                      return null;
                  });

                AddPropertyValidation(() => GltSeasonal,
                      () =>
                      {
                          if (AuxiliaryEditable.IsAuxiliarySeasonalRequired && string.IsNullOrWhiteSpace(GltSeasonal))
                          {
                              return AuxiliaryEditable.GetValidationError(Auxiliary.Seasonal);
                          }

                          return null;
                      });
            }
        }

        /// <summary>
        /// Copies a lookup choice into both the transaction field and the matching id in
        /// AuxiliaryEditable.Entity.Auxiliary, keeping the two in step. With a selection the item's
        /// own AuxType picks the target; with null, auxType names the field to clear. Enum values
        /// not listed leave everything unchanged.
        /// </summary>
        public void AuxChanged(Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {
            if (auxSelected != null)
            {
                // Uses the selected item's AuxType, not the auxType argument, so a mismatched
                // argument is ignored whenever an item is given.
                switch (auxSelected.AuxType)
                {
                    case Auxiliary.InsuranceClaim:
                        GltClaims = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.ClaimsId = GltClaims;
                        break;
                    case Auxiliary.General1:
                        GltAuxGen1 = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.General1Id = GltAuxGen1;
                        break;
                    case Auxiliary.General3:
                        GltAuxgen3 = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.General3Id = GltAuxgen3;
                        break;
                    // Nationality and Rank take the lookup's Identifier; every other case,
                    // including Aux7 and Aux8 that write these same fields, takes ShortCode.
                    case Auxiliary.Nationality:
                        GltNationality = auxSelected.Entity.Identifier;
                        AuxiliaryEditable.Entity.Auxiliary.NationalityId = GltNationality;
                        break;
                    case Auxiliary.Rank:
                        GltRank = auxSelected.Entity.Identifier;
                        AuxiliaryEditable.Entity.Auxiliary.CrewRankId = GltRank;
                        break;
                    case Auxiliary.Seasonal:
                        GltSeasonal = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.SeasonalId = GltSeasonal;
                        break;
                    case Auxiliary.Vessel:
                        GltAuxVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.VesselManagementId = GltAuxVessel;
                        break;
                    // Department writes the same GltAuxGen1 as General1 but mirrors it into
                    // DepartmentId instead of General1Id; Project, Group and Expense pair with
                    // General3, Vessel and Seasonal in the same way.
                    case Auxiliary.Department:
                        GltAuxGen1 = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.DepartmentId = GltAuxGen1;
                        break;
                    case Auxiliary.Employee:
                        GltAuxgen2 = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.EmployeeId = GltAuxgen2;
                        break;
                    case Auxiliary.Project:
                        GltAuxgen3 = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.ProjectId = GltAuxgen3;
                        break;
                    case Auxiliary.Group:
                        GltAuxVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.GroupId = GltAuxVessel;
                        break;
                    case Auxiliary.Expense:
                        GltSeasonal = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.ExpenseId = GltSeasonal;
                        break;
                    case Auxiliary.Aux7:
                        GltNationality = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.Aux7Id = GltNationality;
                        break;
                    case Auxiliary.Aux8:
                        GltRank = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.Aux8Id = GltRank;
                        break;
                    case Auxiliary.Aux9:
                        AuoShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.Aux9Id = AuoShortCode;
                        break;
                    case Auxiliary.EntityVessel:
                        GltVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.EntityVesselId = GltVessel;
                        break;
                    case Auxiliary.Hfmc1:
                        GltHfmc1 = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.Hfmc1ShortCode = GltHfmc1;
                        break;
                    case Auxiliary.Hfmc3:
                        GltHfmc3 = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.Hfmc3ShortCode = GltHfmc3;
                        break;
                }
            }
            else
            {
                // No selection: clear the transaction field and its mirrored id for the named
                // auxiliary, so a later validation sees it as blank.
                switch (auxType)
                {
                    case Auxiliary.InsuranceClaim:
                        GltClaims = null;
                        AuxiliaryEditable.Entity.Auxiliary.ClaimsId = null;
                        break;
                    case Auxiliary.General1:
                        GltAuxGen1 = null;
                        AuxiliaryEditable.Entity.Auxiliary.General1Id = null;
                        break;
                    case Auxiliary.General3:
                        GltAuxgen3 = null;
                        AuxiliaryEditable.Entity.Auxiliary.General3Id = null;
                        break;
                    case Auxiliary.Nationality:
                        GltNationality = null;
                        AuxiliaryEditable.Entity.Auxiliary.NationalityId = null;
                        break;
                    case Auxiliary.Rank:
                        GltRank = null;
                        AuxiliaryEditable.Entity.Auxiliary.CrewRankId = null;
                        break;
                    case Auxiliary.Seasonal:
                        GltSeasonal = null;
                        AuxiliaryEditable.Entity.Auxiliary.SeasonalId = null;
                        break;
                    case Auxiliary.Vessel:
                        GltAuxVessel = null;
                        AuxiliaryEditable.Entity.Auxiliary.VesselManagementId = null;
                        break;
                    case Auxiliary.Department:
                        GltAuxGen1 = null;
                        AuxiliaryEditable.Entity.Auxiliary.DepartmentId = null;
                        break;
                    case Auxiliary.Employee:
                        GltAuxgen2 = null;
                        AuxiliaryEditable.Entity.Auxiliary.EmployeeId = null;
                        break;
                    case Auxiliary.Project:
                        GltAuxgen3 = null;
                        AuxiliaryEditable.Entity.Auxiliary.ProjectId = null;
                        break;
                    case Auxiliary.Group:
                        GltAuxVessel = null;
                        AuxiliaryEditable.Entity.Auxiliary.GroupId = null;
                        break;
                    case Auxiliary.Expense:
                        GltSeasonal = null;
                        AuxiliaryEditable.Entity.Auxiliary.ExpenseId = null;
                        break;
                    case Auxiliary.Aux7:
                        GltNationality = null;
                        AuxiliaryEditable.Entity.Auxiliary.Aux7Id = null;
                        break;
                    case Auxiliary.Aux8:
                        GltRank = null;
                        AuxiliaryEditable.Entity.Auxiliary.Aux8Id = null;
                        break;
                    case Auxiliary.Aux9:
                        AuoShortCode = null;
                        AuxiliaryEditable.Entity.Auxiliary.Aux9Id = null;
                        break;
                    case Auxiliary.EntityVessel:
                        GltVessel = null;
                        AuxiliaryEditable.Entity.Auxiliary.EntityVesselId = null;
                        break;
                    case Auxiliary.Hfmc1:
                        GltHfmc1 = null;
                        AuxiliaryEditable.Entity.Auxiliary.Hfmc1ShortCode = null;
                        break;
                    case Auxiliary.Hfmc3:
                        GltHfmc3 = null;
                        AuxiliaryEditable.Entity.Auxiliary.Hfmc3ShortCode = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Checks the lookups' current selections, not the stored field values, and returns false
        /// at the first required auxiliary with nothing selected. For example, with
        /// IsAuxiliaryDepartmentRequired true and DepartmentLookup.SelectedItem null, a Management
        /// company gets false whatever GltAuxGen1 holds.
        /// </summary>
        public bool CheckAuxiliaryValid(AccountingCompanyType coyType)
        {
            if (coyType == AccountingCompanyType.Management)
            {
                if (AuxiliaryEditable.IsAuxiliaryAux7Required && AuxiliaryEditable.Aux7Lookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryAux8Required && AuxiliaryEditable.Aux8Lookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryAux9Required && AuxiliaryEditable.Aux9Lookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryDepartmentRequired && AuxiliaryEditable.DepartmentLookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryEmployeeRequired && AuxiliaryEditable.EmployeeLookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryEntityVesselRequired && AuxiliaryEditable.EntityVesselLookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryExpenseRequired && AuxiliaryEditable.ExpenseLookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryGroupRequired && AuxiliaryEditable.GroupLookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryProjectRequired && AuxiliaryEditable.ProjectLookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryHfmc1Required && AuxiliaryEditable.Hfmc1Lookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryHfmc3Required && AuxiliaryEditable.Hfmc3Lookup.SelectedItem == null)
                {
                    return false;
                }

            }
            else
            {
                if (AuxiliaryEditable.IsAuxiliaryInsuranceClaimRequired && AuxiliaryEditable.InsuranceClaimsLookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliarySeasonalRequired && AuxiliaryEditable.SeasonalLookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryNationalityRequired && AuxiliaryEditable.NationalityLookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryRankRequired && AuxiliaryEditable.RankLookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryVesselRequired && AuxiliaryEditable.VesselLookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryGeneral1Required && AuxiliaryEditable.General1Lookup.SelectedItem == null)
                {
                    return false;
                }
                if (AuxiliaryEditable.IsAuxiliaryGeneral3Required && AuxiliaryEditable.General3Lookup.SelectedItem == null)
                {
                    return false;
                }
            }


            // Reached only when every required auxiliary for the layout has a selected lookup
            // item.
            return true;
        }

        /// <summary>
        /// Resets every required-flag of both layouts to whether its mirrored id in
        /// AuxiliaryEditable.Entity.Auxiliary holds non-whitespace text. Afterwards filled fields
        /// count as required and blank ones do not. For example DepartmentId "  " turns
        /// IsAuxiliaryDepartmentRequired off, so the department rule and CheckAuxiliaryValid no
        /// longer fail on it.
        /// </summary>
        public void RemoveBlankAuxiliaries()
        {
            AuxiliaryEditable.IsAuxiliaryEntityVesselRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.EntityVesselId);
            AuxiliaryEditable.IsAuxiliaryDepartmentRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.DepartmentId);
            AuxiliaryEditable.IsAuxiliaryEmployeeRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.EmployeeId);
            AuxiliaryEditable.IsAuxiliaryProjectRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.ProjectId);
            AuxiliaryEditable.IsAuxiliaryGroupRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.GroupId);
            AuxiliaryEditable.IsAuxiliaryExpenseRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.ExpenseId);
            AuxiliaryEditable.IsAuxiliaryHfmc1Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.Hfmc1ShortCode);
            AuxiliaryEditable.IsAuxiliaryHfmc3Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.Hfmc3ShortCode);
            AuxiliaryEditable.IsAuxiliaryAux7Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.Aux7Id);
            AuxiliaryEditable.IsAuxiliaryAux8Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.Aux8Id);
            AuxiliaryEditable.IsAuxiliaryAux9Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.Aux9Id);
            AuxiliaryEditable.IsAuxiliaryGeneral1Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.General1Id);
            AuxiliaryEditable.IsAuxiliaryGeneral3Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.General3Id);
            AuxiliaryEditable.IsAuxiliaryInsuranceClaimRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.ClaimsId);
            AuxiliaryEditable.IsAuxiliaryNationalityRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.NationalityId);
            AuxiliaryEditable.IsAuxiliaryRankRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.CrewRankId);
            AuxiliaryEditable.IsAuxiliarySeasonalRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.SeasonalId);
            AuxiliaryEditable.IsAuxiliaryVesselRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.VesselManagementId);

        }

        /// <summary>
        /// Releases owned children, drops both owner callbacks and the cached command, then defers
        /// to the base class. Fields are cleared directly, so no change notifications are raised
        /// during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_voucherDocumentList != null)
            {
                _voucherDocumentList.Cleanup();
                _voucherDocumentList = null;
            }

            if (_auxiliaryEditable != null)
            {
                _auxiliaryEditable.Cleanup();
                _auxiliaryEditable = null;
            }

            if (_vcaDocEtt != null)
            {
                // The list is emptied before the reference is dropped.
                _vcaDocEtt.Clear();
                _vcaDocEtt = null;
            }

            // Dropping the callbacks removes this row's references back to the owning collection's
            // delegates.
            _selectionChangedAction = null;
            _getRunningBalanceFromCollection = null;
            _getVoucherDocumentsCommand = null;
            // Base cleanup runs last, after this class's own resources are released.
            base.Cleanup();
        }
    }
}

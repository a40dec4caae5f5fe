/*
 * Wraps a pay scale account mapping detail for editing, keeping two pickers in step with the
 * inherited fields. Choosing a pay scale item copies its id, name and deduction flag and derives a
 * CR/DR type, while the account lookup control writes the account id, code and description back
 * through a callback. Only the full constructor calls Initialise, which registers validation,
 * creates the lookup for the given chart header and preselects the stored account. _isDataLoaded
 * is set only after that preselection, so the lookup callback ignores it. From then on, changes to
 * CommentRequiredInPortage invoke the owner's command-change action. Cleanup releases the lookup
 * and the callback.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Lookups;
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class PayScaleAccountMappingWrapperViewModel : PayScaleAccountMappingDetailViewModel
    {
        #region private variables

        /// <summary>
        /// Callback supplied through the full constructor and invoked after a
        /// CommentRequiredInPortage change once loading is done; it is null with the other
        /// constructors, so nothing is invoked.
        /// </summary>
        private Action _raiseCommandChangeAction;

        #endregion

        #region public property

        private ManualAdjustmentResponse _selectedPayscaleItem;


        public ManualAdjustmentResponse SelectedPayscaleItem
        {
            get { return _selectedPayscaleItem; }
            set
            {
                // The fields below are rewritten only when Set reports a real change, so assigning
                // the same item again leaves them alone.
                if (Set(() => SelectedPayscaleItem, ref _selectedPayscaleItem, value))
                {
                    if (SelectedPayscaleItem != null)
                    {
                        // IsDeduction is compared with true, so a null flag counts as not a
                        // deduction: true gives "CR", while false or null gives "DR".
                        Type = SelectedPayscaleItem.IsDeduction == true ? "CR" : "DR";
                        PayScaleItemId = SelectedPayscaleItem.PayScaleItemId;
                        PayScaleItemName = SelectedPayscaleItem.PayScaleItemName;
                        Deduction = SelectedPayscaleItem.IsDeduction == true ? true : false;
                        // A newly chosen item clears the duplicate flag read by the
                        // PayScaleItemName validation rule.
                        IsItemInValidForPayscaleUniqueness = false;
                        // The accounting name is copied from the item only while IsMarkDirty is
                        // set; otherwise the existing name is kept.
                        if (IsMarkDirty)
                        {
                            ClientPayscaleItemAccountingName = SelectedPayscaleItem.PayScaleItemAccountingName;
                        }
                    }
                    else
                    {
                        // Clearing the selection blanks every derived field, including the
                        // accounting name, whatever IsMarkDirty says.
                        Type = null;
                        PayScaleItemId = null;
                        PayScaleItemName = null;
                        Deduction = null;
                        ClientPayscaleItemAccountingName = null;
                    }
                }
            }
        }

        private AccountLookupControlViewModel _accountLookupControl;

        public AccountLookupControlViewModel AccountLookupControl
        {
            get { return _accountLookupControl; }
            set { Set(() => AccountLookupControl, ref _accountLookupControl, value); }
        }

        private string _type;

        public string Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }

        private string _accountCodeAndDescription;

        public string AccountCodeAndDescription
        {
            get { return _accountCodeAndDescription; }
            set { Set(() => AccountCodeAndDescription, ref _accountCodeAndDescription, value); }
        }

        /// <summary>
        /// When true, the PayScaleItemName rule reports a duplicate mapping. It is a plain field,
        /// so changing it raises no notification by itself.
        /// </summary>
        public bool IsItemInValidForPayscaleUniqueness = false;

        #endregion
        #region private property

        private string _chartHeaderId;
        private bool _isDataLoaded;
        private bool? _CommentRequiredInPortage;

        #endregion

        #region Constructor

        /// <summary>
        /// Neither this constructor nor the next calls Initialise, so no validation rules are added
        /// and AccountLookupControl stays null.
        /// </summary>
        public PayScaleAccountMappingWrapperViewModel()
        {
        }

        public PayScaleAccountMappingWrapperViewModel(INavigationContext context)
            : base(context)
        {
        }

        public PayScaleAccountMappingWrapperViewModel(INavigationContext context, PayScaleAccountMappingDetail entity, string chartHeaderId, Action raiseCommandChangeAction)
            : base(entity, context, false)
        {
            // The display text is built only when an account code exists, for example "4000" and
            // "Wages" give "4000 - Wages".
            if (entity != null && !string.IsNullOrWhiteSpace(entity.AccountCode))
            {
                AccountCodeAndDescription = entity.AccountCode + " - " + entity.AccountDecription;
            }
            // An entity without a mapping id is flagged as a sum transaction.
            if (entity != null && string.IsNullOrWhiteSpace(entity.PayScaleAccountMappingId))
            {
                IsSumTransaction = true;
            }
            _chartHeaderId = chartHeaderId;
            _raiseCommandChangeAction = raiseCommandChangeAction;
            // Initialise needs _chartHeaderId and the callback, so both are stored before it runs.
            Initialise();
        }

        #endregion

        #region private helper

        private void Initialise()
        {
            AddValidationRules();
            AccountLookupControl = new AccountLookupControlViewModel(NavigationContext, OnAccountLookupSelectionChanged, _chartHeaderId);

            // The test uses AccountCodeId, but the preselected item is built from AccountCode and
            // AccountDecription. _isDataLoaded is still false here, so the callback does not
            // overwrite those fields.
            if (!string.IsNullOrWhiteSpace(AccountCodeId))
            {
               AccountLookupControl.SelectedItem = new ChartDetailAccountResponseViewModel(new ChartDetailAccountResponse() { AccountId = AccountCode, AccountDescription = AccountDecription }, NavigationContext);
            }
            _isDataLoaded = true;
            // Seeds the property from the inherited value after _isDataLoaded is true, so a value
            // other than null here already invokes the command-change action.
            CommentRequiredInPortage = IsCommentRequiredInPortage;
        }

        private void AddValidationRules()
        {
            // An empty name is reported first; the duplicate message appears only when a name is
            // present and IsItemInValidForPayscaleUniqueness is true.
            AddPropertyValidation(() => PayScaleItemName, () => string.IsNullOrWhiteSpace(PayScaleItemName) ? "Payscale item is missing." : IsItemInValidForPayscaleUniqueness ? "Account already mapped for this payscale." : null);
            // The rule is attached to the display text but tests AccountCodeId, which the lookup
            // callback sets.
            AddPropertyValidation(() => AccountCodeAndDescription, () => string.IsNullOrWhiteSpace(AccountCodeId) ? "Account is missing." : null);
        }

        /// <summary>
        /// Mirrors the lookup selection into the account fields, or clears all four on null, but
        /// only after Initialise has finished.
        /// </summary>
        private void OnAccountLookupSelectionChanged(ChartDetailAccountResponseViewModel selectedItem)
        {
            if (_isDataLoaded)
            {
                if (selectedItem != null)
                {
                    AccountCodeId = selectedItem.Identifier;
                    AccountDecription = selectedItem.AccountDescription;
                    AccountCode = selectedItem.AccountId;
                    AccountCodeAndDescription = AccountCode + " - " + AccountDecription;
                }
                else
                {
                    AccountCodeId = null;
                    AccountDecription = null;
                    AccountCodeAndDescription = null;
                    AccountCode = null;
                }
            }
        }

        public bool? CommentRequiredInPortage
        {
            get { return _CommentRequiredInPortage; }
            set {
                // A real change is copied to the inherited IsCommentRequiredInPortage and then
                // reported to the owner if a callback exists.
                if (Set(() => CommentRequiredInPortage, ref _CommentRequiredInPortage, value))
                {
                    IsCommentRequiredInPortage = CommentRequiredInPortage;
                    if (_isDataLoaded)
                    {
                        if (_raiseCommandChangeAction != null)
                        {
                            _raiseCommandChangeAction();
                        }
                    }
                }
            }
        }


        public override void Cleanup()
        {
            // The lookup is cleaned up and dropped before base cleanup, together with the selected
            // item and callback references.
            if (_accountLookupControl != null)
            {
                _accountLookupControl.Cleanup();
                _accountLookupControl = null;
            }
            _selectedPayscaleItem = null;
            _raiseCommandChangeAction = null;
            base.Cleanup();
        }
        #endregion
    }
}

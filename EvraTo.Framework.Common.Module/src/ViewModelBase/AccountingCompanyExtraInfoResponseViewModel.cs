/*
 * Wraps an AccountingCompanyExtraInfoResponse entity for data binding, exposing each entity field
 * as a property that reads from and writes to the wrapped object. Setters share one change
 * pattern: with an entity present, a differing value is stored and AddConditionalIsDirty called,
 * and a notification is raised whether or not the value differed; with no entity the assignment is
 * ignored. The constructor creates an empty entity itself and then calls OnInitialised.
 * CreateValidations defines a single rule, requiring WithholdingTax to hold non-whitespace text.
 */
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AccountingCompanyExtraInfoResponseViewModel : BaseEntityWrapper<AccountingCompanyExtraInfoResponse>
    {
        /// <summary>
        /// Registers a rule through AddPropertyValidation keyed to WithholdingTax; the second
        /// lambda reads the property each time it runs, so it checks the entity's current value
        /// rather than a copy taken at registration.
        /// </summary>
        private void CreateValidations()
        {
            base.AddPropertyValidation(() => WithholdingTax, () =>
            {
                // IsNullOrWhiteSpace covers null, "" and whitespace-only text, so "   " yields the
                // message while " 5 " passes untrimmed. With no entity wrapped the property reads
                // null, so the rule reports the message.
                if (string.IsNullOrWhiteSpace(WithholdingTax))
                {
                    return "Withholding tax cannot be empty";
                }
                // Reached only when the text has at least one non-whitespace character, and the
                // rule then returns null instead of a message.
                return null;
            });
        }
        /// <summary>
        /// Getter returns null with no entity. The setter compares with static object.Equals, which
        /// treats null and "" as different, so swapping one for the other stores the new value and
        /// calls AddConditionalIsDirty.
        /// </summary>
        public string CoyId
        {
            get { return base.Entity?.CoyId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.CoyId, value))
                    { base.Entity.CoyId = value; AddConditionalIsDirty(); }
                    // Fires even for an unchanged value, so re-assigning the same id refreshes
                    // bindings without marking the wrapper dirty.
                    RaisePropertyChanged(() => CoyId);
                }

            }
        }
        public string ChartHeaderId
        {
            get { return base.Entity?.ChartHeaderId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.ChartHeaderId, value))
                    { base.Entity.ChartHeaderId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ChartHeaderId);
                }

            }
        }
        /// <summary>
        /// The five tax codes and their five description properties are independent entity fields;
        /// setting a code neither fills nor clears its matching description, so a description stays
        /// as it was after its code changes.
        /// </summary>
        public string PurchasingTax1
        {
            get { return base.Entity?.PurchasingTax1; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PurchasingTax1, value))
                    { base.Entity.PurchasingTax1 = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PurchasingTax1);
                }

            }
        }
        public string PurchasingTax2
        {
            get { return base.Entity?.PurchasingTax2; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PurchasingTax2, value))
                    { base.Entity.PurchasingTax2 = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PurchasingTax2);
                }

            }
        }
        public string PurchasingTax3
        {
            get { return base.Entity?.PurchasingTax3; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PurchasingTax3, value))
                    { base.Entity.PurchasingTax3 = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PurchasingTax3);
                }

            }
        }
        public string PurchasingTax4
        {
            get { return base.Entity?.PurchasingTax4; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PurchasingTax4, value))
                    { base.Entity.PurchasingTax4 = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PurchasingTax4);
                }

            }
        }
        public string PurchasingTax5
        {
            get { return base.Entity?.PurchasingTax5; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PurchasingTax5, value))
                    { base.Entity.PurchasingTax5 = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PurchasingTax5);
                }

            }
        }
        public string PurchasingTax1Description
        {
            get { return base.Entity?.PurchasingTax1Description; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PurchasingTax1Description, value))
                    { base.Entity.PurchasingTax1Description = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PurchasingTax1Description);
                }

            }
        }
        public string PurchasingTax2Description
        {
            get { return base.Entity?.PurchasingTax2Description; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PurchasingTax2Description, value))
                    { base.Entity.PurchasingTax2Description = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PurchasingTax2Description);
                }

            }
        }
        public string PurchasingTax3Description
        {
            get { return base.Entity?.PurchasingTax3Description; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PurchasingTax3Description, value))
                    { base.Entity.PurchasingTax3Description = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PurchasingTax3Description);
                }

            }
        }
        public string PurchasingTax4Description
        {
            get { return base.Entity?.PurchasingTax4Description; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PurchasingTax4Description, value))
                    { base.Entity.PurchasingTax4Description = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PurchasingTax4Description);
                }

            }
        }
        public string PurchasingTax5Description
        {
            get { return base.Entity?.PurchasingTax5Description; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PurchasingTax5Description, value))
                    { base.Entity.PurchasingTax5Description = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PurchasingTax5Description);
                }

            }
        }
        /// <summary>
        /// The setter stores null or blank text like any other value; rejecting it is left to the
        /// rule CreateValidations registers.
        /// </summary>
        public string WithholdingTax
        {
            get { return base.Entity?.WithholdingTax; }
            set
            {
                if (base.Entity != null)
                {
                    // Equals compares strings ordinally, so " X" and "X" differ and trimming the
                    // text alone counts as a change.
                    if (!Equals(base.Entity.WithholdingTax, value))
                    { base.Entity.WithholdingTax = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => WithholdingTax);
                }

            }
        }
        public string WithholdingTaxDescription
        {
            get { return base.Entity?.WithholdingTaxDescription; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.WithholdingTaxDescription, value))
                    { base.Entity.WithholdingTaxDescription = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => WithholdingTaxDescription);
                }

            }
        }
        /// <summary>
        /// No rule in CreateValidations covers this or the other account fields, so null or blank
        /// values are accepted here.
        /// </summary>
        public string SuspenseAccount
        {
            get { return base.Entity?.SuspenseAccount; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.SuspenseAccount, value))
                    { base.Entity.SuspenseAccount = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SuspenseAccount);
                }

            }
        }
        public string SuspenseAccountDescription
        {
            get { return base.Entity?.SuspenseAccountDescription; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.SuspenseAccountDescription, value))
                    { base.Entity.SuspenseAccountDescription = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SuspenseAccountDescription);
                }

            }
        }
        public string StockAccount
        {
            get { return base.Entity?.StockAccount; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.StockAccount, value))
                    { base.Entity.StockAccount = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => StockAccount);
                }

            }
        }
        public string StockAccountDescription
        {
            get { return base.Entity?.StockAccountDescription; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.StockAccountDescription, value))
                    { base.Entity.StockAccountDescription = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => StockAccountDescription);
                }

            }
        }
        /// <summary>
        /// Creates a new empty entity rather than accepting one, passing true as the third and
        /// fifth base flags with isStartMarkingDirty forwarded. OnInitialised runs after the base
        /// constructor, so the entity is already in place when it is called.
        /// </summary>
        public AccountingCompanyExtraInfoResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AccountingCompanyExtraInfoResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}

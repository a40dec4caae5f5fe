/*
 * Wraps an EntityOrderDetailsForQuoteAuthorization for data binding. Each of its fields is exposed
 * as a property that reads through to the inherited Entity. Every setter follows one pattern. With
 * no Entity it does nothing. Otherwise it writes the value and calls AddConditionalIsDirty only
 * when the value differs, then raises PropertyChanged either way. A private method adds
 * required-text rules for AccountId and OrderTitle.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The generic argument fixes the type of Entity, so each property below maps onto a same-named
    /// member of that contract.
    /// </summary>
    public class EntityOrderDetailsForQuoteAuthorizationViewModel : BaseEntityWrapper<EntityOrderDetailsForQuoteAuthorization>
    {

        #region Properties

        public String OrderId
        {
            // With no wrapped Entity the getter yields null instead of throwing, so a bound field
            // shows empty.
            get { return (Entity != null) ? Entity.OrderId : null; }
            set
            {
                // A value assigned while Entity is null is dropped, and no change notification is
                // raised.
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so setting null over null, or the
                    // same text again, neither writes nor calls AddConditionalIsDirty.
                    if (!Object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value was unchanged, so bound views
                    // refresh on every assignment to an attached Entity.
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }
        public String AccountingCompanyId
        {
            get { return (Entity != null) ? Entity.AccountingCompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public String OrderNumber
        {
            get { return (Entity != null) ? Entity.OrderNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public String OrderTitle
        {
            get { return (Entity != null) ? Entity.OrderTitle : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        public String CompanyCurrencyId
        {
            get { return (Entity != null) ? Entity.CompanyCurrencyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyCurrencyId, value))
                    {
                        Entity.CompanyCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyCurrencyId);
                }
            }
        }
        public String AccountId
        {
            get { return (Entity != null) ? Entity.AccountId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }
        public String AccountDescription
        {
            get { return (Entity != null) ? Entity.AccountDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountDescription);
                }
            }
        }
        public DateTime? DateUpdated
        {
            get { return (Entity != null) ? Entity.DateUpdated : null; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both DateTime? values and compares them by value, so
                    // equal dates and two nulls both count as no change.
                    if (!Object.Equals(Entity.DateUpdated, value))
                    {
                        Entity.DateUpdated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateUpdated);
                }
            }
        }
        public String ChartHeaderId
        {
            get { return (Entity != null) ? Entity.ChartHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }
        public  Boolean IsHeaderAccDiffFromLines
        {
            // Here default is false, so a missing Entity reads the same as an Entity whose flag is
            // unset.
            get { return (Entity != null) ? Entity.IsHeaderAccDiffFromLines : default; }
            set
            {
                if (Entity != null)
                {
                    // The bool is boxed for Object.Equals, which compares by value, so reassigning
                    // the current flag skips AddConditionalIsDirty.
                    if (!Object.Equals(Entity.IsHeaderAccDiffFromLines, value))
                    {
                        Entity.IsHeaderAccDiffFromLines = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHeaderAccDiffFromLines);
                }
            }
        }
        #endregion

        #region Validations
        /// <summary>
        /// Registers one rule per required field. Each rule returns an error message when its field
        /// is null, empty or whitespace, and returns null otherwise. For example, an AccountId of "
        /// " yields the account message, while "A1" yields null.
        /// </summary>
        private void CreateValidations()
        {
            // This rule is keyed by the name ObservableObject.GetPropertyName extracts from the
            // lambda, which is "AccountId".
            ValidationRules.Add(ObservableObject.GetPropertyName(() => AccountId),
                () =>
                {

                    // Because the getter returns null without an Entity, this rule also reports
                    // the message when nothing is wrapped.
                    if (string.IsNullOrWhiteSpace(AccountId))
                    {
                        return "Account code is mandatory.";
                    }
                    return null;
                }
            );
            // OrderTitle is registered through AddPropertyValidation, which takes the lambda
            // itself instead of a precomputed name. It uses the same whitespace test and the same
            // null-Entity behaviour as the AccountId rule.
            AddPropertyValidation(() => OrderTitle,
                () =>
                {

                    if (string.IsNullOrWhiteSpace(OrderTitle))
                    {
                        return "Order name is mandatory.";
                    }
                    return null;
                }
            );
        }
        #endregion
    }
}

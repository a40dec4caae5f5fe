/*
 * Binds an InventoryHistoryReasonMain record to a screen and declares its validation rules. The
 * record covers the reason code and description, two attribute numbers, debit and credit account
 * ids, and who created or updated it and when. The entity-backed properties forward to Entity with
 * the usual null guard and change check. IsAccountCodeRequired lives in a private field, is not
 * stored on the entity and is never marked dirty. AddValidationRule registers four checks through
 * AddPropertyValidation. Each check is a lambda that reads the properties every time it runs, so
 * the account checks follow later changes to IsAccountCodeRequired.
 */
using System;
using EvraTo.Framework.Resource;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InventoryHistoryReasonMainViewModel : BaseEntityWrapper<EvraTo.Contracts.DtoClasses.InventoryHistoryReasonMain>
    {
        #region Properties
        /// <summary>
        /// Returns 0 while Entity is null. Object.Equals boxes both ints, and equal numbers compare
        /// as equal.
        /// </summary>
        public int Attribute
        {
            // 0 is also a valid stored value, so a screen cannot tell a missing entity from an
            // attribute of 0.
            get { return this.Entity == null ? 0 : this.Entity.Attribute; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Attribute, value))
                    {
                        this.Entity.Attribute = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Attribute);
                }
            }
        }
        /// <summary>
        /// Stored as given. None of the rules in AddValidationRule checks it.
        /// </summary>
        public string CoyId
        {
            get { return this.Entity == null ? null : this.Entity.CoyId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
        /// <summary>
        /// A blank value is allowed unless IsAccountCodeRequired is true. In that case the credit
        /// rule in AddValidationRule reports it.
        /// </summary>
        public string CrAccId
        {
            get { return this.Entity == null ? null : this.Entity.CrAccId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CrAccId, value))
                    {
                        this.Entity.CrAccId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrAccId);
                }
            }
        }
        /// <summary>
        /// A blank value is allowed unless IsAccountCodeRequired is true. In that case the debit
        /// rule in AddValidationRule reports it.
        /// </summary>
        public string DrAccId
        {
            get { return this.Entity == null ? null : this.Entity.DrAccId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DrAccId, value))
                    {
                        this.Entity.DrAccId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DrAccId);
                }
            }
        }
        /// <summary>
        /// This is separate from Attribute and is stored independently. Setting one does not affect
        /// the other.
        /// </summary>
        public int IhAttribute
        {
            get { return this.Entity == null ? 0 : this.Entity.IhAttribute; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IhAttribute, value))
                    {
                        this.Entity.IhAttribute = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IhAttribute);
                }
            }
        }
        /// <summary>
        /// Validated in AddValidationRule: a null, empty or whitespace-only code is reported as
        /// missing.
        /// </summary>
        public string IhrCode
        {
            get { return this.Entity == null ? null : this.Entity.IhrCode; }
            set
            {
                if (this.Entity != null)
                {
                    // Only this comparison decides dirtiness. A code of only spaces differs from
                    // null, so it marks the wrapper dirty even though validation still treats it
                    // as missing.
                    if (!Object.Equals(this.Entity.IhrCode, value))
                    {
                        this.Entity.IhrCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IhrCode);
                }
            }
        }
        public string IhrCreatedBy
        {
            // The audit fields are plain pass-throughs. Nothing in this wrapper fills in the
            // creator or updater itself.
            get { return this.Entity == null ? null : this.Entity.IhrCreatedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IhrCreatedBy, value))
                    {
                        this.Entity.IhrCreatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IhrCreatedBy);
                }
            }
        }
        /// <summary>
        /// Null is allowed and passes through. The wrapper does not fill in the timestamp itself,
        /// so it holds only what was assigned.
        /// </summary>
        public DateTime? IhrCreatedOn
        {
            get { return this.Entity == null ? null : this.Entity.IhrCreatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals on DateTime? compares ticks when both values are present, and
                    // null only equals null. Clearing a set date is therefore a change and marks
                    // the wrapper dirty.
                    if (!Object.Equals(this.Entity.IhrCreatedOn, value))
                    {
                        this.Entity.IhrCreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IhrCreatedOn);
                }
            }
        }
        /// <summary>
        /// Validated in AddValidationRule: a null, empty or whitespace-only description is reported
        /// as missing.
        /// </summary>
        public string IhrDescription
        {
            get { return this.Entity == null ? null : this.Entity.IhrDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IhrDescription, value))
                    {
                        this.Entity.IhrDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IhrDescription);
                }
            }
        }
        /// <summary>
        /// No rule in AddValidationRule checks this id, unlike IhrCode and IhrDescription.
        /// </summary>
        public string IhrId
        {
            get { return this.Entity == null ? null : this.Entity.IhrId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IhrId, value))
                    {
                        this.Entity.IhrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IhrId);
                }
            }
        }
        public string IhrUpdatedBy
        {
            get { return this.Entity == null ? null : this.Entity.IhrUpdatedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IhrUpdatedBy, value))
                    {
                        this.Entity.IhrUpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IhrUpdatedBy);
                }
            }
        }
        /// <summary>
        /// Set separately from IhrUpdatedBy. Updating one leaves the other as it was.
        /// </summary>
        public DateTime? IhrUpdatedOn
        {
            get { return this.Entity == null ? null : this.Entity.IhrUpdatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IhrUpdatedOn, value))
                    {
                        this.Entity.IhrUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IhrUpdatedOn);
                }
            }
        }

        /// <summary>
        /// Whether the debit and credit account codes must be filled in.
        /// </summary>
        public bool IsAccountCodeRequired
        {
            // Backed by a plain field rather than the entity, so reading or changing it never
            // touches Entity.
            get { return _isAccountRequired; }
            set
            {
                // There is no change check: assigning the same value still raises PropertyChanged.
                // No dirty marking happens here. The flag only affects the two account rules the
                // next time they run.
                _isAccountRequired = value;
                this.RaisePropertyChanged(() => this.IsAccountCodeRequired);
            }
        }

        #endregion Properties

        #region Private Fields
        /// <summary>
        /// Starts as false. Until IsAccountCodeRequired is set, the debit and credit rules pass
        /// whatever the accounts hold.
        /// </summary>
        private bool _isAccountRequired;

        #endregion Private Fields

        #region Private Methods
        /// <summary>
        /// Registers the per-property checks. Each rule returns null when valid and a message when
        /// invalid. The two account rules apply only while IsAccountCodeRequired is true. When it
        /// is false, blank debit and credit accounts pass.
        /// </summary>
        private void AddValidationRule()
        {
            // string.IsNullOrWhiteSpace treats null, "" and "   " alike, so each gives the
            // message, while any code with a non-space character passes.
            AddPropertyValidation(() => IhrCode, () => string.IsNullOrWhiteSpace(IhrCode) ? "Reason Code Missing" : null);
            AddPropertyValidation(() => IhrDescription, () => string.IsNullOrWhiteSpace(IhrDescription) ? "Reason Description Missing" : null);
            // The debit and credit rules share one message, so the screen cannot tell which
            // account is blank from the text alone.
            AddPropertyValidation(() => DrAccId, () => (IsAccountCodeRequired && string.IsNullOrWhiteSpace(DrAccId)) ? "Account code is missing." : null);
            // For example, with the flag true, DrAccId "D1" and CrAccId "", only the credit rule
            // reports. With the flag false, both rules pass whatever the accounts contain.
            AddPropertyValidation(() => CrAccId, () => (IsAccountCodeRequired && string.IsNullOrWhiteSpace(CrAccId)) ? "Account code is missing." : null);
        }
        #endregion Private Methods
    }
}

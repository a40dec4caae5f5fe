/*
 * Wraps a CostCenterDetail entity for binding: each property reads through to the entity and
 * writes back to it, and with a null entity reads give null or false and writes are ignored. A
 * setter calls AddConditionalIsDirty only when the new value differs, but raises the change
 * notification whenever an entity is present. The short code, sequence number and description
 * rules are registered only by the constructor that receives an existing entity. The BnkId rule is
 * added or dropped each time IsPaymentCard actually changes value.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CostCenterDetailViewModel : BaseEntityWrapper<CostCenterDetail>
    {
        public Action<CostCenterDetailViewModel> SelectionChanged;

        private bool _isSelected;

        private bool? _isShipManOffice;

        /// <summary>
        /// Every setter below follows this pattern. With no entity the write is dropped and nothing
        /// is raised. With an entity, an equal value skips AddConditionalIsDirty but still raises
        /// the notification.
        /// </summary>
        public string DefaultPayCenter
        {
            get => Entity?.DefaultPayCenter;
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares nulls without throwing: null against null counts as
                    // equal, and null against "A" counts as different.
                    if (!Equals(Entity.DefaultPayCenter, value))
                    {
                        Entity.DefaultPayCenter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefaultPayCenter);
                }
            }
        }

        public string CenId
        {
            get => Entity?.CenId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CenId, value))
                    {
                        Entity.CenId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CenId);
                }
            }
        }

        public string CenDescription
        {
            get => Entity?.CenDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CenDescription, value))
                    {
                        Entity.CenDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CenDescription);
                }
            }
        }

        public string SiteId
        {
            get => Entity?.SiteId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        public string SiteDescription
        {
            get => Entity?.SiteDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteDescription, value))
                    {
                        Entity.SiteDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteDescription);
                }
            }
        }

        public string ClientId
        {
            get => Entity?.ClientId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        /// <summary>
        /// Non-nullable flags read as false when Entity is null, so callers get a plain false
        /// rather than a null.
        /// </summary>
        public bool PDPCancelled
        {
            get => Entity != null && Entity.PDPCancelled;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PDPCancelled, value))
                    {
                        Entity.PDPCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PDPCancelled);
                }
            }
        }

        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string ShortCode
        {
            get => Entity?.ShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortCode);
                }
            }
        }

        public bool IsActive
        {
            get => Entity != null && Entity.IsActive;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// A null result means either that there is no entity or that the entity's value is unset;
        /// this getter does not tell the two apart.
        /// </summary>
        public bool? IsAps
        {
            get => Entity?.IsAps;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAps, value))
                    {
                        Entity.IsAps = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAps);
                }
            }
        }

        public string Comments
        {
            get => Entity?.Comments;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public string AccountingCompanyName
        {
            get => Entity?.AccountingCompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }

        /// <summary>
        /// Nullable, so a blank entry reaches the rule in AddValidationRules, which rejects null as
        /// well as zero or negative numbers.
        /// </summary>
        public int? SequenceNumber
        {
            get => Entity?.SequenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

        public bool? CenDefault
        {
            get => Entity?.CenDefault;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CenDefault, value))
                    {
                        Entity.CenDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CenDefault);
                }
            }
        }

        /// <summary>
        /// This is the only property whose setter does more than store, mark and notify: a real
        /// change also syncs the BnkId validation rule.
        /// </summary>
        public bool IsPaymentCard
        {
            get => Entity != null && Entity.IsPaymentCard;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPaymentCard, value))
                    {
                        Entity.IsPaymentCard = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is updated, so OnIsPaymentCardChanged reads the
                        // new value. It is skipped when the value is unchanged, so setting true
                        // twice leaves the rules as they are.
                        OnIsPaymentCardChanged();
                    }
                    RaisePropertyChanged(() => IsPaymentCard);
                }
            }
        }

        public string BnkId
        {
            get => Entity?.BnkId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BnkId, value))
                    {
                        Entity.BnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BnkId);
                }
            }
        }

        public string BnkName
        {
            get => Entity?.BnkName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BnkName, value))
                    {
                        Entity.BnkName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BnkName);
                }
            }
        }

        public string LegalEntityCompanyName
        {
            get => Entity?.LegalEntityCompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LegalEntityCompanyName, value))
                    {
                        Entity.LegalEntityCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LegalEntityCompanyName);
                }
            }
        }
        public string LegalEntityCompanyId
        {
            get => Entity?.LegalEntityCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LegalEntityCompanyId, value))
                    {
                        Entity.LegalEntityCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LegalEntityCompanyId);
                }
            }
        }

        public bool AllowBankCharges
        {
            get => (Entity != null && Entity.AllowBankCharges);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllowBankCharges, value))
                    {
                        Entity.AllowBankCharges = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowBankCharges);
                }
            }
        }

        /// <summary>
        /// Chains to the two-argument constructor with isStartMarkingDirty set to true, so the view
        /// model works on a fresh CostCenterDetail.
        /// </summary>
        public CostCenterDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh entity with no navigation context and registers none of the validation
        /// rules.
        /// </summary>
        public CostCenterDetailViewModel()
            : base(new CostCenterDetail(), null, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and is the only constructor that registers the fixed rules. The
        /// entity's IsPaymentCard value is not examined here, so an entity loaded with the flag
        /// already true gets no BnkId rule until the flag is changed through the property.
        /// </summary>
        public CostCenterDetailViewModel(CostCenterDetail entity, INavigationContext context)
            : base(entity, context)
        {
            AddValidationRules();
        }

        /// <summary>
        /// Creates a fresh entity, forwards isStartMarkingDirty to the base and calls OnInitialised
        /// after base setup. It registers none of the rules from AddValidationRules.
        /// </summary>
        public CostCenterDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CostCenterDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Keeps the BnkId rule in step with IsPaymentCard, using the "BnkId" key in
        /// ValidationRules as the guard. True with no entry adds the rule, and false with an entry
        /// removes it. Every other combination does nothing, so a call without a state change
        /// leaves the rules alone.
        /// </summary>
        private void OnIsPaymentCardChanged()
        {
            if (this.IsPaymentCard && !this.ValidationRules.ContainsKey("BnkId"))
            {
                // The lambda is evaluated later against the current BnkId. Null, empty or
                // whitespace such as "  " yields the message, and any other text yields null, the
                // passing result the other rules also return.
                AddPropertyValidation(() => this.BnkId, () => (string.IsNullOrWhiteSpace(this.BnkId) ? "Please select a card provider." : null));
            }
            else if (!this.IsPaymentCard && this.ValidationRules.ContainsKey("BnkId"))
            {
                RemovePropertyValidation(() => this.BnkId);
            }
        }

        /// <summary>
        /// Each rule pairs a property with a lambda that returns an error message or null. The
        /// lambdas read the properties when they are evaluated, not when they are registered, so
        /// later edits are checked.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => this.ShortCode, () => (string.IsNullOrWhiteSpace(this.ShortCode) ? "Short code cannot be blank." : null));
            // Worked cases: null, 0 or -3 give the blank message, while 1 or 42 give null.
            AddPropertyValidation(() => this.SequenceNumber, () => ((this.SequenceNumber != null && this.SequenceNumber > 0) ? null : "Sequence number cannot be blank."));
            AddPropertyValidation(() => this.CenDescription, () => (string.IsNullOrWhiteSpace(this.CenDescription) ? "Pay center description cannot be blank." : null));
        }
        /// <summary>
        /// The getter spells out the null check but behaves like Entity?.IsShipManOffice, returning
        /// null when there is no entity.
        /// </summary>
        public bool? IsShipManOffice
        {
            get { return Entity == null ? default(bool?) : Entity.IsShipManOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsShipManOffice, value))
                    {
                        Entity.IsShipManOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShipManOffice);
                }
            }
        }
    }
}

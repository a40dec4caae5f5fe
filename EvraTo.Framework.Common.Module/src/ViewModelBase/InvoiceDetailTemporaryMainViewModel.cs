/*
 * Exposes each field of a wrapped InvoiceDetailTemporaryMain DTO as a bindable property that reads
 * from and writes to base.Entity. With no entity wrapped, every entity-backed getter falls back to
 * its type's default (null, 0, false, an empty nullable or a default Guid), and every setter does
 * nothing at all. With an entity present, a setter compares the old and new values with
 * object.Equals. Only on a real change does it write the entity, call AddConditionalIsDirty and,
 * for some fields, a partial On...Changed hook, while the property-changed notification is raised
 * either way. CurrencyId and MultipliedBy also pass the incoming value through an On...Changing
 * hook that may replace it before the comparison.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase {
    public partial class InvoiceDetailTemporaryMainViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.DtoClasses.InvoiceDetailTemporaryMain> {
        /// <summary>
        /// Reads and writes the wrapped entity's account id. With no entity, the getter yields null
        /// and the setter returns at once, without storing, marking or raising any notification.
        /// </summary>
        public string AccountId {
            get {
                return (base.Entity != null ? base.Entity.AccountId : null);
            }
            set {
                if ((base.Entity != null)) {
                    // object.Equals on strings is ordinal and case-sensitive, so changing "a" to
                    // "A" counts as a change, and null and an empty string are treated as
                    // different values.
                    if (!object.Equals(base.Entity.AccountId, value)) {
                        // The entity is written before AddConditionalIsDirty and the hook run, so
                        // both of them see the new value if they read the property back.
                        base.Entity.AccountId = value;
                        base.AddConditionalIsDirty();
                        // OnAccountIdChanged is a partial void method. If no part of the class
                        // implements it, the language drops this call entirely.
                        this.OnAccountIdChanged();
                    }
                    // This is raised outside the change check, so bound views are notified even
                    // when the same value is assigned again, for example when a binding writes
                    // back what it just read.
                    this.RaisePropertyChanged(() => this.AccountId);
                }
            }
        }

        /// <summary>
        /// A nullable decimal. With no entity, the getter returns an empty nullable, which a
        /// binding sees as null rather than zero.
        /// </summary>
        public System.Nullable<decimal> Amount {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<decimal>() 
                            : base.Entity.Amount);
            }
            set {
                if ((base.Entity != null)) {
                    // Boxed decimals compare by value regardless of scale. Assigning 5.00m over a
                    // stored 5.0m is therefore not a change: the entity keeps 5.0m and neither
                    // AddConditionalIsDirty nor OnAmountChanged runs, yet the notification below
                    // still fires.
                    if (!object.Equals(base.Entity.Amount, value)) {
                        base.Entity.Amount = value;
                        base.AddConditionalIsDirty();
                        this.OnAmountChanged();
                    }
                    this.RaisePropertyChanged(() => this.Amount);
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as Amount but has no change hook, so a new value is only
        /// stored, passed through AddConditionalIsDirty and announced.
        /// </summary>
        public System.Nullable<decimal> AmountInEuro {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<decimal>() 
                            : base.Entity.AmountInEuro);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AmountInEuro, value)) {
                        base.Entity.AmountInEuro = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AmountInEuro);
                }
            }
        }
        /// <summary>
        /// Like AmountInEuro, this has no change hook. Null and 0m compare as different values, so
        /// clearing a stored zero to null counts as a change.
        /// </summary>
        public System.Nullable<decimal> AmountInUsd {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<decimal>() 
                            : base.Entity.AmountInUsd);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AmountInUsd, value)) {
                        base.Entity.AmountInUsd = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AmountInUsd);
                }
            }
        }
        /// <summary>
        /// An int, so without an entity the getter reports 0, which cannot be told apart from a
        /// stored 0.
        /// </summary>
        public int Attribute {
            get {
                return (base.Entity != null ? base.Entity.Attribute : 0);
            }
            set {
                if ((base.Entity != null)) {
                    // Both ints are boxed for object.Equals. An equal value skips the store,
                    // AddConditionalIsDirty and OnAttributeChanged, but not the notification.
                    if (!object.Equals(base.Entity.Attribute, value)) {
                        base.Entity.Attribute = value;
                        base.AddConditionalIsDirty();
                        this.OnAttributeChanged();
                    }
                    this.RaisePropertyChanged(() => this.Attribute);
                }
            }
        }
        /// <summary>
        /// A plain string pass-through with no hook. The null-entity rule and the ordinal,
        /// case-sensitive change check described for AccountId apply unchanged.
        /// </summary>
        public string AuxiliaryClaims {
            get {
                return (base.Entity != null ? base.Entity.AuxiliaryClaims : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliaryClaims, value)) {
                        base.Entity.AuxiliaryClaims = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxiliaryClaims);
                }
            }
        }
        /// <summary>
        /// AuxiliaryGeneral1, 2 and 3 each map to their own entity member. Setting one never
        /// touches the others here.
        /// </summary>
        public string AuxiliaryGeneral1 {
            get {
                return (base.Entity != null ? base.Entity.AuxiliaryGeneral1 : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliaryGeneral1, value)) {
                        base.Entity.AuxiliaryGeneral1 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxiliaryGeneral1);
                }
            }
        }
        public string AuxiliaryGeneral2 {
            get {
                return (base.Entity != null ? base.Entity.AuxiliaryGeneral2 : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliaryGeneral2, value)) {
                        base.Entity.AuxiliaryGeneral2 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxiliaryGeneral2);
                }
            }
        }
        public string AuxiliaryGeneral3 {
            get {
                return (base.Entity != null ? base.Entity.AuxiliaryGeneral3 : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliaryGeneral3, value)) {
                        base.Entity.AuxiliaryGeneral3 = value;
                        base.AddConditionalIsDirty();
                    }
                    // The lambda omits "this." but still refers to this same property, so the name
                    // raised is AuxiliaryGeneral3, just as in the other setters.
                    this.RaisePropertyChanged(() => AuxiliaryGeneral3);
                }
            }
        }
        public string AuxiliaryHfmc1 {
            get {
                return (base.Entity != null ? base.Entity.AuxiliaryHfmc1 : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliaryHfmc1, value)) {
                        base.Entity.AuxiliaryHfmc1 = value;
                        base.AddConditionalIsDirty();
                    }
                    // As with AuxiliaryGeneral3, the lambda without "this." names this property,
                    // so notification behaves exactly as in the other setters.
                    this.RaisePropertyChanged(() => AuxiliaryHfmc1);
                }
            }
        }
        /// <summary>
        /// AuxiliaryHfmc3 follows the same unhooked string pattern. It is stored separately from
        /// AuxiliaryHfmc1, and there is no AuxiliaryHfmc2 member in this class.
        /// </summary>
        public string AuxiliaryHfmc3 {
            get {
                return (base.Entity != null ? base.Entity.AuxiliaryHfmc3 : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliaryHfmc3, value)) {
                        base.Entity.AuxiliaryHfmc3 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxiliaryHfmc3);
                }
            }
        }
        /// <summary>
        /// An unhooked string. Assigning null over an empty string, or the reverse, is treated as a
        /// change and passes through AddConditionalIsDirty.
        /// </summary>
        public string AuxiliaryNationality {
            get {
                return (base.Entity != null ? base.Entity.AuxiliaryNationality : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliaryNationality, value)) {
                        base.Entity.AuxiliaryNationality = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxiliaryNationality);
                }
            }
        }
        public string AuxiliaryRank {
            get {
                return (base.Entity != null ? base.Entity.AuxiliaryRank : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliaryRank, value)) {
                        base.Entity.AuxiliaryRank = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxiliaryRank);
                }
            }
        }
        public string AuxiliarySeasonal {
            get {
                return (base.Entity != null ? base.Entity.AuxiliarySeasonal : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliarySeasonal, value)) {
                        base.Entity.AuxiliarySeasonal = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxiliarySeasonal);
                }
            }
        }
        public string AuxiliaryShortCode {
            get {
                return (base.Entity != null ? base.Entity.AuxiliaryShortCode : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliaryShortCode, value)) {
                        base.Entity.AuxiliaryShortCode = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxiliaryShortCode);
                }
            }
        }
        /// <summary>
        /// A nullable byte. Null and 0 box differently, so moving between null and 0 counts as a
        /// change, while assigning 0 over a stored 0 does not.
        /// </summary>
        public System.Nullable<byte> AuxiliaryVatable {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<byte>() 
                            : base.Entity.AuxiliaryVatable);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliaryVatable, value)) {
                        base.Entity.AuxiliaryVatable = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxiliaryVatable);
                }
            }
        }
        /// <summary>
        /// AuxiliaryVessel and AuxiliaryVesselAux are separate entity members. Each has its own
        /// change check and its own notification.
        /// </summary>
        public string AuxiliaryVessel {
            get {
                return (base.Entity != null ? base.Entity.AuxiliaryVessel : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliaryVessel, value)) {
                        base.Entity.AuxiliaryVessel = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxiliaryVessel);
                }
            }
        }
        public string AuxiliaryVesselAux {
            get {
                return (base.Entity != null ? base.Entity.AuxiliaryVesselAux : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.AuxiliaryVesselAux, value)) {
                        base.Entity.AuxiliaryVesselAux = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxiliaryVesselAux);
                }
            }
        }
        /// <summary>
        /// A nullable decimal without a hook. As with Amount, values that differ only in scale
        /// (2.50m vs 2.5m) are equal, so the stored representation is kept.
        /// </summary>
        public System.Nullable<decimal> BaseAmount {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<decimal>() 
                            : base.Entity.BaseAmount);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.BaseAmount, value)) {
                        base.Entity.BaseAmount = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BaseAmount);
                }
            }
        }
        /// <summary>
        /// The only string property with a pre-change hook in addition to a post-change hook.
        /// </summary>
        public string CurrencyId {
            get {
                return (base.Entity != null ? base.Entity.CurrencyId : null);
            }
            set {
                if ((base.Entity != null)) {
                    // OnCurrencyIdChanging receives the value by ref and may replace it before the
                    // comparison. The equality test, the stored value and OnCurrencyIdChanged then
                    // all use the adjusted string. If the adjusted string equals the stored one,
                    // nothing is written even though the caller assigned something different, and
                    // only the notification fires.
                    this.OnCurrencyIdChanging(ref  value);
                    if (!object.Equals(base.Entity.CurrencyId, value)) {
                        base.Entity.CurrencyId = value;
                        base.AddConditionalIsDirty();
                        // Runs after the new currency id is already on the entity and has passed
                        // through AddConditionalIsDirty, so the hook sees the stored value.
                        this.OnCurrencyIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.CurrencyId);
                }
            }
        }
        /// <summary>
        /// A nullable DateTime. Without an entity the getter returns an empty nullable, not
        /// DateTime.MinValue.
        /// </summary>
        public System.Nullable<System.DateTime> Date {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<System.DateTime>() 
                            : base.Entity.Date);
            }
            set {
                if ((base.Entity != null)) {
                    // DateTime equality compares ticks only. A value with the same ticks but a
                    // different Kind is not a change, so the entity keeps its old Kind and
                    // OnDateChanged does not run.
                    if (!object.Equals(base.Entity.Date, value)) {
                        base.Entity.Date = value;
                        base.AddConditionalIsDirty();
                        this.OnDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.Date);
                }
            }
        }
        /// <summary>
        /// DiscountAmount and DiscountPercentage each call only their own hook after a real change.
        /// Setting one does not by itself alter the other in this setter.
        /// </summary>
        public System.Nullable<decimal> DiscountAmount {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<decimal>() 
                            : base.Entity.DiscountAmount);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.DiscountAmount, value)) {
                        base.Entity.DiscountAmount = value;
                        base.AddConditionalIsDirty();
                        this.OnDiscountAmountChanged();
                    }
                    this.RaisePropertyChanged(() => this.DiscountAmount);
                }
            }
        }
        /// <summary>
        /// Compared by decimal value like DiscountAmount. Assigning 10.0m over a stored 10m leaves
        /// the entity untouched and skips OnDiscountPercentageChanged.
        /// </summary>
        public System.Nullable<decimal> DiscountPercentage {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<decimal>() 
                            : base.Entity.DiscountPercentage);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.DiscountPercentage, value)) {
                        base.Entity.DiscountPercentage = value;
                        base.AddConditionalIsDirty();
                        this.OnDiscountPercentageChanged();
                    }
                    this.RaisePropertyChanged(() => this.DiscountPercentage);
                }
            }
        }
        /// <summary>
        /// A nullable byte with no hook. The change check follows the same null-versus-0 rule as
        /// AuxiliaryVatable.
        /// </summary>
        public System.Nullable<byte> GoodsOrServicesIndicator {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<byte>() 
                            : base.Entity.GoodsOrServicesIndicator);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.GoodsOrServicesIndicator, value)) {
                        base.Entity.GoodsOrServicesIndicator = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GoodsOrServicesIndicator);
                }
            }
        }
        /// <summary>
        /// A nullable decimal stored on the entity with no hook. Only the store,
        /// AddConditionalIsDirty and the notification follow a change.
        /// </summary>
        public System.Nullable<decimal> HeaderCurrencyAmount {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<decimal>() 
                            : base.Entity.HeaderCurrencyAmount);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.HeaderCurrencyAmount, value)) {
                        base.Entity.HeaderCurrencyAmount = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HeaderCurrencyAmount);
                }
            }
        }
        /// <summary>
        /// A Guid, so without an entity the getter returns new Guid(), the same default that
        /// Rowguid falls back to.
        /// </summary>
        public System.Guid InvoiceDetailRowguid {
            get {
                return ((base.Entity == null) 
                            ? new System.Guid() 
                            : base.Entity.InvoiceDetailRowguid);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.InvoiceDetailRowguid, value)) {
                        base.Entity.InvoiceDetailRowguid = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceDetailRowguid);
                }
            }
        }
        /// <summary>
        /// An unhooked string holding the invoice id on the entity. The ordinal string comparison
        /// decides whether it changed.
        /// </summary>
        public string InvoiceId {
            get {
                return (base.Entity != null ? base.Entity.InvoiceId : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.InvoiceId, value)) {
                        base.Entity.InvoiceId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceId);
                }
            }
        }
        /// <summary>
        /// ItemDescription and ItemReference each run their own post-change hook, and only when the
        /// ordinal string comparison finds a difference.
        /// </summary>
        public string ItemDescription {
            get {
                return (base.Entity != null ? base.Entity.ItemDescription : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.ItemDescription, value)) {
                        base.Entity.ItemDescription = value;
                        base.AddConditionalIsDirty();
                        this.OnItemDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.ItemDescription);
                }
            }
        }
        public string ItemReference {
            get {
                return (base.Entity != null ? base.Entity.ItemReference : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.ItemReference, value)) {
                        base.Entity.ItemReference = value;
                        base.AddConditionalIsDirty();
                        this.OnItemReferenceChanged();
                    }
                    this.RaisePropertyChanged(() => this.ItemReference);
                }
            }
        }
        /// <summary>
        /// An int with no hook. Like Attribute, it reads 0 when no entity is wrapped.
        /// </summary>
        public int LineNumber {
            get {
                return (base.Entity != null ? base.Entity.LineNumber : 0);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.LineNumber, value)) {
                        base.Entity.LineNumber = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LineNumber);
                }
            }
        }
        /// <summary>
        /// The second property with a pre-change hook, for a nullable decimal.
        /// </summary>
        public System.Nullable<decimal> MultipliedBy {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<decimal>() 
                            : base.Entity.MultipliedBy);
            }
            set {
                if ((base.Entity != null)) {
                    // OnMultipliedByChanging may rewrite the incoming nullable decimal, including
                    // to or from null. The comparison, the store and OnMultipliedByChanged all use
                    // the rewritten value.
                    this.OnMultipliedByChanging(ref  value);
                    if (!object.Equals(base.Entity.MultipliedBy, value)) {
                        base.Entity.MultipliedBy = value;
                        base.AddConditionalIsDirty();
                        this.OnMultipliedByChanged();
                    }
                    this.RaisePropertyChanged(() => this.MultipliedBy);
                }
            }
        }
        /// <summary>
        /// A nullable double. Double.Equals treats NaN as equal to NaN and 0.0 as equal to -0.0, so
        /// assigning either over its counterpart is not a change and does not trigger
        /// OnQuantityChanged.
        /// </summary>
        public System.Nullable<double> Quantity {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<double>() 
                            : base.Entity.Quantity);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.Quantity, value)) {
                        base.Entity.Quantity = value;
                        base.AddConditionalIsDirty();
                        this.OnQuantityChanged();
                    }
                    this.RaisePropertyChanged(() => this.Quantity);
                }
            }
        }
        /// <summary>
        /// A nullable decimal whose post-change hook OnRateChanged runs only when the value differs
        /// by decimal comparison.
        /// </summary>
        public System.Nullable<decimal> Rate {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<decimal>() 
                            : base.Entity.Rate);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.Rate, value)) {
                        base.Entity.Rate = value;
                        base.AddConditionalIsDirty();
                        this.OnRateChanged();
                    }
                    this.RaisePropertyChanged(() => this.Rate);
                }
            }
        }
        /// <summary>
        /// The identity used by Equals below. Assigning a different Rowguid changes which view
        /// models compare equal to this one.
        /// </summary>
        public System.Guid Rowguid {
            get {
                return ((base.Entity == null) 
                            ? new System.Guid() 
                            : base.Entity.Rowguid);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.Rowguid, value)) {
                        base.Entity.Rowguid = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Rowguid);
                }
            }
        }
        /// <summary>
        /// TaxAmount, TaxCode and UnitOfMeasure each call their own partial hook after a real
        /// change, following the AccountId order: store, then AddConditionalIsDirty, then the hook.
        /// </summary>
        public System.Nullable<decimal> TaxAmount {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<decimal>() 
                            : base.Entity.TaxAmount);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.TaxAmount, value)) {
                        base.Entity.TaxAmount = value;
                        base.AddConditionalIsDirty();
                        this.OnTaxAmountChanged();
                    }
                    this.RaisePropertyChanged(() => this.TaxAmount);
                }
            }
        }
        /// <summary>
        /// The string comparison is ordinal, so a tax code that differs only in case counts as a
        /// change and triggers OnTaxCodeChanged.
        /// </summary>
        public string TaxCode {
            get {
                return (base.Entity != null ? base.Entity.TaxCode : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.TaxCode, value)) {
                        base.Entity.TaxCode = value;
                        base.AddConditionalIsDirty();
                        this.OnTaxCodeChanged();
                    }
                    this.RaisePropertyChanged(() => this.TaxCode);
                }
            }
        }
        /// <summary>
        /// UnitOfMeasure is a string with a post-change hook. Null and an empty string are treated
        /// as different values.
        /// </summary>
        public string UnitOfMeasure {
            get {
                return (base.Entity != null ? base.Entity.UnitOfMeasure : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.UnitOfMeasure, value)) {
                        base.Entity.UnitOfMeasure = value;
                        base.AddConditionalIsDirty();
                        this.OnUnitOfMeasureChanged();
                    }
                    this.RaisePropertyChanged(() => this.UnitOfMeasure);
                }
            }
        }



        /// <summary>
        /// A plain bool read from the entity, false when none is wrapped. It is stored on the
        /// entity and passes through AddConditionalIsDirty like the data fields.
        /// </summary>
        public bool IsCurrencyReadOnly {
            get {
                return (base.Entity != null ? base.Entity.IsCurrencyReadOnly : false);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsCurrencyReadOnly, value)) {
                        base.Entity.IsCurrencyReadOnly = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsCurrencyReadOnly);
                }
            }
        }
        /// <summary>
        /// Nullable bool flags have three states. Null and false compare as different, so clearing
        /// a false flag to null counts as a change.
        /// </summary>
        public System.Nullable<bool> IsAuxClaims {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsAuxClaims);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsAuxClaims, value)) {
                        base.Entity.IsAuxClaims = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAuxClaims);
                }
            }
        }
        public System.Nullable<bool> IsAuxSeasonal {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsAuxSeasonal);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsAuxSeasonal, value)) {
                        base.Entity.IsAuxSeasonal = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAuxSeasonal);
                }
            }
        }
        public System.Nullable<bool> IsAuxNationality {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsAuxNationality);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsAuxNationality, value)) {
                        base.Entity.IsAuxNationality = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAuxNationality);
                }
            }
        }
        public System.Nullable<bool> IsAuxRank {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsAuxRank);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsAuxRank, value)) {
                        base.Entity.IsAuxRank = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAuxRank);
                }
            }
        }
        public System.Nullable<bool> IsAuxVessel {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsAuxVessel);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsAuxVessel, value)) {
                        base.Entity.IsAuxVessel = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAuxVessel);
                }
            }
        }
        public System.Nullable<bool> IsAuxGeneral1 {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsAuxGeneral1);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsAuxGeneral1, value)) {
                        base.Entity.IsAuxGeneral1 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAuxGeneral1);
                }
            }
        }
        public System.Nullable<bool> IsAuxGeneral3 {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsAuxGeneral3);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsAuxGeneral3, value)) {
                        base.Entity.IsAuxGeneral3 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAuxGeneral3);
                }
            }
        }
        /// <summary>
        /// IsVessel is a separate entity member from IsAuxVessel. Each is checked, stored and
        /// announced on its own.
        /// </summary>
        public System.Nullable<bool> IsVessel {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsVessel);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsVessel, value)) {
                        base.Entity.IsVessel = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsVessel);
                }
            }
        }
        /// <summary>
        /// IsDepartment, IsEmployee, IsProject, IsGroup and IsExpense all follow the unhooked
        /// nullable-bool pattern, each mapping to its own entity member.
        /// </summary>
        public System.Nullable<bool> IsDepartment {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsDepartment);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsDepartment, value)) {
                        base.Entity.IsDepartment = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDepartment);
                }
            }
        }
        public System.Nullable<bool> IsEmployee {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsEmployee);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsEmployee, value)) {
                        base.Entity.IsEmployee = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsEmployee);
                }
            }
        }
        public System.Nullable<bool> IsProject {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsProject);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsProject, value)) {
                        base.Entity.IsProject = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsProject);
                }
            }
        }
        public System.Nullable<bool> IsGroup {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsGroup);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsGroup, value)) {
                        base.Entity.IsGroup = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsGroup);
                }
            }
        }
        public System.Nullable<bool> IsExpense {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsExpense);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsExpense, value)) {
                        base.Entity.IsExpense = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsExpense);
                }
            }
        }
    
        /// <summary>
        /// IsAux7, IsAux8 and IsAux9 each map to their own entity member with no hook.
        /// </summary>
        public System.Nullable<bool> IsAux7 {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsAux7);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsAux7, value)) {
                        base.Entity.IsAux7 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAux7);
                }
            }
        }
        public System.Nullable<bool> IsAux8 {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsAux8);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsAux8, value)) {
                        base.Entity.IsAux8 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAux8);
                }
            }
        }
        /// <summary>
        /// IsAux9 is the same three-state flag as IsAux7 and IsAux8, with null when no entity is
        /// wrapped.
        /// </summary>
        public System.Nullable<bool> IsAux9 {
            get {
                return ((base.Entity == null) 
                            ? null
                            : base.Entity.IsAux9);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsAux9, value)) {
                        base.Entity.IsAux9 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAux9);
                }
            }
        }
        
        /// <summary>
        /// InvoiceDetailRechargeId, GeneralLedgerTransactionId and GLTransactionRecoveryDetailId
        /// are unhooked string ids, compared ordinally before being stored.
        /// </summary>
        public string InvoiceDetailRechargeId {
            get {
                return (base.Entity != null ? base.Entity.InvoiceDetailRechargeId : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.InvoiceDetailRechargeId, value)) {
                        base.Entity.InvoiceDetailRechargeId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceDetailRechargeId);
                }
            }
        }

        public string GeneralLedgerTransactionId {
            get {
                return (base.Entity != null ? base.Entity.GeneralLedgerTransactionId : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.GeneralLedgerTransactionId, value)) {
                        base.Entity.GeneralLedgerTransactionId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GeneralLedgerTransactionId);
                }
            }
        }

        public string GLTransactionRecoveryDetailId {
            get {
                return (base.Entity != null ? base.Entity.GLTransactionRecoveryDetailId : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.GLTransactionRecoveryDetailId, value)) {
                        base.Entity.GLTransactionRecoveryDetailId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GLTransactionRecoveryDetailId);
                }
            }
        }
        
        /// <summary>
        /// A reference-typed value. object.Equals uses the type's Equals override if it has one,
        /// otherwise reference identity, so assigning a different instance with equal contents may
        /// still count as a change.
        /// </summary>
        public ApplicableAccountAuxiliaries ApplicableAccountAuxiliaries {
            get {
                return (base.Entity != null ? base.Entity.ApplicableAccountAuxiliaries : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.ApplicableAccountAuxiliaries, value)) {
                        base.Entity.ApplicableAccountAuxiliaries = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ApplicableAccountAuxiliaries);
                }
            }
        }
        
        /// <summary>
        /// IsAuxHfmc1 and IsAuxHfmc3 pair with the AuxiliaryHfmc1 and AuxiliaryHfmc3 strings by
        /// name, but no setter here links a flag to its string.
        /// </summary>
        public System.Nullable<bool> IsAuxHfmc1 {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsAuxHfmc1);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsAuxHfmc1, value)) {
                        base.Entity.IsAuxHfmc1 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAuxHfmc1);
                }
            }
        }
        
        public System.Nullable<bool> IsAuxHfmc3 {
            get {
                return ((base.Entity == null) 
                            ? new System.Nullable<bool>() 
                            : base.Entity.IsAuxHfmc3);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.IsAuxHfmc3, value)) {
                        base.Entity.IsAuxHfmc3 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAuxHfmc3);
                }
            }
        }

        /// <summary>
        /// An unhooked string id stored on the entity, with the same null-entity and ordinal
        /// comparison rules as the other strings.
        /// </summary>
        public string HBI_ID {
            get {
                return (base.Entity != null ? base.Entity.HBI_ID : null);
            }
            set {
                if ((base.Entity != null)) {
                    if (!object.Equals(base.Entity.HBI_ID, value)) {
                        base.Entity.HBI_ID = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HBI_ID);
                }
            }
        }
        
        /// <summary>
        /// This backing field lives on the view model itself, not on the wrapped entity, so its
        /// value is not part of the DTO.
        /// </summary>
        System.Nullable<bool> _isTaxLine;

        /// <summary>
        /// Whether the line carries the invoice's tax.
        /// </summary>
        public System.Nullable<bool> IsTaxLine
        {
            get { return _isTaxLine; }
            // Uses the base Set helper instead of the entity pattern, so there is no entity null
            // check and no AddConditionalIsDirty call in this setter.
            set { Set(() => IsTaxLine, ref _isTaxLine, value); }
        }

        /// <summary>
        /// View-model-only state, held outside the wrapped entity like _isTaxLine.
        /// </summary>
        System.Nullable<decimal> _maxDiscountAmount;
        
        /// <summary>
        /// A plain bool field on the view model, so it starts as false for every new instance.
        /// </summary>
        bool _isLineTotalNeg;

        /// <summary>
        /// Identity is Rowguid alone. Wrappers of different entities that share a Rowguid compare
        /// equal, and two wrappers without an entity both report the default Guid and also compare
        /// equal. vm must not be null, because vm.Rowguid is read directly. This is an overload
        /// rather than an override, so it applies only where the argument's static type is this
        /// class; object.Equals(object) and GetHashCode keep their inherited behaviour.
        /// </summary>
        public bool Equals(InvoiceDetailTemporaryMainViewModel vm) {
            return object.Equals(vm.Rowguid, this.Rowguid);
        }
        /// <summary>
        /// Post-change hooks that the setters call only after a real change has been stored. Being
        /// partial void, any hook with no implementing declaration is removed along with its calls.
        /// </summary>
        partial void OnAccountIdChanged();
        partial void OnAmountChanged();
        partial void OnAttributeChanged();
        /// <summary>
        /// Pre-change hooks take the value by ref so an implementation can replace it before the
        /// setter compares and stores it.
        /// </summary>
        partial void OnCurrencyIdChanging(ref string value);
        partial void OnCurrencyIdChanged();
        partial void OnDateChanged();
        partial void OnDiscountAmountChanged();
        partial void OnDiscountPercentageChanged();
        partial void OnItemDescriptionChanged();
        partial void OnItemReferenceChanged();
        partial void OnMultipliedByChanging(ref System.Nullable<decimal> value);
        partial void OnMultipliedByChanged();
        partial void OnQuantityChanged();
        partial void OnRateChanged();
        partial void OnTaxAmountChanged();
        partial void OnTaxCodeChanged();
        partial void OnUnitOfMeasureChanged();

        /// <summary>
        /// Wraps an existing entity and defaults isStartMarkingDirty to true.
        /// </summary>
        public InvoiceDetailTemporaryMainViewModel(EvraTo.Contracts.DtoClasses.InvoiceDetailTemporaryMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for a supplied entity, where the new-entity
        /// constructor passes true. The last argument is true in both.
        /// </summary>
        public InvoiceDetailTemporaryMainViewModel(EvraTo.Contracts.DtoClasses.InvoiceDetailTemporaryMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and chains to the constructor that creates a fresh
        /// InvoiceDetailTemporaryMain.
        /// </summary>
        public InvoiceDetailTemporaryMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new InvoiceDetailTemporaryMain.
        /// </summary>
        public InvoiceDetailTemporaryMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.DtoClasses.InvoiceDetailTemporaryMain(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public InvoiceDetailTemporaryMainViewModel()
        {
        }
    }
}

/*
 * Exposes a TaxCodeAndRate entity as bindable properties. Reads go through to the wrapped Entity
 * and fall back to defaults when there is none, and writes are stored only when an entity exists.
 * A write calls AddConditionalIsDirty only on a real change but raises notification on every set.
 * One read-only property derives a percentage from the stored rate. Constructors either wrap a
 * supplied entity or create a new one.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TaxCodeAndRateViewModel : BaseEntityWrapper<TaxCodeAndRate>
    {
        public string TaxCodeId { get { return Entity != null ? Entity.TaxCodeId : null; } set { if (Entity != null) { if (!Object.Equals(Entity.TaxCodeId, value)) { Entity.TaxCodeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TaxCodeId); } } }
        public string TaxDescription { get { return Entity != null ? Entity.TaxDescription : null; } set { if (Entity != null) { if (!Object.Equals(Entity.TaxDescription, value)) { Entity.TaxDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TaxDescription); } } }
        public decimal? TaxRate { get { return Entity != null ? Entity.TaxRate : default(Nullable<decimal>); } set { if (Entity != null) { if (!Object.Equals(Entity.TaxRate, value)) { Entity.TaxRate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TaxRate); } } }
        /// <summary>
        /// EffectiveDate is a non-nullable DateTime, so a missing entity reads as the default
        /// value, DateTime.MinValue. EnteredOn below behaves the same way.
        /// </summary>
        public DateTime EffectiveDate { get { return Entity != null ? Entity.EffectiveDate : default(DateTime); } set { if (Entity != null) { if (!Object.Equals(Entity.EffectiveDate, value)) { Entity.EffectiveDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EffectiveDate); } } }
        public string CountryName { get { return Entity != null ? Entity.CountryName : null; } set { if (Entity != null) { if (!Object.Equals(Entity.CountryName, value)) { Entity.CountryName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CountryName); } } }
        public string TaxCode { get { return Entity != null ? Entity.TaxCode : null; } set { if (Entity != null) { if (!Object.Equals(Entity.TaxCode, value)) { Entity.TaxCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TaxCode); } } }
        public DateTime EnteredOn { get { return Entity != null ? Entity.EnteredOn : default(DateTime); } set { if (Entity != null) { if (!Object.Equals(Entity.EnteredOn, value)) { Entity.EnteredOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EnteredOn); } } }
        public string EnteredBy { get { return Entity != null ? Entity.EnteredBy : null; } set { if (Entity != null) { if (!Object.Equals(Entity.EnteredBy, value)) { Entity.EnteredBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EnteredBy); } } }
        /// <summary>
        /// This uses lifted decimal multiplication: a rate of 0.075 gives 7.500, and a null rate or
        /// a missing entity gives null. The value is computed on each read and never stored.
        /// </summary>
        public decimal? TaxRatePercentage { get { return TaxRate * 100;  } }

        public TaxCodeAndRateViewModel(TaxCodeAndRate entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// A supplied entity goes to the base with false as the third argument, while a new one
        /// gets true. isStartMarkingDirty is passed through unchanged in both cases.
        /// </summary>
        public TaxCodeAndRateViewModel(TaxCodeAndRate entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public TaxCodeAndRateViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new TaxCodeAndRate.
        /// </summary>
        public TaxCodeAndRateViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TaxCodeAndRate(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public TaxCodeAndRateViewModel()
        {
        }
    }
}

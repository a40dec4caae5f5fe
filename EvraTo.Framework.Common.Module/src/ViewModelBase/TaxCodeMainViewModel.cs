/*
 * Exposes a TaxCodeMain entity as bindable properties that read through to Entity and write back
 * only when it is present. A write flags a change through AddConditionalIsDirty only when the
 * value differs. Equality between wrappers rests on TaxId alone.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TaxCodeMainViewModel : BaseEntityWrapper<TaxCodeMain>
    {
        public string CountryDesc { get { return Entity != null ? Entity.CountryDesc : null; } set { if (Entity != null) { if (!Object.Equals(Entity.CountryDesc, value)) { Entity.CountryDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CountryDesc); } } }
        /// <summary>
        /// Active is a nullable bool, so a missing entity reads as null rather than false.
        /// </summary>
        public bool? Active { get { return Entity != null ? Entity.Active : default(Nullable<bool>); } set { if (Entity != null) { if (!Object.Equals(Entity.Active, value)) { Entity.Active = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Active); } } }
        public string CntId { get { return Entity != null ? Entity.CntId : null; } set { if (Entity != null) { if (!Object.Equals(Entity.CntId, value)) { Entity.CntId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CntId); } } }
        public string TaxCode { get { return Entity != null ? Entity.TaxCode : null; } set { if (Entity != null) { if (!Object.Equals(Entity.TaxCode, value)) { Entity.TaxCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TaxCode); } } }
        public string TaxDesc { get { return Entity != null ? Entity.TaxDesc : null; } set { if (Entity != null) { if (!Object.Equals(Entity.TaxDesc, value)) { Entity.TaxDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TaxDesc); } } }
        public string TaxId { get { return Entity != null ? Entity.TaxId : null; } set { if (Entity != null) { if (!Object.Equals(Entity.TaxId, value)) { Entity.TaxId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TaxId); } } }

        /// <summary>
        /// Determine whether the current instance is equal to another instance
        /// </summary>
        public bool Equals(TaxCodeMainViewModel vm)
        {
            // Two wrappers are equal when their TaxId strings match by value, including when both
            // are null, as happens when neither wraps an entity. vm must be non-null because its
            // TaxId is read directly.
            return Object.Equals(vm.TaxId, TaxId);
        }
    }
}

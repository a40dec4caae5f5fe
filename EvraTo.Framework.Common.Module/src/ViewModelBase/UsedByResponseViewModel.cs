/*
 * Exposes the six fields of a UsedByResponse entity as bindable properties. Each getter returns
 * null when there is no entity. Each setter writes to the entity, marks it dirty only when the
 * value changed, and always notifies. No constructor is declared, so instances come from the
 * implicit parameterless constructor, and Entity is whatever the base class holds.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UsedByResponseViewModel : BaseEntityWrapper<UsedByResponse>
    {
        /// <summary>
        /// Equality is ordinal via string.Equals, so a value differing only in case counts as a
        /// change and marks the wrapper dirty.
        /// </summary>
        public string AccountingCompanyId { get { return Entity == null ? null : Entity.AccountingCompanyId; } set { if (Entity != null) { if (!object.Equals(Entity.AccountingCompanyId, value)) { Entity.AccountingCompanyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountingCompanyId); } } }
        public string VesselName { get { return Entity == null ? null : Entity.VesselName; } set { if (Entity != null) { if (!object.Equals(Entity.VesselName, value)) { Entity.VesselName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselName); } } }
        public string Location { get { return Entity == null ? null : Entity.Location; } set { if (Entity != null) { if (!object.Equals(Entity.Location, value)) { Entity.Location = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Location); } } }
        /// <summary>
        /// Two null dates compare equal, so clearing an already empty date does not mark the
        /// wrapper dirty.
        /// </summary>
        public DateTime? COYFinYearStart { get { return Entity == null ? null : Entity.COYFinYearStart; } set { if (Entity != null) { if (!object.Equals(Entity.COYFinYearStart, value)) { Entity.COYFinYearStart = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => COYFinYearStart); } } }
        public string ManagementType { get { return Entity == null ? null : Entity.ManagementType; } set { if (Entity != null) { if (!object.Equals(Entity.ManagementType, value)) { Entity.ManagementType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ManagementType); } } }
        public string CoyName { get { return Entity == null ? null : Entity.CoyName; } set { if (Entity != null) { if (!object.Equals(Entity.CoyName, value)) { Entity.CoyName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CoyName); } } }
    }
}

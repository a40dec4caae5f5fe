/*
 * Exposes each column of a wrapped ChartDetDetail entity as a bindable property. Every getter
 * reads straight through to Entity. Every setter writes to Entity, calls AddConditionalIsDirty
 * only when the stored value actually changes, and then calls RaisePropertyChanged with a lambda
 * that names the property. The wrapper keeps no copy of the values, so all state lives in the
 * entity it holds. When Entity is null, reads return the type's default and writes are dropped
 * with no notification.
 */
using System; 
using System.Linq.Expressions; 
using EvraTo.Contracts.Custom.Accounts; 
using EvraTo.Framework.Common.Model; 
using EvraTo.Framework.Common.ViewModel; 

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no fields or constructors of its own, and every member is a pass-through property.
    /// A new ChartDetDetail column therefore needs a property written in the same shape, with the
    /// entity member named in the getter, in both places in the setter and in the
    /// RaisePropertyChanged lambda.
    /// </summary>
    public class ChartDetDetailViewModel : BaseEntityWrapper<ChartDetDetail>
    {
        /// <summary>
        /// object.Equals compares strings ordinally and case-sensitively, so changing ChdId from
        /// "A100" to "a100" counts as a change and marks the wrapper dirty. Assigning "A100" again
        /// over "A100" skips that step but still raises the notification, because
        /// RaisePropertyChanged sits outside the equality check.
        /// </summary>
        public string ChdId { get { return Entity != null ? Entity.ChdId : null; } set { if (Entity != null) { if (!object.Equals(Entity.ChdId, value)) { Entity.ChdId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdId); } } }
        /// <summary>
        /// Null and the empty string are different values here. Setting ChdDesc to "" while the
        /// entity holds null goes through the dirty path.
        /// </summary>
        public string ChdDesc { get { return Entity != null ? Entity.ChdDesc : null; } set { if (Entity != null) { if (!object.Equals(Entity.ChdDesc, value)) { Entity.ChdDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdDesc); } } }
        public string ChhId { get { return Entity != null ? Entity.ChhId : null; } set { if (Entity != null) { if (!object.Equals(Entity.ChhId, value)) { Entity.ChhId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChhId); } } }
        public string AccId { get { return Entity != null ? Entity.AccId : null; } set { if (Entity != null) { if (!object.Equals(Entity.AccId, value)) { Entity.AccId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccId); } } }
        /// <summary>
        /// Both byte values are boxed for object.Equals and compared by value, so writing 1 over a
        /// stored 1 skips AddConditionalIsDirty. Without an entity the getter reports 0, which a
        /// caller cannot tell apart from a stored 0.
        /// </summary>
        public byte ChdInactive { get { return Entity != null ? Entity.ChdInactive : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChdInactive, value)) { Entity.ChdInactive = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdInactive); } } }
        public byte ChdPo { get { return Entity != null ? Entity.ChdPo : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChdPo, value)) { Entity.ChdPo = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdPo); } } }
        public byte ChtalteFen { get { return Entity != null ? Entity.ChtalteFen : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChtalteFen, value)) { Entity.ChtalteFen = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChtalteFen); } } }
        public byte ChdRevalEx { get { return Entity != null ? Entity.ChdRevalEx : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChdRevalEx, value)) { Entity.ChdRevalEx = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdRevalEx); } } }
        public byte ChdBudget { get { return Entity != null ? Entity.ChdBudget : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChdBudget, value)) { Entity.ChdBudget = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdBudget); } } }
        public byte ChdCrewAcc { get { return Entity != null ? Entity.ChdCrewAcc : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChdCrewAcc, value)) { Entity.ChdCrewAcc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdCrewAcc); } } }
        public byte ChdSpare3 { get { return Entity != null ? Entity.ChdSpare3 : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChdSpare3, value)) { Entity.ChdSpare3 = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdSpare3); } } }
        public byte ChdBank { get { return Entity != null ? Entity.ChdBank : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChdBank, value)) { Entity.ChdBank = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdBank); } } }
        public byte ChdTcharter { get { return Entity != null ? Entity.ChdTcharter : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChdTcharter, value)) { Entity.ChdTcharter = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdTcharter); } } }
        public byte ChdFixedAsset { get { return Entity != null ? Entity.ChdFixedAsset : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChdFixedAsset, value)) { Entity.ChdFixedAsset = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdFixedAsset); } } }
        public byte ChdVesSubAcc { get { return Entity != null ? Entity.ChdVesSubAcc : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChdVesSubAcc, value)) { Entity.ChdVesSubAcc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdVesSubAcc); } } }
        /// <summary>
        /// DateTime equality compares ticks only. A new value that differs from the stored one only
        /// in Kind therefore does not mark the wrapper dirty or update the entity. Without an
        /// entity this reads as default(DateTime).
        /// </summary>
        public DateTime ChdUpdatedOn { get { return Entity != null ? Entity.ChdUpdatedOn : default(DateTime); } set { if (Entity != null) { if (!object.Equals(Entity.ChdUpdatedOn, value)) { Entity.ChdUpdatedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdUpdatedOn); } } }
        public string ChdUpdatedBy { get { return Entity != null ? Entity.ChdUpdatedBy : null; } set { if (Entity != null) { if (!object.Equals(Entity.ChdUpdatedBy, value)) { Entity.ChdUpdatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdUpdatedBy); } } }
        public byte ChdRechargeable { get { return Entity != null ? Entity.ChdRechargeable : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChdRechargeable, value)) { Entity.ChdRechargeable = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdRechargeable); } } }
        /// <summary>
        /// For the byte? columns the entity-less default is null rather than 0, so a missing entity
        /// and a stored zero can be told apart. Assigning null over null compares equal and marks
        /// nothing dirty, while assigning 0 over null marks the wrapper dirty.
        /// </summary>
        public byte? ChdAuxClaims { get { return Entity != null ? Entity.ChdAuxClaims : default(byte?); } set { if (Entity != null) { if (!object.Equals(Entity.ChdAuxClaims, value)) { Entity.ChdAuxClaims = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdAuxClaims); } } }
        public byte? ChdAuxSeasonal { get { return Entity != null ? Entity.ChdAuxSeasonal : default(byte?); } set { if (Entity != null) { if (!object.Equals(Entity.ChdAuxSeasonal, value)) { Entity.ChdAuxSeasonal = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdAuxSeasonal); } } }
        public byte? ChdAuxNationality { get { return Entity != null ? Entity.ChdAuxNationality : default(byte?); } set { if (Entity != null) { if (!object.Equals(Entity.ChdAuxNationality, value)) { Entity.ChdAuxNationality = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdAuxNationality); } } }
        public byte? ChdAuxRank { get { return Entity != null ? Entity.ChdAuxRank : default(byte?); } set { if (Entity != null) { if (!object.Equals(Entity.ChdAuxRank, value)) { Entity.ChdAuxRank = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdAuxRank); } } }
        public byte? ChdAuxGen1 { get { return Entity != null ? Entity.ChdAuxGen1 : default(byte?); } set { if (Entity != null) { if (!object.Equals(Entity.ChdAuxGen1, value)) { Entity.ChdAuxGen1 = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdAuxGen1); } } }
        public byte? ChdAuxgen3 { get { return Entity != null ? Entity.ChdAuxgen3 : default(byte?); } set { if (Entity != null) { if (!object.Equals(Entity.ChdAuxgen3, value)) { Entity.ChdAuxgen3 = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdAuxgen3); } } }
        public byte? ChdAuxVessel { get { return Entity != null ? Entity.ChdAuxVessel : default(byte?); } set { if (Entity != null) { if (!object.Equals(Entity.ChdAuxVessel, value)) { Entity.ChdAuxVessel = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdAuxVessel); } } }
        public string BdpId { get { return Entity != null ? Entity.BdpId : null; } set { if (Entity != null) { if (!object.Equals(Entity.BdpId, value)) { Entity.BdpId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => BdpId); } } }
        public string CurId { get { return Entity != null ? Entity.CurId : null; } set { if (Entity != null) { if (!object.Equals(Entity.CurId, value)) { Entity.CurId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CurId); } } }
        /// <summary>
        /// As with every other column, a write made while Entity is null is discarded. A value set
        /// before an entity is attached is lost rather than applied later.
        /// </summary>
        public string ChdDeprecType { get { return Entity != null ? Entity.ChdDeprecType : null; } set { if (Entity != null) { if (!object.Equals(Entity.ChdDeprecType, value)) { Entity.ChdDeprecType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdDeprecType); } } }
    }
}

/*
 * Wraps a ChartHeaderDetail entity in bindable properties that use the same pattern: reads go
 * straight through, and each setter updates Entity, marks the wrapper dirty through
 * AddConditionalIsDirty only on a real change, and raises the change notification whenever an
 * entity is present.
 */
using System; 
using System.Linq.Expressions; 
using EvraTo.Contracts.Custom.Accounts; 
using EvraTo.Framework.Common.Model; 
using EvraTo.Framework.Common.ViewModel; 

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ChartHeaderDetailViewModel : BaseEntityWrapper<ChartHeaderDetail>
    {
        public string ChhId { get { return Entity != null ? Entity.ChhId : null; } set { if (Entity != null) { if (!object.Equals(Entity.ChhId, value)) { Entity.ChhId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChhId); } } }
        public string ChhDesc { get { return Entity != null ? Entity.ChhDesc : null; } set { if (Entity != null) { if (!object.Equals(Entity.ChhDesc, value)) { Entity.ChhDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChhDesc); } } }
        public string ChhCoyType { get { return Entity != null ? Entity.ChhCoyType : null; } set { if (Entity != null) { if (!object.Equals(Entity.ChhCoyType, value)) { Entity.ChhCoyType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChhCoyType); } } }
        /// <summary>
        /// Without an entity this reads as default(DateTime), which is DateTime.MinValue, not a
        /// missing value.
        /// </summary>
        public DateTime ChhUpdatedOn { get { return Entity != null ? Entity.ChhUpdatedOn : default(DateTime); } set { if (Entity != null) { if (!object.Equals(Entity.ChhUpdatedOn, value)) { Entity.ChhUpdatedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChhUpdatedOn); } } }
        public string ChhUpdatedBy { get { return Entity != null ? Entity.ChhUpdatedBy : null; } set { if (Entity != null) { if (!object.Equals(Entity.ChhUpdatedBy, value)) { Entity.ChhUpdatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChhUpdatedBy); } } }
        public byte ChhRenumber { get { return Entity != null ? Entity.ChhRenumber : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.ChhRenumber, value)) { Entity.ChhRenumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChhRenumber); } } }
        /// <summary>
        /// This is the only bool column here, and it falls back to false. Setting false on a
        /// wrapper with no entity does nothing. Setting true over a stored false marks the wrapper
        /// dirty.
        /// </summary>
        public bool ChhRebuildRequired { get { return Entity != null ? Entity.ChhRebuildRequired : false; } set { if (Entity != null) { if (!object.Equals(Entity.ChhRebuildRequired, value)) { Entity.ChhRebuildRequired = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChhRebuildRequired); } } }
    }
}

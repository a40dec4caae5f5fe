/*
 * Exposes a ClientChartAuditLogDetail entity from the shared data-service contracts as bindable
 * properties. They follow the same shape: reads that tolerate a null entity, and writes that
 * update the entity, mark the wrapper dirty only on a real change and then raise the change
 * notification.
 */
using System; 
using System.Linq.Expressions; 
using EvraTo.DataServices.Shared.Contracts.Accounts; 
using EvraTo.Framework.Common.Model; 
using EvraTo.Framework.Common.ViewModel; 

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ClientChartAuditLogDetailViewModel : BaseEntityWrapper<ClientChartAuditLogDetail>
    {
        public string ClientChartHeaderId { get { return Entity != null ? Entity.ClientChartHeaderId : null; } set { if (Entity != null) { if (!object.Equals(Entity.ClientChartHeaderId, value)) { Entity.ClientChartHeaderId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ClientChartHeaderId); } } }
        public string ActionMessage { get { return Entity != null ? Entity.ActionMessage : null; } set { if (Entity != null) { if (!object.Equals(Entity.ActionMessage, value)) { Entity.ActionMessage = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ActionMessage); } } }
        /// <summary>
        /// Event is an ordinary property name here. The lambda given to RaisePropertyChanged refers
        /// to this property, not to a C# event.
        /// </summary>
        public string Event { get { return Entity != null ? Entity.Event : null; } set { if (Entity != null) { if (!object.Equals(Entity.Event, value)) { Entity.Event = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Event); } } }
        public string UpdatedBy { get { return Entity != null ? Entity.UpdatedBy : null; } set { if (Entity != null) { if (!object.Equals(Entity.UpdatedBy, value)) { Entity.UpdatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UpdatedBy); } } }
        public string UpdatorRole { get { return Entity != null ? Entity.UpdatorRole : null; } set { if (Entity != null) { if (!object.Equals(Entity.UpdatorRole, value)) { Entity.UpdatorRole = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UpdatorRole); } } }
        /// <summary>
        /// Both log dates are nullable, so they read as null when there is no entity. Assigning
        /// null over a stored date marks the wrapper dirty, while null over null only raises the
        /// notification again.
        /// </summary>
        public DateTime? LogDate { get { return Entity != null ? Entity.LogDate : default(DateTime?); } set { if (Entity != null) { if (!object.Equals(Entity.LogDate, value)) { Entity.LogDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LogDate); } } }
        /// <summary>
        /// LogDateUTC is set independently of LogDate, and nothing here keeps the two consistent.
        /// Changing one leaves the other as it was.
        /// </summary>
        public DateTime? LogDateUTC { get { return Entity != null ? Entity.LogDateUTC : default(DateTime?); } set { if (Entity != null) { if (!object.Equals(Entity.LogDateUTC, value)) { Entity.LogDateUTC = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LogDateUTC); } } }
    }
}

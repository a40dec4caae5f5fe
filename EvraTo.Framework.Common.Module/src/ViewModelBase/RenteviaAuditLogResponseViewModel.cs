/*
 * Exposes the log date of an audit-log response as a non-nullable DateTime over the wrapped
 * Entity, and supplies the constructor that hands the entity and navigation context to the base
 * class.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class RenteviaAuditLogResponseViewModel : BaseEntityWrapper<RenteviaAuditLogResponse>
    {
        public DateTime LogDate
        {
            // Reads as default(DateTime) when there is no entity.
            get { return Entity?.LogDate??new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogDate, value))
                    {
                        Entity.LogDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogDate);
                }
            }
        }

        public RenteviaAuditLogResponseViewModel(RenteviaAuditLogResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}

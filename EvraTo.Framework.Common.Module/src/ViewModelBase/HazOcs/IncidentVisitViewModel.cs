/*
 * Exposes an incident visit's Deleted flag, visit number and visit time for binding, reading and
 * writing them through the wrapped entity.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.HazOcs
{
    public partial class IncidentVisitViewModel : BaseEntityWrapper<IncidentVisit>
    {
        public bool? Deleted
        {
            get => Entity?.Deleted;
            set
            {
                // With no entity, the getter yields null and the setter ignores the value without
                // raising anything.
                if (Entity == null) return;
                // The partial Changing hook may replace value by reference before the comparison,
                // so both the comparison and the stored value use the adjusted value; the entity
                // is marked dirty and the Changed hook runs only when the value differs, while the
                // property-changed notification is raised either way.
                OnDeletedChanging(ref value);
                if (!Equals(Entity.Deleted, value))
                {
                    Entity.Deleted = value;
                    AddConditionalIsDirty();
                    OnDeletedChanged();
                }
                RaisePropertyChanged(() => Deleted);
            }
        }
        public short? VisitNo
        {
            get => Entity?.VisitNo;
            set
            {
                if (Entity == null) return;
                OnVisitNoChanging(ref value);
                if (!Equals(Entity.VisitNo, value))
                {
                    Entity.VisitNo = value;
                    AddConditionalIsDirty();
                    OnVisitNoChanged();
                }
                RaisePropertyChanged(() => VisitNo);
            }
        }
        public DateTime? VisitOn
        {
            get => Entity?.VisitOn;
            set
            {
                if (Entity == null) return;
                OnVisitOnChanging(ref value);
                if (!Equals(Entity.VisitOn, value))
                {
                    Entity.VisitOn = value;
                    AddConditionalIsDirty();
                    OnVisitOnChanged();
                }
                RaisePropertyChanged(() => VisitOn);
            }
        }
    }
}

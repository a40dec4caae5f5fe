/*
 * Binds five optional dates of an inspection summary to the wrapped entity: inspection, inspection
 * end, closure, next visit due and vessel management start. Each property reads straight from the
 * entity, falling back to null when none is wrapped, and writes only when an entity exists. A
 * write of a differing value stores it and marks the wrapper dirty. Every write that reaches the
 * entity raises that property's change notification.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.ViewModel;
    using System;

    public partial class InspectionSummaryViewModel : BaseEntityWrapper<InspectionSummary>
    {
        public DateTime? DateClosed
        {
            get { return Entity == null ? new DateTime?() : Entity.DateClosed; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks, so a value that differs only by Kind is
                    // treated as unchanged and leaves the dirty state alone.
                    if (!Equals(Entity.DateClosed, value))
                    {
                        Entity.DateClosed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateClosed);
                }
            }
        }
        public DateTime? InspectionDate
        {
            get { return Entity == null ? new DateTime?() : Entity.InspectionDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionDate, value))
                    {
                        Entity.InspectionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionDate);
                }
            }
        }
        public DateTime? InspectionEndDate
        {
            get { return Entity == null ? new DateTime?() : Entity.InspectionEndDate; }
            set
            {
                if (Entity != null)
                {
                    // No relation to InspectionDate is enforced, so an end date earlier than the
                    // start is stored as given.
                    if (!Equals(Entity.InspectionEndDate, value))
                    {
                        Entity.InspectionEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionEndDate);
                }
            }
        }
        public DateTime? NextVisitDue
        {
            get { return Entity == null ? new DateTime?() : Entity.NextVisitDue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextVisitDue, value))
                    {
                        Entity.NextVisitDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextVisitDue);
                }
            }
        }
        public DateTime? VesselManagementStart
        {
            get { return Entity == null ? new DateTime?() : Entity.VesselManagementStart; }
            set
            {
                if (Entity != null)
                {
                    // Example: setting this to null when the entity already holds null compares
                    // equal, so only the notification is raised.
                    if (!Equals(Entity.VesselManagementStart, value))
                    {
                        Entity.VesselManagementStart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementStart);
                }
            }
        }
    }
}

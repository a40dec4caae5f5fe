/*
 * Presents one maintenance-history row of a work order to the view as bindable properties that
 * read from and write to the wrapped entity. The constructor takes an existing row and adds no
 * validation rules or hooks, and each setter marks the wrapper dirty only on a real change before
 * raising it.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HotelDefectManager;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one maintenance-history row; with no Entity every getter returns its default and every
    /// setter does nothing.
    /// </summary>
    public class HotelDefectWOMaintenanceHistoryDetailViewModel : BaseEntityWrapper<HotelDefectWOMaintenanceHistoryDetail>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectWOMaintenanceHistoryDetailViewModel(HotelDefectWOMaintenanceHistoryDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        public string HrwId
        {
            get { return Entity != null ? Entity.HrwId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HrwId, value))
                    {
                        Entity.HrwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HrwId);
                }
            }
        }

        public DateTime? CompletionDate
        {
            // CompletionDate and DueDate are nullable, so an unloaded wrapper reads null for both
            // rather than a date.
            get { return Entity == null ? default(DateTime?) : Entity.CompletionDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompletionDate, value))
                    {
                        Entity.CompletionDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompletionDate);
                }
            }
        }

        public DateTime? DueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    // No rule ties DueDate to CompletionDate; either can be set to any value,
                    // including a date earlier than the other.
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// LastUpdatedDate is not nullable, so with no Entity it reads DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime LastUpdatedDate
        {
            get { return Entity == null ? default(DateTime) : Entity.LastUpdatedDate; }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both DateTime values and compares them by value, so assigning
                    // the same date leaves the row clean.
                    if (!Equals(Entity.LastUpdatedDate, value))
                    {
                        Entity.LastUpdatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastUpdatedDate);
                }
            }
        }

        public string LastUpdatedBy
        {
            // LastUpdatedBy is stored as given; this class neither fills it in nor updates
            // LastUpdatedDate alongside it.
            get { return Entity != null ? Entity.LastUpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastUpdatedBy, value))
                    {
                        Entity.LastUpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastUpdatedBy);
                }
            }
        }
    }
}

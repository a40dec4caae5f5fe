/*
 * Exposes one linked-defect response record to bindable UI. Ten properties (nine strings and one
 * nullable date) read from and write to the wrapped Entity, while IsCorrectiveActionLinked lives
 * in the wrapper's own field. Each Entity-backed setter compares with Object.Equals, calls
 * AddConditionalIsDirty only on a difference, and then raises notification. Four constructors
 * funnel into two base calls: one wraps a supplied entity, and the other creates a new empty one.
 */
using System;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   /// <summary>
   /// Wraps one defect linked to a purchase order; the fields write through to Entity in the same
   /// way as the other wrappers, marking unsaved only on a real change.
   /// </summary>
   public class LinkedDefectDetailsResponseViewModel : BaseEntityWrapper<LinkedDefectDetailsResponse>
    {

        /// <summary>
        /// Unlike every other value here, this flag is stored in the wrapper rather than in Entity,
        /// so it is not carried on the wrapped record.
        /// </summary>
        private Boolean _isCorrectiveActionLinked;

        /// <summary>
        /// Gets or sets whether the defect is linked as a corrective action rather than directly.
        /// </summary>
        public Boolean IsCorrectiveActionLinked
        {
            get { return _isCorrectiveActionLinked; }
            // The shared Set helper writes the backing field and raises notification, but
            // AddConditionalIsDirty is not called, so toggling this flag is not marked unsaved by
            // this code.
            set { Set(() => IsCorrectiveActionLinked, ref _isCorrectiveActionLinked, value); }
        }

        public String DefectWorkNumber
        {
            get => Entity?.DefectWorkNumber;
            set
            {
                // A missing Entity makes the assignment a silent no-op with no notification.
                if (Entity != null)
                {
                    // Value comparison of strings means retyping identical text keeps the record
                    // unchanged.
                    if (!Object.Equals(Entity.DefectWorkNumber, value))
                    {
                        Entity.DefectWorkNumber = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when nothing changed, so a bound control is
                    // pushed back to the stored text.
                    RaisePropertyChanged(() => DefectWorkNumber);
                }
            }
        }

        public String DamageFormNumber
        {
            get => Entity?.DamageFormNumber;
            // Same shape as every Entity-backed setter in this class: guard on Entity, compare,
            // write and mark dirty, then notify.
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DamageFormNumber, value))
                    {
                        Entity.DamageFormNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamageFormNumber);
                }
            }
        }

        public String Category
        {
            get => Entity?.Category;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }

        public String Name
        {
            get => Entity?.Name;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public String SiteType
        {
            get => Entity?.SiteType;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SiteType, value))
                    {
                        Entity.SiteType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteType);
                }
            }
        }

        /// <summary>
        /// Held as plain text here, unlike the enum-typed Priority on the purchase order wrapper,
        /// so any string is accepted unchecked.
        /// </summary>
        public String Priority
        {
            get => Entity?.Priority;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        /// <summary>
        /// Independent of DefectWorkNumber; setting one does not update or check the other.
        /// </summary>
        public String DefectWorkOrderId
        {
            get => Entity?.DefectWorkOrderId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DefectWorkOrderId, value))
                    {
                        Entity.DefectWorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectWorkOrderId);
                }
            }
        }

        /// <summary>
        /// Nullable date; an unchanged date or null replacing null does not mark the record
        /// unsaved, but notification is still raised.
        /// </summary>
        public DateTime? CurrentDueDate
        {
            get => Entity?.CurrentDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CurrentDueDate, value))
                    {
                        Entity.CurrentDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentDueDate);
                }
            }
        }

        /// <summary>
        /// VesselId and VesselName are stored separately, so changing the id leaves the name as it
        /// was unless it is set too.
        /// </summary>
        public String VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public String VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity and defaults isStartMarkingDirty to true.
        /// </summary>
        public LinkedDefectDetailsResponseViewModel(LinkedDefectDetailsResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, while the constructor that builds a new entity
        /// passes true. The last argument is true in both.
        /// </summary>
        public LinkedDefectDetailsResponseViewModel(LinkedDefectDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true, like the entity-taking overload.
        /// </summary>
        public LinkedDefectDetailsResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Supplies a freshly constructed LinkedDefectDetailsResponse, so Entity is not null on
        /// this path and the setters take effect instead of being dropped.
        /// </summary>
        public LinkedDefectDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedDefectDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
        }
    }

}

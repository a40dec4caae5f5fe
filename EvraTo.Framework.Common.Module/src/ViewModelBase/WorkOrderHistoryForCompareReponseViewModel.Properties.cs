/*
 * Exposes the compared history record to bindings in two ways. String properties read through to
 * the wrapped entity and write back into it, while ReportWorkDoneDate, RMSVelocityData and
 * ConditionColor live in private fields and are written through Set. Entity-backed setters mark
 * the model dirty only when the stored value actually changes, and the field-backed ones never do.
 * The constructors decide which entity is wrapped and whether dirty tracking starts at once. The
 * one taking standard ranges stores them for OnValueChanged, which writes ConditionColor when
 * Value changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one compared work-order-history value. When Value changes through its setter,
    /// ConditionColor is set from the condition ranges passed in.
    /// </summary>
    public partial class WorkOrderHistoryForCompareReponseViewModel : BaseEntityWrapper<WorkOrderHistoryForCompareReponse>
    {
        /// <summary>
        /// With no entity the getter returns null and an assignment is dropped without any
        /// notification. Every string property here follows the same pattern.
        /// </summary>
        public string PwhId
        {
            get { return Entity != null ? Entity.PwhId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    // Equals compares strings by content, so assigning an equal but separate
                    // string neither updates the entity nor marks the model dirty.
                    if (!Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so every assignment refreshes
                    // bindings while an entity is present.
                    RaisePropertyChanged(() => PwhId);
                }
            }
        }

        public string SectionNumber
        {
            get { return Entity != null ? Entity.SectionNumber : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionNumber, value))
                    {
                        Entity.SectionNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SectionNumber);
                }
            }
        }

        public string Section
        {
            get { return Entity != null ? Entity.Section : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Section, value))
                    {
                        Entity.Section = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Section);
                }
            }
        }

        public string SectionDescription
        {
            get { return Entity != null ? Entity.SectionDescription : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionDescription, value))
                    {
                        Entity.SectionDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SectionDescription);
                }
            }
        }

        public string CtvId
        {
            get { return Entity != null ? Entity.CtvId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtvId, value))
                    {
                        Entity.CtvId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtvId);
                }
            }
        }


        /// <summary>
        /// Starts dirty tracking at once by passing true for isStartMarkingDirty.
        /// </summary>
        public WorkOrderHistoryForCompareReponseViewModel(WorkOrderHistoryForCompareReponse entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// The supplied entity is wrapped with false as the third base argument. The context-only
        /// path differs: it creates a blank entity and passes true.
        /// </summary>
        public WorkOrderHistoryForCompareReponseViewModel (WorkOrderHistoryForCompareReponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {

        }

        public WorkOrderHistoryForCompareReponseViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Wraps a freshly created WorkOrderHistoryForCompareReponse, so the entity-backed
        /// properties have an object to read and write.
        /// </summary>
        public WorkOrderHistoryForCompareReponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkOrderHistoryForCompareReponse(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Sets no standard ranges, so OnValueChanged finds the list null and a Value change never
        /// recolours.
        /// </summary>
        public WorkOrderHistoryForCompareReponseViewModel()
        {
        }

        /// <summary>
        /// Passes false, so dirty tracking does not start on creation. The list is kept as the same
        /// object, which means Cleanup's Clear also empties the caller's list.
        /// </summary>
        public WorkOrderHistoryForCompareReponseViewModel(INavigationContext navigationContext, List<CBMTaskCondition> standardValues) : this(navigationContext, false)
        {
           // A null or empty list also makes OnValueChanged return without touching
           // ConditionColor.
           _standardValues = standardValues;
        }

        /// <summary>
        /// Held on the view model rather than the entity, so changing it marks nothing dirty.
        /// </summary>
        public DateTime ReportWorkDoneDate
        {
            get { return _reportWorkDoneDate; }
            set
            {
                // Stored in the view model's own field, so it holds a value even when Entity is
                // null.
                Set(() => ReportWorkDoneDate, ref _reportWorkDoneDate, value);
            }
        }

        /// <summary>
        /// Not part of the entity and not tracked for dirtiness. Cleanup clears the list.
        /// </summary>
        public List<WorkOrderHistoryForCompareReponseViewModel> RMSVelocityData
        {
            get { return _rmsVelocityData; }
            set
            {
                Set(() => RMSVelocityData, ref _rmsVelocityData, value);
            }
        }

        public string ConditionColor
        {
            get { return _conditionColor; }
            set
            {
                // OnValueChanged writes through this setter, so a recolour raises the same change
                // notification as a direct assignment.
                Set(() => ConditionColor, ref _conditionColor, value);
            }
        }
    }
}

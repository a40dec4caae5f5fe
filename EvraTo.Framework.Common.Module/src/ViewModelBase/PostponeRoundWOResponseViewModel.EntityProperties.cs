/*
 * Exposes a postpone-round work-order response to bindings by routing each scalar property
 * straight to the wrapped entity and marking the wrapper dirty only when a stored value really
 * changes. The constructors differ in whether the base wrapper gets an entity from the caller or a
 * new one created here. Both context-taking paths then run OnInitialised, which creates the
 * validations and then adds the round work orders. A real change of PostponeReason also triggers
 * RaiseExternalChanges. RoundWorkOrders and MaxAllowedDays live in fields, not on the entity, and
 * their setters never call AddConditionalIsDirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.Postpone;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a PostponeRoundWOResponse: one shared reason, the round work orders the user picks
    /// from, and a day limit that is pushed down to each order.
    /// </summary>
    public partial class PostponeRoundWOResponseViewModel : BaseEntityWrapper<PostponeRoundWOResponse>
    {

        public string VesselId
        {
            // With no entity this getter returns null, and the setter below neither stores, marks
            // dirty nor notifies. Every entity-backed property in this class follows that rule.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by content, so assigning an equal string held
                    // in a different instance is not a change. Null and the empty string differ,
                    // so replacing "" with null does mark the wrapper dirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised on every assignment while an entity exists, even when nothing
                    // changed, so a bound control that sent an unchanged value still re-reads it.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string JobId
        {
            get { return Entity != null ? Entity.JobId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobId);
                }
            }
        }
		public string WorkOrderId
        {
            get { return Entity != null ? Entity.WorkOrderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }
        public string JobName
        {
            get { return Entity != null ? Entity.JobName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        public string JobType
        {
            get { return Entity != null ? Entity.JobType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobType);
                }
            }
        }
        /// <summary>
        /// The id and the display text below are separate entity fields. Setting one never updates
        /// the other, so callers must assign both to keep them consistent.
        /// </summary>
        public string DueDateIntervalTypeId
        {
            get { return Entity != null ? Entity.DueDateIntervalTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDateIntervalTypeId, value))
                    {
                        Entity.DueDateIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDateIntervalTypeId);
                }
            }
        }
        public string DueDateIntervalType
        {
            get { return Entity != null ? Entity.DueDateIntervalType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDateIntervalType, value))
                    {
                        Entity.DueDateIntervalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDateIntervalType);
                }
            }
        }
        public string GuidelineText
        {
            get { return Entity != null ? Entity.GuidelineText : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GuidelineText, value))
                    {
                        Entity.GuidelineText = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GuidelineText);
                }
            }
        }
        public string JobDescription
        {
            get { return Entity != null ? Entity.JobDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }
        public string PostponeReason
        {
            get { return Entity != null ? Entity.PostponeReason : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PostponeReason, value))
                    {
                        Entity.PostponeReason = value;
                        AddConditionalIsDirty();
		                // Runs only on a real change, and before PropertyChanged is raised.
		                OnPostponeReasonChanged();
                    }

                    RaisePropertyChanged(() => PostponeReason);
                }
            }
        }
        public bool ReactivateWorkOrder
        {
            // bool cannot be null, so a missing entity reads as false. That cannot be told apart
            // from an entity whose flag is false.
            get { return Entity != null ? Entity.ReactivateWorkOrder : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed bools compared by value, so setting true over true
                    // leaves the dirty state alone but still notifies.
                    if (!object.Equals(Entity.ReactivateWorkOrder, value))
                    {
                        Entity.ReactivateWorkOrder = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReactivateWorkOrder);
                }
            }
        }

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public PostponeRoundWOResponseViewModel(PostponeRoundWOResponse entity , INavigationContext context) : this(entity, context, true)
        {}

        public PostponeRoundWOResponseViewModel(PostponeRoundWOResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            // Only the constructors that take a context run OnInitialised. The parameterless one
            // leaves RoundWorkOrders null and adds no validations, which is why the members below
            // check _roundWorkOrders for null.
            OnInitialised();
        }

        public PostponeRoundWOResponseViewModel(INavigationContext context) : this(context, true)
        {}

        /// <summary>
        /// Passes true as the third base argument because the entity is created here rather than
        /// supplied by the caller.
        /// </summary>
        public PostponeRoundWOResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PostponeRoundWOResponse(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// If Entity is null after this constructor, every entity-backed property reads as its
        /// type's default and ignores assignments.
        /// </summary>
        public PostponeRoundWOResponseViewModel()
        {}

		/// <summary>
		/// Shared by the supplied-entity and new-entity paths, so a loaded response gets the same
		/// validations and work-order list as a freshly created one.
		/// </summary>
		private void OnInitialised()
		{
			CreateValidations();
			AddRoundWorkOrders();
		}

		private void OnPostponeReasonChanged()
		{
			// In this class only a real change of PostponeReason reaches RaiseExternalChanges.
			// Edits to the other properties do not call it.
			RaiseExternalChanges();
		}

		public PostponeRoundWorkOrderEditableCollection RoundWorkOrders
		{
			get { return _roundWorkOrders; }
			// MVVM Light's Set stores the collection and raises PropertyChanged only when the
			// reference differs. The collection is not written to Entity and does not mark the
			// wrapper dirty.
			set { Set(() => RoundWorkOrders, ref _roundWorkOrders, value); }
		}

		public int MaxAllowedDays
		{
			get { return _maxAllowedDays; }
			// Set compares the ints by value. Assigning 30 when 30 is already held raises nothing,
			// unlike the entity-backed properties, which notify on every assignment.
			set { Set(() => MaxAllowedDays, ref _maxAllowedDays, value); }
		}
    }
}

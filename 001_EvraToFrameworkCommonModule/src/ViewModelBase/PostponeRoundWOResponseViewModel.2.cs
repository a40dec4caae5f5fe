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
    public class PostponeRoundWOResponseViewModel : BaseEntityWrapper<PostponeRoundWOResponse>
    {
		/// <summary>
		/// Invoked when the reason changes or when the round work order collection reports a
		/// change. Cleanup sets it to null.
		/// </summary>
		public Action ExternalChanges;

		private PostponeRoundWorkOrderEditableCollection _roundWorkOrders;
		private int _maxAllowedDays;

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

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
        public DateTime? DueDate
        {
            get { return Entity != null ? Entity.DueDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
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
        public int? DueInterval
        {
            get { return Entity != null ? Entity.DueInterval : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueInterval, value))
                    {
                        Entity.DueInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueInterval);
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
            get { return Entity != null ? Entity.ReactivateWorkOrder : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReactivateWorkOrder, value))
                    {
                        Entity.ReactivateWorkOrder = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReactivateWorkOrder);
                }
            }
        }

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

        public PostponeRoundWOResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PostponeRoundWOResponse(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        public PostponeRoundWOResponseViewModel()
        {}

		private void OnInitialised()
		{
			CreateValidations();
			AddRoundWorkOrders();
		}

		private void OnPostponeReasonChanged()
		{
			RaiseExternalChanges();
		}

		public PostponeRoundWorkOrderEditableCollection RoundWorkOrders
		{
			get { return _roundWorkOrders; }
			set { Set(() => RoundWorkOrders, ref _roundWorkOrders, value); }
		}

		public int MaxAllowedDays
		{
			get { return _maxAllowedDays; }
			set { Set(() => MaxAllowedDays, ref _maxAllowedDays, value); }
		}

		/// <summary>
		/// Saving is allowed when the response itself has unsaved edits, or when any single round
		/// work order does.
		/// </summary>
		public override bool CanSave()
		{
			return IsDirty || (_roundWorkOrders != null
									&& _roundWorkOrders.Any(wo => wo.IsDirty));
		}

		/// <summary>
		/// Fails when a collection exists but nothing in it is selected, and an empty collection
		/// counts as nothing selected. When the collection is null, the selection check is skipped.
		/// </summary>
		public override bool Validate()
		{
			bool isValid = true;
			if(_roundWorkOrders != null && !_roundWorkOrders.Any(wo => wo.IsSelected))
			{
				VMService.DialogService.AlertOnUI(MessageType.Attention, "Please select atleast one work order.");
				isValid = false;
			}

			return base.Validate() & isValid; // '&' is used instead of '&&' as '&' checks for both sides of statement
		}

		/// <summary>
		/// Rebuilds Entity.ScheduleTasks from the current selection. With nothing selected, a
		/// non-empty list ends up null, while an empty list stays empty.
		/// </summary>
		public void SetSave()
		{
			if(Entity != null
					&& Entity.ScheduleTasks != null
					&& Entity.ScheduleTasks.Any())
			{
				Entity.ScheduleTasks.Clear();
				Entity.ScheduleTasks = null;
			}

			if (Entity != null
					&& _roundWorkOrders != null
					&& _roundWorkOrders.Any(wo => wo.IsSelected))
			{
				// The shared reason is copied to every order, selected or not.
				_roundWorkOrders
					.ToList()
					.ForEach(wo => wo.Reason = PostponeReason);

				// Only the wrapped entities of selected orders are sent, in collection order.
				Entity.ScheduleTasks = new List<PostponeWODetail>();
				Entity.ScheduleTasks.AddRange(_roundWorkOrders
					.Where(wo => wo.IsSelected)
					.Select(wo => wo.Entity)
					.ToList());
			}
		}
		/// <summary>
		/// Assigns the field directly, so MaxAllowedDays raises no PropertyChanged here. Orders
		/// built in the constructor received 0, because the field still held its default at that
		/// point. Only this call gives them the real limit.
		/// </summary>
		public void SetMaximumAllowedDays(int validDays)
		{
			_maxAllowedDays = validDays;
			if (_roundWorkOrders != null && _roundWorkOrders.Any())
			{
				_roundWorkOrders
					.ToList()
					.ForEach(wo => wo.SetMaximumAllowedDays(_maxAllowedDays));
			}
		}

		private void RaiseExternalChanges()
		{
			if (ExternalChanges != null)
			{
				ExternalChanges();
			}
		}

		/// <summary>
		/// The collection is created even when there are no scheduled tasks, so RoundWorkOrders is
		/// never null after a context constructor.
		/// </summary>
		private void AddRoundWorkOrders()
		{
			if (Entity != null
				&& Entity.ScheduleTasks != null
				&& Entity.ScheduleTasks.Any())
			{
				RoundWorkOrders = new PostponeRoundWorkOrderEditableCollection(NavigationContext, Entity.ScheduleTasks, _maxAllowedDays);
			}
			else
			{
				RoundWorkOrders = new PostponeRoundWorkOrderEditableCollection(NavigationContext, null, _maxAllowedDays);
			}

			// ExternalChange is assigned only after Refresh, so Refresh runs with no handler
			// attached.
			RoundWorkOrders.Refresh();
			RoundWorkOrders.ExternalChange = RaiseExternalChanges;
		}

        private void CreateValidations()
        {
            // IsNullOrEmpty accepts a whitespace-only reason, for example "  ".
            AddPropertyValidation(() => PostponeReason, () =>
            {
                if (string.IsNullOrEmpty(PostponeReason))
                {
                    return "Reason and Justification cannot be blank.";
                }
                return string.Empty;
            });
        }

		/// <summary>
		/// Detaches the external handler and cleans up the order collection before the base cleanup
		/// runs.
		/// </summary>
		public override void Cleanup()
        {
            if (ExternalChanges != null)
			{
				ExternalChanges = null;
			}
            if (_roundWorkOrders != null)
			{
				_roundWorkOrders.Cleanup();
				_roundWorkOrders = null;
			}
            base.Cleanup();
        }
    }
}

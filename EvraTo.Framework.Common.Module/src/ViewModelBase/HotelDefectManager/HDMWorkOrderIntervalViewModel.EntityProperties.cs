/*
 * Wraps an HDMWorkOrderInterval entity for binding: each property reads through to the entity,
 * giving null or false when none is wrapped, and writes through only when one exists. A setter
 * first hands the incoming value by reference to its Changing hook, which may rewrite it. It
 * stores the value, then calls AddConditionalIsDirty and the Changed hook, only when that value
 * differs from the stored one. RaisePropertyChanged fires whenever an entity exists. The
 * constructors either wrap a supplied entity or create a new one, and then run OnInitialised; the
 * creating path runs OnCreated first.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager
{
	using System;
	using EvraTo.Contracts.Custom;
	using EvraTo.Contracts.Custom.HotelDefectManager;

	public partial class HDMWorkOrderIntervalViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.HotelDefectManager.HDMWorkOrderInterval>
	{
		public string HivId
		{
			get
			{
				// A null Entity yields null instead of throwing, so bindings can read before an
				// entity is attached.
				return Entity != null ? Entity.HivId : null;
			}
			set
			{
				// With no entity the assignment is silently dropped and no change notification is
				// raised.
				if (Entity != null)
				{
					// Runs before the comparison, so a value adjusted by the hook is the one
					// compared and stored.
					OnHivIdChanging(ref value);
					// object.Equals copes with null on either side; assigning null over null, or
					// "A" over "A", skips the store, the dirty marking and the Changed hook.
					if (!object.Equals(Entity.HivId, value))
					{
						Entity.HivId = value; AddConditionalIsDirty();
						OnHivIdChanged();
					}
					// Sits outside the equality check, so listeners are notified even when the
					// value did not change.
					RaisePropertyChanged(() => this.HivId);
				}
			}
		}
		public string HdwId
		{
			get
			{
				return Entity != null ? Entity.HdwId : null;
			}
			set
			{
				if (Entity != null)
				{
					OnHdwIdChanging(ref value);
					if (!object.Equals(Entity.HdwId, value))
					{
						Entity.HdwId = value; AddConditionalIsDirty();
						OnHdwIdChanged();
					}
					RaisePropertyChanged(() => this.HdwId);
				}
			}
		}
		public string PjiId
		{
			get
			{
				return Entity != null ? Entity.PjiId : null;
			}
			set
			{
				if (Entity != null)
				{
					OnPjiIdChanging(ref value);
					if (!object.Equals(Entity.PjiId, value))
					{
						Entity.PjiId = value; AddConditionalIsDirty();
						OnPjiIdChanged();
					}
					RaisePropertyChanged(() => this.PjiId);
				}
			}
		}
		public string EventDescription
		{
			get
			{
				return Entity != null ? Entity.EventDescription : null;
			}
			set
			{
				if (Entity != null)
				{
					OnEventDescriptionChanging(ref value);
					if (!object.Equals(Entity.EventDescription, value))
					{
						Entity.EventDescription = value; AddConditionalIsDirty();
						OnEventDescriptionChanged();
					}
					RaisePropertyChanged(() => this.EventDescription);
				}
			}
		}
		public bool IsDeleted
		{
			get
			{
				// False stands in when no entity exists, so callers cannot tell an absent entity
				// from a false flag.
				return Entity != null ? Entity.IsDeleted : false;
			}
			set
			{
				if (Entity != null)
				{
					OnIsDeletedChanging(ref value);
					// Both bools are boxed and compared by value, so setting true over true counts
					// as unchanged.
					if (!object.Equals(Entity.IsDeleted, value))
					{
						Entity.IsDeleted = value; AddConditionalIsDirty();
						OnIsDeletedChanged();
					}
					RaisePropertyChanged(() => this.IsDeleted);
				}
			}
		}
		public string IntervalType
		{
			get
			{
				return Entity != null ? Entity.IntervalType : null;
			}
			set
			{
				if (Entity != null)
				{
					OnIntervalTypeChanging(ref value);
					if (!object.Equals(Entity.IntervalType, value))
					{
						Entity.IntervalType = value; AddConditionalIsDirty();
						OnIntervalTypeChanged();
					}
					RaisePropertyChanged(() => this.IntervalType);
				}
			}
		}
		public bool IsCalenderBased
		{
			get
			{
				return Entity != null ? Entity.IsCalenderBased : false;
			}
			set
			{
				if (Entity != null)
				{
					OnIsCalenderBasedChanging(ref value);
					if (!object.Equals(Entity.IsCalenderBased, value))
					{
						Entity.IsCalenderBased = value; AddConditionalIsDirty();
						OnIsCalenderBasedChanged();
					}
					RaisePropertyChanged(() => this.IsCalenderBased);
				}
			}
		}

		/// <summary>
		/// Wraps an existing entity with isStartMarkingDirty defaulting to true.
		/// </summary>
		public HDMWorkOrderIntervalViewModel(EvraTo.Contracts.Custom.HotelDefectManager.HDMWorkOrderInterval entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Passes false as the third base argument, where the creating constructor passes true.
		/// </summary>
		public HDMWorkOrderIntervalViewModel(EvraTo.Contracts.Custom.HotelDefectManager.HDMWorkOrderInterval entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty)
		{
			this.OnInitialised();
		}

		public HDMWorkOrderIntervalViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Supplies a freshly constructed entity instead of taking one from the caller.
		/// </summary>
		public HDMWorkOrderIntervalViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
			: base(new EvraTo.Contracts.Custom.HotelDefectManager.HDMWorkOrderInterval(), context, true, isStartMarkingDirty)
		{
			// OnCreated runs before OnInitialised, and only on this creating path.
			this.OnCreated();
			this.OnInitialised();
		}

		/// <summary>
		/// Runs neither OnCreated nor OnInitialised.
		/// </summary>
		public HDMWorkOrderIntervalViewModel()
		{
		}

		/// <summary>
		/// The hooks below have empty bodies; a body added to a Changing hook can replace the value
		/// through its ref parameter.
		/// </summary>
		private void OnCreated()
		{
		}

		private void OnInitialised()
		{
		}

		private void OnHivIdChanging(ref string value)
		{
		}

		private void OnHivIdChanged()
		{
		}

		private void OnHdwIdChanging(ref string value)
		{
		}

		private void OnHdwIdChanged()
		{
		}

		private void OnPjiIdChanging(ref string value)
		{
		}

		private void OnPjiIdChanged()
		{
		}

		private void OnIntervalValueChanging(ref System.Nullable<int> value)
		{
		}

		private void OnIntervalValueChanged()
		{
		}

		private void OnIntervalToValueChanging(ref System.Nullable<int> value)
		{
		}

		private void OnIntervalToValueChanged()
		{
		}

		private void OnEventDescriptionChanging(ref string value)
		{
		}

		private void OnEventDescriptionChanged()
		{
		}

		private void OnIsDeletedChanging(ref bool value)
		{
		}

		private void OnIsDeletedChanged()
		{
		}

		private void OnIntervalTypeChanging(ref string value)
		{
		}

		private void OnIntervalTypeChanged()
		{
		}

		private void OnIsCalenderBasedChanging(ref bool value)
		{
		}

		private void OnIsCalenderBasedChanged()
		{
		}
	}
}

/*
 * Exposes the string fields of a planned-maintenance component counter detail entity as bindable
 * properties over the base wrapper's Entity. Each getter reads the entity field and returns null
 * when there is no entity. Each setter runs the value through its Changing hook and writes it only
 * when it differs. After a write it marks the wrapper dirty and calls the Changed hook; the
 * notification is raised after the comparison either way. The constructors either wrap a supplied
 * entity or create a new one, and run OnCreated and OnInitialised in a fixed order.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager
{
	public partial class ComponentCounterDetailViewModel : BaseEntityWrapper<Contracts.Custom.PlannedMaintenance.ComponentCounterDetail>
	{
		/// <summary>
		/// Assigning while Entity is null does nothing, so the getter keeps returning null. The
		/// Changing hook gets value by ref, so anything it substitutes is what gets compared and
		/// stored. Example: setting "A" when the entity already holds "A" skips the write, the
		/// dirty mark and the Changed hook, but still raises the notification.
		/// </summary>
		public string ComponentRunTimeId
		{
			get { return Entity != null ? Entity.ComponentRunTimeId : null; }
			set
			{
				if (Entity != null)
				{
					OnComponentRunTimeIdChanging(ref value);

					// Static object.Equals compares the strings by value and tolerates null on
					// either side, so null over null counts as unchanged while "A" over null
					// counts as a change.
					if (!Equals(Entity.ComponentRunTimeId, value))
					{
						Entity.ComponentRunTimeId = value;
						// The dirty mark is requested only on a real change, after the entity
						// field has been written, so the Changed hook that follows sees the new
						// value.
						AddConditionalIsDirty();

						OnComponentRunTimeIdChanged();
					}
					// This call sits outside the equality check, so listeners are notified on
					// every assignment while an entity exists, even when nothing changed.
					RaisePropertyChanged(() => this.ComponentRunTimeId);
				}
			}
		}
		public string ComponentId
		{
			get { return Entity != null ? Entity.ComponentId : null; }
			set
			{
				if (Entity != null)
				{
					OnComponentIdChanging(ref value);

					if (!Equals(Entity.ComponentId, value))
					{
						Entity.ComponentId = value;
						AddConditionalIsDirty();

						OnComponentIdChanged();
					}
					RaisePropertyChanged(() => this.ComponentId);
				}
			}
		}
		public string ComponentName
		{
			get { return Entity != null ? Entity.ComponentName : null; }
			set
			{
				if (Entity != null)
				{
					OnComponentNameChanging(ref value);

					if (!Equals(Entity.ComponentName, value))
					{
						Entity.ComponentName = value;
						AddConditionalIsDirty();

						OnComponentNameChanged();
					}
					RaisePropertyChanged(() => this.ComponentName);
				}
			}
		}
		public string VesselId
		{
			get { return Entity != null ? Entity.VesselId : null; }
			set
			{
				if (Entity != null)
				{
					OnVesselIdChanging(ref value);

					if (!Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();

						OnVesselIdChanged();
					}
					RaisePropertyChanged(() => this.VesselId);
				}
			}
		}
		public string ParentComponentRunTimeId
		{
			get { return Entity != null ? Entity.ParentComponentRunTimeId : null; }
			set
			{
				if (Entity != null)
				{
					OnParentComponentRunTimeIdChanging(ref value);

					if (!Equals(Entity.ParentComponentRunTimeId, value))
					{
						Entity.ParentComponentRunTimeId = value;
						AddConditionalIsDirty();

						OnParentComponentRunTimeIdChanged();
					}
					RaisePropertyChanged(() => this.ParentComponentRunTimeId);
				}
			}
		}
		public string ParentComponentName
		{
			get { return Entity != null ? Entity.ParentComponentName : null; }
			set
			{
				if (Entity != null)
				{
					OnParentComponentNameChanging(ref value);

					if (!Equals(Entity.ParentComponentName, value))
					{
						Entity.ParentComponentName = value;
						AddConditionalIsDirty();

						OnParentComponentNameChanged();
					}
					RaisePropertyChanged(() => this.ParentComponentName);
				}
			}
		}
		public string ComponentHeirarchy
		{
			get { return Entity != null ? Entity.ComponentHeirarchy : null; }
			set
			{
				if (Entity != null)
				{
					OnComponentHeirarchyChanging(ref value);

					if (!Equals(Entity.ComponentHeirarchy, value))
					{
						Entity.ComponentHeirarchy = value;
						AddConditionalIsDirty();

						OnComponentHeirarchyChanged();
					}
					RaisePropertyChanged(() => this.ComponentHeirarchy);
				}
			}
		}
		/// <summary>
		/// Stored apart from IntervalTypeId; setting one leaves the other untouched, and nothing
		/// here keeps the two in step.
		/// </summary>
		public string IntervalType
		{
			get { return Entity != null ? Entity.IntervalType : null; }
			set
			{
				if (Entity != null)
				{
					OnIntervalTypeChanging(ref value);

					if (!Equals(Entity.IntervalType, value))
					{
						Entity.IntervalType = value;
						AddConditionalIsDirty();

						OnIntervalTypeChanged();
					}
					RaisePropertyChanged(() => this.IntervalType);
				}
			}
		}
		public string IntervalTypeId
		{
			get { return Entity != null ? Entity.IntervalTypeId : null; }
			set
			{
				if (Entity != null)
				{
					OnIntervalTypeIdChanging(ref value);

					if (!Equals(Entity.IntervalTypeId, value))
					{
						Entity.IntervalTypeId = value;
						AddConditionalIsDirty();

						OnIntervalTypeIdChanged();
					}
					RaisePropertyChanged(() => this.IntervalTypeId);
				}
			}
		}
		public string ComponentHistoryId
		{
			get { return Entity != null ? Entity.ComponentHistoryId : null; }
			set
			{
				if (Entity != null)
				{
					OnComponentHistoryIdChanging(ref value);

					if (!Equals(Entity.ComponentHistoryId, value))
					{
						Entity.ComponentHistoryId = value;
						AddConditionalIsDirty();

						OnComponentHistoryIdChanged();
					}
					RaisePropertyChanged(() => this.ComponentHistoryId);
				}
			}
		}

		public ComponentCounterDetailViewModel(Contracts.Custom.PlannedMaintenance.ComponentCounterDetail entity, Services.INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Passes false as the base's third argument, unlike the constructors that build their own
		/// entity, and runs only OnInitialised, never OnCreated.
		/// </summary>
		public ComponentCounterDetailViewModel(Contracts.Custom.PlannedMaintenance.ComponentCounterDetail entity, Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
		{
			OnInitialised();
		}
		public ComponentCounterDetailViewModel(Services.INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// Supplies a new empty entity and passes true as the base's third argument. OnCreated runs
		/// first, so anything it sets is already in place when OnInitialised runs.
		/// </summary>
		public ComponentCounterDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base(new Contracts.Custom.PlannedMaintenance.ComponentCounterDetail(), context, true, isStartMarkingDirty)
		{
			OnCreated();
			OnInitialised();
		}

		/// <summary>
		/// Calls no hooks and hands no entity to the base, so whatever Entity the base leaves
		/// decides whether the properties read or write anything.
		/// </summary>
		public ComponentCounterDetailViewModel()
		{
		}

		private void OnCreated()
		{
		}

		private void OnInitialised()
		{
		}

		/// <summary>
		/// Changing hooks may reassign value by ref before the setter compares it, while Changed
		/// hooks run only after a real write. All are empty as written, so values pass through
		/// unchanged.
		/// </summary>
		private void OnComponentRunTimeIdChanging(ref string value)
		{
		}

		private void OnComponentRunTimeIdChanged()
		{
		}

		private void OnComponentIdChanging(ref string value)
		{
		}

		private void OnComponentIdChanged()
		{
		}

		private void OnComponentNameChanging(ref string value)
		{
		}

		private void OnComponentNameChanged()
		{
		}

		private void OnVesselIdChanging(ref string value)
		{
		}

		private void OnVesselIdChanged()
		{
		}

		private void OnParentComponentRunTimeIdChanging(ref string value)
		{
		}

		private void OnParentComponentRunTimeIdChanged()
		{
		}

		private void OnParentComponentNameChanging(ref string value)
		{
		}

		private void OnParentComponentNameChanged()
		{
		}

		private void OnParentAverageChanging(ref int? value)
		{
		}

		private void OnParentAverageChanged()
		{
		}

		private void OnComponentHeirarchyChanging(ref string value)
		{
		}

		private void OnComponentHeirarchyChanged()
		{
		}

		private void OnIntervalTypeChanging(ref string value)
		{
		}

		private void OnIntervalTypeChanged()
		{
		}

		private void OnIntervalTypeIdChanging(ref string value)
		{
		}

		private void OnIntervalTypeIdChanged()
		{
		}

		private void OnStartDateChanging(ref System.DateTime? value)
		{
		}

		private void OnStartDateChanged()
		{
		}

		private void OnStartRunTimeChanging(ref int? value)
		{
		}

		private void OnStartRunTimeChanged()
		{
		}

		private void OnForecastAverageChanging(ref int? value)
		{
		}

		private void OnForecastAverageChanged()
		{
		}

		private void OnReadingDateChanging(ref System.DateTime? value)
		{
		}

		private void OnReadingDateChanged()
		{
		}

		private void OnRunningHoursChanging(ref int? value)
		{
		}

		private void OnRunningHoursChanged()
		{
		}

		private void OnTotalRunningHoursChanging(ref int? value)
		{
		}

		private void OnTotalRunningHoursChanged()
		{
		}

		private void OnActualAverageChanging(ref int? value)
		{
		}

		private void OnActualAverageChanged()
		{
		}

		private void OnComponentHistoryIdChanging(ref string value)
		{
		}

		private void OnComponentHistoryIdChanged()
		{
		}
	}
}

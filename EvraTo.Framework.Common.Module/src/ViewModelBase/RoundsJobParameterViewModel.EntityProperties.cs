/*
 * Exposes the fields of a RoundsJobParameter as bindable properties that read from and write
 * through to the wrapped entity. When no entity is wrapped, getters fall back to null, false or
 * zero, and setters do nothing. A setter that receives a different value stores it and calls
 * AddConditionalIsDirty, then raises the property change either way, so bindings refresh even on a
 * repeated value. The selection and duplicate flags live in the view model rather than in the
 * entity. Cleanup detaches selection handlers before the base cleanup runs.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class RoundsJobParameterViewModel : BaseEntityWrapper<RoundsJobParameter>
	{
		public string RstId
		{
			get
			{
				return Entity?.RstId;
			}
			set
			{
				// Without an entity the assignment is dropped silently and no notification is
				// raised.
				if (Entity != null)
				{
					// object.Equals compares the old and new strings by value, including null, so
					// setting RstId from null to null leaves the dirty state untouched.
					if (!object.Equals(Entity.RstId, value))
					{
						Entity.RstId = value;
						AddConditionalIsDirty();
					}
					// Raised even when the value was unchanged, so a binding that pushed the same
					// value still receives a notification.
					RaisePropertyChanged(() => RstId);
				}
			}
		}

		public string VesId
		{
			get
			{
				return Entity?.VesId;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesId, value))
					{
						Entity.VesId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesId);
				}
			}
		}

		public string RjpId
		{
			get
			{
				return Entity?.RjpId;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RjpId, value))
					{
						Entity.RjpId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RjpId);
				}
			}
		}

		public string PjbId
		{
			get
			{
				return Entity?.PjbId;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PjbId, value))
					{
						Entity.PjbId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PjbId);
				}
			}
		}

		public string PstId
		{
			get
			{
				return Entity?.PstId;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PstId, value))
					{
						Entity.PstId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PstId);
				}
			}
		}

		public string ParameterName
		{
			get
			{
				return Entity?.ParameterName;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ParameterName, value))
					{
						Entity.ParameterName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ParameterName);
				}
			}
		}

		public string ParameterValue
		{
			get
			{
				return Entity?.ParameterValue;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ParameterValue, value))
					{
						Entity.ParameterValue = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ParameterValue);
				}
			}
		}

		public bool IsReadOnly
		{
			get
			{
				// The ?? false gives bindings a definite value when no entity is wrapped.
				return Entity?.IsReadOnly ?? false;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsReadOnly, value))
					{
						Entity.IsReadOnly = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsReadOnly);
				}
			}
		}

		public string MlaIdDataType
		{
			get
			{
				return Entity?.MlaIdDataType;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.MlaIdDataType, value))
					{
						Entity.MlaIdDataType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MlaIdDataType);
				}
			}
		}

		public string DataType
		{
			get
			{
				return Entity?.DataType;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DataType, value))
					{
						Entity.DataType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DataType);
				}
			}
		}

		public int SequenceNumber
		{
			get
			{
				return Entity?.SequenceNumber ?? 0;
			}
			set
			{
				if (Entity != null)
				{
					// The boxed ints compare by value here. With SequenceNumber at 3, assigning 3
					// only re-raises the notification, while assigning 4 writes 4, marks the item
					// dirty and notifies.
					if (!object.Equals(Entity.SequenceNumber, value))
					{
						Entity.SequenceNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SequenceNumber);
				}
			}
		}

		public bool IsDeleted
		{
			get
			{
				return Entity?.IsDeleted ?? false;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsDeleted, value))
					{
						Entity.IsDeleted = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsDeleted);
				}
			}
		}

		public string PtrId
		{
			get
			{
				return Entity?.PtrId;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PtrId, value))
					{
						Entity.PtrId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PtrId);
				}
			}
		}

		public string PwhId
		{
			get
			{
				return Entity?.PwhId;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PwhId, value))
					{
						Entity.PwhId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PwhId);
				}
			}
		}

		public string RwhId
		{
			get
			{
				return Entity?.RwhId;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RwhId, value))
					{
						Entity.RwhId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RwhId);
				}
			}
		}

		/// <summary>
		/// Kept in a view model field rather than in the entity, and this setter makes no
		/// AddConditionalIsDirty call.
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				// RaiseOnSelected fires only when Set reports an actual change, so reassigning the
				// current value does not re-notify listeners.
				if (Set(() => IsSelected, ref _isSelected, value))
				{
					RaiseOnSelected();
				}
			}
		}

		public bool IsDuplicate
		{
			get
			{
				return _isDuplicate;
			}
			set
			{
				Set(() => IsDuplicate, ref _isDuplicate, value);
			}
		}

		/// <summary>
		/// Read-only flags taken from backing fields rather than from the entity; these properties
		/// have no setter.
		/// </summary>
		public bool IsParameterText => _isParameterText;

		public bool IsParameterNumeric => _isParameterNumeric;

		public RoundsJobParameterViewModel(RoundsJobParameter entity, INavigationContext context)
			: this(entity, context, isStartMarkingDirty: true)
		{
		}

		/// <summary>
		/// Wraps an existing entity with isNew false, then runs OnInitialised once the base has
		/// taken the entity and context.
		/// </summary>
		public RoundsJobParameterViewModel(RoundsJobParameter entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, isNew: false, isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnInitialised();
		}

		public RoundsJobParameterViewModel(INavigationContext context)
			: this(context, isStartMarkingDirty: true)
		{
		}

		/// <summary>
		/// A new item gets a fresh RoundsJobParameter instance, so the entity-backed setters have a
		/// target from the start.
		/// </summary>
		public RoundsJobParameterViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new RoundsJobParameter(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Calls neither a context-taking base constructor nor OnInitialised.
		/// </summary>
		public RoundsJobParameterViewModel()
		{
		}

		public override void Cleanup()
		{
			// Clearing OnSelected first drops every subscribed handler, so later selection changes
			// reach no listener and this object no longer holds references to those handlers.
			OnSelected = null;
			base.Cleanup();
		}
	}
}

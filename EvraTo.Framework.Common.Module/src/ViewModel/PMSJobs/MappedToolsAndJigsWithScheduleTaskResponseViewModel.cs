/*
 * Wraps a MappedToolsAndJigsWithScheduleTaskResponse entity for data binding. Each entity field is
 * exposed as a property that writes through to the entity, marks the wrapper dirty through
 * AddConditionalIsDirty, and calls partial hooks before and after the change. TotalCost and
 * VesselId are held only on the wrapper, not on the entity. CalculateTotalCost derives TotalCost
 * from QuantityNeeded and EstimatedPrice, and no setter calls it, so callers must run it again
 * after either value changes. NavigateSparesCommand builds a spares menu item from VesselId and
 * passes VivId to the planned maintenance navigation service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Model.Marine.PMSJobs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSJobs
{
	/// <summary>
	/// Represents the ViewModel class for the 'MappedToolsAndJigsWithScheduleTaskResponse' Model class.<br/><br/>
	/// </summary>
	public partial class MappedToolsAndJigsWithScheduleTaskResponseViewModel : BaseEntityWrapper<MappedToolsAndJigsWithScheduleTaskResponse>
	{
		#region Constructors

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty fixed to true.
        /// </summary>
        public MappedToolsAndJigsWithScheduleTaskResponseViewModel(MappedToolsAndJigsWithScheduleTaskResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument when wrapping a supplied entity. The constructor
        /// that creates a new entity passes true there. OnCreated and OnInitialised run in that
        /// order, after the base constructor has stored the entity.
        /// </summary>
        public MappedToolsAndJigsWithScheduleTaskResponseViewModel(MappedToolsAndJigsWithScheduleTaskResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

		/// <summary>
		/// Starts from a new, empty entity, so every wrapped property begins at its default value.
		/// </summary>
		public MappedToolsAndJigsWithScheduleTaskResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MappedToolsAndJigsWithScheduleTaskResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}
		#endregion

		#region Properties

		public System.String ComponentName
		{
			// Returns null when no entity is wrapped. In that case the setter discards the write
			// without raising PropertyChanged.
			get => this.Entity == null ? null : this.Entity.ComponentName;
			set
			{
				if(this.Entity != null)
				{
					// The Changing hook receives the value by ref, so an implementation can
					// replace it. The equality check and the store below both use the replaced
					// value.
					this.OnComponentNameChanging(ref value);
					// The entity is written, the wrapper marked dirty and the Changed hook called
					// only on a real change. PropertyChanged fires either way, so bindings re-read
					// the value even when a hook turned the write into a no-op.
					if(!object.Equals(this.Entity.ComponentName, value))
					{
						this.Entity.ComponentName = value;
						this.AddConditionalIsDirty();
						this.OnComponentNameChanged();
					}
					this.RaisePropertyChanged(() => this.ComponentName);
				}
			}
		}

		public System.String ScheduleTaskId
		{
			get => this.Entity == null ? null : this.Entity.ScheduleTaskId;
			set
			{
				if(this.Entity != null)
				{
					this.OnScheduleTaskIdChanging(ref value);
					if(!object.Equals(this.Entity.ScheduleTaskId, value))
					{
						this.Entity.ScheduleTaskId = value;
						this.AddConditionalIsDirty();
						this.OnScheduleTaskIdChanged();
					}
					this.RaisePropertyChanged(() => this.ScheduleTaskId);
				}
			}
		}

		public System.String VivId
		{
			get => this.Entity == null ? null : this.Entity.VivId;
			set
			{
				if(this.Entity != null)
				{
					this.OnVivIdChanging(ref value);
					if(!object.Equals(this.Entity.VivId, value))
					{
						this.Entity.VivId = value;
						this.AddConditionalIsDirty();
						this.OnVivIdChanged();
					}
					this.RaisePropertyChanged(() => this.VivId);
				}
			}
		}

		public System.Nullable<System.Int32> QuantityNeeded
		{
			// A nullable int. object.Equals treats two nulls as equal, so setting null over null
			// is not a change. Changing this value leaves TotalCost stale until CalculateTotalCost
			// runs.
			get => this.Entity == null ? default(System.Nullable<System.Int32>) : this.Entity.QuantityNeeded;
			set
			{
				if(this.Entity != null)
				{
					this.OnQuantityNeededChanging(ref value);
					if(!object.Equals(this.Entity.QuantityNeeded, value))
					{
						this.Entity.QuantityNeeded = value;
						this.AddConditionalIsDirty();
						this.OnQuantityNeededChanged();
					}
					this.RaisePropertyChanged(() => this.QuantityNeeded);
				}
			}
		}

		public System.String PartId
		{
			get => this.Entity == null ? null : this.Entity.PartId;
			set
			{
				if(this.Entity != null)
				{
					this.OnPartIdChanging(ref value);
					if(!object.Equals(this.Entity.PartId, value))
					{
						this.Entity.PartId = value;
						this.AddConditionalIsDirty();
						this.OnPartIdChanged();
					}
					this.RaisePropertyChanged(() => this.PartId);
				}
			}
		}

		public System.String PartName
		{
			get => this.Entity == null ? null : this.Entity.PartName;
			set
			{
				if(this.Entity != null)
				{
					this.OnPartNameChanging(ref value);
					if(!object.Equals(this.Entity.PartName, value))
					{
						this.Entity.PartName = value;
						this.AddConditionalIsDirty();
						this.OnPartNameChanged();
					}
					this.RaisePropertyChanged(() => this.PartName);
				}
			}
		}

		public System.String MakerReferenceNo
		{
			get => this.Entity == null ? null : this.Entity.MakerReferenceNo;
			set
			{
				if(this.Entity != null)
				{
					this.OnMakerReferenceNoChanging(ref value);
					if(!object.Equals(this.Entity.MakerReferenceNo, value))
					{
						this.Entity.MakerReferenceNo = value;
						this.AddConditionalIsDirty();
						this.OnMakerReferenceNoChanged();
					}
					this.RaisePropertyChanged(() => this.MakerReferenceNo);
				}
			}
		}

		public System.String DrawingPosition
		{
			get => this.Entity == null ? null : this.Entity.DrawingPosition;
			set
			{
				if(this.Entity != null)
				{
					this.OnDrawingPositionChanging(ref value);
					if(!object.Equals(this.Entity.DrawingPosition, value))
					{
						this.Entity.DrawingPosition = value;
						this.AddConditionalIsDirty();
						this.OnDrawingPositionChanged();
					}
					this.RaisePropertyChanged(() => this.DrawingPosition);
				}
			}
		}

		/// <summary>
		/// Follows the same write-through pattern as QuantityNeeded but plays no part in
		/// CalculateTotalCost.
		/// </summary>
		public System.Nullable<System.Int32> NumberFitted
		{
			get => this.Entity == null ? default(System.Nullable<System.Int32>) : this.Entity.NumberFitted;
			set
			{
				if(this.Entity != null)
				{
					this.OnNumberFittedChanging(ref value);
					if(!object.Equals(this.Entity.NumberFitted, value))
					{
						this.Entity.NumberFitted = value;
						this.AddConditionalIsDirty();
						this.OnNumberFittedChanged();
					}
					this.RaisePropertyChanged(() => this.NumberFitted);
				}
			}
		}

		public System.String MeasurUnit
		{
			get => this.Entity == null ? null : this.Entity.MeasurUnit;
			set
			{
				if(this.Entity != null)
				{
					this.OnMeasurUnitChanging(ref value);
					if(!object.Equals(this.Entity.MeasurUnit, value))
					{
						this.Entity.MeasurUnit = value;
						this.AddConditionalIsDirty();
						this.OnMeasurUnitChanged();
					}
					this.RaisePropertyChanged(() => this.MeasurUnit);
				}
			}
		}

		public System.String MlaIdPartType
		{
			get => this.Entity == null ? null : this.Entity.MlaIdPartType;
			set
			{
				if(this.Entity != null)
				{
					this.OnMlaIdPartTypeChanging(ref value);
					if(!object.Equals(this.Entity.MlaIdPartType, value))
					{
						this.Entity.MlaIdPartType = value;
						this.AddConditionalIsDirty();
						this.OnMlaIdPartTypeChanged();
					}
					this.RaisePropertyChanged(() => this.MlaIdPartType);
				}
			}
		}

		public System.String PartType
		{
			get => this.Entity == null ? null : this.Entity.PartType;
			set
			{
				if(this.Entity != null)
				{
					this.OnPartTypeChanging(ref value);
					if(!object.Equals(this.Entity.PartType, value))
					{
						this.Entity.PartType = value;
						this.AddConditionalIsDirty();
						this.OnPartTypeChanged();
					}
					this.RaisePropertyChanged(() => this.PartType);
				}
			}
		}

		public System.Nullable<decimal> EstimatedPrice
		{
			// A nullable decimal. Like QuantityNeeded, it feeds CalculateTotalCost, which must be
			// called again after this value changes.
			get => this.Entity == null ? default(System.Nullable<decimal>) : this.Entity.EstimatedPrice;
			set
			{
				if(this.Entity != null)
				{
					this.OnEstimatedPriceChanging(ref value);
					if(!object.Equals(this.Entity.EstimatedPrice, value))
					{
						this.Entity.EstimatedPrice = value;
						this.AddConditionalIsDirty();
						this.OnEstimatedPriceChanged();
					}
					this.RaisePropertyChanged(() => this.EstimatedPrice);
				}
			}
		}

		/// <summary>
		/// Stored on the wrapper, not the entity, so changing it never writes the entity and never
		/// calls AddConditionalIsDirty.
		/// </summary>
		System.Nullable<decimal> _totalCost;
		public System.Nullable<decimal> TotalCost
		{
			get => _totalCost;
			// The MvvmLight Set assigns the value and raises PropertyChanged only when the value
			// actually differs.
			set => this.Set(() => this.TotalCost, ref _totalCost, value);
		}

		/// <summary>
		/// Supplies the menu item identifier for spares navigation. NavigateSpares does nothing
		/// while this is blank.
		/// </summary>
		string _vesselId;
		public string VesselId
		{
			get => _vesselId;
			set => Set(() => VesselId, ref _vesselId, value);
		}

		#endregion

		#region Commands

		RelayCommand _navigateSparesCommand;
		public RelayCommand NavigateSparesCommand
		{
			get
			{
				// Created on first access and then cached, so every binding shares one command
				// instance. No CanExecute is supplied, so the command always reports itself as
				// executable.
				return _navigateSparesCommand ?? (_navigateSparesCommand =
				new RelayCommand(NavigateSpares));
			}
		}
		#endregion

		public void CalculateTotalCost()
		{
			// Both inputs must have values. For example, QuantityNeeded 3 and EstimatedPrice 12.50
			// give 12.50 × 3 = 37.50.
			if(this.QuantityNeeded.HasValue && this.EstimatedPrice.HasValue)
			{
				// Convert.ToDecimal turns the int into a decimal exactly, so the only rounding is
				// decimal multiplication.
				this.TotalCost = this.EstimatedPrice.Value * Convert.ToDecimal(this.QuantityNeeded.Value);
			}
			else
			{
				// default(decimal) is 0, so a missing quantity or price sets TotalCost to 0, not
				// null.
				this.TotalCost = default(decimal);
			}

		}

		private void NavigateSpares()
		{
			// VivId and VesselId must both be non-blank. Otherwise the command returns silently,
			// with no message or exception.
			if(!string.IsNullOrWhiteSpace(VivId) && !string.IsNullOrWhiteSpace(VesselId))
			{
				// The menu item's type is Spares and its identifier is VesselId, not VivId.
				var menuItem = new UserMenuItem
				{
					UserMenuItemType = UserMenuItemType.Spares,
					Identifier = this.VesselId
				};
				// VivId goes to the navigation call as a separate argument. The two nulls and the
				// trailing true are passed through unchanged.
				this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(this.NavigationContext, menuItem, VivId, null,null,true);
			}
		}
		/// <summary>
		/// These declarations are the hooks the property setters call. A hook that has no
		/// implementation elsewhere in the partial class does nothing when called. A Changing hook
		/// can rewrite the incoming value before the setter compares it.
		/// </summary>
		partial void OnComponentNameChanging(ref System.String value);
		partial void OnComponentNameChanged();
		partial void OnScheduleTaskIdChanging(ref System.String value);
		partial void OnScheduleTaskIdChanged();
		partial void OnVivIdChanging(ref System.String value);
		partial void OnVivIdChanged();
		partial void OnQuantityNeededChanging(ref System.Nullable<System.Int32> value);
		partial void OnQuantityNeededChanged();
		partial void OnPartIdChanging(ref System.String value);
		partial void OnPartIdChanged();
		partial void OnPartNameChanging(ref System.String value);
		partial void OnPartNameChanged();
		partial void OnMakerReferenceNoChanging(ref System.String value);
		partial void OnMakerReferenceNoChanged();
		partial void OnDrawingPositionChanging(ref System.String value);
		partial void OnDrawingPositionChanged();
		partial void OnNumberFittedChanging(ref System.Nullable<System.Int32> value);
		partial void OnNumberFittedChanged();
		partial void OnMeasurUnitChanging(ref System.String value);
		partial void OnMeasurUnitChanged();
		partial void OnMlaIdPartTypeChanging(ref System.String value);
		partial void OnMlaIdPartTypeChanged();
		partial void OnPartTypeChanging(ref System.String value);
		partial void OnPartTypeChanged();
		partial void OnEstimatedPriceChanging(ref System.Nullable<decimal> value);
		partial void OnEstimatedPriceChanged();
	}
}

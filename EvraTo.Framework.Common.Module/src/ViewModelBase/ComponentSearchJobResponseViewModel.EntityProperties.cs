using GalaSoft.MvvmLight.Command;
using System;
using System.Runtime;
using Microsoft.SqlServer.Server;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.ComponentModel.DataAnnotations;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.Shared.Helpers;
using SDBase = EvraTo.DataServices.ShipSure;
using Contracts = EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <MetaDataID>{3ca0ae37-73d4-42c6-b2d9-ea6228262958}</MetaDataID>
	public partial class ComponentSearchJobResponseViewModel : Framework.Common.ViewModel.BaseEntityWrapper<SearchJobResponse>
	{
		#region Class Methods


		#region method OnCreated
		/// <summary>
		/// Performs additional customized tasks associated with creating new entity.
		/// </summary>
		public void OnCreated()
		{

			
		}

		#endregion
		#region method OnInitialised

		#endregion

		#region method On<Property Name>Changing/Changed  - Property: IndicationType
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnIndicationTypeChanging(ref string value)
		{
		}


		/// <summary>
		/// This runs only after the new value is stored and the row is marked dirty, and not when
		/// the assigned value equals the current one.
		/// </summary>
		public void OnIndicationTypeChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: IndicationTypeId
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnIndicationTypeIdChanging(ref string value)
		{
		}


		public void OnIndicationTypeIdChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: JobId
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnJobIdChanging(ref string value)
		{
		}


		public void OnJobIdChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: JobName
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnJobNameChanging(ref string value)
		{
		}


		public void OnJobNameChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: JobType
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnJobTypeChanging(ref string value)
		{
		}


		public void OnJobTypeChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: JobIntervalType
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnJobIntervalTypeChanging(ref string value)
		{
		}


		public void OnJobIntervalTypeChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: VesselName
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnVesselNameChanging(ref string value)
		{
		}


		public void OnVesselNameChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: UpdatedOn
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnUpdatedOnChanging(ref DateTime? value)
		{
		}


		public void OnUpdatedOnChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: SystemArea
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnSystemAreaChanging(ref string value)
		{
		}


		public void OnSystemAreaChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: SystemAreaId
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnSystemAreaIdChanging(ref string value)
		{
		}


		public void OnSystemAreaIdChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: JobCode
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnJobCodeChanging(ref string value)
		{
		}


		public void OnJobCodeChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: CalendarBasedCounter
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnCalendarBasedCounterChanging(ref string value)
		{
		}


		public void OnCalendarBasedCounterChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: CalenderType
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnCalenderTypeChanging(ref string value)
		{
		}


		public void OnCalenderTypeChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: RunningHoursCounter
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnRunningHoursCounterChanging(ref string value)
		{
		}


		public void OnRunningHoursCounterChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: RevolutionCounter
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnRevolutionCounterChanging(ref string value)
		{
		}


		public void OnRevolutionCounterChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: EventCounter
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnEventCounterChanging(ref string value)
		{
		}


		public void OnEventCounterChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: IsCritical
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnIsCriticalChanging(ref bool? value)
		{
		}


		public void OnIsCriticalChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: MappedComponentCount
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnMappedComponentCountChanging(ref int? value)
		{
		}


		public void OnMappedComponentCountChanged()
		{
		}
		#endregion
		
		#region method On<Property Name>Changing/Changed  - Property: TotalRecords
		/// <summary>
		/// Called before/after the value of associated property changed.
		/// </summary>
		/// <remarks>
		/// If value is changing/changed on controller, the new value will be available to controller through "value" parameter.
		/// </remarks>
		public void OnTotalRecordsChanging(ref int value)
		{
		}


		public void OnTotalRecordsChanged()
		{
		}
		#endregion
		
		#region method RunningHrsToRangeValueChanging 
		/// <summary>
		/// Called before the property is changed
		/// </summary>
		private void OnRunningHrsToRangeValueChanging(ref string value)
		{
		}
		
		/// <summary>
		/// Called after the property is changed
		/// </summary>
		private void OnRunningHrsToRangeValueChanged()
		{
			
		}
		#endregion
		#region method CalendarToRangeValueChanging 
		/// <summary>
		/// Called before the property is changed
		/// </summary>
		private void OnCalendarToRangeValueChanging(ref string value)
		{
		}
		
		/// <summary>
		/// Called after the property is changed
		/// </summary>
		private void OnCalendarToRangeValueChanged()
		{
			
		}
		#endregion
		#region method JobIntervalTypeIdChanging 
		/// <summary>
		/// Called before the property is changed
		/// </summary>
		private void OnJobIntervalTypeIdChanging(ref string value)
		{
		}
		
		/// <summary>
		/// Called after the property is changed
		/// </summary>
		private void OnJobIntervalTypeIdChanged()
		{
			
		}

		#endregion
		#endregion
		#region Class Methods

		#endregion


		#region Class Properties
		#region Property TotalRecords
		/// <summary>
		/// Every entity-backed property follows the same rules. The getter returns the type's
		/// default when there is no entity, and the setter does nothing then. The Changing hook may
		/// replace the incoming value through ref before it is compared. The dirty mark and the
		/// Changed hook happen only when object.Equals finds a real difference. PropertyChanged is
		/// raised even when the value is unchanged.
		/// </summary>
		public int TotalRecords
		{
			get
			{
				if (Entity == null) return 0;
				return this.Entity.TotalRecords;
			}
			set
			{
				if (Entity != null)
				{

					OnTotalRecordsChanging(ref value);

					// Boxed comparison through object.Equals keeps two nulls and equal values from
					// marking the row dirty.
					if (!object.Equals(this.Entity.TotalRecords, value))
					{
						this.Entity.TotalRecords = value;
						AddConditionalIsDirty();

						OnTotalRecordsChanged();
					}
					
					// This is raised outside the equality check, so assigning the same value still
					// notifies bindings.
					this.RaisePropertyChanged(() => TotalRecords);
				}
			}
		}

		#endregion
		#region Property MappedComponentCount
		#endregion
		#region Property IsCritical
		#endregion
		#region Property EventCounter
		public string EventCounter
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.EventCounter;
			}
			set
			{
				if (Entity != null)
				{

					OnEventCounterChanging(ref value);

					if (!object.Equals(this.Entity.EventCounter, value))
					{
						this.Entity.EventCounter = value;
						AddConditionalIsDirty();

						OnEventCounterChanged();
					}
					
					this.RaisePropertyChanged(() => EventCounter);
				}
			}
		}
		#endregion
		#region Property RevolutionCounter
		public string RevolutionCounter
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.RevolutionCounter;
			}
			set
			{
				if (Entity != null)
				{

					OnRevolutionCounterChanging(ref value);

					if (!object.Equals(this.Entity.RevolutionCounter, value))
					{
						this.Entity.RevolutionCounter = value;
						AddConditionalIsDirty();

						OnRevolutionCounterChanged();
					}
					
					this.RaisePropertyChanged(() => RevolutionCounter);
				}
			}
		}
		#endregion
		#region Property RunningHoursCounter
		public string RunningHoursCounter
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.RunningHoursCounter;
			}
			set
			{
				if (Entity != null)
				{

					OnRunningHoursCounterChanging(ref value);

					if (!object.Equals(this.Entity.RunningHoursCounter, value))
					{
						this.Entity.RunningHoursCounter = value;
						AddConditionalIsDirty();

						OnRunningHoursCounterChanged();
					}
					
					this.RaisePropertyChanged(() => RunningHoursCounter);
				}
			}
		}
		#endregion
		#region Property CalenderType
		public string CalenderType
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.CalenderType;
			}
			set
			{
				if (Entity != null)
				{

					OnCalenderTypeChanging(ref value);

					if (!object.Equals(this.Entity.CalenderType, value))
					{
						this.Entity.CalenderType = value;
						AddConditionalIsDirty();

						OnCalenderTypeChanged();
					}
					
					this.RaisePropertyChanged(() => CalenderType);
				}
			}
		}
		#endregion
		#region Property CalendarBasedCounter
		public string CalendarBasedCounter
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.CalendarBasedCounter;
			}
			set
			{
				if (Entity != null)
				{

					OnCalendarBasedCounterChanging(ref value);

					if (!object.Equals(this.Entity.CalendarBasedCounter, value))
					{
						this.Entity.CalendarBasedCounter = value;
						AddConditionalIsDirty();

						OnCalendarBasedCounterChanged();
					}
					
					this.RaisePropertyChanged(() => CalendarBasedCounter);
				}
			}
		}
		#endregion
		#region Property JobCode
		public string JobCode
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.JobCode;
			}
			set
			{
				if (Entity != null)
				{

					OnJobCodeChanging(ref value);

					if (!object.Equals(this.Entity.JobCode, value))
					{
						this.Entity.JobCode = value;
						AddConditionalIsDirty();

						OnJobCodeChanged();
					}
					
					this.RaisePropertyChanged(() => JobCode);
				}
			}
		}
		#endregion
		#region Property SystemAreaId
		public string SystemAreaId
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.SystemAreaId;
			}
			set
			{
				if (Entity != null)
				{

					OnSystemAreaIdChanging(ref value);

					if (!object.Equals(this.Entity.SystemAreaId, value))
					{
						this.Entity.SystemAreaId = value;
						AddConditionalIsDirty();

						OnSystemAreaIdChanged();
					}
					
					this.RaisePropertyChanged(() => SystemAreaId);
				}
			}
		}
		#endregion
		#region Property SystemArea
		public string SystemArea
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.SystemArea;
			}
			set
			{
				if (Entity != null)
				{

					OnSystemAreaChanging(ref value);

					if (!object.Equals(this.Entity.SystemArea, value))
					{
						this.Entity.SystemArea = value;
						AddConditionalIsDirty();

						OnSystemAreaChanged();
					}
					
					this.RaisePropertyChanged(() => SystemArea);
				}
			}
		}

		#endregion
		#region Property UpdatedOn
		#endregion
		#region Property VesselName
		public string VesselName
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.VesselName;
			}
			set
			{
				if (Entity != null)
				{

					OnVesselNameChanging(ref value);

					if (!object.Equals(this.Entity.VesselName, value))
					{
						this.Entity.VesselName = value;
						AddConditionalIsDirty();

						OnVesselNameChanged();
					}
					
					this.RaisePropertyChanged(() => VesselName);
				}
			}
		}
		#endregion
		#region Property JobIntervalType
		public string JobIntervalType
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.JobIntervalType;
			}
			set
			{
				if (Entity != null)
				{

					OnJobIntervalTypeChanging(ref value);

					if (!object.Equals(this.Entity.JobIntervalType, value))
					{
						this.Entity.JobIntervalType = value;
						AddConditionalIsDirty();

						OnJobIntervalTypeChanged();
					}
					
					this.RaisePropertyChanged(() => JobIntervalType);
				}
			}
		}
		#endregion
		#region Property JobType
		public string JobType
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.JobType;
			}
			set
			{
				if (Entity != null)
				{

					OnJobTypeChanging(ref value);

					if (!object.Equals(this.Entity.JobType, value))
					{
						this.Entity.JobType = value;
						AddConditionalIsDirty();

						OnJobTypeChanged();
					}
					
					this.RaisePropertyChanged(() => JobType);
				}
			}
		}
		#endregion
		#region Property JobName
		public string JobName
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.JobName;
			}
			set
			{
				if (Entity != null)
				{

					OnJobNameChanging(ref value);

					if (!object.Equals(this.Entity.JobName, value))
					{
						this.Entity.JobName = value;
						AddConditionalIsDirty();

						OnJobNameChanged();
					}
					
					this.RaisePropertyChanged(() => JobName);
				}
			}
		}
		#endregion
		#region Property JobId
		public string JobId
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.JobId;
			}
			set
			{
				if (Entity != null)
				{

					OnJobIdChanging(ref value);

					if (!object.Equals(this.Entity.JobId, value))
					{
						this.Entity.JobId = value;
						AddConditionalIsDirty();

						OnJobIdChanged();
					}
					
					this.RaisePropertyChanged(() => JobId);
				}
			}
		}
		#endregion
		#region Property IndicationTypeId
		public string IndicationTypeId
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.IndicationTypeId;
			}
			set
			{
				if (Entity != null)
				{

					OnIndicationTypeIdChanging(ref value);

					if (!object.Equals(this.Entity.IndicationTypeId, value))
					{
						this.Entity.IndicationTypeId = value;
						AddConditionalIsDirty();

						OnIndicationTypeIdChanged();
					}
					
					this.RaisePropertyChanged(() => IndicationTypeId);
				}
			}
		}
		#endregion
		#region Property IndicationType
		public string IndicationType
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.IndicationType;
			}
			set
			{
				if (Entity != null)
				{

					OnIndicationTypeChanging(ref value);

					if (!object.Equals(this.Entity.IndicationType, value))
					{
						this.Entity.IndicationType = value;
						AddConditionalIsDirty();

						OnIndicationTypeChanged();
					}
					
					this.RaisePropertyChanged(() => IndicationType);
				}
			}
		}
		#endregion
		#region Property CalendarToRangeValue
		public string CalendarToRangeValue
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.CalendarToRangeValue;
			}
			set
			{
				if (Entity != null)
				{

					OnCalendarToRangeValueChanging(ref value);

					if (!object.Equals(this.Entity.CalendarToRangeValue, value))
					{
						this.Entity.CalendarToRangeValue = value;
						AddConditionalIsDirty();

						OnCalendarToRangeValueChanged();
					}
					
					this.RaisePropertyChanged(() => CalendarToRangeValue);
				}
			}
		}
		#endregion
		#region Property RunningHrsToRangeValue
		public string RunningHrsToRangeValue
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.RunningHrsToRangeValue;
			}
			set
			{
				if (Entity != null)
				{

					OnRunningHrsToRangeValueChanging(ref value);

					if (!object.Equals(this.Entity.RunningHrsToRangeValue, value))
					{
						this.Entity.RunningHrsToRangeValue = value;
						AddConditionalIsDirty();

						OnRunningHrsToRangeValueChanged();
					}
					
					this.RaisePropertyChanged(() => RunningHrsToRangeValue);
				}
			}
		}
		#endregion
		#region Property JobIntervalTypeId
		public string JobIntervalTypeId
		{
			get
			{
				if (Entity == null) return default;
				return this.Entity.JobIntervalTypeId;
			}
			set
			{
				if (Entity != null)
				{

					// The hook runs before the comparison, so a value it replaces through ref is
					// what gets compared and stored.
					OnJobIntervalTypeIdChanging(ref value);

					if (!object.Equals(this.Entity.JobIntervalTypeId, value))
					{
						this.Entity.JobIntervalTypeId = value;
						AddConditionalIsDirty();

						OnJobIntervalTypeIdChanged();
					}
					
					this.RaisePropertyChanged(() => JobIntervalTypeId);
				}
			}
		}

		#endregion
		/// <summary>
		/// This is display text only and is not stored on the entity. Setting it never marks the
		/// row dirty.
		/// </summary>
		public string CalendarCounterValue
		{
			get
			{
				return _calendarCounterValue;
			}
			set
			{
				this.Set(() => CalendarCounterValue, ref _calendarCounterValue, value);
			}
		}
		/// <summary>
		/// The interval flags have public setters, but only SetIntervalTypes derives them from the
		/// counters. A value set from outside is not checked against the counter text.
		/// </summary>
		public bool IsCalendar
		{
			get
			{
				return _isCalendar;
			}
			set
			{
				this.Set(() => IsCalendar, ref _isCalendar, value);
			}
		}
		public bool IsRunningHours
		{
			get
			{
				return _isRunningHours;
			}
			set
			{
				this.Set(() => IsRunningHours, ref _isRunningHours, value);
			}
		}
		public bool IsRevolution
		{
			get
			{
				return _isRevolution;
			}
			set
			{
				this.Set(() => IsRevolution, ref _isRevolution, value);
			}
		}
		public bool IsEvents
		{
			get
			{
				return _isEvents;
			}
			set
			{
				this.Set(() => IsEvents, ref _isEvents, value);
			}
		}
		/// <summary>
		/// Selection lives only in this view model and is not written to the entity.
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				// Set returns true only when the stored value actually changed, so assigning the
				// current value again does not notify the owner.
				if (this.Set(() => IsSelected, ref _isSelected, value))
				{
					RaiseSelectionChanged();
				}
			}
		}
		/// <summary>
		/// Nothing in this class sets this flag, so it stays false until the owner assigns it.
		/// </summary>
		public bool IsJobSelectable
		{
			get
			{
				return _isJobSelectable;
			}
			set
			{
				this.Set(() => IsJobSelectable, ref _isJobSelectable, value);
			}
		}
		public bool IsSelectedToAdd
		{
			get
			{
				return _isSelectedToAdd;
			}
			set
			{
				// ExternalChanges fires only on a real change of this flag, and not for
				// IsSelected.
				if (this.Set(() => IsSelectedToAdd, ref _isSelectedToAdd, value))
				{
					RaiseExternalChanges();
				}
			}
		}
		/// <summary>
		/// This is true only when JobIntervalTypeId matched the calendar-range key at
		/// initialisation.
		/// </summary>
		public bool isCalendarRange
		{
			get
			{
				return _isCalendarRange;
			}
		}
		/// <summary>
		/// When this is true, RunningHoursCounter already holds the "from-to" text rather than the
		/// single counter value.
		/// </summary>
		public bool IsRunningHrsRange
		{
			get
			{
				return _isRunningHrsRange;
			}
		}
		#endregion

		#region Constructors

		#region  method Constructor
		/// <summary>
		/// Initializes a new instance of the ComponentSearchJobResponseViewModel class and associated them to the provided entity object.
		/// </summary>
		/// <param name="entity">The underlying entity which will be associated with newly created instance.</param>
		/// <param name="context">The context that will be used for navigation calls concerning instance was returned by this method.</param>
		public ComponentSearchJobResponseViewModel(SearchJobResponse entity, Services.INavigationContext context)
			:this(entity, context,true){ 

		}

		#endregion

		#region  method Constructor
		/// <summary>
		/// Initializes a new instance of the ComponentSearchJobResponseViewModel class that is associated with the specified data entity.
		/// </summary>
		/// <param name="entity">The data entity to associate the newly created instance with.</param>
		/// <param name="context">The context that will be used for navigation calls concerning instance was returned by this method.</param>
		/// <param name="isStartMarkingDirty">True to mark instance as dirty, False otherwise.</param>
		public ComponentSearchJobResponseViewModel(SearchJobResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
			:base(entity, context, false, isStartMarkingDirty, true)
		{
			// This runs only after the base constructor has attached the entity, because every
			// computed value here reads through Entity.
			OnInitialised();
		}

		#endregion

		#region  method Constructor

		/// <summary>
		/// Initializes a new instance of the ComponentSearchJobResponseViewModel class  and associated them to a new entity object.
		/// </summary>
		/// <param name="context">The context that will be used for navigation calls concerning instance was returned by this method.</param>
		public ComponentSearchJobResponseViewModel(Services.INavigationContext context)
			:this(context, true){ 
		}

		#endregion

		#region  method Constructor

		/// <summary>
		/// Initializes a new instance of the ComponentSearchJobResponseViewModel class associated that is associated with a new entity object.
		/// </summary>
		/// <param name="context">The context that will be used for navigation calls concerning instance was returned by this method.</param>
		/// <param name="isStartMarkingDirty">True to mark instance as dirty, False otherwise.</param>
		public ComponentSearchJobResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
			:base(new SearchJobResponse(), context, true, isStartMarkingDirty, true) {
			// For a new, empty entity, OnCreated runs before OnInitialised. The counters are still
			// null at this point, so every interval flag ends up false and the display text is " "
			// plus the calendar type.
			OnCreated(); 
			OnInitialised();
		}

		#endregion


		#region  method Constructor
		/// <summary>
		/// Used by deserialization process. Do not use for entity instantiation.
		/// </summary>
		public ComponentSearchJobResponseViewModel()
		{
		}
		#endregion

		#endregion

	}
}

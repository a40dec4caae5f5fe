/*
 * Wraps a HazOccPendingActionResponse row, exposing each entity field as a bindable property that
 * reads and writes through to Entity. TechnicalOffice is the one value kept only on the view
 * model. Two commands navigate away from the row: one opens the vessel's listing item by VesselId,
 * and the other opens existing incident reporting filtered to the row's vessel and incident on the
 * day it occurred. Both commands check the values they need and silently do nothing when these are
 * absent.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.ComponentModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.HazOcc
{
	public partial class HazOccPendingActionResponseViewModel : BaseEntityWrapper<HazOccPendingActionResponse>
    {
		/// <summary>
		/// Wraps an existing entity, and isStartMarkingDirty defaults to true. Unlike the
		/// context-only constructor, it passes four arguments to the base and does not run
		/// OnCreated or OnInitialised.
		/// </summary>
		public HazOccPendingActionResponseViewModel(HazOccPendingActionResponse entity, INavigationContext context, bool isStartMarkingDirty = true)
			: base(entity, context, false, isStartMarkingDirty)
		{
		}


		#region [Constructor]'s
		/// <summary>
		/// Creates a new empty HazOccPendingActionResponse and runs the OnCreated and OnInitialised
		/// hooks after the base is set up.
		/// </summary>
		public HazOccPendingActionResponseViewModel( INavigationContext context, bool isStartMarkingDirty )
			: base(new HazOccPendingActionResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		#endregion
		
		#region [Properties]'s

		#region [Local Properties]

		private string _technicalOffice;
		/// <summary>
		/// Not part of the entity, so setting it does not call AddConditionalIsDirty; MvvmLight's
		/// Set raises PropertyChanged only when the value actually changes.
		/// </summary>
		public string TechnicalOffice
		{
			get { return _technicalOffice; }
			set
			{
				Set(() => TechnicalOffice, ref _technicalOffice, value);
			}
		} 

		#endregion

		#region [Properties]

		/// <summary>
		/// Sets and get the VesselId for the viewmodel
		/// </summary>
		public System.String VesselId
		{
			// Returns null when no entity is attached; NavigateVessel treats that null like an
			// empty id and does not navigate.
			get { return (this.Entity == null ? null : this.Entity.VesselId); }

			set
			{	
				// Every entity-backed setter below follows these steps. The assignment is ignored
				// when Entity is null. OnVesselIdChanging can replace the value by ref. The setter
				// writes the value, marks it dirty through AddConditionalIsDirty and calls
				// OnVesselIdChanged only if Object.Equals reports a difference. It then raises
				// PropertyChanged whether or not anything changed.
				if (this.Entity != null)
				{
					OnVesselIdChanging(ref value);
					// Object.Equals treats two nulls as equal and compares strings by value, so
					// reassigning the same text leaves the dirty state alone.
					if (!Object.Equals( this.Entity.VesselId, value ))
					{ 
						this.Entity.VesselId = value;
						AddConditionalIsDirty();

						OnVesselIdChanged();
					}

					this.RaisePropertyChanged(() => VesselId);
				}	
			}
		}
		/// <summary>
		/// Sets and get the VesselName for the viewmodel
		/// </summary>
		public System.String VesselName
		{
			get { return (this.Entity == null ? null : this.Entity.VesselName); }

			set
			{	
				if (this.Entity != null)
				{
					OnVesselNameChanging(ref value);
					if (!Object.Equals( this.Entity.VesselName, value ))
					{ 
						this.Entity.VesselName = value;
						AddConditionalIsDirty();

						OnVesselNameChanged();
					}

					this.RaisePropertyChanged(() => VesselName);
				}	
			}
		}
		/// <summary>
		/// Sets and get the VesselType for the viewmodel
		/// </summary>
		public System.String VesselType
		{
			get { return (this.Entity == null ? null : this.Entity.VesselType); } 

			set
			{	
				if (this.Entity != null)
				{
					OnVesselTypeChanging(ref value);
					if (!Object.Equals( this.Entity.VesselType, value ))
					{ 
						this.Entity.VesselType = value;
						AddConditionalIsDirty();

						OnVesselTypeChanged();
					}

					this.RaisePropertyChanged(() => VesselType);
				}	
			}
		}
		/// <summary>
		/// Sets and get the ImrId for the viewmodel
		/// </summary>
		public System.String ImrId
		{
			// NavigateShipRefIncidentReporting uses this value both as the selected incident and
			// as the only incident id in its filter.
			get { return (this.Entity == null ? null : this.Entity.ImrId); } 

			set
			{	
				if (this.Entity != null)
				{
					OnImrIdChanging(ref value);
					if (!Object.Equals( this.Entity.ImrId, value ))
					{ 
						this.Entity.ImrId = value;
						AddConditionalIsDirty();

						OnImrIdChanged();
					}

					this.RaisePropertyChanged(() => ImrId);
				}	
			}
		}
		/// <summary>
		/// Sets and get the ShipRefNo for the viewmodel
		/// </summary>
		public System.String ShipRefNo
		{
			get { return (this.Entity == null ? null : this.Entity.ShipRefNo); } 

			set
			{	
				if (this.Entity != null)
				{
					OnShipRefNoChanging(ref value);
					if (!Object.Equals( this.Entity.ShipRefNo, value ))
					{ 
						this.Entity.ShipRefNo = value;
						AddConditionalIsDirty();

						OnShipRefNoChanged();
					}

					this.RaisePropertyChanged(() => ShipRefNo);
				}	
			}
		}
		/// <summary>
		/// Sets and get the TypeId for the viewmodel
		/// </summary>
		public System.String TypeId
		{
			get { return (this.Entity == null ? null : this.Entity.TypeId); } 

			set
			{	
				if (this.Entity != null)
				{
					OnTypeIdChanging(ref value);
					if (!Object.Equals( this.Entity.TypeId, value ))
					{ 
						this.Entity.TypeId = value;
						AddConditionalIsDirty();

						OnTypeIdChanged();
					}

					this.RaisePropertyChanged(() => TypeId);
				}	
			}
		}
		/// <summary>
		/// Sets and get the Type for the viewmodel
		/// </summary>
		public System.String Type
		{
			// Type and TypeId are stored separately; setting one never updates the other, and the
			// same holds for Category, ActualSeverity and PotentialSeverity and their Id
			// properties.
			get { return (this.Entity == null ? null : this.Entity.Type); } 

			set
			{	
				if (this.Entity != null)
				{
					OnTypeChanging(ref value);
					if (!Object.Equals( this.Entity.Type, value ))
					{ 
						this.Entity.Type = value;
						AddConditionalIsDirty();

						OnTypeChanged();
					}

					this.RaisePropertyChanged(() => Type);
				}	
			}
		}
		/// <summary>
		/// Sets and get the CategoryId for the viewmodel
		/// </summary>
		public System.String CategoryId
		{ 
			get { return (this.Entity == null ? null : this.Entity.CategoryId); } 

			set
			{	
				if (this.Entity != null)
				{
					OnCategoryIdChanging(ref value);
					if (!Object.Equals( this.Entity.CategoryId, value ))
					{ 
						this.Entity.CategoryId = value;
						AddConditionalIsDirty();

						OnCategoryIdChanged();
					}

					this.RaisePropertyChanged(() => CategoryId);
				}	
			}
		}
		/// <summary>
		/// Sets and get the Category for the viewmodel
		/// </summary>
		public System.String Category
		{
			get { return (this.Entity == null ? null : this.Entity.Category); } 

			set
			{	
				if (this.Entity != null)
				{
					OnCategoryChanging(ref value);
					if (!Object.Equals( this.Entity.Category, value ))
					{ 
						this.Entity.Category = value;
						AddConditionalIsDirty();

						OnCategoryChanged();
					}

					this.RaisePropertyChanged(() => Category);
				}	
			}
		}
		/// <summary>
		/// Sets and get the ActualSeverityId for the viewmodel
		/// </summary>
		public System.String ActualSeverityId
		{ 
			get { return (this.Entity == null ? null : this.Entity.ActualSeverityId); } 

			set
			{	
				if (this.Entity != null)
				{
					OnActualSeverityIdChanging(ref value);
					if (!Object.Equals( this.Entity.ActualSeverityId, value ))
					{ 
						this.Entity.ActualSeverityId = value;
						AddConditionalIsDirty();

						OnActualSeverityIdChanged();
					}

					this.RaisePropertyChanged(() => ActualSeverityId);
				}	
			}
		}
		/// <summary>
		/// Sets and get the ActualSeverity for the viewmodel
		/// </summary>
		public System.String ActualSeverity
		{
			get { return (this.Entity == null ? null : this.Entity.ActualSeverity); } 

			set
			{	
				if (this.Entity != null)
				{
					OnActualSeverityChanging(ref value);
					if (!Object.Equals( this.Entity.ActualSeverity, value ))
					{ 
						this.Entity.ActualSeverity = value;
						AddConditionalIsDirty();

						OnActualSeverityChanged();
					}

					this.RaisePropertyChanged(() => ActualSeverity);
				}	
			}
		}
		/// <summary>
		/// Sets and get the PotentialSeverityId for the viewmodel
		/// </summary>
		public System.String PotentialSeverityId
		{ 
			get { return (this.Entity == null ? null : this.Entity.PotentialSeverityId); } 

			set
			{	
				if (this.Entity != null)
				{
					OnPotentialSeverityIdChanging(ref value);
					if (!Object.Equals( this.Entity.PotentialSeverityId, value ))
					{ 
						this.Entity.PotentialSeverityId = value;
						AddConditionalIsDirty();

						OnPotentialSeverityIdChanged();
					}

					this.RaisePropertyChanged(() => PotentialSeverityId);
				}	
			}
		}
		/// <summary>
		/// Sets and get the PotentialSeverity for the viewmodel
		/// </summary>
		public System.String PotentialSeverity
		{ 
			get { return (this.Entity == null ? null : this.Entity.PotentialSeverity); } 

			set
			{	
				if (this.Entity != null)
				{
					OnPotentialSeverityChanging(ref value);
					if (!Object.Equals( this.Entity.PotentialSeverity, value ))
					{ 
						this.Entity.PotentialSeverity = value;
						AddConditionalIsDirty();

						OnPotentialSeverityChanged();
					}

					this.RaisePropertyChanged(() => PotentialSeverity);
				}	
			}
		}
		/// <summary>
		/// Sets and get the OccurenceDate for the viewmodel
		/// </summary>
		public Nullable<System.DateTime> OccurenceDate
		{ 
			// A missing entity and an entity without a date both read as null, and either case
			// stops NavigateShipRefIncidentReporting from navigating.
			get { return (this.Entity == null ? null : this.Entity.OccurenceDate); }

			set
			{	
				if (this.Entity != null)
				{
					OnOccurenceDateChanging(ref value);
					// For a nullable DateTime, Object.Equals compares the boxed values, so null
					// against null counts as unchanged and so do two equal dates.
					if (!Object.Equals( this.Entity.OccurenceDate, value ))
					{ 
						this.Entity.OccurenceDate = value;
						AddConditionalIsDirty();

						OnOccurenceDateChanged();
					}

					this.RaisePropertyChanged(() => OccurenceDate);
				}	
			}
		}
		/// <summary>
		/// Sets and get the IaeId for the viewmodel
		/// </summary>
		public System.String IaeId
		{ 
			get { return (this.Entity == null ? null : this.Entity.IaeId); } 

			set
			{	
				if (this.Entity != null)
				{
					OnIaeIdChanging(ref value);
					if (!Object.Equals( this.Entity.IaeId, value ))
					{ 
						this.Entity.IaeId = value;
						AddConditionalIsDirty();

						OnIaeIdChanged();
					}

					this.RaisePropertyChanged(() => IaeId);
				}	
			}
		}
		/// <summary>
		/// Sets and get the ActionType for the viewmodel
		/// </summary>
		public System.String ActionType
		{ 
			get { return (this.Entity == null ? null : this.Entity.ActionType); } 

			set
			{	
				if (this.Entity != null)
				{
					OnActionTypeChanging(ref value);
					if (!Object.Equals( this.Entity.ActionType, value ))
					{ 
						this.Entity.ActionType = value;
						AddConditionalIsDirty();

						OnActionTypeChanged();
					}

					this.RaisePropertyChanged(() => ActionType);
				}	
			}
		}
		/// <summary>
		/// Sets and get the ActionToBeTaken for the viewmodel
		/// </summary>
		public System.String ActionToBeTaken
		{ 
			get { return (this.Entity == null ? null : this.Entity.ActionToBeTaken); } 

			set
			{	
				if (this.Entity != null)
				{
					OnActionToBeTakenChanging(ref value);
					if (!Object.Equals( this.Entity.ActionToBeTaken, value ))
					{ 
						this.Entity.ActionToBeTaken = value;
						AddConditionalIsDirty();

						OnActionToBeTakenChanged();
					}

					this.RaisePropertyChanged(() => ActionToBeTaken);
				}	
			}
		}
		/// <summary>
		/// Sets and get the DueDate for the viewmodel
		/// </summary>
		public Nullable<System.DateTime> DueDate
		{ 
			get { return (this.Entity == null ? null : this.Entity.DueDate); }

			set
			{	
				if (this.Entity != null)
				{
					OnDueDateChanging(ref value);
					if (!Object.Equals( this.Entity.DueDate, value ))
					{ 
						this.Entity.DueDate = value;
						AddConditionalIsDirty();

						OnDueDateChanged();
					}

					this.RaisePropertyChanged(() => DueDate);
				}	
			}
		}
		/// <summary>
		/// Sets and get the Description for the viewmodel
		/// </summary>
		public System.String Description
		{ 
			get { return (this.Entity == null ? null : this.Entity.Description); } 

			set
			{	
				if (this.Entity != null)
				{
					OnDescriptionChanging(ref value);
					if (!Object.Equals( this.Entity.Description, value ))
					{ 
						this.Entity.Description = value;
						AddConditionalIsDirty();

						OnDescriptionChanged();
					}

					this.RaisePropertyChanged(() => Description);
				}	
			}
		}
		/// <summary>
		/// Sets and get the ReportTitle for the viewmodel
		/// </summary>
		public System.String ReportTitle
		{ 
			get { return (this.Entity == null ? null : this.Entity.ReportTitle); } 

			set
			{	
				if (this.Entity != null)
				{
					OnReportTitleChanging(ref value);
					if (!Object.Equals( this.Entity.ReportTitle, value ))
					{ 
						this.Entity.ReportTitle = value;
						AddConditionalIsDirty();

						OnReportTitleChanged();
					}

					this.RaisePropertyChanged(() => ReportTitle);
				}	
			}
		}
		#endregion
		#endregion

		#region [Commands]  


		/// <summary>
		/// Built lazily on first access and reused afterwards.
		/// </summary>
		private RelayCommand _navigateVesselCommand;
		public RelayCommand NavigateVesselCommand
		{
			get
			{
				return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));

			}
		}


		private RelayCommand _navigateShipRefIncidentReportingCommand;
		public RelayCommand NavigateShipRefIncidentReportingCommand
		{
			get
			{
				return _navigateShipRefIncidentReportingCommand ?? (_navigateShipRefIncidentReportingCommand = new RelayCommand(NavigateShipRefIncidentReporting));

			}
		}


		#endregion

		#region [Functions]  

		/// <summary>
		/// Skips navigation for a null, empty or whitespace-only VesselId, including the case where
		/// no entity is attached.
		/// </summary>
		void NavigateVessel()
		{
			if(!string.IsNullOrWhiteSpace(this.VesselId))
			{
				// Only the vessel id is passed; no other value from the row plays any part in this
				// navigation.
				this.VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(this.VesselId);
			}
		}

		/// <summary>
		/// Opens existing incident reporting for this row's incident, using the whole occurrence
		/// day as the date window and the row's vessel and incident as the only filter values.
		/// </summary>
		void NavigateShipRefIncidentReporting()
		{
			// Both ImrId and OccurenceDate must be present, as the .Value reads below need a date.
			if(!string.IsNullOrWhiteSpace(this.ImrId) && this.OccurenceDate.HasValue)
			{

				HazOcsParameter hazOcsParameter = new HazOcsParameter();
				// The window spans the whole calendar day of the occurrence: an occurrence at
				// 14:30 gives a start of 00:00:00 and an end of 23:59:59 on that same day. Both
				// values are built from the date parts, so they have DateTimeKind.Unspecified
				// whatever the kind of OccurenceDate.
				hazOcsParameter.IncidentFilter.StartDateTime = new DateTime(OccurenceDate.Value.Year, OccurenceDate.Value.Month, OccurenceDate.Value.Day, 0, 0, 0);
				hazOcsParameter.IncidentFilter.EndDateTime = new DateTime(OccurenceDate.Value.Year, OccurenceDate.Value.Month, OccurenceDate.Value.Day, 23, 59, 59);
				// The same ImrId is marked as the selected incident and also given as the single
				// IncidentIds entry below.
				hazOcsParameter.SelectedIncidentId = this.ImrId;
				// VesselId is not checked in this method, so a row without a vessel id puts a null
				// or blank entry in VesselIds.
				hazOcsParameter.IncidentFilter.VesselIds = new List<string>() { VesselId };
				hazOcsParameter.IncidentFilter.IncidentIds = new List<string>() { ImrId };
				hazOcsParameter.IsFromPendingActions = true;

				this.VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(hazOcsParameter);
			}
		}
		#endregion
		/// <summary>
		/// These optional hooks serve the setters above. A Changing hook may replace the incoming
		/// value by ref, and a Changed hook runs only after a real change. A call to a hook without
		/// a body does nothing.
		/// </summary>
		partial void OnVesselIdChanging(ref System.String value);
		partial void OnVesselIdChanged();
		partial void OnVesselNameChanging(ref System.String value);
		partial void OnVesselNameChanged();
		partial void OnVesselTypeChanging(ref System.String value);
		partial void OnVesselTypeChanged();
		partial void OnImrIdChanging(ref System.String value);
		partial void OnImrIdChanged();
		partial void OnShipRefNoChanging(ref System.String value);
		partial void OnShipRefNoChanged();
		partial void OnTypeIdChanging(ref System.String value);
		partial void OnTypeIdChanged();
		partial void OnTypeChanging(ref System.String value);
		partial void OnTypeChanged();
		partial void OnCategoryIdChanging(ref System.String value);
		partial void OnCategoryIdChanged();
		partial void OnCategoryChanging(ref System.String value);
		partial void OnCategoryChanged();
		partial void OnActualSeverityIdChanging(ref System.String value);
		partial void OnActualSeverityIdChanged();
		partial void OnActualSeverityChanging(ref System.String value);
		partial void OnActualSeverityChanged();
		partial void OnPotentialSeverityIdChanging(ref System.String value);
		partial void OnPotentialSeverityIdChanged();
		partial void OnPotentialSeverityChanging(ref System.String value);
		partial void OnPotentialSeverityChanged();
		/// <summary>
		/// The date hooks take Nullable&lt;DateTime&gt; by ref, so a Changing hook can also clear
		/// the date to null.
		/// </summary>
		partial void OnOccurenceDateChanging(ref Nullable<System.DateTime> value);
		partial void OnOccurenceDateChanged();
		partial void OnIaeIdChanging(ref System.String value);
		partial void OnIaeIdChanged();
		partial void OnActionTypeChanging(ref System.String value);
		partial void OnActionTypeChanged();
		partial void OnActionToBeTakenChanging(ref System.String value);
		partial void OnActionToBeTakenChanged();
		partial void OnDueDateChanging(ref Nullable<System.DateTime> value);
		partial void OnDueDateChanged();
		partial void OnDescriptionChanging(ref System.String value);
		partial void OnDescriptionChanged();
		partial void OnReportTitleChanging(ref System.String value);
		partial void OnReportTitleChanged();
	}
}

/*
 * Wraps a LinkedOrdersMOCTaskResponse entity for data binding and adds a command that opens the
 * linked change-management task. Each wrapped property reads through to the entity and returns the
 * type's default while Entity is null. Its setter runs a Changing hook that may rewrite the value,
 * writes the entity and marks dirty only when the value really differs, then raises a change
 * notification. VesselId and VesselName live only on this wrapper, not on the entity. They should
 * be set before the command runs, because its handler copies them, with ModId and MtdId, into the
 * navigation parameters; otherwise nulls are passed.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSOrders
{
    public partial class LinkedOrdersMOCTaskResponseViewModel : BaseEntityWrapper<LinkedOrdersMOCTaskResponse>
    {
        /// <summary>
        /// Wraps an existing entity. Unlike the entity-free constructor further down, it does not
        /// call OnCreated or OnInitialised.
        /// </summary>
        public LinkedOrdersMOCTaskResponseViewModel(LinkedOrdersMOCTaskResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Backing field for the command. It stays null until
        /// NavigateManagementOfChangeDetailsCommand is first read.
        /// </summary>
        RelayCommand _navigateManagementOfChangeDetailsCommand;

        #region Wrapped Properties
        
        /// <summary>
        /// The handler sends this value under the key SelectedTaskId, not under its own name.
        /// </summary>
        public string MtdId
        {
            // Returns null while no entity is attached, so a bound field shows empty instead of
            // throwing.
            get { return Entity == null ? default(string) : Entity.MtdId; }
            set
            {
                // With no entity attached, the assignment is dropped and no notification is
                // raised.
                if (Entity != null)
                {
                    // The hook receives the value by reference and may replace it before the
                    // comparison. Under C# rules, a partial method with no implementing
                    // declaration is dropped together with its calls.
                    OnMtdIdChanging(ref value);
                    // object.Equals treats two nulls as equal and compares strings by content.
                    // Assigning the same text therefore leaves the dirty state and the Changed
                    // hook untouched.
                    if (!object.Equals(Entity.MtdId, value))
                    {
                        Entity.MtdId = value;
                        // Dirty marking and the Changed hook run only for a real change, and in
                        // that order.
                        AddConditionalIsDirty();
                        OnMtdIdChanged();
                    }
					// Raised whenever an entity is attached, even when nothing changed, so
					// bindings re-read the value after the Changing hook has run.
					RaisePropertyChanged(() => MtdId);
                }
            }
        }
        
        /// <summary>
        /// The command handler passes this value as ModId to the navigation call.
        /// </summary>
        public string ModId
        {
            get { return Entity == null ? default(string) : Entity.ModId; }
            set
            {
                if (Entity != null)
                {
                    OnModIdChanging(ref value);
                    if (!object.Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                        OnModIdChanged();
                    }
					RaisePropertyChanged(() => ModId);
                }
            }
        }
        
        public string TaskDescription
        {
            get { return Entity == null ? default(string) : Entity.TaskDescription; }
            set
            {
                if (Entity != null)
                {
                    OnTaskDescriptionChanging(ref value);
                    if (!object.Equals(Entity.TaskDescription, value))
                    {
                        Entity.TaskDescription = value;
                        AddConditionalIsDirty();
                        OnTaskDescriptionChanged();
                    }
					RaisePropertyChanged(() => TaskDescription);
                }
            }
        }
        
        /// <summary>
        /// object.Equals compares the boxed nullable values. Going from null to a date counts as a
        /// change, while setting the same date and time again does not.
        /// </summary>
        public DateTime? EstCompletionDateTime
        {
            get { return Entity == null ? default(DateTime?) : Entity.EstCompletionDateTime; }
            set
            {
                if (Entity != null)
                {
                    OnEstCompletionDateTimeChanging(ref value);
                    if (!object.Equals(Entity.EstCompletionDateTime, value))
                    {
                        Entity.EstCompletionDateTime = value;
                        AddConditionalIsDirty();
                        OnEstCompletionDateTimeChanged();
                    }
					RaisePropertyChanged(() => EstCompletionDateTime);
                }
            }
        }
        
        /// <summary>
        /// Uses the same null-to-date comparison as EstCompletionDateTime. Setting it has no effect
        /// on that property.
        /// </summary>
        public DateTime? StartDateTime
        {
            get { return Entity == null ? default(DateTime?) : Entity.StartDateTime; }
            set
            {
                if (Entity != null)
                {
                    OnStartDateTimeChanging(ref value);
                    if (!object.Equals(Entity.StartDateTime, value))
                    {
                        Entity.StartDateTime = value;
                        AddConditionalIsDirty();
                        OnStartDateTimeChanged();
                    }
					RaisePropertyChanged(() => StartDateTime);
                }
            }
        }
        
        public string Originator
        {
            get { return Entity == null ? default(string) : Entity.Originator; }
            set
            {
                if (Entity != null)
                {
                    OnOriginatorChanging(ref value);
                    if (!object.Equals(Entity.Originator, value))
                    {
                        Entity.Originator = value;
                        AddConditionalIsDirty();
                        OnOriginatorChanged();
                    }
					RaisePropertyChanged(() => Originator);
                }
            }
        }
        
        /// <summary>
        /// Returns 0 while no entity is attached. Both ints are boxed for object.Equals, which
        /// still compares by value: setting 42 over 42 raises a notification but marks nothing
        /// dirty.
        /// </summary>
        public int ReferenceNumber
        {
            get { return Entity == null ? default(int) : Entity.ReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    OnReferenceNumberChanging(ref value);
                    if (!object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                        OnReferenceNumberChanged();
                    }
					RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }
        
        public string NameOfChange
        {
            get { return Entity == null ? default(string) : Entity.NameOfChange; }
            set
            {
                if (Entity != null)
                {
                    OnNameOfChangeChanging(ref value);
                    if (!object.Equals(Entity.NameOfChange, value))
                    {
                        Entity.NameOfChange = value;
                        AddConditionalIsDirty();
                        OnNameOfChangeChanged();
                    }
					RaisePropertyChanged(() => NameOfChange);
                }
            }
        }
        
        /// <summary>
        /// StatusId and Status are separate entity fields. Setting one does not update the other.
        /// </summary>
        public string StatusId
        {
            get { return Entity == null ? default(string) : Entity.StatusId; }
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
					RaisePropertyChanged(() => StatusId);
                }
            }
        }
        
        public string Status
        {
            get { return Entity == null ? default(string) : Entity.Status; }
            set
            {
                if (Entity != null)
                {
                    OnStatusChanging(ref value);
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }
					RaisePropertyChanged(() => Status);
                }
            }
        }
        

		#endregion
		
		#region Commands

		/// <summary>
		/// Created on first read and then cached, so every binding shares one instance. No
		/// CanExecute delegate is supplied, so the command reports itself as always executable.
		/// </summary>
		public RelayCommand NavigateManagementOfChangeDetailsCommand 
		{
            get { return _navigateManagementOfChangeDetailsCommand ?? (_navigateManagementOfChangeDetailsCommand = new RelayCommand(NavigateManagementOfChangeDetails)); }
        }
		#endregion
		
		#region Variables
		
		string _vesselId;
		/// <summary>
		/// Held only on the wrapper. This setter goes through the inherited Set and does not call
		/// AddConditionalIsDirty.
		/// </summary>
		public string VesselId
		{
			get{ return _vesselId ; }
			set{ Set(() => VesselId, ref _vesselId, value); }
		}
         
		string _vesselName;
		/// <summary>
		/// Also wrapper-only state, passed to the navigation call under the key VesselName.
		/// </summary>
		public string VesselName
		{
			get{ return _vesselName ; }
			set{ Set(() => VesselName, ref _vesselName, value); }
		}
		
		#endregion

		#region ctor constructor
		/// <summary>
		/// Starts from a fresh, empty entity, then runs OnCreated and then OnInitialised.
		/// </summary>
		public LinkedOrdersMOCTaskResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedOrdersMOCTaskResponse(), context: context, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnCreated();
            OnInitialised();
        }
   		#endregion
		
		#region Command Handlers
		
		void NavigateManagementOfChangeDetails()
		{
		    // Dictionary.Add throws on a duplicate key. The keys here are fixed and distinct, so
		    // each call adds exactly one entry.
		    var navigateParams = new Dictionary<string, object>();
		   
            // Reads the field directly, while VesselName goes through its property. Both give the
            // stored value.
            navigateParams.Add("VesselId", _vesselId);
            navigateParams.Add("VesselName", VesselName);
            // A fixed flag for the target view, always true from this handler.
            navigateParams.Add("IsMOCTaskTabSelected", true);
            navigateParams.Add("ModId", ModId);
			navigateParams.Add("SelectedTaskId", MtdId);
            // A list of seven MOCStatus keys, each turned into a string by GetKeyValue. Editing
            // this list changes what the target is handed.
            navigateParams.Add("MocStatusIds", new List<string>() 
				{ 
					MOCStatus.SecondApprovalReady.GetKeyValue(),
					MOCStatus.Open.GetKeyValue(),
					MOCStatus.Submitted.GetKeyValue(),
					MOCStatus.InProgress.GetKeyValue(),
					MOCStatus.AllTasksReady.GetKeyValue(),
					MOCStatus.Revision.GetKeyValue(),
					MOCStatus.NoLinkedMaintenanceTasks.GetKeyValue()
				});
		    // Hands the parameters to the module navigation service. Nothing is returned and no
		    // state on this wrapper changes.
		    this.VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationMOC(navigateParams);
		}
		#endregion
        /// <summary>
        /// Hook declarations for the setters above. Each Changing hook takes the incoming value by
        /// ref, and each Changed hook runs only after the entity field was updated.
        /// </summary>
        partial void OnMtdIdChanging(ref string value);
        partial void OnMtdIdChanged();
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        partial void OnTaskDescriptionChanging(ref string value);
        partial void OnTaskDescriptionChanged();
        partial void OnEstCompletionDateTimeChanging(ref DateTime? value);
        partial void OnEstCompletionDateTimeChanged();
        partial void OnStartDateTimeChanging(ref DateTime? value);
        partial void OnStartDateTimeChanged();
        partial void OnOriginatorChanging(ref string value);
        partial void OnOriginatorChanged();
        partial void OnReferenceNumberChanging(ref int value);
        partial void OnReferenceNumberChanged();
        partial void OnNameOfChangeChanging(ref string value);
        partial void OnNameOfChangeChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
    }
}

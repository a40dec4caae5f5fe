using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    /// <summary>
    /// The parent and base for all custom view model classes for GetOffHireVoyageReportRespose.
    /// This 'intermediate' class is used for any custom changes you want to make to the underlying wrapped
    /// class GetOffHireVoyageReportRespose
    /// </summary>
    public partial class GetOffHireVoyageReportResposeViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VoyageReporting.GetOffHireVoyageReportRespose>
	{

        /// <summary>
        /// Every wrapped property below follows the same order. Writes are ignored while there is
        /// no entity. The Changing hook runs first and may replace the value. The entity is written
        /// and marked dirty only when the value differs. PropertyChanged is raised on every
        /// assignment, changed or not.
        /// </summary>
        public bool IsSeapassage
        {
            // This reads as false when there is no entity, so NavigateVoyageReporting takes the
            // port call branch in that case.
            get { return Entity!=null ? Entity.IsSeaPassage : default(bool); }
            set
            {
                if(Entity != null)
                {
                    // The hook receives the value by ref, so whatever it leaves in value is what
                    // gets compared and stored.
                    OnIsSeapassageChanging(ref value);
                    if (!object.Equals(Entity.IsSeaPassage, value))
                    {
                        Entity.IsSeaPassage = value;
                        // This is only reached when the value differs, so assigning the value
                        // already held never marks the entity dirty.
                        AddConditionalIsDirty();
                        OnIsSeapassageChanged();
                    }
                    // This is raised outside the comparison so a binding re-reads the property
                    // even when the assignment was a no-op or the Changing hook altered the value.
                    RaisePropertyChanged(() => IsSeapassage);
                }
            }
        }
        public bool IsDelayEvent
        {
            get { return Entity!=null ? Entity.IsDelayEvent : default(bool); }
            set
            {
                if(Entity != null)
                {
                    OnIsDelayEventChanging(ref value);
                    if (!object.Equals(Entity.IsDelayEvent, value))
                    {
                        Entity.IsDelayEvent = value;
                        AddConditionalIsDirty();
                        OnIsDelayEventChanged();
                    }
                    RaisePropertyChanged(() => IsDelayEvent);
                }
            }
        }
        /// <summary>
        /// This id is sent as PosId by the sea passage, port call and noon report navigation, and
        /// also as the ActivityId of the noon report's VoyageActivity.
        /// </summary>
        public string ActivityId
        {
            get { return Entity!=null ? Entity.ActivityId : null; }
            set
            {
                if(Entity != null)
                {
                    OnActivityIdChanging(ref value);
                    // String comparison here is ordinal and case-sensitive, and null differs from
                    // an empty string. Assigning "ABC" over "abc", or "" over null, marks the
                    // entity dirty.
                    if (!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                        OnActivityIdChanged();
                    }
                    RaisePropertyChanged(() => ActivityId);
                }
            }
        }
        public string ActivityName
        {
            get { return Entity!=null ? Entity.ActivityName : null; }
            set
            {
                if(Entity != null)
                {
                    OnActivityNameChanging(ref value);
                    if (!object.Equals(Entity.ActivityName, value))
                    {
                        Entity.ActivityName = value;
                        AddConditionalIsDirty();
                        OnActivityNameChanged();
                    }
                    RaisePropertyChanged(() => ActivityName);
                }
            }
        }
        public string FromPort
        {
            get { return Entity!=null ? Entity.FromPort : null; }
            set
            {
                if(Entity != null)
                {
                    OnFromPortChanging(ref value);
                    if (!object.Equals(Entity.FromPort, value))
                    {
                        Entity.FromPort = value;
                        AddConditionalIsDirty();
                        OnFromPortChanged();
                    }
                    RaisePropertyChanged(() => FromPort);
                }
            }
        }
        public string FromCnt
        {
            get { return Entity!=null ? Entity.FromCnt : null; }
            set
            {
                if(Entity != null)
                {
                    OnFromCntChanging(ref value);
                    if (!object.Equals(Entity.FromCnt, value))
                    {
                        Entity.FromCnt = value;
                        AddConditionalIsDirty();
                        OnFromCntChanged();
                    }
                    RaisePropertyChanged(() => FromCnt);
                }
            }
        }
        public string ToPort
        {
            get { return Entity!=null ? Entity.ToPort : null; }
            set
            {
                if(Entity != null)
                {
                    OnToPortChanging(ref value);
                    if (!object.Equals(Entity.ToPort, value))
                    {
                        Entity.ToPort = value;
                        AddConditionalIsDirty();
                        OnToPortChanged();
                    }
                    RaisePropertyChanged(() => ToPort);
                }
            }
        }
        public string ToCnt
        {
            get { return Entity!=null ? Entity.ToCnt : null; }
            set
            {
                if(Entity != null)
                {
                    OnToCntChanging(ref value);
                    if (!object.Equals(Entity.ToCnt, value))
                    {
                        Entity.ToCnt = value;
                        AddConditionalIsDirty();
                        OnToCntChanged();
                    }
                    RaisePropertyChanged(() => ToCnt);
                }
            }
        }
        public string FromStatus
        {
            get { return Entity!=null ? Entity.FromStatus : null; }
            set
            {
                if(Entity != null)
                {
                    OnFromStatusChanging(ref value);
                    if (!object.Equals(Entity.FromStatus, value))
                    {
                        Entity.FromStatus = value;
                        AddConditionalIsDirty();
                        OnFromStatusChanged();
                    }
                    RaisePropertyChanged(() => FromStatus);
                }
            }
        }
        public string ToStatus
        {
            get { return Entity!=null ? Entity.ToStatus : null; }
            set
            {
                if(Entity != null)
                {
                    OnToStatusChanging(ref value);
                    if (!object.Equals(Entity.ToStatus, value))
                    {
                        Entity.ToStatus = value;
                        AddConditionalIsDirty();
                        OnToStatusChanged();
                    }
                    RaisePropertyChanged(() => ToStatus);
                }
            }
        }
        public string EventId
        {
            get { return Entity!=null ? Entity.EventId : null; }
            set
            {
                if(Entity != null)
                {
                    OnEventIdChanging(ref value);
                    if (!object.Equals(Entity.EventId, value))
                    {
                        Entity.EventId = value;
                        AddConditionalIsDirty();
                        OnEventIdChanged();
                    }
                    RaisePropertyChanged(() => EventId);
                }
            }
        }
        public string EventName
        {
            get { return Entity!=null ? Entity.EventName : null; }
            set
            {
                if(Entity != null)
                {
                    OnEventNameChanging(ref value);
                    if (!object.Equals(Entity.EventName, value))
                    {
                        Entity.EventName = value;
                        AddConditionalIsDirty();
                        OnEventNameChanged();
                    }
                    RaisePropertyChanged(() => EventName);
                }
            }
        }
        public string Reason
        {
            get { return Entity!=null ? Entity.Reason : null; }
            set
            {
                if(Entity != null)
                {
                    OnReasonChanging(ref value);
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                        OnReasonChanged();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }
        public string EventOffHireType
        {
            get { return Entity!=null ? Entity.EventOffHireType : null; }
            set
            {
                if(Entity != null)
                {
                    OnEventOffHireTypeChanging(ref value);
                    if (!object.Equals(Entity.EventOffHireType, value))
                    {
                        Entity.EventOffHireType = value;
                        AddConditionalIsDirty();
                        OnEventOffHireTypeChanged();
                    }
                    RaisePropertyChanged(() => EventOffHireType);
                }
            }
        }
        public string PgrId
        {
            get { return Entity!=null ? Entity.PgrId : null; }
            set
            {
                if(Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        /// <summary>
        /// Together with PgrId, this is passed to the component view. Whether it holds a non-blank
        /// value when the view model is built decides HasComponentLinked.
        /// </summary>
        public string PtrId
        {
            get { return Entity!=null ? Entity.PtrId : null; }
            set
            {
                if(Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public string ComponentName
        {
            get { return Entity!=null ? Entity.ComponentName : null; }
            set
            {
                if(Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        /// <summary>
        /// This is sent as SpaId when opening the noon report.
        /// </summary>
        public string ActivityEventId
        {
            get { return Entity!=null ? Entity.ActivityEventId : null; }
            set
            {
                if(Entity != null)
                {
                    OnActivityEventIdChanging(ref value);
                    if (!object.Equals(Entity.ActivityEventId, value))
                    {
                        Entity.ActivityEventId = value;
                        AddConditionalIsDirty();
                        OnActivityEventIdChanged();
                    }
                    RaisePropertyChanged(() => ActivityEventId);
                }
            }
        }
        /// <summary>
        /// Sets and gets the IsAlreadyLinked property.
        /// </summary>
        public bool IsAlreadyLinked
        {
            get
            {
                return _isAlreadyLinked;
            }
            set
            {
                // Set raises PropertyChanged only when the value actually changes. This flag lives
                // only on the view model and never marks the entity dirty.
                Set<bool>(()=>IsAlreadyLinked, ref _isAlreadyLinked, value);
            }
        }
        /// <summary>
        /// Sets and gets the VesselId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                // This is held only on the view model, not on the entity, so the owner must set it
                // before any navigation command runs. Otherwise navigation is sent with a null
                // vessel id.
                Set<string>(()=>VesselId, ref _vesselId, value);
            }
        }
        /// <summary>
        /// Sets and gets the BreakInPassageAttributes property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public List<POSSeaBreakAttributeData> BreakInPassageAttributes
        {
            get
            {
                return _breakInPassageAttributes;
            }
            set
            {
                // When OnInitialised takes this list from the entity, it is the entity's own list
                // instance, not a copy. Adding to or clearing it changes the entity's list as
                // well. It stays null when the entity has no attributes or an empty list.
                Set<List<POSSeaBreakAttributeData>>(()=>BreakInPassageAttributes, ref _breakInPassageAttributes, value);
            }
        }
        /// <summary>
        /// Sets and gets the IsDeleted property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                // UnMap sets this only after the user confirms. It is not written to the entity
                // and does not mark it dirty, so acting on the unlink is left to whoever handles
                // OnDeletedChanged.
                Set<bool>(()=>IsDeleted, ref _isDeleted, value);
            }
        }
        /// <summary>
        /// This is read-only and set only in OnInitialised, so it reflects PtrId as it was when the
        /// view model was built.
        /// </summary>
        public bool HasComponentLinked
        {
            get { return _hasComponentLinked; }
        }
        /// <summary>
        /// Sets and gets the ShowUnlinkButton property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool ShowUnlinkButton
        {
            get
            {
                return _showUnlinkButton;
            }
            set
            {
                // This flag is held only on the view model and is not dirty-tracked. Set raises
                // PropertyChanged only on an actual change.
                Set<bool>(()=>ShowUnlinkButton, ref _showUnlinkButton, value);
            }
        }
        /// <summary>
        /// This wraps an existing entity with dirty marking started straight away.
        /// </summary>
        public GetOffHireVoyageReportResposeViewModel(EvraTo.Framework.Common.Model.Marine.VoyageReporting.GetOffHireVoyageReportRespose entity, EvraTo.Framework.Common.Services.INavigationContext context) :
			this(entity, context, true)
        {}
        
		/// <summary>
		/// Wraps a entity of type <see cref="EvraTo.Framework.Common.Model.Marine.VoyageReporting.GetOffHireVoyageReportRespose" /> in a type friendly to be bound to views
		/// Initialises the bare minimum
		/// nessessities/defaults of this type.
		/// </summary>
		/// <param name="entity">The Domain entity to wrap | initialise</param>
		/// <param name="context">The Context wherein <paramref name="entity" /> is being used</param>
		/// <param name="isStartMarkingDirty">Whether this instance should eagerly start tracking when the model is changed i.e. marking itself as .IsDirty</param>
		/// <exception cref="System.ObjectDisposedExcpetion">Thrown if the view model has previously been disposed of</exception>
        public GetOffHireVoyageReportResposeViewModel(EvraTo.Framework.Common.Model.Marine.VoyageReporting.GetOffHireVoyageReportRespose entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : 
                base(entity, context, false, isStartMarkingDirty, true)
        {
            // Only OnInitialised runs when an existing entity is wrapped. OnCreated is called only
            // by the constructor that makes a new entity.
            OnInitialised();
        }
		
		/// <summary>
		/// Constructs a new instance of GetOffHireVoyageReportRespose wrapped in a type friendly to bind to views.
		/// Initialises the bare minimum
		/// nessessities/defaults of this type.
		/// </summary>
		/// <param name="context">The Context wherein <paramref name="entity" /> is being used</param>
		/// <exception cref="System.ObjectDisposedExcpetion">Thrown if the view model has previously been disposed of</exception>
		public GetOffHireVoyageReportResposeViewModel(EvraTo.Framework.Common.Services.INavigationContext context) :
			this(context, true)
		{}
        
		/// <summary>
		/// Constructs a new instance of GetOffHireVoyageReportRespose wrapped in a type friendly to bind to views.
		/// Initialises the bare minimum
		/// nessessities/defaults of this type.
		/// </summary>
		/// <param name="context">The Context wherein <paramref name="entity" /> is being used</param>
		/// <param name="isStartMarkingDirty">Whether this instance should eagerly start tracking when the model is changed i.e. marking itself as .IsDirty</param>
		/// <exception cref="System.ObjectDisposedExcpetion">Thrown if the view model has previously been disposed of</exception>
		public GetOffHireVoyageReportResposeViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : 
                base(new EvraTo.Framework.Common.Model.Marine.VoyageReporting.GetOffHireVoyageReportRespose(), context, true, isStartMarkingDirty, true)
		{
			// OnCreated runs before OnInitialised, so anything it sets on the new entity is in
			// place before PtrId and the break attributes are read. The base call here passes true
			// as its third argument, where wrapping an existing entity passes false.
			OnCreated();
			OnInitialised();
		}
        /// <summary>
        /// Constructs an instance to use as a way to help with database operations, such as retrieving objects
        /// </summary>
        public GetOffHireVoyageReportResposeViewModel()
        { }


		/// <summary>
		/// Called when the view model is first created
		/// </summary>
		private void OnCreated()
        {        
		}
		
		/// <summary>
        /// Called before IsSeapassage is changed and before after OnIsSeapassageChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnIsSeapassageChanging(ref bool value)
        {
        }
		
		/// <summary>
        /// Called when IsSeapassage has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnIsSeapassageChanged()
        {
        }
		
		/// <summary>
        /// Called before IsDelayEvent is changed and before after OnIsDelayEventChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnIsDelayEventChanging(ref bool value)
        {
        }
		
		/// <summary>
        /// Called when IsDelayEvent has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnIsDelayEventChanged()
        {
        }
		
		/// <summary>
        /// Called before ActivityId is changed and before after OnActivityIdChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnActivityIdChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when ActivityId has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnActivityIdChanged()
        {
        }
		
		/// <summary>
        /// Called before ActivityName is changed and before after OnActivityNameChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnActivityNameChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when ActivityName has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnActivityNameChanged()
        {
        }
		
		/// <summary>
        /// Called before FromPort is changed and before after OnFromPortChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnFromPortChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when FromPort has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnFromPortChanged()
        {
        }
		
		/// <summary>
        /// Called before FromCnt is changed and before after OnFromCntChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnFromCntChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when FromCnt has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnFromCntChanged()
        {
        }
		
		/// <summary>
        /// Called before ToPort is changed and before after OnToPortChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnToPortChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when ToPort has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnToPortChanged()
        {
        }
		
		/// <summary>
        /// Called before ToCnt is changed and before after OnToCntChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnToCntChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when ToCnt has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnToCntChanged()
        {
        }
		
		/// <summary>
        /// Called before FromStatus is changed and before after OnFromStatusChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnFromStatusChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when FromStatus has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnFromStatusChanged()
        {
        }
		
		/// <summary>
        /// Called before ToStatus is changed and before after OnToStatusChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnToStatusChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when ToStatus has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnToStatusChanged()
        {
        }
		
		/// <summary>
        /// Called before FromDate is changed and before after OnFromDateChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnFromDateChanging(ref DateTime? value)
        {
        }
		
		/// <summary>
        /// Called when FromDate has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnFromDateChanged()
        {
        }
		
		/// <summary>
        /// Called before ToDate is changed and before after OnToDateChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnToDateChanging(ref DateTime? value)
        {
        }
		
		/// <summary>
        /// Called when ToDate has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnToDateChanged()
        {
        }
		
		/// <summary>
        /// Called before EventId is changed and before after OnEventIdChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnEventIdChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when EventId has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnEventIdChanged()
        {
        }
		
		/// <summary>
        /// Called before EventName is changed and before after OnEventNameChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnEventNameChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when EventName has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnEventNameChanged()
        {
        }
		
		/// <summary>
        /// Called before EventDate is changed and before after OnEventDateChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnEventDateChanging(ref DateTime? value)
        {
        }
		
		/// <summary>
        /// Called when EventDate has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnEventDateChanged()
        {
        }
		
		/// <summary>
        /// Called before Reason is changed and before after OnReasonChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnReasonChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when Reason has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnReasonChanged()
        {
        }
		
		/// <summary>
        /// Called before EventOffHireType is changed and before after OnEventOffHireTypeChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnEventOffHireTypeChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when EventOffHireType has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnEventOffHireTypeChanged()
        {
        }
		
		/// <summary>
        /// Called before BipFromDate is changed and before after OnBipFromDateChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnBipFromDateChanging(ref DateTime? value)
        {
        }
		
		/// <summary>
        /// Called when BipFromDate has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnBipFromDateChanged()
        {
        }
		
		/// <summary>
        /// Called before BipToDate is changed and before after OnBipToDateChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnBipToDateChanging(ref DateTime? value)
        {
        }
		
		/// <summary>
        /// Called when BipToDate has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnBipToDateChanged()
        {
        }
		
		/// <summary>
        /// Called before EventDistance is changed and before after OnEventDistanceChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnEventDistanceChanging(ref decimal value)
        {
        }
		
		/// <summary>
        /// Called when EventDistance has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnEventDistanceChanged()
        {
        }
		
		/// <summary>
        /// Called before TotalConsumption is changed and before after OnTotalConsumptionChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnTotalConsumptionChanging(ref decimal? value)
        {
        }
		
		/// <summary>
        /// Called when TotalConsumption has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnTotalConsumptionChanged()
        {
        }
		
		/// <summary>
        /// Called before TotalDistance is changed and before after OnTotalDistanceChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnTotalDistanceChanging(ref float? value)
        {
        }
		
		/// <summary>
        /// Called when TotalDistance has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnTotalDistanceChanged()
        {
        }
		
		/// <summary>
        /// Called before ComponentName is changed and before after OnComponentNameChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnComponentNameChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when ComponentName has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnComponentNameChanged()
        {
        }
		
		/// <summary>
        /// Called before PtrId is changed and before after OnPtrIdChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnPtrIdChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when PtrId has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnPtrIdChanged()
        {
        }
		
		/// <summary>
        /// Called before PgrId is changed and before after OnPgrIdChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnPgrIdChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when PgrId has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnPgrIdChanged()
        {
        }
		
		/// <summary>
        /// Called before ActivityEventId is changed and before after OnActivityEventIdChanging has been called
        /// and before any change-tracking attached to property is called
        /// </summary>
		/// <param name="value">The new value for the property. This can be altered in the overridden method.</param>
        private void OnActivityEventIdChanging(ref string value)
        {
        }
		
		/// <summary>
        /// Called when ActivityEventId has been changed and the property changed evented raised and change-tracking have run
        /// </summary>
        private void OnActivityEventIdChanged()
        {
        }

        #region Custom functionality
        /// <summary>
        /// Action to UnMap .
        /// </summary>
        private void UnMap()
        {
            // Only an explicit true result goes ahead. A null result and a false result both leave
            // the entry untouched.
            VMService.DialogService.Confirm("Do you want to unlink selected link?", result =>
            {
                if (result.HasValue && result.Value)
                {
                    // IsDeleted is set before the callback so the handler already sees the entry
                    // as deleted. Nothing on the entity changes here, PtrId included.
                    IsDeleted = true;
                    // OnDeletedChanged is a public Action field, not an event, so assigning to it
                    // replaces any earlier handler. The null-conditional call skips it when no
                    // handler has been assigned.
                    OnDeletedChanged?.Invoke();
                }
            });
        }
        #endregion
    }
}

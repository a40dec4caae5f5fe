/*
 * Wraps a SeaPassageEventHeaderDetail entity as a bindable view model, where each property reads
 * through to the entity and writes back to it. All setters take one path. A Changing hook may
 * rewrite the value, and only a real change updates the entity, calls AddConditionalIsDirty and
 * runs the Changed hook. A property-changed notice follows whenever an entity exists. The
 * constructor builds a fresh entity and runs OnCreated, then OnInitialised turns TimeZoneClock
 * into the Utc label through EnumsHelper. The Changing and Changed methods are partial hooks that
 * other parts of the class may implement.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class SeaPassageEventHeaderDetailViewModel : BaseEntityWrapper<SeaPassageEventHeaderDetail>
    {
        #region Properties

        /// <summary>
        /// With a null Entity, the getter returns null and the setter does nothing at all, not even
        /// raising a notice.
        /// </summary>
        public string EventName
        {
            get
               {
                return (Entity == null) ? null : Entity.EventName; }
            set{
            if (Entity != null) 
            {
			// The value is passed by ref, so a Changing hook can replace it, and the replaced
			// value is what gets compared and stored.
			OnEventNameChanging(ref value);
            // object.Equals treats two nulls as equal and compares strings by content, so
            // re-entering the same text does not mark the header dirty.
            if (!object.Equals(Entity.EventName, value)) 
            { 
            Entity.EventName = value;
			
			
            // Dirty marking and the Changed hook sit inside this branch, so an unchanged value
            // triggers neither of them.
            AddConditionalIsDirty();
			OnEventNameChanged();
             } 
            // The notice sits outside the equality check, so bindings and validation refresh even
            // when the value did not change.
            RaisePropertyChanged(() => EventName);
            }
            }
            }
        
        public DateTime? SpaDate
        {
            get
               {
                return (Entity == null) ? null : Entity.SpaDate; }
            set{
            if (Entity != null) 
            {
			OnSpaDateChanging(ref value);
            // DateTime equality compares ticks only, so two values with the same ticks but a
            // different Kind count as unchanged.
            if (!object.Equals(Entity.SpaDate, value)) 
            { 
            Entity.SpaDate = value;
			
			
            AddConditionalIsDirty();
			OnSpaDateChanged();
             } 
            RaisePropertyChanged(() => SpaDate);
            }
            }
            }
        
        /// <summary>
        /// This is the clock offset used to pick the time-zone label held in Utc.
        /// </summary>
        public decimal? TimeZoneClock
        {
            get
               {
                return (Entity == null) ? null : Entity.TimeZoneClock; }
            set{
            if (Entity != null) 
            {
			OnTimeZoneClockChanging(ref value);
            // Boxed decimal values compare by number, so changing 5.5 to 5.50 is no change here,
            // even though the two give different text for the Utc lookup.
            if (!object.Equals(Entity.TimeZoneClock, value)) 
            { 
            Entity.TimeZoneClock = value;
			
			
            AddConditionalIsDirty();
			OnTimeZoneClockChanged();
             } 
            RaisePropertyChanged(() => TimeZoneClock);
            }
            }
            }
        
        public decimal? NewShipTime
        {
            get
               {
                return (Entity == null) ? null : Entity.NewShipTime; }
            set{
            if (Entity != null) 
            {
			OnNewShipTimeChanging(ref value);
            // Null to null counts as no change, while null to 0 is a change and marks the header
            // dirty.
            if (!object.Equals(Entity.NewShipTime, value)) 
            { 
            Entity.NewShipTime = value;
			
			
            AddConditionalIsDirty();
			OnNewShipTimeChanged();
             } 
            RaisePropertyChanged(() => NewShipTime);
            }
            }
            }
        
        /// <summary>
        /// No validation rule is registered in this class, so any string is accepted here,
        /// including an empty one.
        /// </summary>
        public string SecurityLevel
        {
            get
               {
                return (Entity == null) ? null : Entity.SecurityLevel; }
            set{
            if (Entity != null) 
            {
			OnSecurityLevelChanging(ref value);
            if (!object.Equals(Entity.SecurityLevel, value)) 
            { 
            Entity.SecurityLevel = value;
			
			
            AddConditionalIsDirty();
			OnSecurityLevelChanged();
             } 
            RaisePropertyChanged(() => SecurityLevel);
            }
            }
            }
        
        public string SteamTime
        {
            get
               {
                return (Entity == null) ? null : Entity.SteamTime; }
            set{
            if (Entity != null) 
            {
			OnSteamTimeChanging(ref value);
            if (!object.Equals(Entity.SteamTime, value)) 
            { 
            Entity.SteamTime = value;
			
			
            AddConditionalIsDirty();
			OnSteamTimeChanged();
             } 
            RaisePropertyChanged(() => SteamTime);
            }
            }
            }
        
        public string BusinessTime
        {
            get
               {
                return (Entity == null) ? null : Entity.BusinessTime; }
            set{
            if (Entity != null) 
            {
			OnBusinessTimeChanging(ref value);
            if (!object.Equals(Entity.BusinessTime, value)) 
            { 
            Entity.BusinessTime = value;
			
			
            AddConditionalIsDirty();
			OnBusinessTimeChanged();
             } 
            RaisePropertyChanged(() => BusinessTime);
            }
            }
            }
        
        public string PlaId
        {
            get
               {
                return (Entity == null) ? null : Entity.PlaId; }
            set{
            if (Entity != null) 
            {
			OnPlaIdChanging(ref value);
            if (!object.Equals(Entity.PlaId, value)) 
            { 
            Entity.PlaId = value;
			
			
            AddConditionalIsDirty();
			OnPlaIdChanged();
             } 
            RaisePropertyChanged(() => PlaId);
            }
            }
            }
        
        /// <summary>
        /// With no Entity, this reads as false.
        /// </summary>
        public bool IsIdl
        {
            get
               {
                return (Entity == null) ? false : Entity.IsIdl; }
            set{
            if (Entity != null) 
            {
			OnIsIdlChanging(ref value);
            // Both bools are boxed before the comparison, which gives the same result as a plain
            // equality test.
            if (!object.Equals(Entity.IsIdl, value)) 
            { 
            Entity.IsIdl = value;
			
			
            AddConditionalIsDirty();
			OnIsIdlChanged();
             } 
            RaisePropertyChanged(() => IsIdl);
            }
            }
            }
        
        /// <summary>
        /// This PreviousEventDate is stored on the header entity. The detail view model keeps its
        /// own unbound field of the same name.
        /// </summary>
        public DateTime? PreviousEventDate
        {
            get
               {
                return (Entity == null) ? null : Entity.PreviousEventDate; }
            set{
            if (Entity != null) 
            {
			OnPreviousEventDateChanging(ref value);
            if (!object.Equals(Entity.PreviousEventDate, value)) 
            { 
            // The write reaches only the header entity. Nothing in this class passes the value on
            // to any detail view model.
            Entity.PreviousEventDate = value;
			
			
            AddConditionalIsDirty();
			OnPreviousEventDateChanged();
             } 
            RaisePropertyChanged(() => PreviousEventDate);
            }
            }
            }
        
        /// <summary>
        /// The label is set from TimeZoneClock only at construction. Later changes to TimeZoneClock
        /// do not update it.
        /// </summary>
        public string Utc
        {
            get
               {
                return (Entity == null) ? null : Entity.Utc; }
            set{
            if (Entity != null) 
            {
			OnUtcChanging(ref value);
            if (!object.Equals(Entity.Utc, value)) 
            { 
            // The constructor assigns Utc through this setter, so the Utc hooks and the dirty
            // check also run during construction.
            Entity.Utc = value;
			
			
            AddConditionalIsDirty();
			OnUtcChanged();
             } 
            RaisePropertyChanged(() => Utc);
            }
            }
            }

        #endregion

        #region Constructors

        /// <summary>
        /// The wrapper always starts from a new empty SeaPassageEventHeaderDetail. OnCreated runs
        /// before the time-zone label is derived.
        /// </summary>
        public SeaPassageEventHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
        base(new SeaPassageEventHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs after the base constructor has attached the new entity, so any value
            // it seeds, such as TimeZoneClock, is visible to OnInitialised.
            OnCreated();

            // Initializer
            OnInitialised();
        }
        /// <summary>
        /// The derivation runs only when OnCreated or the entity defaults have already filled
        /// TimeZoneClock. Otherwise Utc stays null.
        /// </summary>
        private void OnInitialised()
        {
            // HasValue guards the ToString call. With a null clock the Utc setter is never called,
            // so its hooks and notice do not fire.
            if (TimeZoneClock.HasValue)
            {
                // The enum key is matched on the decimal's ToString text. So 5.5 looks up "5.5"
                // and 5.50 looks up "5.50", and the decimal separator follows the current culture.
                Utc = EnumsHelper.GetEnumNameFromKeyValue(typeof(UTC), TimeZoneClock.ToString());
            }
        }
        #endregion
        /// <summary>
        /// Each property has a Changing and Changed pair declared as partial void. A pair member
        /// with no implementing declaration does nothing, and its call is dropped along with its
        /// arguments.
        /// </summary>
        partial void OnEventNameChanging(ref string value);
        partial void OnEventNameChanged();
        partial void OnSpaDateChanging(ref DateTime? value);
        partial void OnSpaDateChanged();
        partial void OnTimeZoneClockChanging(ref decimal? value);
        partial void OnTimeZoneClockChanged();
        partial void OnNewShipTimeChanging(ref decimal? value);
        partial void OnNewShipTimeChanged();
        partial void OnSecurityLevelChanging(ref string value);
        partial void OnSecurityLevelChanged();
        partial void OnSteamTimeChanging(ref string value);
        partial void OnSteamTimeChanged();
        partial void OnBusinessTimeChanging(ref string value);
        partial void OnBusinessTimeChanged();
        partial void OnPlaIdChanging(ref string value);
        partial void OnPlaIdChanged();
        partial void OnIsIdlChanging(ref bool value);
        partial void OnIsIdlChanged();
        partial void OnPreviousEventDateChanging(ref DateTime? value);
        partial void OnPreviousEventDateChanged();
        partial void OnUtcChanging(ref string value);
        partial void OnUtcChanged();
    }
}

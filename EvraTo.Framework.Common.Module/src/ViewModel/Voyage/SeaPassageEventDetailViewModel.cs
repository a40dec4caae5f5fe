/*
 * Wraps a SeaPassageEventDetail entity as a bindable view model whose properties read and write
 * the entity's fields and validate a position and an event time. Every entity-backed setter
 * follows one path: it does nothing without an Entity, lets a partial Changing hook rewrite the
 * value, stores and marks dirty only on a real change, then raises PropertyChanged. The validation
 * rules are registered once at construction. The EventDate and Distance rules also read three
 * public fields, NextNoonDate, PreviousEventDate and IsIceConditionExit, which the owner assigns.
 * OnRaiseCommandChanges lets the owner react whenever the dirty state changes, and Cleanup drops
 * that callback.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class SeaPassageEventDetailViewModel : BaseEntityWrapper<SeaPassageEventDetail>
    {
        #region Properties

        /// <summary>
        /// Invoked from OnIsDirtyChanged before the base handler runs; the owner assigns it and
        /// Cleanup sets it back to null.
        /// </summary>
        public Action OnRaiseCommandChanges;
        public string SpaId
        {
            get
               {
                return (Entity == null) ? null : Entity.SpaId; }
            // With no Entity nothing happens, not even a PropertyChanged. The Changing hook can
            // replace value through ref before the comparison, so the hooked value is what gets
            // stored. Dirty marking and the Changed hook run only on a real change.
            set{
            if (Entity != null) 
            {
			OnSpaIdChanging(ref value);
            if (!object.Equals(Entity.SpaId, value)) 
            { 
            Entity.SpaId = value;
			
			
            AddConditionalIsDirty();
			OnSpaIdChanged();
             } 
            // Raised even when the value was unchanged, so bindings refresh when the hook rewrote
            // the input.
            RaisePropertyChanged(() => SpaId);
            }
            }
            }
        
        public string PosId
        {
            get
               {
                return (Entity == null) ? null : Entity.PosId; }
            set{
            if (Entity != null) 
            {
			OnPosIdChanging(ref value);
            if (!object.Equals(Entity.PosId, value)) 
            { 
            Entity.PosId = value;
			
			
            AddConditionalIsDirty();
			OnPosIdChanged();
             } 
            RaisePropertyChanged(() => PosId);
            }
            }
            }
        
        public string VesId
        {
            get
               {
                return (Entity == null) ? null : Entity.VesId; }
            set{
            if (Entity != null) 
            {
			OnVesIdChanging(ref value);
            if (!object.Equals(Entity.VesId, value)) 
            { 
            Entity.VesId = value;
			
			
            AddConditionalIsDirty();
			OnVesIdChanged();
             } 
            RaisePropertyChanged(() => VesId);
            }
            }
            }
        
        public string SpaDesc
        {
            get
               {
                return (Entity == null) ? null : Entity.SpaDesc; }
            set{
            if (Entity != null) 
            {
			OnSpaDescChanging(ref value);
            if (!object.Equals(Entity.SpaDesc, value)) 
            { 
            Entity.SpaDesc = value;
			
			
            AddConditionalIsDirty();
			OnSpaDescChanged();
             } 
            RaisePropertyChanged(() => SpaDesc);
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
        
        public string PlaName
        {
            get
               {
                return (Entity == null) ? null : Entity.PlaName; }
            set{
            if (Entity != null) 
            {
			OnPlaNameChanging(ref value);
            if (!object.Equals(Entity.PlaName, value)) 
            { 
            Entity.PlaName = value;
			
			
            AddConditionalIsDirty();
			OnPlaNameChanged();
             } 
            RaisePropertyChanged(() => PlaName);
            }
            }
            }
        
        /// <summary>
        /// Returns zero without an Entity, which is the same value the Distance rule treats as
        /// blank.
        /// </summary>
        public decimal Distance
        {
            get
               {
                return (Entity == null) ? decimal.Zero : Entity.Distance; }
            set{
            if (Entity != null) 
            {
			OnDistanceChanging(ref value);
            // object.Equals compares decimals by numeric value, so setting 1.00 over a stored 1.0
            // counts as no change: nothing is stored and nothing is marked dirty.
            if (!object.Equals(Entity.Distance, value)) 
            { 
            Entity.Distance = value;
			
			
            AddConditionalIsDirty();
			OnDistanceChanged();
             } 
            RaisePropertyChanged(() => Distance);
            }
            }
            }
        
        /// <summary>
        /// Degrees of latitude under the validation rule, which accepts the range 0 to 90.
        /// </summary>
        public decimal Lat1
        {
            get
               {
                return (Entity == null) ? decimal.Zero : Entity.Lat1; }
            set{
            if (Entity != null) 
            {
			OnLat1Changing(ref value);
            if (!object.Equals(Entity.Lat1, value)) 
            { 
            Entity.Lat1 = value;
			
			
            AddConditionalIsDirty();
			OnLat1Changed();
             } 
            RaisePropertyChanged(() => Lat1);
            }
            }
            }
        
        /// <summary>
        /// Minutes of latitude under the validation rule, which accepts the range 0 to 59.99.
        /// </summary>
        public decimal Lat2
        {
            get
               {
                return (Entity == null) ? decimal.Zero : Entity.Lat2; }
            set{
            if (Entity != null) 
            {
			OnLat2Changing(ref value);
            if (!object.Equals(Entity.Lat2, value)) 
            { 
            Entity.Lat2 = value;
			
			
            AddConditionalIsDirty();
			OnLat2Changed();
             } 
            RaisePropertyChanged(() => Lat2);
            }
            }
            }
        
        public decimal Long1
        {
            get
               {
                return (Entity == null) ? decimal.Zero : Entity.Long1; }
            set{
            if (Entity != null) 
            {
			OnLong1Changing(ref value);
            if (!object.Equals(Entity.Long1, value)) 
            { 
            Entity.Long1 = value;
			
			
            AddConditionalIsDirty();
			OnLong1Changed();
             } 
            RaisePropertyChanged(() => Long1);
            }
            }
            }
        
        public decimal Long2
        {
            get
               {
                return (Entity == null) ? decimal.Zero : Entity.Long2; }
            set{
            if (Entity != null) 
            {
			OnLong2Changing(ref value);
            if (!object.Equals(Entity.Long2, value)) 
            { 
            Entity.Long2 = value;
			
			
            AddConditionalIsDirty();
			OnLong2Changed();
             } 
            RaisePropertyChanged(() => Long2);
            }
            }
            }
        
        /// <summary>
        /// The hemisphere part of the latitude is held as free text; validation only requires that
        /// it is not blank.
        /// </summary>
        public string Lat3
        {
            get
               {
                return (Entity == null) ? null : Entity.Lat3; }
            set{
            if (Entity != null) 
            {
			OnLat3Changing(ref value);
            if (!object.Equals(Entity.Lat3, value)) 
            { 
            Entity.Lat3 = value;
			
			
            AddConditionalIsDirty();
			OnLat3Changed();
             } 
            RaisePropertyChanged(() => Lat3);
            }
            }
            }
        
        public string Long3
        {
            get
               {
                return (Entity == null) ? null : Entity.Long3; }
            set{
            if (Entity != null) 
            {
			OnLong3Changing(ref value);
            if (!object.Equals(Entity.Long3, value)) 
            { 
            Entity.Long3 = value;
			
			
            AddConditionalIsDirty();
			OnLong3Changed();
             } 
            RaisePropertyChanged(() => Long3);
            }
            }
            }
        
        /// <summary>
        /// Nullable, so the getter yields null both for an unset date and for a missing Entity.
        /// </summary>
        public DateTime? EventDate
        {
            get
               {
                return (Entity == null) ? null : Entity.EventDate; }
            set{
            if (Entity != null) 
            {
			OnEventDateChanging(ref value);
            // Boxed Nullable<DateTime> values are compared, and two nulls count as equal, so
            // clearing an already empty date changes nothing.
            if (!object.Equals(Entity.EventDate, value)) 
            { 
            Entity.EventDate = value;
			
			
            AddConditionalIsDirty();
			OnEventDateChanged();
             } 
            RaisePropertyChanged(() => EventDate);
            }
            }
            }
        
        /// <summary>
        /// A nested detail of the same entity type; object.Equals applies whatever equality
        /// SeaPassageEventDetail defines to decide whether it changed.
        /// </summary>
        public SeaPassageEventDetail EntryDetails
        {
            get
               {
                return (Entity == null) ? null : Entity.EntryDetails; }
            set{
            if (Entity != null) 
            {
			OnEntryDetailsChanging(ref value);
            if (!object.Equals(Entity.EntryDetails, value)) 
            { 
            Entity.EntryDetails = value;
			
			
            AddConditionalIsDirty();
			OnEntryDetailsChanged();
             } 
            RaisePropertyChanged(() => EntryDetails);
            }
            }
            }
        

        /// <summary>
        /// Held in the view model rather than written back to Entity, so assigning it neither marks
        /// the entity dirty nor changes the entity's list.
        /// </summary>
        private List<SeaPassageEventAttributeDetail> _AttributeDetails;
        public List<SeaPassageEventAttributeDetail> AttributeDetails
        {
            get
            {
                return _AttributeDetails;
            }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when the new
                // reference differs from the old one.
                Set(() => AttributeDetails, ref _AttributeDetails, value);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// A fresh SeaPassageEventDetail is handed to the base, and isStartMarkingDirty is
        /// forwarded. OnCreated runs before any validation rule is registered.
        /// </summary>
        public SeaPassageEventDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
        base(new SeaPassageEventDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();

            // Initializer
            OnInitialised();
        }
        /// <summary>
        /// Rules are registered first. AttributeDetails is copied from the entity only when that
        /// list has at least one item; otherwise it stays null.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidation();

            if (Entity != null && Entity.AttributeDetails != null && Entity.AttributeDetails.Any())
            {
                AttributeDetails = Entity.AttributeDetails;
            }
        }
        #endregion

        /// <summary>
        /// Each rule returns an error message or null for valid. The lambdas read the properties
        /// and fields when they are evaluated, not when they are registered.
        /// </summary>
        private void CreateValidation()
        {
            AddPropertyValidation(() => EventDate, () =>
            {
                return EventDateValidation();
            });

            AddPropertyValidation(() => Lat1, () =>
            {
                // A decimal has no empty state, so zero stands for blank. An exact 0 is therefore
                // reported as blank before the range check runs. 91 fails the range check and 45.5
                // passes.
                if (Lat1 == 0){
                    return $"Degrees cannot be blank.";
                }
                else if(Lat1 < 0 || Lat1 > 90){
                    return $"Degrees should be between 0 to 90.";
                }

                return null;
            });

            AddPropertyValidation(() => Lat2, () =>
            {
                if (Lat2 == 0){
                    return $"Minutes cannot be blank.";
                }
                else if(Lat2 < 0 || Lat2 > 59.99m){
                    return $"Minutes should be between 0 to 59.99.";
                }

                return null;
            });

            AddPropertyValidation(() => Lat3, () =>
            {
                // Whitespace-only text counts as blank. No particular set of values is enforced.
                if (string.IsNullOrWhiteSpace(Lat3))
                {
                    return $"Relation to equator cannot be blank.";
                }
                return null;
            });


            AddPropertyValidation(() => Long1, () =>
            {
                // Zero again counts as blank. The range is twice the latitude range, so 180 passes
                // and 181 fails.
                if (Long1 == 0){
                    return $"Degrees cannot be blank.";
                }
                else if(Long1 < 0 || Long1 > 180){
                    return $"Degrees should be between 0 to 180.";
                }

                return null;
            });

            AddPropertyValidation(() => Long2, () =>
            {
                if (Long2 == 0){
                    return $"Minutes cannot be blank.";
                }
                else if(Long2 < 0 || Long2 > 59.99m){
                    return $"Minutes should be between 0 to 59.99.";
                }

                return null;
            });


            // Uses the same message as Lat3, so both blank hemisphere fields report identical
            // text.
            AddPropertyValidation(() => Long3, () =>
            {
                if (string.IsNullOrWhiteSpace(Long3))
                {
                    return $"Relation to equator cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => Distance, () =>
            {
                // Distance is required only while IsIceConditionExit is true; otherwise any value
                // passes, including zero or a negative number.
                if (IsIceConditionExit && Distance == decimal.Zero)
                {
                    return $"Distance travelled cannot be blank";
                }
                return null;
            });
        }
        /// <summary>
        /// Checks run in order, and the first failure is returned. Both bounds are strict, and a
        /// null bound is skipped. With PreviousEventDate at 10:00 and NextNoonDate at 12:00, an
        /// event at 10:00 fails, 11:59 passes and 12:00 fails.
        /// </summary>
        private string EventDateValidation()
        {
            if (EventDate == null)
            {
                return "Date time is mandatory";
            }
            else if (EventDate != null && PreviousEventDate != null && EventDate <= PreviousEventDate)
            {
                return $"Event date time cannot less than equal to previous event date time {PreviousEventDate}";
            }
            else if(EventDate != null && NextNoonDate != null && EventDate >= NextNoonDate)
            {
                return $"Event date time cannot greater than equal to next noon date time {NextNoonDate}";
            }

            return null;
        }
        /// <summary>
        /// Plain fields: assigning them raises no notification by itself, and the rules simply read
        /// their current values whenever they next run.
        /// </summary>
        public DateTime? NextNoonDate;
        public DateTime? PreviousEventDate;
        public bool IsIceConditionExit;

        /// <summary>
        /// The owner's callback runs before the base handling of the dirty change.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (OnRaiseCommandChanges != null)
            {
                OnRaiseCommandChanges.Invoke();
            }
            base.OnIsDirtyChanged();
        }
        
        /// <summary>
        /// Clearing the callback stops this view model from keeping the owner's delegate alive
        /// after cleanup; the base cleanup runs afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (OnRaiseCommandChanges != null)
            {
                OnRaiseCommandChanges = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Partial hooks: any hook left without an implementation is removed by the compiler along
        /// with its calls. The Changing hooks take the value by ref, so an implementation can
        /// change what the setter compares and stores.
        /// </summary>
        partial void OnSpaIdChanging(ref string value);
        partial void OnSpaIdChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnSpaDescChanging(ref string value);
        partial void OnSpaDescChanged();
        partial void OnPlaIdChanging(ref string value);
        partial void OnPlaIdChanged();
        partial void OnPlaNameChanging(ref string value);
        partial void OnPlaNameChanged();
        partial void OnDistanceChanging(ref decimal value);
        partial void OnDistanceChanged();
        partial void OnLat1Changing(ref decimal value);
        partial void OnLat1Changed();
        partial void OnLat2Changing(ref decimal value);
        partial void OnLat2Changed();
        partial void OnLong1Changing(ref decimal value);
        partial void OnLong1Changed();
        partial void OnLong2Changing(ref decimal value);
        partial void OnLong2Changed();
        partial void OnLat3Changing(ref string value);
        partial void OnLat3Changed();
        partial void OnLong3Changing(ref string value);
        partial void OnLong3Changed();
        partial void OnEventDateChanging(ref DateTime? value);
        partial void OnEventDateChanged();
        partial void OnEntryDetailsChanging(ref SeaPassageEventDetail value);
        partial void OnEntryDetailsChanged();
    }
}

/*
 * Exposes the fields of a CharterConsumptionHistory entity as bindable properties, and tracks
 * whether any of them has been edited. Each getter reads the wrapped Entity. Each setter writes to
 * the Entity only when the value actually changes, then marks the wrapper dirty through the base
 * class and raises a change notification. One constructor wraps an existing entity and the other
 * creates a blank one. Both constructors call OnCreated and then OnInitialised after the base
 * constructor has run. The partial Changing and Changed hooks let another part of this class
 * adjust or react to each edit.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    
    public partial class CharterConsumptionHistoryViewModel : BaseEntityWrapper<CharterConsumptionHistory>
    {
        /// <summary>
        /// Wraps an entity supplied by the caller and passes false as the base constructor's third
        /// argument, where the other constructor passes true; the remaining arguments are the same
        /// in both.
        /// </summary>
        public CharterConsumptionHistoryViewModel(CharterConsumptionHistory entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        public System.String HccId
        { 
            // With no Entity attached, every string property reads as null rather than throwing.
            get {  return Entity != null ? Entity.HccId : null; }
            set 
            { 
                // If Entity is null, the assignment is dropped silently: nothing is stored,
                // nothing is marked dirty, and no notification is raised.
                if (Entity != null)
                {
                    // The hook takes the value by ref, so it can rewrite the incoming value before
                    // it is compared and stored.
                    OnHccIdChanging(ref value);
                
// The dirty mark and the Changed hook run only on a real change: assigning "A" over an existing
// "A" skips all three steps, and so does assigning null over null.
if (!Object.Equals(Entity.HccId, value))
                    {
                        Entity.HccId = value;
                        AddConditionalIsDirty();
                        OnHccIdChanged();
                    }
                    // This notification fires even when the value was equal and nothing was
                    // stored, so bound listeners are notified on every assignment made while an
                    // Entity is present.
                    RaisePropertyChanged(() => HccId); 
                }
            } 
        }
        
        public System.String HchId
        { 
            get {  return Entity != null ? Entity.HchId : null; }
            set 
            { 
                if (Entity != null)
                {
                    OnHchIdChanging(ref value);
                
if (!Object.Equals(Entity.HchId, value))
                    {
                        Entity.HchId = value;
                        AddConditionalIsDirty();
                        OnHchIdChanged();
                    }
                    RaisePropertyChanged(() => HchId); 
                }
            } 
        }
        
        public System.String ChtId
        { 
            get {  return Entity != null ? Entity.ChtId : null; }
            set 
            { 
                if (Entity != null)
                {
                    OnChtIdChanging(ref value);
                
if (!Object.Equals(Entity.ChtId, value))
                    {
                        Entity.ChtId = value;
                        AddConditionalIsDirty();
                        OnChtIdChanged();
                    }
                    RaisePropertyChanged(() => ChtId); 
                }
            } 
        }
        
        public System.String VesId
        { 
            get {  return Entity != null ? Entity.VesId : null; }
            set 
            { 
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                
if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId); 
                }
            } 
        }
        
        public System.String PlkIdFuelType
        { 
            get {  return Entity != null ? Entity.PlkIdFuelType : null; }
            set 
            { 
                if (Entity != null)
                {
                    OnPlkIdFuelTypeChanging(ref value);
                
if (!Object.Equals(Entity.PlkIdFuelType, value))
                    {
                        Entity.PlkIdFuelType = value;
                        AddConditionalIsDirty();
                        OnPlkIdFuelTypeChanged();
                    }
                    RaisePropertyChanged(() => PlkIdFuelType); 
                }
            } 
        }
        
        public System.String FuelTypeDescription
        { 
            get {  return Entity != null ? Entity.FuelTypeDescription : null; }
            set 
            { 
                if (Entity != null)
                {
                    OnFuelTypeDescriptionChanging(ref value);
                
if (!Object.Equals(Entity.FuelTypeDescription, value))
                    {
                        Entity.FuelTypeDescription = value;
                        AddConditionalIsDirty();
                        OnFuelTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => FuelTypeDescription); 
                }
            } 
        }
        
        public System.Decimal? HccValue
        { 
            // new Decimal?() is a nullable with no value, so a missing Entity reads as null,
            // matching the string properties.
            get {  return Entity != null ? Entity.HccValue : new Decimal?(); }
            set 
            { 
                if (Entity != null)
                {
                    OnHccValueChanging(ref value);
                
if (!Object.Equals(Entity.HccValue, value))
                    {
                        Entity.HccValue = value;
                        AddConditionalIsDirty();
                        OnHccValueChanged();
                    }
                    RaisePropertyChanged(() => HccValue); 
                }
            } 
        }
        
        /// <summary>
        /// Creates a fresh, empty CharterConsumptionHistory to wrap and passes true as the base
        /// constructor's third argument.
        /// </summary>
        public CharterConsumptionHistoryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CharterConsumptionHistory(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// When no part of the class implements a partial hook, the calls to it in the setters do
        /// nothing.
        /// </summary>
        partial void OnHccIdChanging(ref System.String value);
        partial void OnHccIdChanged();
        partial void OnHchIdChanging(ref System.String value);
        partial void OnHchIdChanged();
        partial void OnChtIdChanging(ref System.String value);
        partial void OnChtIdChanged();
        partial void OnVesIdChanging(ref System.String value);
        partial void OnVesIdChanged();
        partial void OnPlkIdFuelTypeChanging(ref System.String value);
        partial void OnPlkIdFuelTypeChanged();
        partial void OnFuelTypeDescriptionChanging(ref System.String value);
        partial void OnFuelTypeDescriptionChanged();
        partial void OnHccValueChanging(ref System.Decimal? value);
        partial void OnHccValueChanged();
    }
}

/*
 * Wraps a VoyageEventFuelConsumptionDetailRes entity in a bindable view model that exposes five of
 * its fields as properties. The only constructor always creates a new, empty entity, so this
 * wrapper never takes an existing one from the caller. Each setter follows one sequence. First, a
 * Changing hook may rewrite the value. Then, if the value differs from the stored one, the value
 * is stored, AddConditionalIsDirty is called and a Changed hook runs. Last, PropertyChanged is
 * raised in every case. OnCreated and then OnInitialised finish construction.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class VoyageEventFuelConsumptionDetailResViewModel: EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VoyageReporting.VoyageEventFuelConsumptionDetailRes>
    {	
        
        // Initialise your properties in this constructor 
        public VoyageEventFuelConsumptionDetailResViewModel(INavigationContext context, bool isStartMarkingDirty):base(new EvraTo.Framework.Common.Model.Marine.VoyageReporting.VoyageEventFuelConsumptionDetailRes(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any setup it does is in place before the
            // second step.
            OnCreated();
            OnInitialised ();
        }

        #region Properties

        #region PlkIdFuelType
        /// <summary> 
        /// Sets and gets the PlkIdFuelType property. 
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public System.String PlkIdFuelType 
        {
            get
            {
                // With no entity the getter yields null rather than throwing.
                return Entity != null ? Entity.plkIdFuelType : default(System.String);
            } 
            set
            {
                // With no entity nothing happens: no hook runs, no value is stored and no
                // notification is raised.
                if ( Entity != null)
				{
					// The value is passed by reference, so the hook can change what gets compared
					// and stored. If no part of the class implements the hook, the call has no
					// effect.
					OnPlkIdFuelTypeChanging (ref value);
					if (!object.Equals (Entity.plkIdFuelType, value)) {
						Entity.plkIdFuelType = value;
						// Reached only when the value really differs, so re-assigning the current
						// value leaves the dirty state alone.
						AddConditionalIsDirty ();
	            		OnPlkIdFuelTypeChanged ();
					}
					// Raised even when the value was unchanged, so bound controls refresh on every
					// assignment.
					RaisePropertyChanged<System.String>(() => PlkIdFuelType);
				}			
            }
        }
        #endregion

        #region FuelTypeName
        /// <summary> 
        /// Sets and gets the FuelTypeName property. 
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public System.String FuelTypeName 
        {
            get
            {
                return Entity != null ? Entity.fuelTypeName : default(System.String);
            } 
            set
            {
                if ( Entity != null)
				{
					OnFuelTypeNameChanging (ref value);
					if (!object.Equals (Entity.fuelTypeName, value)) {
						Entity.fuelTypeName = value;
						AddConditionalIsDirty ();
	            		OnFuelTypeNameChanged ();
					}
					RaisePropertyChanged<System.String>(() => FuelTypeName);
				}			
            }
        }
        #endregion

        #region ConsumptionValue
        /// <summary> 
        /// Sets and gets the ConsumptionValue property. 
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public System.Decimal? ConsumptionValue 
        {
            get
            {
                return Entity != null ? Entity.consumptionValue : default(System.Decimal?);
            } 
            set
            {
                if ( Entity != null)
				{
					OnConsumptionValueChanging (ref value);
					// Boxed decimals compare by numeric value, not by scale: with 1.0 stored,
					// assigning 1.00 counts as equal, so the stored 1.0 keeps its scale and
					// nothing is marked dirty. Null over null is equal as well.
					if (!object.Equals (Entity.consumptionValue, value)) {
						Entity.consumptionValue = value;
						AddConditionalIsDirty ();
	            		OnConsumptionValueChanged ();
					}
					// Notifies under the nullable decimal type whether or not the stored value
					// changed.
					RaisePropertyChanged<System.Decimal?>(() => ConsumptionValue);
				}			
            }
        }
        #endregion

        #region PsfId
        /// <summary> 
        /// Sets and gets the PsfId property. 
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public System.String PsfId 
        {
            get
            {
                return Entity != null ? Entity.psfId : default(System.String);
            } 
            set
            {
                if ( Entity != null)
				{
					OnPsfIdChanging (ref value);
					if (!object.Equals (Entity.psfId, value)) {
						Entity.psfId = value;
						AddConditionalIsDirty ();
	            		OnPsfIdChanged ();
					}
					RaisePropertyChanged<System.String>(() => PsfId);
				}			
            }
        }
        #endregion

        #region SpaId
        /// <summary> 
        /// Sets and gets the SpaId property. 
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public System.String SpaId 
        {
            get
            {
                return Entity != null ? Entity.spaId : default(System.String);
            } 
            set
            {
                if ( Entity != null)
				{
					OnSpaIdChanging (ref value);
					if (!object.Equals (Entity.spaId, value)) {
						Entity.spaId = value;
						AddConditionalIsDirty ();
	            		OnSpaIdChanged ();
					}
					RaisePropertyChanged<System.String>(() => SpaId);
				}			
            }
        }
        #endregion

        #endregion		
        /// <summary>
        /// One hook pair per property: the Changing hook can rewrite the value, and the Changed
        /// hook runs only after a differing value has been stored.
        /// </summary>
        partial void OnPlkIdFuelTypeChanging(ref System.String value);
        partial void OnPlkIdFuelTypeChanged();
        partial void OnFuelTypeNameChanging(ref System.String value);
        partial void OnFuelTypeNameChanged();
        partial void OnConsumptionValueChanging(ref System.Decimal? value);
        partial void OnConsumptionValueChanged();
        partial void OnPsfIdChanging(ref System.String value);
        partial void OnPsfIdChanged();
        partial void OnSpaIdChanging(ref System.String value);
        partial void OnSpaIdChanged();
    }
}

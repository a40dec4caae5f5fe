/*
 * Exposes four fields of an AddEditCrewServiceTypeRequest entity as bindable properties. Each
 * getter returns the type's default when Entity is null, and each setter ignores the value in that
 * case. Otherwise a setter writes through to Entity, calls AddConditionalIsDirty only when the
 * value differs, and raises the change notification either way. FcsDescription first passes its
 * value through OnFcsDescriptionChanging, so both the comparison and the stored value use the
 * upper-cased text. The two constructors that run OnInitialised register validation rules, and the
 * parameterless one does not.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// View Model is created to work with AddEditCrewServiceTypeRequest
    /// </summary>
    public partial class AddEditCrewServiceTypeRequestViewModel : BaseEntityWrapper<AddEditCrewServiceTypeRequest>{
        /// <summary>
        /// GET/SET the FcsId property on AddEditCrewServiceTypeRequest model.
        /// </summary>
        public string FcsId {
            get { return (Entity == null) ? default(string) : Entity.FcsId; }
            set { 
                if( Entity != null )
                {
                    // Object.Equals treats two nulls as equal, so assigning null over null does
                    // not mark the model dirty.
                    if( !Object.Equals(Entity.FcsId, value) )
                    {
                        Entity.FcsId = value; 
                        AddConditionalIsDirty( ); 
                    }
                    // Raised outside the inner block, so bindings are refreshed on every
                    // assignment, even when the value was unchanged.
                    RaisePropertyChanged( () => FcsId ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the FcsDescription property on AddEditCrewServiceTypeRequest model.
        /// </summary>
        public string FcsDescription {
            get { return (Entity == null) ? default(string) : Entity.FcsDescription; }
            set { 
                if( Entity != null )
                {
                    // Runs before the comparison. If the entity holds "ABC" and "abc" is assigned,
                    // the adjusted value equals the stored one, so nothing is marked dirty, but
                    // the notification still fires.
                    OnFcsDescriptionChanging(ref value);
                    if( !Object.Equals(Entity.FcsDescription, value) )
                    {
                        Entity.FcsDescription = value;
                        AddConditionalIsDirty();
                        
                    }
                    RaisePropertyChanged( () => FcsDescription ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the IsActive property on AddEditCrewServiceTypeRequest model.
        /// </summary>
        public bool IsActive {
            get { return (Entity == null) ? default(bool) : Entity.IsActive; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.IsActive, value) )
                    {
                        Entity.IsActive = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => IsActive ); 
                }
            }
        }

        /// <summary>
        /// GET/SET the IsHOB property on AddEditCrewServiceTypeRequest model.
        /// </summary>
        public bool IsHOB {
            get { return (Entity == null) ? default(bool) : Entity.IsHOB; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.IsHOB, value) )
                    {
                        Entity.IsHOB = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => IsHOB ); 
                }
            }
        }
        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public AddEditCrewServiceTypeRequestViewModel( AddEditCrewServiceTypeRequest entity, INavigationContext context )
            : this( entity, context, true ) { }
         
        /// <summary>
        /// Wraps the caller's entity and passes false as the third base argument, where the
        /// new-entity overloads pass true. It then registers validation rules.
        /// </summary>
        public AddEditCrewServiceTypeRequestViewModel( AddEditCrewServiceTypeRequest entity, INavigationContext context, bool isStartMarkingDirty ):base( entity, context, 
            false, isStartMarkingDirty, true ) 
        { OnInitialised()
        ; }
        public AddEditCrewServiceTypeRequestViewModel( INavigationContext context )
            : this( context, true ) { }
         
        /// <summary>
        /// Builds a fresh AddEditCrewServiceTypeRequest for the wrapper. OnInitialised runs after
        /// the base constructor has finished.
        /// </summary>
        public AddEditCrewServiceTypeRequestViewModel( INavigationContext context, bool isStartMarkingDirty )
            : base( new AddEditCrewServiceTypeRequest( ), context, true, isStartMarkingDirty, true ) { OnInitialised(); }
        /// <summary>
        /// Passes nothing to the base type and does not call OnInitialised, so no validation rules
        /// are added through this path.
        /// </summary>
        public AddEditCrewServiceTypeRequestViewModel( ){}

        private void OnInitialised()
        { 
            AddValidationRules( );
        }

        /// <summary>
        /// Upper-cases non-blank text in place through the ref parameter, using the current
        /// culture. Null, empty and whitespace-only values pass through unchanged: "ab c" becomes
        /// "AB C", and "  " stays "  ".
        /// </summary>
        private void OnFcsDescriptionChanging(ref string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                value = value.ToUpper();
            }
        }

    }

}

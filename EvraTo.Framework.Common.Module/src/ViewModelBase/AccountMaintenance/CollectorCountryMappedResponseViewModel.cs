/*
 * Presents the three string fields of a CollectorCountryMappedResponse entity, CntId, CountryDesc
 * and CucmId, as bindable properties. Reads fall back to null when there is no entity, and writes
 * are ignored in that case. With an entity, a write updates it, calls AddConditionalIsDirty only
 * when the value differs, and always raises the property's change notification. Four constructors
 * form two chains that end in the base constructor: one wraps a supplied entity and one creates a
 * new entity. The parameterless constructor stands apart from both chains.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// View Model is created to work with CollectorCountryMappedResponse
    /// </summary>
    public class CollectorCountryMappedResponseViewModel : BaseEntityWrapper<CollectorCountryMappedResponse>{
        /// <summary>
        /// GET/SET the CntId property on CollectorCountryMappedResponse model.
        /// </summary>
        public string CntId {
            get { return (Entity == null) ? default(string) : Entity.CntId; }
            set { 
                if( Entity != null )
                {
                    // The comparison is on exact text. Replacing "12" with "12" leaves the dirty
                    // state alone, while changing "12" to "012" marks the model dirty.
                    if( !Object.Equals(Entity.CntId, value) )
                    {
                        Entity.CntId = value; 
                        AddConditionalIsDirty( ); 
                    }
                    // Raised outside the inner block, so it fires for unchanged values too.
                    RaisePropertyChanged( () => CntId ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the CountryDesc property on CollectorCountryMappedResponse model.
        /// </summary>
        public string CountryDesc {
            get { return (Entity == null) ? default(string) : Entity.CountryDesc; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.CountryDesc, value) )
                    {
                        Entity.CountryDesc = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => CountryDesc ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the CucmId property on CollectorCountryMappedResponse model.
        /// </summary>
        public string CucmId {
            get { return (Entity == null) ? default(string) : Entity.CucmId; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.CucmId, value) )
                    {
                        Entity.CucmId = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => CucmId ); 
                }
            }
        }
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public CollectorCountryMappedResponseViewModel( CollectorCountryMappedResponse entity, INavigationContext context )
            : this( entity, context, true ) { }
         
        /// <summary>
        /// Adopts the supplied entity and passes false as the third base argument.
        /// </summary>
        public CollectorCountryMappedResponseViewModel( CollectorCountryMappedResponse entity, INavigationContext context, bool isStartMarkingDirty )
            : base( entity, context,false, isStartMarkingDirty, true ) { }
        public CollectorCountryMappedResponseViewModel( INavigationContext context )
            : this( context, true ) { }
         
        /// <summary>
        /// A newly created entity starts with whatever defaults the CollectorCountryMappedResponse
        /// constructor gives its fields.
        /// </summary>
        public CollectorCountryMappedResponseViewModel( INavigationContext context, bool isStartMarkingDirty )
            : base( new CollectorCountryMappedResponse( ), context, true, isStartMarkingDirty, true ) { }
        public CollectorCountryMappedResponseViewModel( ){}
    }

}

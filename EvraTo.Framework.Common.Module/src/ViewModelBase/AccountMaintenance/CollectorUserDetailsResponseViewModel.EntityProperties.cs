/*
 * Exposes the UserId and UserName of a CollectorUserDetailResponse entity as bindable properties.
 * Setters do nothing when there is no entity. Otherwise they write through, call
 * AddConditionalIsDirty only on a real change, and raise the change notification every time.
 * Constructors wrap either a supplied entity or a newly created one.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// View Model is created to work with CollectorUserDetailsResponse
    /// </summary>
    public partial class CollectorUserDetailsResponseViewModel : BaseEntityWrapper<CollectorUserDetailResponse>{
        /// <summary>
        /// GET/SET the UserId property on CollectorUserDetailsResponse model.
        /// </summary>
        public string UserId {
            get { return (Entity == null) ? default(string) : Entity.UserId; }
            set { 
                if( Entity != null )
                {
                    // Assigning "u1" over "u1" keeps the dirty state unchanged but still raises
                    // the notification.
                    if( !Object.Equals(Entity.UserId, value) )
                    {
                        Entity.UserId = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => UserId ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the UserName property on CollectorUserDetailsResponse model.
        /// </summary>
        public string UserName {
            get { return (Entity == null) ? default(string) : Entity.UserName; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.UserName, value) )
                    {
                        Entity.UserName = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => UserName ); 
                }
            }
        }
        /// <summary>
        /// isStartMarkingDirty defaults to true.
        /// </summary>
        public CollectorUserDetailsResponseViewModel( CollectorUserDetailResponse entity, INavigationContext context )
            : this( entity, context, true ) { }
         
        /// <summary>
        /// Adopts the supplied entity and passes false as the third base argument.
        /// </summary>
        public CollectorUserDetailsResponseViewModel( CollectorUserDetailResponse entity, INavigationContext context, bool isStartMarkingDirty )
            : base( entity, context,false, isStartMarkingDirty, true ) { }
        public CollectorUserDetailsResponseViewModel( INavigationContext context )
            : this( context, true ) { }
         
        /// <summary>
        /// Creates a fresh CollectorUserDetailResponse and passes true as the third base argument.
        /// </summary>
        public CollectorUserDetailsResponseViewModel( INavigationContext context, bool isStartMarkingDirty )
            : base( new CollectorUserDetailResponse( ), context, true, isStartMarkingDirty, true ) { }
        /// <summary>
        /// Calls the base type's parameterless constructor.
        /// </summary>
        public CollectorUserDetailsResponseViewModel( ){}
    }

}

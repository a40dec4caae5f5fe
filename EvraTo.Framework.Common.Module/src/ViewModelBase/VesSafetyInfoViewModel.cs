/*
 * Wraps a VesSafetyInfo entity so a view can edit its LsaCapacity and VciId. Setters write to the
 * entity and call AddConditionalIsDirty only when the value differs, with no Changing or Changed
 * hooks, and call RaisePropertyChanged even for an equal value. Constructors follow the same
 * pattern as the other wrappers: they wrap a given entity or create a new one, and the OnCreated
 * and OnInitialised hooks have no body.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class VesSafetyInfoViewModel : BaseEntityWrapper<EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes.VesSafetyInfo>
	{
	    #region LsaCapacity

		/// <summary>
		/// LsaCapacity
		/// </summary>
        public int LsaCapacity
        {
            get
            {
                // Returns 0 when no entity is wrapped, the same as a stored capacity of 0.
                return (Entity != null) ? Entity.LsaCapacity : 0;
            }
            set
            {
                if (Entity != null)
                {
                	
                    // No hook runs before the comparison, so the value is stored exactly as
                    // assigned; for example, 10 set to 10 skips the write and the dirty marking.
                    if (!Equals(Entity.LsaCapacity, value))
                    {
                        Entity.LsaCapacity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LsaCapacity);
                }
            }
        }


		#endregion
	
	    #region VciId

		/// <summary>
		/// VciId
		/// </summary>
        public string VciId
        {
            get
            {
                return (Entity != null) ? Entity.VciId : null;
            }
            set
            {
                // With no entity wrapped the assignment is dropped without a notification.
                if (Entity != null)
                {
                	
                    if (!Equals(Entity.VciId, value))
                    {
                        Entity.VciId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VciId);
                }
            }
        }


		#endregion
	
	    #region Constructors
            public VesSafetyInfoViewModel(EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes.VesSafetyInfo entity, INavigationContext context) : this(entity, context, true)
                    {
			}
        
            /// <summary>
            /// Passes false as the third base argument; the new-entity constructor below passes
            /// true.
            /// </summary>
            public VesSafetyInfoViewModel(EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes.VesSafetyInfo entity, INavigationContext context, bool isStartMarkingDirty)
                : base(entity, context, false, isStartMarkingDirty, true)
            {
                
                OnInitialised();
            }
        
            public VesSafetyInfoViewModel(INavigationContext context) : this(context, true)
            {
			}
        
            public VesSafetyInfoViewModel(INavigationContext context, bool isStartMarkingDirty)
                : base(new EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes.VesSafetyInfo(), context, true, isStartMarkingDirty, true)
            {
                OnCreated();
                OnInitialised();
            }
            
            /// <summary>
            /// Skips OnInitialised; both it and OnCreated have no body here, so no behaviour is
            /// lost.
            /// </summary>
            public VesSafetyInfoViewModel() : base()
            {
			
			}
	

		#endregion

		#region Partial Methods

        private void OnInitialised()
        {

        }
        private void OnCreated()
        {

        }
        
		#endregion
		
	}

}

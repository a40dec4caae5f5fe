/*
 * Wraps a VesAccommodation entity so a view can edit berth and cabin counts and two string
 * identifiers. Getters read straight from Entity, giving 0 or null when no entity is wrapped.
 * Setters run a Changing hook that can rewrite the value by ref, write and call
 * AddConditionalIsDirty only when the value differs, and then call RaisePropertyChanged in every
 * case. VamId's setter has a Changing hook but no Changed hook. Constructors either wrap a given
 * entity or create a new one, calling OnCreated and then OnInitialised on that path.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class VesAccommodationViewModel : BaseEntityWrapper<EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes.VesAccommodation>
	{
	    #region NumberofBerths

		/// <summary>
		/// NumberofBerths
		/// </summary>
        public int NumberofBerths
        {
            get
            {
                // Returns 0 with no entity wrapped, which a caller cannot tell apart from a stored
                // count of 0.
                return (Entity != null) ? Entity.NumberofBerths : 0;
            }
            set
            {
                if (Entity != null)
                {
                	OnNumberofBerthsChanging(ref value);
                    // Equals boxes both ints and compares their values; for example, 4 set to 4
                    // skips the write and the dirty marking but still raises the notification
                    // below.
                    if (!Equals(Entity.NumberofBerths, value))
                    {
                        Entity.NumberofBerths = value;
                        AddConditionalIsDirty();
					    OnNumberofBerthsChanged();
                    }
                    RaisePropertyChanged(() => NumberofBerths);
                }
            }
        }


		#endregion
	
	    #region NumberofCabins

		/// <summary>
		/// NumberofCabins
		/// </summary>
        public int NumberofCabins
        {
            get
            {
                return (Entity != null) ? Entity.NumberofCabins : 0;
            }
            set
            {
                if (Entity != null)
                {
                	OnNumberofCabinsChanging(ref value);
                    // Any int, including a negative one, is stored as given, and the cabin count
                    // is set independently of the berth count with no check between them.
                    if (!Equals(Entity.NumberofCabins, value))
                    {
                        Entity.NumberofCabins = value;
                        AddConditionalIsDirty();
					    OnNumberofCabinsChanged();
                    }
                    RaisePropertyChanged(() => NumberofCabins);
                }
            }
        }


		#endregion
	
	    #region VacId

		/// <summary>
		/// VacId
		/// </summary>
        public string VacId
        {
            get
            {
                return (Entity != null) ? Entity.VacId : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnVacIdChanging(ref value);
                    if (!Equals(Entity.VacId, value))
                    {
                        Entity.VacId = value;
                        AddConditionalIsDirty();
					    OnVacIdChanged();
                    }
                    RaisePropertyChanged(() => VacId);
                }
            }
        }


		#endregion
	
	    #region VamId

		/// <summary>
		/// VamId
		/// </summary>
        public string VamId
        {
            get
            {
                return (Entity != null) ? Entity.VamId : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnVamIdChanging(ref value);
                    if (!Equals(Entity.VamId, value))
                    {
                        Entity.VamId = value;
                        // Unlike the other setters, no Changed hook follows the dirty marking for
                        // VamId.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VamId);
                }
            }
        }


		#endregion
	
	    #region Constructors
            public VesAccommodationViewModel(EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes.VesAccommodation entity, INavigationContext context) : this(entity, context, true)
                    {
			}
        
            /// <summary>
            /// Wraps an existing entity, passing false as the third base argument, and runs only
            /// OnInitialised.
            /// </summary>
            public VesAccommodationViewModel(EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes.VesAccommodation entity, INavigationContext context, bool isStartMarkingDirty)
                : base(entity, context, false, isStartMarkingDirty, true)
            {
                
                OnInitialised();
            }
        
            public VesAccommodationViewModel(INavigationContext context) : this(context, true)
            {
			}
        
            /// <summary>
            /// Builds a new entity, passes true as the third base argument, then runs OnCreated
            /// before OnInitialised.
            /// </summary>
            public VesAccommodationViewModel(INavigationContext context, bool isStartMarkingDirty)
                : base(new EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes.VesAccommodation(), context, true, isStartMarkingDirty, true)
            {
                OnCreated();
                OnInitialised();
            }
            
            /// <summary>
            /// Skips both OnCreated and OnInitialised; both have no body here, so no setup is lost.
            /// </summary>
            public VesAccommodationViewModel() : base()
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

        private void OnVacIdChanged()
        {
        }
        private void OnVacIdChanging(ref string value)
        {
        }

        private void OnNumberofCabinsChanged()
        {
        }
        /// <summary>
        /// Receives the new cabin count by ref before the comparison; assigning to it here would
        /// change what is compared and stored.
        /// </summary>
        private void OnNumberofCabinsChanging(ref int value)
        {
        }

        private void OnNumberofBerthsChanged()
        {
        }
        private void OnNumberofBerthsChanging(ref int value)
        {
        }

        private void OnVamIdChanging(ref string value)
        {
        }
        
		#endregion
		
	}

}

/*
 * Wraps an EventVerificationDetailsResponse entity for binding, giving each of its lower-case
 * fields a PascalCase property. Each setter works only while Entity is set, stores only a
 * differing value, marks the wrapper dirty and runs partial Changing and Changed hooks. One
 * constructor creates a fresh entity and runs the OnCreated and OnInitialised hooks. The other
 * constructors either wrap an entity the caller supplies or pass a default dirty-marking flag down
 * the chain.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
	public partial class EventVerificationDetailsResponseViewModel
		: BaseEntityWrapper<EventVerificationDetailsResponse>
    {
		#region API Properties

		/// <summary>
		/// Setters here use the same pattern: the Changing hook may rewrite the value by ref, dirty
		/// marking and the Changed hook follow a real change only, and notification is raised on
		/// every assignment while Entity exists.
		/// </summary>
		public string VerifiedByVesselCrewName
        {
            get { return Entity != null ? Entity.verifiedByVesselCrewName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnverifiedByVesselCrewNameChanging( ref value );
                    if (!object.Equals( Entity.verifiedByVesselCrewName, value ))
                    {
                        Entity.verifiedByVesselCrewName = value;
                        AddConditionalIsDirty();
                        OnverifiedByVesselCrewNameChanged();
                    }
                    RaisePropertyChanged( () => VerifiedByVesselCrewName );

                }
            }
        }

        public DateTime? VerifiedByVesselDate
        {
            // With no Entity this returns DateTime.MinValue instead of null, because
            // default(DateTime) converts to a non-null DateTime?.
            get { return Entity != null ? Entity.verifiedByVesselDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    OnverifiedByVesselDateChanging( ref value );
                    if (!object.Equals( Entity.verifiedByVesselDate, value ))
                    {
                        Entity.verifiedByVesselDate = value;
                        AddConditionalIsDirty();
                        OnverifiedByVesselDateChanged();
                    }
                    RaisePropertyChanged( () => VerifiedByVesselDate );

                }
            }
        }

        public string VerifiedByVesselRole
        {
            get { return Entity != null ? Entity.verifiedByVesselRole : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnverifiedByVesselRoleChanging( ref value );
                    if (!object.Equals( Entity.verifiedByVesselRole, value ))
                    {
                        Entity.verifiedByVesselRole = value;
                        AddConditionalIsDirty();
                        OnverifiedByVesselRoleChanged();
                    }
                    RaisePropertyChanged( () => VerifiedByVesselRole );

                }
            }
        }

        public string VerifiedByOfficeUserName
        {
            get { return Entity != null ? Entity.verifiedByOfficeUserName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnverifiedByOfficeUserNameChanging( ref value );
                    if (!object.Equals( Entity.verifiedByOfficeUserName, value ))
                    {
                        Entity.verifiedByOfficeUserName = value;
                        AddConditionalIsDirty();
                        OnverifiedByOfficeUserNameChanged();
                    }
                    RaisePropertyChanged( () => VerifiedByOfficeUserName );

                }
            }
        }

        public DateTime? VerifiedByOfficeDate
        {
            // Same as VerifiedByVesselDate: with no Entity it returns DateTime.MinValue, not null.
            get { return Entity != null ? Entity.verifiedByOfficeDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    OnverifiedByOfficeDateChanging( ref value );
                    if (!object.Equals( Entity.verifiedByOfficeDate, value ))
                    {
                        Entity.verifiedByOfficeDate = value;
                        AddConditionalIsDirty();
                        OnverifiedByOfficeDateChanged();
                    }
                    RaisePropertyChanged( () => VerifiedByOfficeDate );

                }
            }
        }

        public string VerifiedByOfficeRole
        {
            get { return Entity != null ? Entity.verifiedByOfficeRole : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnverifiedByOfficeRoleChanging( ref value );
                    if (!object.Equals( Entity.verifiedByOfficeRole, value ))
                    {
                        Entity.verifiedByOfficeRole = value;
                        AddConditionalIsDirty();
                        OnverifiedByOfficeRoleChanged();
                    }
                    RaisePropertyChanged( () => VerifiedByOfficeRole );

                }
            }
        }

        public string EnhancedReportId
        {
            get { return Entity != null ? Entity.enhancedReportId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnenhancedReportIdChanging( ref value );
                    if (!object.Equals( Entity.enhancedReportId, value ))
                    {
                        Entity.enhancedReportId = value;
                        AddConditionalIsDirty();
                        OnenhancedReportIdChanged();
                    }
                    RaisePropertyChanged( () => EnhancedReportId );

                }
            }
        }

        /// <summary>
        /// Returns false when Entity is null, so a missing entity reads the same as a stored false.
        /// </summary>
        public bool FuelConsumptionApplicable
        {
            get { return Entity != null ? Entity.fuelConsumptionApplicable : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnfuelConsumptionApplicableChanging( ref value );
                    if (!object.Equals( Entity.fuelConsumptionApplicable, value ))
                    {
                        Entity.fuelConsumptionApplicable = value;
                        AddConditionalIsDirty();
                        OnfuelConsumptionApplicableChanged();
                    }
                    RaisePropertyChanged( () => FuelConsumptionApplicable );

                }
            }
        }

        /// <summary>
        /// Like FuelConsumptionApplicable, false is returned both for a stored false and for a
        /// missing entity.
        /// </summary>
        public bool IsDigitalVerificationApplicable
        {
            get { return Entity != null ? Entity.isDigitalVerificationApplicable : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsDigitalVerificationApplicableChanging( ref value );
                    if (!object.Equals( Entity.isDigitalVerificationApplicable, value ))
                    {
                        Entity.isDigitalVerificationApplicable = value;
                        AddConditionalIsDirty();
                        OnIsDigitalVerificationApplicableChanged();
                    }
                    RaisePropertyChanged( () => IsDigitalVerificationApplicable );

                }
            }
        }

        /// <summary>
        /// Stored on the entity as plain text; nothing here checks it.
        /// </summary>
        public string ViewName
        {
            get { return Entity != null ? Entity.viewName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnviewNameChanging( ref value );
                    if (!object.Equals( Entity.viewName, value ))
                    {
                        Entity.viewName = value;
                        AddConditionalIsDirty();
                        OnviewNameChanged();
                    }
                    RaisePropertyChanged( () => ViewName );

                }
            }
        }

        /// <summary>
        /// Held alongside ViewName, with no rule in the shown code tying one to the other.
        /// </summary>
        public string FallbackViewName
        {
            get { return Entity != null ? Entity.fallbackViewName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnfallbackViewNameChanging( ref value );
                    if (!object.Equals( Entity.fallbackViewName, value ))
                    {
                        Entity.fallbackViewName = value;
                        AddConditionalIsDirty();
                        OnfallbackViewNameChanged();
                    }
                    RaisePropertyChanged( () => FallbackViewName );

                }
            }
        }

        #endregion API Properties

        #region Constructor

        /// <summary>
        /// Starts from a new entity with isNew set and validation on property change enabled, then
        /// runs the creation and initialisation hooks in that order.
        /// </summary>
        public EventVerificationDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base( new EventVerificationDetailsResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true )
        {
            // OnCreated runs before OnInitialised, so initialisation can rely on anything set up
            // at creation.
            OnCreated();
            OnInitialised();
        }

        #endregion Constructor
	/// <summary>
	/// Hooks for the API properties; unimplemented ones are removed by the language together with
	/// their calls, so each setter then only stores, marks dirty and notifies.
	/// </summary>
	partial void OnverifiedByVesselCrewNameChanging(ref string value);
	partial void OnverifiedByVesselCrewNameChanged();
	partial void OnverifiedByVesselDateChanging(ref DateTime? value);
	partial void OnverifiedByVesselDateChanged();
	partial void OnverifiedByVesselRoleChanging(ref string value);
	partial void OnverifiedByVesselRoleChanged();
	partial void OnverifiedByOfficeUserNameChanging(ref string value);
	partial void OnverifiedByOfficeUserNameChanged();
	partial void OnverifiedByOfficeDateChanging(ref DateTime? value);
	partial void OnverifiedByOfficeDateChanged();
	partial void OnverifiedByOfficeRoleChanging(ref string value);
	partial void OnverifiedByOfficeRoleChanged();
	partial void OnenhancedReportIdChanging(ref string value);
	partial void OnenhancedReportIdChanged();
	partial void OnfuelConsumptionApplicableChanging(ref bool value);
	partial void OnfuelConsumptionApplicableChanged();
	partial void OnIsDigitalVerificationApplicableChanging(ref bool value);
	partial void OnIsDigitalVerificationApplicableChanged();
	partial void OnviewNameChanging(ref string value);
	partial void OnviewNameChanged();
	partial void OnfallbackViewNameChanging(ref string value);
	partial void OnfallbackViewNameChanged();

        /// <summary>
        /// Wraps an existing entity and turns dirty marking on from the start by passing true.
        /// </summary>
        public EventVerificationDetailsResponseViewModel(EventVerificationDetailsResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes the caller's entity to the base with false and true around the flag, and unlike
        /// the creating constructor does not call OnCreated or OnInitialised.
        /// </summary>
        public EventVerificationDetailsResponseViewModel(EventVerificationDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the creating constructor with dirty marking turned on, so a new entity is
        /// created and both hooks run.
        /// </summary>
        public EventVerificationDetailsResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
}
}

/*
 * Wraps a VerifierInformation entity so a view can read and edit its verifier and address fields
 * through a view model. Each string property reads straight from Entity. Each setter runs a
 * Changing hook that may rewrite the incoming value by reference, writes the entity only when the
 * value differs, calls AddConditionalIsDirty, runs a Changed hook, and then calls
 * RaisePropertyChanged whether or not anything was written. The Changed hooks for every field
 * except EviId and VesselId also call RaiseExternalChanges. Constructors either wrap a given
 * entity or create a fresh one, and all but the parameterless one finish with OnInitialised, which
 * calls CreateValidations, while Cleanup clears ExternalChanges before handing over to the base
 * cleanup.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class VerifierInformationViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.VerifierInformation>
	{

	    #region EviId

		/// <summary>
		/// EviId
		/// </summary>
        public string EviId
        {
            // Returns null when no entity is wrapped, so a bound view sees an empty value instead
            // of a NullReferenceException; a stored null reads the same way.
            get
            {
                return (Entity != null) ? Entity.EviId : null;
            }
            // With no entity wrapped the assignment is dropped silently: no hook runs, nothing is
            // marked dirty and no notification is raised.
            set
            {
                if (Entity != null)
                {
                	// The hook receives the value by ref and runs before the comparison, so any
                	// rewrite it makes is what gets compared and stored; its body is empty, so the
                	// value passes through unchanged.
                	OnEviIdChanging(ref value);
                    // Static object.Equals compares string contents and handles null on either
                    // side; for example, an entity value of "E1" set to "E1", or null set to null,
                    // skips the write, the dirty marking and the Changed hook.
                    if (!Equals(Entity.EviId, value))
                    {
                        Entity.EviId = value;
                        // Runs after the write and before the Changed hook, so the hook always
                        // sees the entity already updated.
                        AddConditionalIsDirty();
					    OnEviIdChanged();
                    }
                    // Raised even when the value was equal and nothing changed; the lambda
                    // supplies the property name without a string literal, so renaming the
                    // property keeps the notification in step.
                    RaisePropertyChanged(() => EviId);
                }
            }
        }


		#endregion
	
	    #region VesselId

		/// <summary>
		/// VesselId
		/// </summary>
        public string VesselId
        {
            get
            {
                return (Entity != null) ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnVesselIdChanging(ref value);
                    // VesselId goes through the same steps as EviId, and its Changed hook likewise
                    // does not call RaiseExternalChanges.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
					    OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }


		#endregion
	
	    #region VerifierName

		/// <summary>
		/// VerifierName
		/// </summary>
        public string VerifierName
        {
            get
            {
                return (Entity != null) ? Entity.VerifierName : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnVerifierNameChanging(ref value);
                    if (!Equals(Entity.VerifierName, value))
                    {
                        Entity.VerifierName = value;
                        AddConditionalIsDirty();
					    // From VerifierName on, the Changed hook calls RaiseExternalChanges, so
					    // these fields raise it only after a real change and never on an equal
					    // assignment.
					    OnVerifierNameChanged();
                    }
                    RaisePropertyChanged(() => VerifierName);
                }
            }
        }


		#endregion
	
	    #region AddressLine1

		/// <summary>
		/// AddressLine1
		/// </summary>
        public string AddressLine1
        {
            get
            {
                return (Entity != null) ? Entity.AddressLine1 : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnAddressLine1Changing(ref value);
                    if (!Equals(Entity.AddressLine1, value))
                    {
                        Entity.AddressLine1 = value;
                        AddConditionalIsDirty();
					    OnAddressLine1Changed();
                    }
                    RaisePropertyChanged(() => AddressLine1);
                }
            }
        }


		#endregion
	
	    #region AddressLine2

		/// <summary>
		/// AddressLine2
		/// </summary>
        public string AddressLine2
        {
            get
            {
                return (Entity != null) ? Entity.AddressLine2 : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnAddressLine2Changing(ref value);
                    if (!Equals(Entity.AddressLine2, value))
                    {
                        Entity.AddressLine2 = value;
                        AddConditionalIsDirty();
					    OnAddressLine2Changed();
                    }
                    RaisePropertyChanged(() => AddressLine2);
                }
            }
        }


		#endregion
	
	    #region City

		/// <summary>
		/// City
		/// </summary>
        public string City
        {
            get
            {
                return (Entity != null) ? Entity.City : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnCityChanging(ref value);
                    if (!Equals(Entity.City, value))
                    {
                        Entity.City = value;
                        AddConditionalIsDirty();
					    OnCityChanged();
                    }
                    RaisePropertyChanged(() => City);
                }
            }
        }


		#endregion
	
	    #region State

		/// <summary>
		/// State
		/// </summary>
        public string State
        {
            get
            {
                return (Entity != null) ? Entity.State : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnStateChanging(ref value);
                    if (!Equals(Entity.State, value))
                    {
                        Entity.State = value;
                        AddConditionalIsDirty();
					    OnStateChanged();
                    }
                    RaisePropertyChanged(() => State);
                }
            }
        }


		#endregion
	
	    #region CountryCode

		/// <summary>
		/// CountryCode
		/// </summary>
        public string CountryCode
        {
            get
            {
                return (Entity != null) ? Entity.CountryCode : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnCountryCodeChanging(ref value);
                    // The comparison is ordinal and case-sensitive, so replacing "gb" with "GB"
                    // counts as a change, is stored and marks the entity dirty.
                    if (!Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();
					    OnCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => CountryCode);
                }
            }
        }


		#endregion
	
	    #region Country

		/// <summary>
		/// Country
		/// </summary>
        public string Country
        {
            get
            {
                return (Entity != null) ? Entity.Country : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnCountryChanging(ref value);
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
					    OnCountryChanged();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }


		#endregion
	
	    #region PostalCode

		/// <summary>
		/// PostalCode
		/// </summary>
        public string PostalCode
        {
            get
            {
                return (Entity != null) ? Entity.PostalCode : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnPostalCodeChanging(ref value);
                    if (!Equals(Entity.PostalCode, value))
                    {
                        Entity.PostalCode = value;
                        AddConditionalIsDirty();
					    OnPostalCodeChanged();
                    }
                    RaisePropertyChanged(() => PostalCode);
                }
            }
        }


		#endregion
	
	    #region Accreditation

		/// <summary>
		/// Accreditation
		/// </summary>
        public string Accreditation
        {
            get
            {
                return (Entity != null) ? Entity.Accreditation : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnAccreditationChanging(ref value);
                    if (!Equals(Entity.Accreditation, value))
                    {
                        Entity.Accreditation = value;
                        AddConditionalIsDirty();
					    OnAccreditationChanged();
                    }
                    RaisePropertyChanged(() => Accreditation);
                }
            }
        }


		#endregion
	
	    #region VerifierStatement

		/// <summary>
		/// VerifierStatement
		/// </summary>
        public string VerifierStatement
        {
            get
            {
                return (Entity != null) ? Entity.VerifierStatement : null;
            }
            set
            {
                if (Entity != null)
                {
                	OnVerifierStatementChanging(ref value);
                    if (!Equals(Entity.VerifierStatement, value))
                    {
                        Entity.VerifierStatement = value;
                        AddConditionalIsDirty();
					    OnVerifierStatementChanged();
                    }
                    RaisePropertyChanged(() => VerifierStatement);
                }
            }
        }


		#endregion
	
	    #region Constructors
            /// <summary>
            /// Wraps an existing entity and defaults isStartMarkingDirty to true.
            /// </summary>
            public VerifierInformationViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.VerifierInformation entity, INavigationContext context) : this(entity, context, true)
                    {
			}
        
            /// <summary>
            /// Passes false as the third base argument, unlike the constructor that creates a new
            /// entity, which passes true; OnCreated is not called on this path.
            /// </summary>
            public VerifierInformationViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.VerifierInformation entity, INavigationContext context, bool isStartMarkingDirty)
                : base(entity, context, false, isStartMarkingDirty, true)
            {
                
                OnInitialised();
            }
        
            /// <summary>
            /// Creates a fresh entity through the overload below, defaulting isStartMarkingDirty to
            /// true.
            /// </summary>
            public VerifierInformationViewModel(INavigationContext context) : this(context, true)
            {
			}
        
            /// <summary>
            /// The third base argument is true here, matching the entity that is constructed inside
            /// this call.
            /// </summary>
            public VerifierInformationViewModel(INavigationContext context, bool isStartMarkingDirty)
                : base(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.VerifierInformation(), context, true, isStartMarkingDirty, true)
            {
                // OnCreated runs before OnInitialised, so anything it sets up is in place before
                // validations are created.
                OnCreated();
                OnInitialised();
            }
            
            /// <summary>
            /// Calls neither OnCreated nor OnInitialised, so CreateValidations is not run for an
            /// instance built this way.
            /// </summary>
            public VerifierInformationViewModel() : base()
            {
			
			}
	

		#endregion

		#region Partial Methods

        private void OnCreated()
        {

        }

        /// <summary>
        /// Reached as the last step of both entity-taking constructor paths, after the base
        /// constructor has been given the entity.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }
		    
        /// <summary>
        /// Each Changing hook takes the incoming value by ref; assigning to it here changes what
        /// the setter compares and stores.
        /// </summary>
        private void OnVerifierStatementChanging(ref string value)
        {
        }
        private void OnVerifierStatementChanged()
        {
			// Runs only after the entity already holds the new statement and has been marked
			// dirty.
			RaiseExternalChanges();
        }
		    
        private void OnAccreditationChanging(ref string value)
        {
        }
        private void OnAccreditationChanged()
        {
			RaiseExternalChanges();
        }
		    
        private void OnPostalCodeChanging(ref string value)
        {
        }
        private void OnPostalCodeChanged()
        {
			RaiseExternalChanges();
        }
		    
        private void OnCountryChanging(ref string value)
        {
        }
        private void OnCountryChanged()
        {
			RaiseExternalChanges();
        }
		    
        private void OnCountryCodeChanging(ref string value)
        {
        }
        private void OnCountryCodeChanged()
        {
			RaiseExternalChanges();
        }
		    
        private void OnStateChanging(ref string value)
        {
        }
        private void OnStateChanged()
        {
			RaiseExternalChanges();
        }
		    
        private void OnCityChanging(ref string value)
        {
        }
        private void OnCityChanged()
        {
			RaiseExternalChanges();
        }
		    
        private void OnAddressLine2Changing(ref string value)
        {
        }
        private void OnAddressLine2Changed()
        {
			RaiseExternalChanges();
        }
		    
        private void OnAddressLine1Changing(ref string value)
        {
        }
        private void OnAddressLine1Changed()
        {
			RaiseExternalChanges();
        }
		    
        private void OnVerifierNameChanging(ref string value)
        {
        }
        private void OnVerifierNameChanged()
        {
			RaiseExternalChanges();
        }
		    
        private void OnVesselIdChanging(ref string value)
        {
        }
        /// <summary>
        /// Unlike the other Changed hooks, this one and OnEviIdChanged have no body, so changes to
        /// these two identifiers raise no external changes.
        /// </summary>
        private void OnVesselIdChanged()
        {
        }

        private void OnEviIdChanging(ref string value)
        {
        }
        private void OnEviIdChanged()
        {
        }
        
		#endregion
		
		public override void Cleanup()
        {
            // ExternalChanges is set to null before the base cleanup runs, so the base cleanup
            // always sees it already cleared.
            ExternalChanges = null;
            base.Cleanup();
        }
	}

}

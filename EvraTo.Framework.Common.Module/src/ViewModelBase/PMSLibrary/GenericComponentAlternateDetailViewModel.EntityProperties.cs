namespace EvraTo.Framework.Common.Module.ViewModelBase.PMSLibrary
{
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Linq.Expressions;
    using EvraTo.Contracts.Custom.PMSLibrary;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.Marine.WorkPermit;

    /// <summary>
    /// Represents a ViewModel wrapper around a Contracts.GenericComponentAlternateDetail .
    /// </summary>   
    public partial class GenericComponentAlternateDetailViewModel: BaseEntityWrapper<GenericComponentAlternateDetail>
    {

        #region Instance Members (Private)
        #region Instance Fields (Private)
        #endregion

        #region Property Methods (Private)
        #region Property Methods (Private, Generated)
        private void OnInitialised()
        {

            this.CreateValidations();
        }
        #endregion
        #region Property Methods (Private, Validations)
        /// <summary>
        /// Any edit to the alternative number clears the duplicate flag before validating again. A
        /// stale "already exists" message therefore disappears until the flag is raised again.
        /// </summary>
        private void OnMlaIdAlternativeNumberChanged()
        {
            this.IsDuplicate = false;
            this.Validate();

        }

        #endregion
        #endregion
        #endregion
        #region Instance Members (Protected)
        #region Property Methods (Protected, Generated)
        /// <summary>CadId - Represents the CadId property of the entity</summary>
		public string CadId
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.CadId;
                }

                return default(string);
            }

            set
            {
                // With no entity attached, writes are dropped and reads return null or false. The
                // same holds for every entity-backed property below.
                if(this.Entity != null)
                {
                    // Every property here marks the entity dirty with AddIsDirty on each real
                    // change, not the conditional form used by the parts view model.
                    if(!object.Equals(this.Entity.CadId, value))
                    {
						this.Entity.CadId = value;
						this.AddIsDirty();
                    }

					this.RaisePropertyChanged(() => this.CadId);
                }
            }
        }
		/// <summary>MlaIdAlternativeNumber - Represents the MlaIdAlternativeNumber property of the entity</summary>
		public string MlaIdAlternativeNumber
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.MlaIdAlternativeNumber;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
                    if(!object.Equals(this.Entity.MlaIdAlternativeNumber, value))
                    {
						this.Entity.MlaIdAlternativeNumber = value;
						this.AddIsDirty();
						// Called after the entity holds the new value and is marked dirty, so the
						// validation it triggers sees that value.
						this.OnMlaIdAlternativeNumberChanged();
                    }

					this.RaisePropertyChanged(() => this.MlaIdAlternativeNumber);
                }
            }
        }
		/// <summary>PtrId - Represents the PtrId property of the entity</summary>
		public string PtrId
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.PtrId;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
                    if(!object.Equals(this.Entity.PtrId, value))
                    {
						this.Entity.PtrId = value;
						this.AddIsDirty();
                    }

					this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }
		/// <summary>AlternativeName - Represents the AlternativeName property of the entity</summary>
		public string AlternativeName
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.AlternativeName;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
                    if(!object.Equals(this.Entity.AlternativeName, value))
                    {
						this.Entity.AlternativeName = value;
						this.AddIsDirty();
                    }

					this.RaisePropertyChanged(() => this.AlternativeName);
                }
            }
        }
		/// <summary>IsDeleted - Represents the IsDeleted property of the entity</summary>
		public bool IsDeleted
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.IsDeleted;
                }

                return default(bool);
            }

            set
            {
                if(this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IsDeleted, value))
                    {
						this.Entity.IsDeleted = value;
						this.AddIsDirty();
                    }

					this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

		/// <summary>AlternateDescription - Represents the AlternateDescription property of the entity</summary>
		public string AlternateDescription
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.AlternateDescription;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
                    if(!object.Equals(this.Entity.AlternateDescription, value))
                    {
						this.Entity.AlternateDescription = value;
						this.AddIsDirty();
                    }

					this.RaisePropertyChanged(() => this.AlternateDescription);
                }
            }
        }

        public bool IsDuplicate
        {
            get
            {
                return this._isDuplicate;
            }

            set
            {
                // The setter only stores the flag and notifies. Nothing in this class re-runs the
                // rules when it changes.
                this.Set(() => this.IsDuplicate, ref this._isDuplicate, value);
            }
        }
        #endregion
        #endregion
        #region Constructors (Public)

        /// <summary>
        /// Initializes a new instance of the GenericComponentAlternateDetailViewModel class.
        /// </summary>
        /// <param name="entity">GenericComponentAlternateDetail instance to simple bind to the view model.</param>
        /// <param name="context">INavigationContext instance.</param>
        public GenericComponentAlternateDetailViewModel(GenericComponentAlternateDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the GenericComponentAlternateDetailViewModel class.
        /// </summary>
        /// <param name="entity">GenericComponentAlternateDetail instance to simple bind to the view model.</param>
        /// <param name="context">INavigationContext instance.</param>
        /// <param name="isStartMarkingDirty">Constructor parameter to determine to start marking the entity as dirty when instantiating the view model.</param>
        public GenericComponentAlternateDetailViewModel(GenericComponentAlternateDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Rules are added only after the base constructor has attached the entity. The
            // parameterless constructor skips this, so an instance built that way has no rules.
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the GenericComponentAlternateDetailViewModel class.
        /// </summary>
        /// <param name="context">INavigationContext instance.</param>
        public GenericComponentAlternateDetailViewModel(INavigationContext context) : this(new GenericComponentAlternateDetail(), context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the GenericComponentAlternateDetailViewModel class.
        /// </summary>
        /// <param name="context">INavigationContext instance.</param>
        /// <param name="isStartMarkingDirty">Constructor parameter to determine to start marking the entity as dirty when instantiating the view model.</param>
        public GenericComponentAlternateDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new GenericComponentAlternateDetail(), context, true, isStartMarkingDirty, true)
        {
            // A new entity is created for the base, and OnInitialised is still needed here to
            // register the rules.
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the GenericComponentAlternateDetailViewModel class.
        /// </summary>
        public GenericComponentAlternateDetailViewModel()
        {
        }
        #endregion
    }
}

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    using System;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Model.Marine.PMSComponent;
    using System.Reflection;
    using EvraTo.Framework.Common.Services;

    /// <summary>
    /// ViewModel wrapper around <see cref="PMSComponentRequest"/>.
    /// </summary>
    public partial class PMSComponentRequestViewModel : BaseEntityWrapper<PMSComponentRequest>
    {

        #region Wrapped entity properties

        /// <summary>
        /// Gets or sets property VesselId
        /// </summary>
		public string VesselId
		{
			get
			{
				// Returns null while no entity is wrapped, so a binding shows an empty value
				// instead of throwing.
				return this.Entity?.VesselId;
			}
			set
			{
				// With no wrapped entity the assignment is dropped and no change notification is
				// raised.
				if (this.Entity != null)
				{
					// Object.Equals accepts null on either side. Assigning the current value again
					// neither writes the entity nor marks the record dirty.
					if (!Object.Equals(this.Entity.VesselId, value))
					{
						// Update the Entity with the new value
						this.Entity.VesselId = value;
						// Only a real change reaches here, so pushing the same values back from
						// bound controls does not flag the record as edited.
						AddConditionalIsDirty();
					}
				    // This is outside the equality check, so bindings are notified after every
				    // assignment while an entity is wrapped, changed or not.
				    RaisePropertyChanged(() => this.VesselId);
				}
			}
		}

        /// <summary>
        /// Gets or sets property RequestId
        /// </summary>
		public string RequestId
		{
			get
			{
				return this.Entity?.RequestId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.RequestId, value))
					{
						// Update the Entity with the new value
						this.Entity.RequestId = value;
						AddConditionalIsDirty();
					}
				    RaisePropertyChanged(() => this.RequestId);
				}
			}
		}

        /// <summary>
        /// Gets or sets property SourceId
        /// </summary>
		public string SourceId
		{
			get
			{
				return this.Entity?.SourceId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.SourceId, value))
					{
						// Update the Entity with the new value
						this.Entity.SourceId = value;
						AddConditionalIsDirty();
					}
				    RaisePropertyChanged(() => this.SourceId);
				}
			}
		}

        /// <summary>
        /// Gets or sets property Source
        /// </summary>
		public string Source
		{
			get
			{
				return this.Entity?.Source;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Source, value))
					{
						// Update the Entity with the new value
						this.Entity.Source = value;
						AddConditionalIsDirty();
					}
				    RaisePropertyChanged(() => this.Source);
				}
			}
		}

        /// <summary>
        /// Gets or sets property Status
        /// </summary>
		public string Status
		{
			get
			{
				return this.Entity?.Status;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Status, value))
					{
						// Update the Entity with the new value
						this.Entity.Status = value;
						AddConditionalIsDirty();
					}
				    RaisePropertyChanged(() => this.Status);
				}
			}
		}

        /// <summary>
        /// Gets or sets property EditRequest
        /// </summary>
		public EditComponentRequest EditRequest
		{
			get
			{
				return this.Entity?.EditRequest;
			}
			set
			{
				if (this.Entity != null)
				{
					// Object.Equals on this type compares references unless EditComponentRequest
					// overrides Equals. A different instance with equal contents therefore counts
					// as a change and marks the record dirty.
					if (!Object.Equals(this.Entity.EditRequest, value))
					{
						// Update the Entity with the new value
						this.Entity.EditRequest = value;
						AddConditionalIsDirty();
					}
				    RaisePropertyChanged(() => this.EditRequest);
				}
			}
		}

        /// <summary>
        /// Gets or sets property RequestBy
        /// </summary>
		public string RequestBy
		{
			get
			{
				return this.Entity?.RequestBy;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.RequestBy, value))
					{
						// Update the Entity with the new value
						this.Entity.RequestBy = value;
						AddConditionalIsDirty();
					}
				    RaisePropertyChanged(() => this.RequestBy);
				}
			}
		}

        /// <summary>
        /// Gets or sets property RequestRole
        /// </summary>
		public string RequestRole
		{
			get
			{
				return this.Entity?.RequestRole;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.RequestRole, value))
					{
						// Update the Entity with the new value
						this.Entity.RequestRole = value;
						AddConditionalIsDirty();
					}
				    RaisePropertyChanged(() => this.RequestRole);
				}
			}
		}

        /// <summary>
        /// Gets or sets property ClosedBy
        /// </summary>
		public string ClosedBy
		{
			get
			{
				return this.Entity?.ClosedBy;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.ClosedBy, value))
					{
						// Update the Entity with the new value
						this.Entity.ClosedBy = value;
						AddConditionalIsDirty();
					}
				    RaisePropertyChanged(() => this.ClosedBy);
				}
			}
		}

        /// <summary>
        /// Gets or sets property ClosedByName
        /// </summary>
		public string ClosedByName
		{
			get
			{
				return this.Entity?.ClosedByName;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.ClosedByName, value))
					{
						// Update the Entity with the new value
						this.Entity.ClosedByName = value;
						AddConditionalIsDirty();
					}
				    RaisePropertyChanged(() => this.ClosedByName);
				}
			}
		}

        /// <summary>
        /// Gets or sets property ClosedRole
        /// </summary>
		public string ClosedRole
		{
			get
			{
				return this.Entity?.ClosedRole;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.ClosedRole, value))
					{
						// Update the Entity with the new value
						this.Entity.ClosedRole = value;
						AddConditionalIsDirty();
					}
				    RaisePropertyChanged(() => this.ClosedRole);
				}
			}
		}

        /// <summary>
        /// Gets or sets property Comments
        /// </summary>
		public string Comments
		{
			get
			{
				return this.Entity?.Comments;
			}
			set
			{
				if (this.Entity != null)
				{
				    // The hook runs before the comparison. A value it rewrites is the one that is
				    // compared, stored and reported.
				    OnCommentsChanging(ref value);

					if (!Object.Equals(this.Entity.Comments, value))
					{
						// Update the Entity with the new value
						this.Entity.Comments = value;
						AddConditionalIsDirty();
    				    // Called only when the stored text actually differs, after the entity
    				    // already holds the new value.
    				    OnCommentsChanged();
					}
				    RaisePropertyChanged(() => this.Comments);
				}
			}
		}

        /// <summary>
        /// Gets or sets property ReasonForChange
        /// </summary>
		public string ReasonForChange
		{
			get
			{
				return this.Entity?.ReasonForChange;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.ReasonForChange, value))
					{
						// Update the Entity with the new value
						this.Entity.ReasonForChange = value;
						AddConditionalIsDirty();
					}
				    RaisePropertyChanged(() => this.ReasonForChange);
				}
			}
		}

        /// <summary>
        /// Gets or sets property RequestRank
        /// </summary>
		public string RequestRank
		{
			get
			{
				return this.Entity?.RequestRank;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.RequestRank, value))
					{
						// Update the Entity with the new value
						this.Entity.RequestRank = value;
						AddConditionalIsDirty();
					}
				    RaisePropertyChanged(() => this.RequestRank);
				}
			}
		}

        #endregion

        /// <summary>
        /// Wrapper constructor.
        /// </summary>
        /// <param name="entity">The entity to wrap.</param>
        /// <param name="context">The navigation context in use.</param>
        public PMSComponentRequestViewModel(PMSComponentRequest entity, INavigationContext context)
            : this (entity, context, true)
        {
            // Only use the constructor that advises on calling OnInitialised();
        }


        /// <summary>
        /// Wrapper constructor.
        /// </summary>
        /// <param name="entity">The entity to wrap.</param>
        /// <param name="context">The navigation context in use.</param>
        /// <param name="isStartMarkingDirty">Specifies if 'isDirty' marking is started.</param>
        public PMSComponentRequestViewModel(PMSComponentRequest entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Validation is registered only here and in the constructor that creates its own
            // entity. The parameterless constructor skips it, so ReasonForChange goes unchecked on
            // that path.
            OnInitialised();
        }


        /// <summary>
        /// Wrapper constructor that creates its own <see cref="EvraTo.Framework.Common.Model.Marine.PMSComponent.PMSComponentRequest"/>.
        /// </summary>
        /// <param name="context">The navigation context in use.</param>
        public PMSComponentRequestViewModel(INavigationContext context)
            : this(context, true)
        {
            // Only use the constructor that specifies starting isDirty monitoring.
        }


        /// <summary>
        /// Wrapper constructor that creates its own <see cref="EvraTo.Framework.Common.Model.Marine.PMSComponent.PMSComponentRequest"/>.
        /// </summary>
        /// <param name="context">The navigation context in use.</param>
        /// <param name="isStartMarkingDirty">Should 'isDirty' marking be started.</param>
        public PMSComponentRequestViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new PMSComponentRequest(), context, true, isStartMarkingDirty, true)
        {
            // This registers the same rule as the wrapping constructor, so a freshly created
            // request also needs a reason before it is valid.
            OnInitialised();
        }


        /// <summary>
        /// Parameterless constructor to support optional indexing in derived class
        /// </summary>
        public PMSComponentRequestViewModel()
        {
            // Do nothing
        }


        /// <summary>
        /// Runs the initialisation after construction.
        /// </summary>
        private void OnInitialised()
        {
            // Add Database validation
            AddValidation();
        }


        #region Partial methods

        /// <summary>
        /// Occurs after Comments value changed
        /// </summary>
        partial void OnCommentsChanged();

        /// <summary>
        /// Occus when Comments value changing.  New value can be modified before using.
        /// </summary>
        partial void OnCommentsChanging(ref string value);

        #endregion

    }

}

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// The Ihm Provider  View Model.
    /// </summary>
    public class IhmProviderViewModel : BaseEntityWrapper<IhmProvider>
    {
        /// <summary>
        /// Gets or sets the Ihp Id.
        /// </summary>
        /// <value> The Ihp Id.</value>
        public string IhpId
        {
            // With no wrapped entity this reads null, the same as a provider whose id was never
            // set.
            get
            {
                return this.Entity?.IhpId;
            }

            set
            {
                // While no entity is wrapped, a set is dropped without error and no change
                // notification is raised.
                if (this.Entity != null)
                {
                    // Only a real change marks unsaved edits, so writing back the same value
                    // leaves the dirty state as it was.
                    if (!object.Equals(this.Entity.IhpId, value))
                    {
                        this.Entity.IhpId = value;
                        this.AddConditionalIsDirty();
                    }

                    // This is raised on every set while an entity is wrapped, even when the value
                    // is unchanged.
                    this.RaisePropertyChanged(() => this.IhpId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Ihp Name.
        /// </summary>
        /// <value> The Ihp Name.</value>
        public string IhpName
        {
            get
            {
                return this.Entity?.IhpName;
            }

            set
            {
                if (this.Entity != null)
                {
                    // String comparison is ordinal and case-sensitive, so changing "abc" to "ABC"
                    // counts as an edit and marks the wrapper dirty.
                    if (!object.Equals(this.Entity.IhpName, value))
                    {
                        this.Entity.IhpName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IhpName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesMappingCount.
        /// </summary>
        /// <value> The VesMappingCount.</value>
        public int VesMappingCount
        {
            get
            {
                // With no entity this reads 0, which cannot be told apart from a provider mapped
                // to zero vessels.
                return this.Entity != null ? this.Entity.VesMappingCount : default(int);
            }

            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so setting 3 over 3
                    // is not an edit.
                    if (!object.Equals(this.Entity.VesMappingCount, value))
                    {
                        this.Entity.VesMappingCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesMappingCount);
                }
            }
        }
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IhmProviderViewModel"/> class.
        /// </summary>
        /// <param name="entity">The model.</param>
        /// <param name="context">The navigation context.</param>
        public IhmProviderViewModel(IhmProvider entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IhmProviderViewModel"/> class.
        /// </summary>
        /// <param name="entity">The model.</param>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Determine to mark Dirty of View Model.</param>
        public IhmProviderViewModel(IhmProvider entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IhmProviderViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        public IhmProviderViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IhmProviderViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Determine to mark Dirty of View Model.</param>
        public IhmProviderViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new IhmProvider(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IhmProviderViewModel" /> class.
        /// </summary>
        /// <remarks>
        ///     Available for use in WinForms
        /// </remarks>
        public IhmProviderViewModel()
        {
        }

        #endregion
    }
}

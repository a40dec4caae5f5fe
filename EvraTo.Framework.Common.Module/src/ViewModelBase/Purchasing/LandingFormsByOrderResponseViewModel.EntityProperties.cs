namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// The LandingFormsByOrderResponse View Model.
    /// </summary>
    public partial class LandingFormsByOrderResponseViewModel : BaseEntityWrapper<LandingFormsByOrderResponse>
    {

        /// <summary>
        /// Gets or sets the VesId.
        /// </summary>
        /// <value> The VesId.</value>

        public string VesId
        {
            get
            {
                // With no wrapped entity this reads null.
                return this.Entity?.VesId;
            }

            set
            {
                // With no wrapped entity a set is ignored and nothing is raised.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        // Only an actual change marks unsaved edits. Re-setting the same text
                        // leaves the dirty state as it was.
                        this.AddConditionalIsDirty();
                    }

                    // The notification fires on every set while an entity is wrapped, whether or
                    // not the value changed.
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LfdId.
        /// </summary>
        /// <value> The LfdId.</value>

        public string LfdId
        {
            get
            {
                return this.Entity?.LfdId;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The comparison is ordinal, so a change of case alone, such as "a1" to "A1",
                    // marks the wrapper dirty.
                    if (!object.Equals(this.Entity.LfdId, value))
                    {
                        this.Entity.LfdId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LfdId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value> The Description.</value>

        public string Description
        {
            get
            {
                return this.Entity?.Description;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TotalPackages.
        /// </summary>
        /// <value> The TotalPackages.</value>

        public int TotalPackages
        {
            get
            {
                // With no entity this reads 0, the same as a form with zero packages.
                return this.Entity != null ? this.Entity.TotalPackages : default(int);
            }

            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so setting 5 over 5
                    // counts as unchanged.
                    if (!object.Equals(this.Entity.TotalPackages, value))
                    {
                        this.Entity.TotalPackages = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TotalPackages);
                }
            }
        }

        /// <summary>
        /// Gets or sets the StatusId.
        /// </summary>
        /// <value> The StatusId.</value>

        public string StatusId
        {
            get
            {
                return this.Entity?.StatusId;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Status and LandingFormStatusKPI read StatusId on each get, so a change here
                    // changes what both of them return.
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        // The wrapper is marked dirty only for StatusId itself. The two derived
                        // values are never stored, so they have nothing of their own to save.
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusId);
                    this.RaisePropertyChanged(() => this.Status);
                    this.RaisePropertyChanged(() => this.LandingFormStatusKPI);
                }
            }
        }

        /// <summary>
        /// Gets or sets the StatusShortCode.
        /// </summary>
        /// <value> The StatusShortCode.</value>

        public string StatusShortCode
        {
            get
            {
                return this.Entity?.StatusShortCode;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The comparison is ordinal and case-sensitive, so a short code that differs
                    // only in case counts as an edit.
                    if (!object.Equals(this.Entity.StatusShortCode, value))
                    {
                        this.Entity.StatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the StatusDescription.
        /// </summary>
        /// <value> The StatusDescription.</value>

        public string StatusDescription
        {
            get
            {
                return this.Entity?.StatusDescription;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Setting null over an empty string, or the reverse, counts as a change,
                    // because object.Equals treats null and "" as different.
                    if (!object.Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the MlaIdType.
        /// </summary>
        /// <value> The MlaIdType.</value>

        public string MlaIdType
        {
            get
            {
                return this.Entity?.MlaIdType;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MlaIdType, value))
                    {
                        this.Entity.MlaIdType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MlaIdType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LandingType.
        /// </summary>
        /// <value> The LandingType.</value>

        public string LandingType
        {
            get
            {
                return this.Entity?.LandingType;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LandingType, value))
                    {
                        this.Entity.LandingType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LandingType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LandingPortId.
        /// </summary>
        /// <value> The LandingPortId.</value>

        public string LandingPortId
        {
            get
            {
                return this.Entity?.LandingPortId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LandingPortId, value))
                    {
                        this.Entity.LandingPortId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LandingPortId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LandingPortName.
        /// </summary>
        /// <value> The LandingPortName.</value>

        public string LandingPortName
        {
            get
            {
                return this.Entity?.LandingPortName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LandingPortName, value))
                    {
                        this.Entity.LandingPortName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LandingPortName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CountryName.
        /// </summary>
        /// <value> The CountryName.</value>

        public string CountryName
        {
            get
            {
                return this.Entity?.CountryName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CountryName, value))
                    {
                        // With no wrapped entity the name is not stored, and a later read still
                        // returns null.
                        this.Entity.CountryName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CountryName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LandingFormReferenceNumber.
        /// </summary>
        /// <value> The LandingFormReferenceNumber.</value>

        public string LandingFormReferenceNumber
        {
            get
            {
                return this.Entity?.LandingFormReferenceNumber;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LandingFormReferenceNumber, value))
                    {
                        this.Entity.LandingFormReferenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LandingFormReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LandingItemCount.
        /// </summary>
        /// <value> The LandingItemCount.</value>

        public int LandingItemCount
        {
            get
            {
                // With no entity this reads 0, which cannot be told apart from a form with no
                // landing items.
                return this.Entity != null ? this.Entity.LandingItemCount : default(int);
            }

            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so only a different
                    // count marks unsaved edits.
                    if (!object.Equals(this.Entity.LandingItemCount, value))
                    {
                        this.Entity.LandingItemCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LandingItemCount);
                }
            }
        }
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LandingFormsByOrderResponseViewModel"/> class.
        /// </summary>
        /// <param name="entity">The model.</param>
        /// <param name="context">The navigation context.</param>
        public LandingFormsByOrderResponseViewModel(LandingFormsByOrderResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LandingFormsByOrderResponseViewModel"/> class.
        /// </summary>
        /// <param name="entity">The model.</param>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Determine to mark Dirty of View Model.</param>
        public LandingFormsByOrderResponseViewModel(LandingFormsByOrderResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LandingFormsByOrderResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        public LandingFormsByOrderResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LandingFormsByOrderResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Determine to mark Dirty of View Model.</param>
        public LandingFormsByOrderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LandingFormsByOrderResponse(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LandingFormsByOrderResponseViewModel" /> class.
        /// </summary>
        /// <remarks>
        ///     Available for use in WinForms
        /// </remarks>
        public LandingFormsByOrderResponseViewModel()
        {
        }

        #endregion
    }
}

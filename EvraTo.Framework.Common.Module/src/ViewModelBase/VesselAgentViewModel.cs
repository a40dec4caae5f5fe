/*
 * Wraps a VesselAgent entity for data binding, exposing each agent field as a property that reads
 * from and writes to the wrapped entity. Every setter follows one pattern. It does nothing while
 * no entity is wrapped, and it writes and calls AddConditionalIsDirty only when the new value
 * differs from the stored one. It then raises property-changed for its own name on every set that
 * reaches an entity. Constructors either wrap a supplied entity or create a new VesselAgent, and
 * isStartMarkingDirty is true whenever the caller leaves it out.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.ViewModel;
    using System;

    public class VesselAgentViewModel:BaseEntityWrapper<VesselAgent>
    {
        #region Properties

        public string VesselId
        {
            get
            {
                // Returns null rather than throwing when Entity is null; every string getter below
                // behaves the same way.
                return this.Entity != null ? this.Entity.VesselId : default(string);
            }

            set
            {
                // A set while Entity is null is discarded without notification, so a following
                // read still returns null.
                if (this.Entity != null)
                {
                    // object.Equals compares string contents. Setting "A" over "A" leaves the
                    // dirty state alone, while replacing "A" with null writes null and marks
                    // dirty.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised outside the change check, so listeners also hear about equal-value
                    // sets; only the null-Entity branch stays silent.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string AgentId
        {
            get
            {
                return this.Entity != null ? this.Entity.AgentId : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AgentId, value))
                    {
                        this.Entity.AgentId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AgentId);
                }
            }
        }

        public string AgentName
        {
            get
            {
                return this.Entity != null ? this.Entity.AgentName : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Same rule as the other strings: an empty string and null are different
                    // values here, so replacing null with "" writes and marks dirty.
                    if (!object.Equals(this.Entity.AgentName, value))
                    {
                        this.Entity.AgentName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AgentName);
                }
            }
        }

        public string AgentAddress
        {
            get
            {
                return this.Entity != null ? this.Entity.AgentAddress : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AgentAddress, value))
                    {
                        this.Entity.AgentAddress = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AgentAddress);
                }
            }
        }

        public string AgentCountry
        {
            get
            {
                return this.Entity != null ? this.Entity.AgentCountry : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AgentCountry, value))
                    {
                        this.Entity.AgentCountry = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AgentCountry);
                }
            }
        }

        public string AgentTelephone
        {
            get
            {
                return this.Entity != null ? this.Entity.AgentTelephone : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AgentTelephone, value))
                    {
                        this.Entity.AgentTelephone = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AgentTelephone);
                }
            }
        }

        public string AgentFax
        {
            get
            {
                return this.Entity != null ? this.Entity.AgentFax : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AgentFax, value))
                    {
                        this.Entity.AgentFax = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AgentFax);
                }
            }
        }

        public string AgentEmail
        {
            get
            {
                return this.Entity != null ? this.Entity.AgentEmail : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AgentEmail, value))
                    {
                        this.Entity.AgentEmail = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AgentEmail);
                }
            }
        }

        public string AgentWebAddress
        {
            get
            {
                return this.Entity != null ? this.Entity.AgentWebAddress : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AgentWebAddress, value))
                    {
                        this.Entity.AgentWebAddress = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AgentWebAddress);
                }
            }
        }

        public string AgentPostCode
        {
            get
            {
                return this.Entity != null ? this.Entity.AgentPostCode : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AgentPostCode, value))
                    {
                        this.Entity.AgentPostCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AgentPostCode);
                }
            }
        }

        public VesselAgentType AgentType
        {
            get
            {
                // With no entity, this yields default(VesselAgentType), the enum's zero value, not
                // a null.
                return this.Entity != null ? this.Entity.AgentType : default(VesselAgentType);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Both enum values are boxed for object.Equals, which still compares them by
                    // value, so reassigning the current type does not mark dirty.
                    if (!object.Equals(this.Entity.AgentType, value))
                    {
                        this.Entity.AgentType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AgentType);
                }
            }
        }

        public string VesselPositionId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselPositionId : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Reassigning the same id leaves dirty state alone, but the notification below
                    // still fires.
                    if (!object.Equals(this.Entity.VesselPositionId, value))
                    {
                        this.Entity.VesselPositionId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselPositionId);
                }
            }
        }

        public int DeliveryAddressCount
        {
            get
            {
                // Falls back to 0 when no entity is wrapped, so a reading of 0 alone does not show
                // whether an entity is present.
                return this.Entity != null ? this.Entity.DeliveryAddressCount : 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Boxed integer comparison: setting 3 over 3 skips the write and dirty marking
                    // but still raises change for DeliveryAddressCount.
                    if (!object.Equals(this.Entity.DeliveryAddressCount, value))
                    {
                        this.Entity.DeliveryAddressCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DeliveryAddressCount);
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public VesselAgentViewModel(VesselAgent entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, against true in the overload that creates its
        /// own VesselAgent. Unlike the accommodation view model, nothing runs after base
        /// construction.
        /// </summary>
        public VesselAgentViewModel(VesselAgent entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public VesselAgentViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new VesselAgent to wrap and passes true as the third base argument.
        /// </summary>
        public VesselAgentViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselAgent(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base constructor. While Entity is null, the getters return
        /// defaults and the setters do nothing.
        /// </summary>
        public VesselAgentViewModel()
            : base()
        {
        }

        #endregion
    }
}

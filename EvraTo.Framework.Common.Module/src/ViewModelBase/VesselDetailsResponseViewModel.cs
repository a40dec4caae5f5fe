/*
 * Two entity wrappers for vessel data, VesselDetailsResponseViewModel over VesselDetailsResponse
 * and VesselInsuranceDetailsRequestViewModel over VesselInsuranceDetailsRequest. Every property
 * reads through to Entity and gives null when there is none. Its setter ignores writes while
 * Entity is null. Otherwise the setter writes the field and calls AddConditionalIsDirty only when
 * object.Equals sees a difference, then raises PropertyChanged on every set, repeats included.
 * Neither class adds validation or save logic of its own.
 */
using System;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state beyond the wrapped entity. The properties are independent, and setting one
    /// never updates another.
    /// </summary>
    public class VesselDetailsResponseViewModel : BaseEntityWrapper<VesselDetailsResponse>
    {
        /// <summary>
        /// Passes false as the third base argument and forwards isStartMarkingDirty, so the caller
        /// chooses whether change tracking starts at once.
        /// </summary>
        public VesselDetailsResponseViewModel(VesselDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shorthand that starts marking dirty straight away.
        /// </summary>
        public VesselDetailsResponseViewModel(VesselDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Public Properties

        public string VesId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // String equality is ordinal and case-sensitive: "A" over "A" is no change,
                    // while "a" over "A" writes and dirties.
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        base.AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound views refresh on every
                    // assignment.
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string VesselStatus
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselStatus : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselStatus, value))
                    {
                        this.Entity.VesselStatus = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselStatus);
                }
            }
        }

        /// <summary>
        /// ClientId and ClientName are separate fields, and changing the id leaves the name as it
        /// was.
        /// </summary>
        public string ClientId
        {
            get
            {
                return this.Entity != null ? this.Entity.ClientId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientId, value))
                    {
                        this.Entity.ClientId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientId);
                }
            }
        }

        public string ClientName
        {
            get
            {
                return this.Entity != null ? this.Entity.ClientName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientName, value))
                    {
                        this.Entity.ClientName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientName);
                }
            }
        }

        public string ClientAddr
        {
            get
            {
                return this.Entity != null ? this.Entity.ClientAddr : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientAddr, value))
                    {
                        this.Entity.ClientAddr = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientAddr);
                }
            }
        }

        public string ClientCountryId
        {
            get
            {
                return this.Entity != null ? this.Entity.ClientCountryId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientCountryId, value))
                    {
                        this.Entity.ClientCountryId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientCountryId);
                }
            }
        }

        #endregion Public Properties
    }

    /// <summary>
    /// Exposes only the vessel name and client fields of VesselInsuranceDetailsRequest.
    /// </summary>
    public class VesselInsuranceDetailsRequestViewModel : BaseEntityWrapper<VesselInsuranceDetailsRequest>
    {
        /// <summary>
        /// Leaves the entity to the base class's parameterless constructor. If Entity stays null,
        /// every property here reads null and drops writes.
        /// </summary>
        public VesselInsuranceDetailsRequestViewModel()
        {
        }

        /// <summary>
        /// Uses the same base argument pattern as VesselDetailsResponseViewModel, but has no
        /// overload that defaults isStartMarkingDirty.
        /// </summary>
        public VesselInsuranceDetailsRequestViewModel(VesselInsuranceDetailsRequest entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region Public Properties
        //Start Vessel Insurance Details Section
        public string VesselName
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Client is a single string on this request, unlike the separate client id and name on
        /// VesselDetailsResponse.
        /// </summary>
        public string Client
        {
            get
            {
                return this.Entity != null ? this.Entity.Client : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Client, value))
                    {
                        this.Entity.Client = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Client);
                }
            }
        }



        #endregion Public Properties
    }
}

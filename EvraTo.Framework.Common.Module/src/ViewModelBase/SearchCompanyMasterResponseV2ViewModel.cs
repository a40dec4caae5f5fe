/*
 * Exposes a SearchCompanyMasterResponseV2 entity as a bindable view model. Each writable property
 * forwards to the same-named entity field. Reads give null, or DateTime.MinValue for the vetting
 * request date, when no entity is wrapped, and writes are then dropped. A write that changes a
 * value calls AddConditionalIsDirty, and PropertyChanged is raised for every write once an entity
 * exists. Two read-only properties are recomputed on every read: a comma-separated list of company
 * types and a vetting KPI mapped from the status short code.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using EvraTo.Contracts.Custom.Purchasing;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Each property reads the entity live instead of keeping a copy, so a change made on the
    /// entity directly shows up on the next read, although no notification is sent for it.
    /// </summary>
    public class SearchCompanyMasterResponseV2ViewModel : BaseEntityWrapper<SearchCompanyMasterResponseV2>
    {
        #region Private fields

        private bool _isSelected;

        #endregion Private fields

        #region Public properites

        /// <summary>
        /// Gets or sets the Company Id.
        /// </summary>
        public string CompanyId
        {
            get
            {
                // Returns null when no entity is wrapped. The same holds for every string property
                // in this class.
                return Entity?.CompanyId;
            }

            set
            {
                // The write is applied only when an entity exists. AddConditionalIsDirty runs only
                // when object.Equals sees a difference, and the notification below is sent even
                // when the value is unchanged.
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the company name.
        /// </summary>
        public string CompanyName
        {
            get
            {
                // Plain passthrough; no trimming or validation is applied on either read or write.
                return Entity?.CompanyName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanyName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        public string Address
        {
            get
            {
                return Entity?.Address;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Address);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Town.
        /// </summary>
        public string Town
        {
            get
            {
                return Entity?.Town;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Town);
                }
            }
        }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public string State
        {
            get
            {
                return Entity?.State;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.State, value))
                    {
                        Entity.State = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.State);
                }
            }
        }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        public string Country
        {
            get
            {
                return Entity?.Country;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Country);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the company email.
        /// </summary>
        public string CompanyEmail
        {
            get
            {
                return Entity?.CompanyEmail;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyEmail, value))
                    {
                        Entity.CompanyEmail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanyEmail);
                }
            }
        }

        /// <summary>
        /// Gets or sets the company telephone.
        /// </summary>
        public string CompanyTelephone
        {
            get
            {
                return Entity?.CompanyTelephone;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyTelephone, value))
                    {
                        Entity.CompanyTelephone = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanyTelephone);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vetting status.
        /// </summary>
        public string VettingStatus
        {
            get
            {
                // Held apart from VettingStatusShortCode; only the short code feeds
                // VettingStatusKPI, so this text can disagree with the KPI without any effect
                // here.
                return Entity?.VettingStatus;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VettingStatus, value))
                    {
                        Entity.VettingStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VettingStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vetting request date.
        /// </summary>
        /// <value>
        /// The vetting request date.
        /// </value>
        public DateTime VettingRequestDate
        {
            get
            {
                // DateTime is a value type, so a missing entity reads as DateTime.MinValue rather
                // than null, and a binding shows that minimum date.
                return Entity != null ? Entity.VettingRequestDate : DateTime.MinValue;
            }

            set
            {
                if (Entity != null)
                {
                    // Equals boxes both DateTime values and compares them, so writing an identical
                    // value counts as unchanged and skips AddConditionalIsDirty.
                    if (!Equals(Entity.VettingRequestDate, value))
                    {
                        Entity.VettingRequestDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VettingRequestDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vetting requested by.
        /// </summary>
        public string VettingRequestedBy
        {
            get
            {
                return Entity?.VettingRequestedBy;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VettingRequestedBy, value))
                    {
                        Entity.VettingRequestedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VettingRequestedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vetting request type.
        /// </summary>
        public string VettingRequestType
        {
            get
            {
                return Entity?.VettingRequestType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VettingRequestType, value))
                    {
                        Entity.VettingRequestType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VettingRequestType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vetting request service.
        /// </summary>
        public string VettingRequestService
        {
            get
            {
                return Entity?.VettingRequestService;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VettingRequestService, value))
                    {
                        Entity.VettingRequestService = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VettingRequestService);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vetting status short code.
        /// </summary>
        public string VettingStatusShortCode
        {
            get
            {
                // This code is the only input to VettingStatusKPI.
                return Entity?.VettingStatusShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VettingStatusShortCode, value))
                    {
                        Entity.VettingStatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    // Only this property's name is raised, so a binding on VettingStatusKPI is not
                    // told by this code that its value may have changed.
                    RaisePropertyChanged(() => this.VettingStatusShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vetting request can clos remarks.
        /// </summary>
        public string VettingRequestCanClosRemarks
        {
            get
            {
                return Entity?.VettingRequestCanClosRemarks;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VettingRequestCanClosRemarks, value))
                    {
                        Entity.VettingRequestCanClosRemarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VettingRequestCanClosRemarks);
                }
            }
        }

        /// <summary>
        /// Gets or sets the auxilary code.
        /// </summary>
        public string AuxilaryCode
        {
            get
            {
                return Entity?.AuxilaryCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxilaryCode, value))
                    {
                        Entity.AuxilaryCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AuxilaryCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the alternate code.
        /// </summary>
        public string AlternateCode
        {
            get
            {
                return Entity?.AlternateCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternateCode, value))
                    {
                        Entity.AlternateCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AlternateCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the port names.
        /// </summary>
        public string PortNames
        {
            get
            {
                // Kept as a single string; nothing in this class splits or parses it.
                return Entity?.PortNames;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortNames, value))
                    {
                        Entity.PortNames = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PortNames);
                }
            }
        }

        /// <summary>
        /// Gets the company type assigned.
        /// </summary>
        public string CompanyTypeAssigned
        {
            get
            {
                // The identity Select adds nothing to the join. Types "A" and "B" give "A, B", and
                // an empty collection gives an empty string. No PropertyChanged is raised for this
                // property by the code here.
                return string.Join(", ", Entity.CompanyTypes.Select(p => p));
            }
        }

        /// <summary>
        /// Gets the vetting status KPI.
        /// </summary>
        public VettingStatusKPI VettingStatusKPI
        {
            get
            {
                // A null, empty or whitespace code skips parsing and falls through to the
                // Requested default at the end.
                if (!string.IsNullOrWhiteSpace(this.VettingStatusShortCode))
                {
                    // EnumsHelper.GetEnumById turns the short code into a VettingStatusEnum
                    // member; the matching rules it uses are defined in that helper.
                    var requestStatus = EnumsHelper.GetEnumById<VettingStatusEnum>(this.VettingStatusShortCode);

                    // Each of the seven listed statuses maps to the KPI value of the same name.
                    // For example, a code that resolves to PendingSignOff yields
                    // VettingStatusKPI.PendingSignOff.
                    switch (requestStatus)
                    {
                        case VettingStatusEnum.Requested:
                            return VettingStatusKPI.Requested;
                        case VettingStatusEnum.ReadyForVetting:
                            return VettingStatusKPI.ReadyForVetting;
                        case VettingStatusEnum.VettingInProgress:
                            return VettingStatusKPI.VettingInProgress;
                        case VettingStatusEnum.PendingSignOff:
                            return VettingStatusKPI.PendingSignOff;
                        case VettingStatusEnum.Approved:
                            return VettingStatusKPI.Approved;
                        case VettingStatusEnum.Rejected:
                            return VettingStatusKPI.Rejected;
                        case VettingStatusEnum.Cancelled:
                            return VettingStatusKPI.Cancelled;
                        default:
                            // Any other result of the lookup leaves the switch and is reported as
                            // Requested by the next line.
                            break;
                    }
                    return VettingStatusKPI.Requested;
                }

                // The blank-code case also reads as Requested, so the KPI never comes back empty.
                // A caller cannot use this property to tell a missing code from a genuine
                // Requested status.
                return VettingStatusKPI.Requested;
            }
        }
        #endregion Public properites
    }
}

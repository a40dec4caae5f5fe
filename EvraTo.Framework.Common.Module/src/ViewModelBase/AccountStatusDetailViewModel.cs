/*
 * Exposes an AccountStatusDetail entity for binding: the vessel, a date range, the account
 * currency, the account type and status as identifiers and descriptions, OahId, and whether the
 * account is open. Each property reads from Entity and writes back into it. Setters share one
 * pattern: ignore the value while Entity is null, compare with object.Equals, write and call
 * AddConditionalIsDirty only on a difference, then raise PropertyChanged. Nothing here ties
 * FromDate to ToDate or an Id to its Description, so each field changes independently of the
 * others.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Messages;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.CrewOnBoard;

    /// <summary>
    /// This class represents the AccountStatusDetail custom view model.
    /// </summary>
    public class AccountStatusDetailViewModel : BaseEntityWrapper<AccountStatusDetail>
    {
        #region Properties

        /// <summary>
        /// Returns null when no Entity is wrapped. A value set at that time is discarded without
        /// any PropertyChanged, so assignments must happen after the entity is in place.
        /// </summary>
        public string VesselId
        {
            get => this.Entity != null ? this.Entity.VesselId : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Reads as DateTime.MinValue without an Entity. FromDate and ToDate are set separately, so
        /// a view assigning both raises two notifications and can pass through a moment where
        /// FromDate is later than ToDate.
        /// </summary>
        public DateTime FromDate
        {
            get => this.Entity != null ? this.Entity.FromDate : default;
            set
            {
                if (this.Entity != null)
                {
                    // DateTime comparison uses ticks and ignores Kind, so the same instant tagged
                    // with a different Kind is treated as unchanged and not written.
                    if (!object.Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        public DateTime ToDate
        {
            get => this.Entity != null ? this.Entity.ToDate : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        public string AccountCurrency
        {
            get => this.Entity != null ? this.Entity.AccountCurrency : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCurrency, value))
                    {
                        this.Entity.AccountCurrency = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountCurrency);
                }
            }
        }

        public string AccountStatusId
        {
            get => this.Entity != null ? this.Entity.AccountStatusId : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountStatusId, value))
                    {
                        this.Entity.AccountStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountStatusId);
                }
            }
        }

        /// <summary>
        /// Nullable, so null is a valid stored status. object.Equals on two nulls returns true, so
        /// setting null over null only notifies. Setting null over a value writes null and marks
        /// the entity dirty.
        /// </summary>
        public OBAccountStatus? AccountStatus
        {
            get => this.Entity != null ? this.Entity.AccountStatus : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountStatus, value))
                    {
                        this.Entity.AccountStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountStatus);
                }
            }
        }

        /// <summary>
        /// Not nullable, so without an Entity it reads as default(OBAccountType), the zero value of
        /// the enum, rather than null.
        /// </summary>
        public OBAccountType AccountType
        {
            get => this.Entity != null ? this.Entity.AccountType : default;
            set
            {
                if (this.Entity != null)
                {
                    // Boxed enum values compare by type and value, so assigning the current member
                    // changes nothing apart from raising the notification.
                    if (!object.Equals(this.Entity.AccountType, value))
                    {
                        this.Entity.AccountType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountType);
                }
            }
        }

        public string OahId
        {
            get => this.Entity != null ? this.Entity.OahId : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OahId, value))
                    {
                        this.Entity.OahId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OahId);
                }
            }
        }

        /// <summary>
        /// Holds three states: true, false and null. With no Entity the getter also yields null, so
        /// null alone does not tell a caller whether an entity is present.
        /// </summary>
        public bool? IsAccountOpen
        {
            get => this.Entity != null ? this.Entity.IsAccountOpen : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAccountOpen, value))
                    {
                        this.Entity.IsAccountOpen = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsAccountOpen);
                }
            }
        }

        public string AccountStatusDescription
        {
            get => this.Entity != null ? this.Entity.AccountStatusDescription : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountStatusDescription, value))
                    {
                        this.Entity.AccountStatusDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountStatusDescription);
                }
            }
        }

        /// <summary>
        /// AccountTypeId, AccountTypeDescription and AccountType are separate fields, so changing
        /// one leaves the others exactly as they were.
        /// </summary>
        public string AccountTypeId
        {
            get => this.Entity != null ? this.Entity.AccountTypeId : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountTypeId, value))
                    {
                        this.Entity.AccountTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountTypeId);
                }
            }
        }

        public string AccountTypeDescription
        {
            get => this.Entity != null ? this.Entity.AccountTypeDescription : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountTypeDescription, value))
                    {
                        this.Entity.AccountTypeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountTypeDescription);
                }
            }
        }

        private bool _isSetupNotDone;

        #endregion Properties
    }

}

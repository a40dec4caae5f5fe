/*
 * Wraps a VesselAccountSetupResponse entity for editing an onboard vessel account. Each property
 * reads from the wrapped entity and writes straight back to it. Each property falls back to the
 * type's default when no entity is present. The constructor always starts from a new entity,
 * flagged as new, with validation on property change. It then computes once whether the opening
 * balance is editable and registers the single opening-balance validation.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Utilities;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.CrewOnBoard;

namespace EvraTo.Framework.Common.Module.ViewModel.OnboardCrewing
{
    public class VesselAccountSetupResponseViewModel : BaseEntityWrapper<VesselAccountSetupResponse>
    {
        #region Properties

        /// <summary>
        /// All setters below follow the same pattern. With no entity the assignment is silently
        /// ignored. Otherwise the entity value is replaced and marked dirty only if it differs.
        /// </summary>
        public string OahId
        {
            get { return this.Entity != null ? this.Entity.OahId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    // The comparison uses object.Equals, so setting the same string again, or an
                    // equal value, skips the dirty mark.
                    if (!object.Equals(this.Entity.OahId, value))
                    {
                        this.Entity.OahId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised whenever an entity exists, even when the value
                    // was unchanged and not written.
                    RaisePropertyChanged(() => OahId);
                }
            }
        }

        public string VesselId
        {
            get { return this.Entity != null ? this.Entity.VesselId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// For example, assigning the date already held leaves the entity unchanged and marks
        /// nothing dirty, yet still notifies.
        /// </summary>
        public DateTime TransactionMonth
        {
            get { return this.Entity != null ? this.Entity.TransactionMonth : default(DateTime); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TransactionMonth, value))
                    {
                        this.Entity.TransactionMonth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionMonth);
                }
            }
        }

        public string AccountTypeId
        {
            get { return this.Entity != null ? this.Entity.AccountTypeId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountTypeId, value))
                    {
                        this.Entity.AccountTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountTypeId);
                }
            }
        }

        /// <summary>
        /// The enum getter returns the enum's default value when there is no entity.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountType AccountType
        {
            get { return this.Entity != null ? this.Entity.AccountType : default(EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountType); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountType, value))
                    {
                        this.Entity.AccountType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountType);
                }
            }
        }

        public string CurId
        {
            get { return this.Entity != null ? this.Entity.CurId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurId, value))
                    {
                        this.Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        public string AccountStatusId
        {
            get { return this.Entity != null ? this.Entity.AccountStatusId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountStatusId, value))
                    {
                        this.Entity.AccountStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountStatusId);
                }
            }
        }

        /// <summary>
        /// This status is nullable, so null is a valid stored value and compares equal to an
        /// existing null without marking dirty.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus? AccountStatus
        {
            get { return this.Entity != null ? this.Entity.AccountStatus : default(EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountStatus, value))
                    {
                        this.Entity.AccountStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountStatus);
                }
            }
        }

        /// <summary>
        /// This nullable balance drives both CanEditOpeningBal and the validation below.
        /// </summary>
        public decimal? OpeningBalance
        {
            get { return this.Entity != null ? this.Entity.OpeningBalance : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OpeningBalance, value))
                    {
                        this.Entity.OpeningBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpeningBalance);
                }
            }
        }

        public string AccountStatusDescription
        {
            get { return this.Entity != null ? this.Entity.AccountStatusDescription : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountStatusDescription, value))
                    {
                        this.Entity.AccountStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountStatusDescription);
                }
            }
        }

        public string AccountTypeDescription
        {
            get { return this.Entity != null ? this.Entity.AccountTypeDescription : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountTypeDescription, value))
                    {
                        this.Entity.AccountTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountTypeDescription);
                }
            }
        }

        #endregion
        /// <summary>
        /// A fresh VesselAccountSetupResponse is always created, so Entity is not null when
        /// OnInitialised runs. isStartMarkingDirty is passed through to the base unchanged.
        /// </summary>
        public VesselAccountSetupResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselAccountSetupResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }
        #region Methods

        private void OnInitialised()
        {
            // This is evaluated once at construction: editing is allowed only if the new entity
            // starts without an opening balance. Later changes to OpeningBalance do not update it.
            CanEditOpeningBal = !this.OpeningBalance.HasValue;
            CreateValidations();
        }

        #endregion

        #region Variables

        bool _canEditOpeningBal;

        #endregion

        #region Properties

        public bool CanEditOpeningBal
        {
            get { return _canEditOpeningBal; }
            set { Set(() => CanEditOpeningBal, ref _canEditOpeningBal, value); }
        }

        #endregion

        #region Methods

        private void CreateValidations()
        {
            // The rule returns an empty string, meaning valid, when the balance has a value, and
            // the error message when it is null.
            this.AddPropertyValidation(() => OpeningBalance, () => (this.OpeningBalance.HasValue && this.OpeningBalance.HasValue) ? string.Empty : "Opening balance cannont be blank.");
        }

        #endregion
    }
}

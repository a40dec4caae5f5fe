using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a crew union agreement for editing. It registers blank-field and date-order rules and
    /// saves through the vessel service.
    /// </summary>
    public class VesselAgreementUnionAndSubscriptionViewModel : BaseEntityWrapper<VesselAgreementUnionAndSubscription>
    {
        #region Properties
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VitId
        {
            get
            {
                return Entity != null ? Entity.VitId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VitId, value))
                    {
                        Entity.VitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VitId);
                }
            }
        }

        public string WatId
        {
            get
            {
                return Entity != null ? Entity.WatId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WatId, value))
                    {
                        Entity.WatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WatId);
                }
            }
        }

        public string AgreementTypeDescription
        {
            get
            {
                return Entity != null ? Entity.AgreementTypeDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AgreementTypeDescription, value))
                    {
                        Entity.AgreementTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgreementTypeDescription);
                }
            }
        }

        public string AgreementNumber
        {
            get
            {
                return Entity != null ? Entity.AgreementNumber : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AgreementNumber, value))
                    {
                        Entity.AgreementNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgreementNumber);
                }
            }
        }

        public DateTime? AgreementStartDate
        {
            get
            {
                return Entity != null ? Entity.AgreementStartDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime? equality compares the full value including time of day, so
                    // changing only the time still marks the record dirty.
                    if (!Equals(Entity.AgreementStartDate, value))
                    {
                        Entity.AgreementStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgreementStartDate);
                }
            }
        }

        public DateTime? AgreementEndDate
        {
            get
            {
                return Entity != null ? Entity.AgreementEndDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AgreementEndDate, value))
                    {
                        Entity.AgreementEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgreementEndDate);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Toggling IsDeleted goes through the same dirty tracking as any other field.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion

        #region Constructor

        public VesselAgreementUnionAndSubscriptionViewModel(VesselAgreementUnionAndSubscription entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselAgreementUnionAndSubscriptionViewModel(VesselAgreementUnionAndSubscription entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        public VesselAgreementUnionAndSubscriptionViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        public VesselAgreementUnionAndSubscriptionViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselAgreementUnionAndSubscription(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so no validation rule is registered on this path.
        /// </summary>
        public VesselAgreementUnionAndSubscriptionViewModel()
            : base()
        {
        }

        #endregion

        #region Overriden methods
        private void OnInitialised()
        {
            this.AddValidations();
        }
        /// <summary>
        /// Passes the entity and the caller's token straight to the service. The false argument is
        /// the same on every save.
        /// </summary>
        protected override Task<UpdateResponse<VesselAgreementUnionAndSubscription>> ExecuteSave(VesselAgreementUnionAndSubscription entity, System.Threading.CancellationToken token)
        {
            return this.VMService.DataService.VesselServiceCoreAPI.SaveVesselAgreement(entity, false, token);
        }

        /// <summary>
        /// Fixed text; the entity argument is not used, in either this message or the save message.
        /// </summary>
        protected override string GetSuccessCreateMessage(VesselAgreementUnionAndSubscription entity)
        {
            return "Crew union created successfully.";
        }
        protected override string GetSuccessSaveMessage(VesselAgreementUnionAndSubscription entity)
        {
            return "Crew union updated successfully.";
        }
        #endregion
        #region validation

        private void AddValidations()
        {
            // IsNullOrWhiteSpace counts null, empty and whitespace-only text as blank.
            this.AddPropertyValidation(() => AgreementTypeDescription, () => string.IsNullOrWhiteSpace(AgreementTypeDescription) ? "Type cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => AgreementNumber, () => string.IsNullOrWhiteSpace(AgreementNumber) ? "Card number cannot be blank." : string.Empty);
            // Only presence is checked here. The start/end order is enforced on the end date, so
            // an order error appears on that field and not on this one.
            this.AddPropertyValidation(() => AgreementStartDate, () => !AgreementStartDate.HasValue ? "Issue date cannot be blank." : string.Empty);
            // A blank end date is reported before the order check. The order check runs only when
            // both dates exist and rejects only a strictly later start. Equal start and end pass,
            // and an end one day before the start fails. Time of day counts too, so a start at
            // 14:00 and an end at 09:00 on the same day also fails.
            this.AddPropertyValidation(() => AgreementEndDate, () => !AgreementEndDate.HasValue ? "End date cannot be blank." :
                (AgreementStartDate.HasValue && AgreementStartDate.Value>AgreementEndDate.Value) ? "End date cannot be less than start date." : string.Empty);

        }

        #endregion
    }
}

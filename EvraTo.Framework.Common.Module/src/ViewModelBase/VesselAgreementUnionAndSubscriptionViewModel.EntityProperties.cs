/*
 * Exposes the fields of a crew union agreement record as bindable properties that read through to
 * the wrapped entity. Each setter ignores the assignment while no entity is wrapped. Otherwise it
 * writes the entity and calls AddConditionalIsDirty only when object.Equals reports a difference,
 * then raises PropertyChanged either way. The two-argument constructors default
 * isStartMarkingDirty to true and chain to the three-argument ones, which call the base and then
 * OnInitialised to register rules through AddValidations. The parameterless constructor skips that
 * step, and the two message overrides return fixed text for create and save.
 */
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
    public partial class VesselAgreementUnionAndSubscriptionViewModel : BaseEntityWrapper<VesselAgreementUnionAndSubscription>
    {
        #region Properties
        public string VesselId
        {
            get
            {
                // With no entity the getter yields null instead of dereferencing a null Entity and
                // throwing.
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two strings compares them ordinally, so "abc" and "ABC"
                    // count as different and the record is marked dirty.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised after the comparison, so bound controls refresh even when the same
                    // value is assigned again.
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

        public bool IsDeleted
        {
            get
            {
                // Without an entity this reads false, so an unwrapped view model never appears
                // deleted.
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

        /// <summary>
        /// Wraps an existing entity and turns on dirty tracking from the start by passing true on.
        /// </summary>
        public VesselAgreementUnionAndSubscriptionViewModel(VesselAgreementUnionAndSubscription entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the new-entity constructor passes true.
        /// </summary>
        public VesselAgreementUnionAndSubscriptionViewModel(VesselAgreementUnionAndSubscription entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has finished, so the rules are registered before any
            // caller can edit the properties.
            this.OnInitialised();
        }

        public VesselAgreementUnionAndSubscriptionViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Hands the base a newly constructed entity, so the setters have something to write to
        /// instead of being skipped.
        /// </summary>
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
            // Registers four rules: blank type, blank card number, blank issue date, and an end
            // date that is missing or earlier than the start date.
            this.AddValidations();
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

        #endregion
    }
}

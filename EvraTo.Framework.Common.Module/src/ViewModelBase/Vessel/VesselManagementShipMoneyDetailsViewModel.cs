/*
 * Exposes the bank and account fields of a VesselManagementShipMoneyDetails entity as bindable
 * strings. Each property delegates to Entity. The getter yields null when there is no entity. The
 * setter writes through, calls AddConditionalIsDirty only on a real change, and then raises change
 * notification whether or not the value differed. The constructors either wrap a supplied entity
 * or create a new empty one, and none of their bodies runs any further initialisation.
 */
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    public class VesselManagementShipMoneyDetailsViewModel : BaseEntityWrapper<VesselManagementShipMoneyDetails>
    {
        #region Properties
        public string BankId
        {
            // Null-safe read: while Entity is null every field reports null instead of throwing.
            get { return Entity == null ? null : Entity.BankId; }
            set
            {
                if (Entity != null)
                {
                    // Dirty tracking is skipped for unchanged values. Assigning the same bank id
                    // twice calls AddConditionalIsDirty only for the first, differing assignment.
                    if (!Equals(Entity.BankId, value))
                    {
                        Entity.BankId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so every assignment made while an
                    // entity exists produces a notification.
                    RaisePropertyChanged(() => this.BankId);
                }
            }
        }
        /// <summary>
        /// Held apart from BankId; changing either setter leaves the other field as it was.
        /// </summary>
        public string BankName
        {
            get { return Entity == null ? null : Entity.BankName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankName, value))
                    {
                        Entity.BankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BankName);
                }
            }
        }
        public string Segment
        {
            get { return Entity == null ? null : Entity.Segment; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Segment, value))
                    {
                        Entity.Segment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Segment);
                }
            }
        }
        public string DistributionAccount
        {
            get { return Entity == null ? null : Entity.DistributionAccount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DistributionAccount, value))
                    {
                        Entity.DistributionAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DistributionAccount);
                }
            }
        }
        /// <summary>
        /// The USD and EUR company ids are separate entity fields; setting one never touches the
        /// other.
        /// </summary>
        public string CompanyIdUSD
        {
            get { return Entity == null ? null : Entity.CompanyIdUSD; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyIdUSD, value))
                    {
                        Entity.CompanyIdUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyIdUSD);
                }
            }
        }
        public string CompanyIdEUR
        {
            get { return Entity == null ? null : Entity.CompanyIdEUR; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyIdEUR, value))
                    {
                        Entity.CompanyIdEUR = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyIdEUR);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public VesselManagementShipMoneyDetailsViewModel(VesselManagementShipMoneyDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Passes false as the third base argument, where the new-entity constructor passes true;
        /// there is no further setup.
        /// </summary>
        public VesselManagementShipMoneyDetailsViewModel(VesselManagementShipMoneyDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public VesselManagementShipMoneyDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Creates and wraps a new, empty VesselManagementShipMoneyDetails.
        /// </summary>
        public VesselManagementShipMoneyDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselManagementShipMoneyDetails(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Relies entirely on the base parameterless constructor.
        /// </summary>
        public VesselManagementShipMoneyDetailsViewModel()
            : base()
        {
        }
        #endregion
    }
}

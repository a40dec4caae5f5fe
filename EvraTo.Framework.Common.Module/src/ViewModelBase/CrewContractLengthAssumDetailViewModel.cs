/*
 * Exposes one crew contract length assumption detail for binding, each property mapping the field
 * of the same name on the wrapped CrewContractLengthAssumDetail entity. Getters return null when
 * no entity is wrapped, and setters then do nothing, not even notify. Otherwise a setter writes
 * the value, calls AddConditionalIsDirty only when Equals reports a change, and raises the change
 * notification in every case. The class declares no constructor, calculation or validation of its
 * own.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewContractLengthAssumDetailViewModel : BaseEntityWrapper<CrewContractLengthAssumDetail>
    {
        #region Binding Properties
        /// <summary>
        /// String values are compared with Equals, which is ordinal and case-sensitive for strings,
        /// so a change in letter case alone counts as a change and marks the entity dirty.
        /// </summary>
        public string HeaderId
        {
            get
            {
                return Entity?.HeaderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HeaderId, value))
                    {
                        Entity.HeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderId);
                }
            }
        }
        public string RankCategoryId
        {
            get
            {
                return Entity?.RankCategoryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankCategoryId, value))
                    {
                        Entity.RankCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryId);
                }
            }
        }
        public string SubVesselId
        {
            get
            {
                return Entity?.SubVesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubVesselId, value))
                    {
                        Entity.SubVesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubVesselId);
                }
            }
        }
        public string NationalityId
        {
            get
            {
                return Entity?.NationalityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }
        /// <summary>
        /// A nullable length: assigning null over a number, or a number over null, counts as a
        /// change, while assigning the same number again only raises notification.
        /// </summary>
        public int? ContractLength
        {
            get
            {
                return Entity?.ContractLength;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }
        /// <summary>
        /// Same pattern as the other ids; without an entity the assigned value is dropped silently.
        /// </summary>
        public string ContractLengthDetId
        {
            get
            {
                return Entity?.ContractLengthDetId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLengthDetId, value))
                    {
                        Entity.ContractLengthDetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthDetId);
                }
            }
        }
        #endregion
    }
}

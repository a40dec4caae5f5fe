/*
 * Exposes an UnrecordedAssetsRequest to the view through bindable properties for voucher,
 * supplier, account, text, GltId and the fetch-excluded flag. Every getter returns the entity's
 * value, or null when no entity is wrapped. Every setter updates the entity only on a real change
 * and adds a dirty mark for that change. It raises PropertyChanged while an entity exists.
 */
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UnrecordedAssetsRequestViewModel : BaseEntityWrapper<UnrecordedAssetsRequest>
    {
        #region PUBLIC PROPERTIES

        public string VoucherId
        {
            get => Entity?.VoucherId;
            set
            {
                if (Entity != null)
                {
                    // Strings compare ordinally and case-sensitively, so changing "v1" to "V1"
                    // marks the wrapper dirty, while re-entering "v1" only re-raises
                    // PropertyChanged.
                    if (!Equals(Entity.VoucherId, value))
                    {
                        Entity.VoucherId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherId);
                }
            }
        }
        public string Supplier
        {
            get => Entity?.Supplier;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Supplier, value))
                    {
                        Entity.Supplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Supplier);
                }
            }
        }
        public string AccountId
        {
            get => Entity?.AccountId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }
        public string AccountDescription
        {
            get => Entity?.AccountDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountDescription);
                }
            }
        }
        public string Text
        {
            get => Entity?.Text;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Text, value))
                    {
                        Entity.Text = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Text);
                }
            }
        }

        /// <summary>
        /// GltId follows the same pattern: a set while Entity is null neither stores the value nor
        /// notifies.
        /// </summary>
        public string GltId
        {
            get => Entity?.GltId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltId, value))
                    {
                        Entity.GltId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltId);
                }
            }
        }

        /// <summary>
        /// Unlike the plain bool properties in the sibling wrappers, this one is nullable. The
        /// getter returns null both when no entity is wrapped and when the entity's flag is unset.
        /// </summary>
        public bool? IsFetchExcludedAsset
        {
            get => Entity?.IsFetchExcludedAsset;
            set
            {
                if (Entity != null)
                {
                    // Null, false and true are three distinct values here, so moving from null to
                    // false marks the wrapper dirty.
                    if (!Equals(Entity.IsFetchExcludedAsset, value))
                    {
                        Entity.IsFetchExcludedAsset = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFetchExcludedAsset);
                }
            }
        }
        #endregion
    }
}

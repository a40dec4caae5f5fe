/*
 * Wraps a ClientChartDetailResponse entity, exposing its identifiers, account number, description,
 * parent, level, mapped account count and rebuild flag as bindable properties. Every setter
 * ignores writes while Entity is null. Otherwise it stores a changed value, calls
 * AddConditionalIsDirty, and then raises PropertyChanged for the property whether or not the value
 * changed. Getters fall back to null, 0 or false when no entity is wrapped.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ClientChartDetailResponseViewModel : BaseEntityWrapper<ClientChartDetailResponse>
    {
        #region Properties

        /// <summary>
        /// The null-conditional read yields null when no entity is wrapped.
        /// </summary>
        public string ClhId
        {
            get { return Entity?.ClhId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the two strings by value and treats two nulls as
                    // equal, so only a real change reaches AddConditionalIsDirty.
                    if (!Equals(Entity.ClhId, value))
                    {
                        Entity.ClhId = value;
                        AddConditionalIsDirty();
                    }
                    // Fires on every write while an entity is present, including writes of an
                    // unchanged value.
                    RaisePropertyChanged(() => ClhId);
                }
            }
        }

        public string CldId
        {
            get { return Entity?.CldId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CldId, value))
                    {
                        Entity.CldId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CldId);
                }
            }
        }

        public string AccountNumber
        {
            get { return Entity?.AccountNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountNumber, value))
                    {
                        Entity.AccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountNumber);
                }
            }
        }

        public string Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Comparison is by exact text, so "A" and "a" count as different and trigger the dirty
        /// call.
        /// </summary>
        public string CldParent
        {
            get { return Entity?.CldParent; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CldParent, value))
                    {
                        Entity.CldParent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CldParent);
                }
            }
        }

        /// <summary>
        /// Nullable, so a missing entity and a null level cannot be told apart through this getter.
        /// </summary>
        public int? CldLevel
        {
            get { return Entity?.CldLevel; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CldLevel, value))
                    {
                        Entity.CldLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CldLevel);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so the getter returns 0 when there is no entity, which reads the same as a
        /// real count of zero.
        /// </summary>
        public int MappedAccountCount
        {
            get { return Entity != null ? Entity.MappedAccountCount : 0; }
            set
            {
                if (Entity != null)
                {
                    // The int values are boxed for comparison, so setting 5 over 5 skips the dirty
                    // call while setting 5 over 4 makes it.
                    if (!Equals(Entity.MappedAccountCount, value))
                    {
                        Entity.MappedAccountCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedAccountCount);
                }
            }
        }

        /// <summary>
        /// Reports false when no entity is wrapped, the same as a cleared flag.
        /// </summary>
        public bool IsRebuildTreeRequired
        {
            get { return Entity != null ? Entity.IsRebuildTreeRequired : false; }
            set
            {
                if (Entity != null)
                {
                    // Flipping false to true stores the value and makes the dirty call, while
                    // writing true over true only re-notifies.
                    if (!Equals(Entity.IsRebuildTreeRequired, value))
                    {
                        Entity.IsRebuildTreeRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRebuildTreeRequired);
                }
            }
        }

        #endregion
    }
}

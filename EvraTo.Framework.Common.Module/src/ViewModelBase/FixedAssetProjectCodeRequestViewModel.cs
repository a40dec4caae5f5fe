/*
 * Wraps a FixedAssetProjectCodeRequest for binding with three string and two bool pass-through
 * properties. Without an Entity, strings read as null, flags read as false, and writes are
 * discarded without notification. With an Entity, a value that differs is written and
 * AddConditionalIsDirty is called. RaisePropertyChanged is raised for each write, including writes
 * that change nothing.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FixedAssetProjectCodeRequestViewModel : BaseEntityWrapper<FixedAssetProjectCodeRequest>
    {
        public string CoyId
        {
            get
            {
                return Entity != null ? Entity.CoyId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal, so "AB" replacing "ab" is a change and is stored.
                    if (Entity.CoyId != value)
                    {
                        Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string ShortCode
        {
            get
            {
                return Entity != null ? Entity.ShortCode : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The short code is not trimmed or validated; once it differs, it is stored
                    // exactly as given.
                    if (Entity.ShortCode != value)
                    {
                        Entity.ShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortCode);
                }
            }
        }
        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.Description != value)
                    {
                        Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public bool Active
        {
            get
            {
                // Reads false for a missing Entity, which can't be told apart here from an entity
                // whose Active is false.
                return Entity != null ? Entity.Active : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Setting the current value skips the write and the dirty call; only the
                    // notification below runs.
                    if (Entity.Active != value)
                    {
                        Entity.Active = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Active);
                }
            }
        }
        /// <summary>
        /// Independent of Active; no code here links the two flags.
        /// </summary>
        public bool IsForVessel
        {
            get
            {
                return Entity != null ? Entity.IsForVessel : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.IsForVessel != value)
                    {
                        Entity.IsForVessel = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsForVessel);
                }
            }
        }
    }
}

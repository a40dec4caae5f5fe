/*
 * Exposes an AccountVesselManagementOfficeTypeDetail entity as bindable properties: an id, a
 * description, a sequence number and a set of boolean flags. Reads fall back to null, 0 or false
 * when no entity is attached, and writes are dropped in that case. A write calls
 * AddConditionalIsDirty only when Object.Equals finds the value different, and raises change
 * notification whenever an entity exists.
 */
using System;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Stores nothing itself; every value lives on the wrapped Entity and is lost if assigned
    /// before one is attached.
    /// </summary>
    public class AccountVesselManagementOfficeTypeDetailViewModel : BaseEntityWrapper<AccountVesselManagementOfficeTypeDetail>
    {

        public string VmoId
        {
            // Returns null without an entity; writes use ordinal, case-sensitive comparison to
            // decide whether to mark dirty.
            get { return Entity == null ? null : Entity.VmoId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VmoId, value))
                    {
                        Entity.VmoId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VmoId);
                }
            }
        }

        public string VmoDesc
        {
            get { return Entity == null ? null : Entity.VmoDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VmoDesc, value))
                    {
                        Entity.VmoDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VmoDesc);
                }
            }
        }

        public int VmoSequence
        {
            // With no entity the sequence reads as 0, the same as an entity whose sequence really
            // is 0.
            get { return Entity == null ? 0 : Entity.VmoSequence; }
            set
            {
                if (Entity != null)
                {
                    // Setting 2 over 2 skips the dirty call but still notifies.
                    if (!Object.Equals(Entity.VmoSequence, value))
                    {
                        Entity.VmoSequence = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VmoSequence);
                }
            }
        }

        public Boolean VmoGroup
        {
            // Reads false when no entity is attached, indistinguishable from a stored false.
            get { return Entity == null ? false : Entity.VmoGroup; }
            set
            {
                if (Entity != null)
                {
                    // Toggling true to false is a change and calls AddConditionalIsDirty; toggling
                    // back is another change and calls it again.
                    if (!Object.Equals(Entity.VmoGroup, value))
                    {
                        Entity.VmoGroup = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VmoGroup);
                }
            }
        }

        /// <summary>
        /// Each flag is independent, so setting one does not clear or change the others.
        /// </summary>
        public Boolean VmoTech
        {
            get { return Entity == null ? false : Entity.VmoTech; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VmoTech, value))
                    {
                        Entity.VmoTech = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VmoTech);
                }
            }
        }

        public Boolean VmoCrew
        {
            get { return Entity == null ? false : Entity.VmoCrew; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VmoCrew, value))
                    {
                        Entity.VmoCrew = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VmoCrew);
                }
            }
        }

        public Boolean VmoThird
        {
            get { return Entity == null ? false : Entity.VmoThird; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VmoThird, value))
                    {
                        Entity.VmoThird = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VmoThird);
                }
            }
        }

        public Boolean VmoApplicableForGeneratingCompany
        {
            // Follows the same read and write rules as the other flags; nothing here ties this
            // flag to them.
            get { return Entity == null ? false : Entity.VmoApplicableForGeneratingCompany; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VmoApplicableForGeneratingCompany, value))
                    {
                        Entity.VmoApplicableForGeneratingCompany = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VmoApplicableForGeneratingCompany);
                }
            }
        }

    }
}

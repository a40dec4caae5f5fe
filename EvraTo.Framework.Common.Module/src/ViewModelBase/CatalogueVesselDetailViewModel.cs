/*
 * Wraps a catalogue vessel entity so views can bind to the vessel identifiers, name, flag, type
 * and owner. Every property follows the same pattern: the getter falls back to null without an
 * Entity. The setter writes through to the entity, calls AddConditionalIsDirty only on a real
 * change and then raises PropertyChanged.
 */
using System;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CatalogueVesselDetailViewModel : BaseEntityWrapper<CatalogueVesselDetail>, IDragData
    {
        /// <summary>
        /// When Entity is null the setter returns without storing or notifying, so the value is
        /// lost rather than held until an entity arrives.
        /// </summary>
        public string CatId
        {
            get { return this.Entity != null ? this.Entity.CatId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatId, value))
                    {
                        this.Entity.CatId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CatId);
                }
            }
        }
        /// <summary>
        /// An unchanged value still raises PropertyChanged, which refreshes bindings without
        /// marking the wrapper dirty.
        /// </summary>
        public string CvId
        {
            get { return this.Entity != null ? this.Entity.CvId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CvId, value))
                    {
                        this.Entity.CvId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CvId);
                }
            }
        }
        public string VesId
        {
            get { return this.Entity != null ? this.Entity.VesId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }
        /// <summary>
        /// Kept as a string, so leading zeros and spaces are preserved and compared exactly. "0123"
        /// and "123" are different values, and switching between them dirties the wrapper.
        /// </summary>
        public string VesselImonumber
        {
            get { return this.Entity != null ? this.Entity.VesselImonumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselImonumber, value))
                    {
                        this.Entity.VesselImonumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselImonumber);
                }
            }
        }
        public string VesselName
        {
            get { return this.Entity != null ? this.Entity.VesselName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        /// <summary>
        /// object.Equals on strings is ordinal and case-sensitive, so changing only the letter
        /// case, say "ab" to "AB", is stored and marks the wrapper dirty.
        /// </summary>
        public string VesselVesFlag
        {
            get { return this.Entity != null ? this.Entity.VesselVesFlag : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselVesFlag, value))
                    {
                        this.Entity.VesselVesFlag = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselVesFlag);
                }
            }
        }
        /// <summary>
        /// Only the id is forwarded here; VestypeDesc is a separate property and is neither updated
        /// nor notified when this id changes.
        /// </summary>
        public string VesselVtyId
        {
            get { return this.Entity != null ? this.Entity.VesselVtyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselVtyId, value))
                    {
                        this.Entity.VesselVtyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselVtyId);
                }
            }
        }
        public string VestypeDesc
        {
            get { return this.Entity != null ? this.Entity.VestypeDesc : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VestypeDesc, value))
                    {
                        this.Entity.VestypeDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VestypeDesc);
                }
            }
        }
        /// <summary>
        /// Null and an empty string count as different owners, so setting a null field to "" is
        /// treated as an edit.
        /// </summary>
        public string VesselOwner
        {
            get { return this.Entity != null ? this.Entity.VesselOwner : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselOwner, value))
                    {
                        this.Entity.VesselOwner = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselOwner);
                }
            }
        }
    }
}

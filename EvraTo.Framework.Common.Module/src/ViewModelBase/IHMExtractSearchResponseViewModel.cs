/*
 * Exposes an IHMExtractSearchResponse entity's provider, provider id, vessel name, IMO and vessel
 * id as bindable properties on a wrapper that can also be used as drag data. The class declares no
 * constructor, so instances come from the implicit parameterless one, and the properties rely on
 * whatever Entity the base holds. While that is null, reads give null and writes are dropped
 * without notification. Otherwise each write is compared, stored and marked dirty only on a
 * difference, and PropertyChanged is always raised.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an IHMExtractSearchResponse entity and also implements IDragData, so instances can
    /// serve as drag payloads. The properties follow the null-guarded, change-checked pattern.
    /// </summary>
    public class IHMExtractSearchResponseViewModel : BaseEntityWrapper<IHMExtractSearchResponse>, IDragData
    {
        #region properties
        /// <summary>
        /// Provider and ProviderId are set independently. A caller changing the provider assigns
        /// both to keep the name and identifier matching.
        /// </summary>
        public string Provider
        {
            get { return this.Entity == null ? null : this.Entity.Provider; }
            set
            {
                if (this.Entity != null)
                {
                    // Compared by content and case-sensitive, so a value that differs only in
                    // letter case is a change.
                    if (!Object.Equals(this.Entity.Provider, value))
                    {
                        this.Entity.Provider = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when nothing changed, as long as Entity exists.
                    this.RaisePropertyChanged(() => this.Provider);
                }
            }
        }
        public string ProviderId
        {
            get { return this.Entity == null ? null : this.Entity.ProviderId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ProviderId, value))
                    {
                        this.Entity.ProviderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ProviderId);
                }
            }
        }
        /// <summary>
        /// Changing VesselName does not touch IMO, and changing IMO does not touch VesselName.
        /// </summary>
        public string VesselName
        {
            get { return this.Entity == null ? null : this.Entity.VesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        /// <summary>
        /// A string wrapper with no format check here. Whatever is assigned is stored as-is and
        /// marks the wrapper dirty if it differs.
        /// </summary>
        public string IMO
        {
            get { return this.Entity == null ? null : this.Entity.IMO; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IMO, value))
                    {
                        this.Entity.IMO = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IMO);
                }
            }
        }
        /// <summary>
        /// This is kept separate from VesselName. Changing one never updates the other.
        /// </summary>
        public string VesId
        {
            get { return this.Entity == null ? null : this.Entity.VesId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }
        #endregion properties
    }
}

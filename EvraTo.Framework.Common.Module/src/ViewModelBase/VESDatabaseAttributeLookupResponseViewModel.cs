/*
 * Binds one attribute lookup entry from the vessel database maintainer contracts to the UI. It
 * exposes the entry's identifier, codes, name, description and sort order as properties over the
 * wrapped Entity. Each setter writes to the Entity only when one is wrapped and the value differs,
 * and marks the wrapper dirty in that case. It raises PropertyChanged whenever an Entity exists.
 */
using EvraTo.Contracts.Custom.VesselDatabaseMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VESDatabaseAttributeLookupResponseViewModel : BaseEntityWrapper<VESDatabaseAttributeLookupResponse>
    {
        /// <summary>
        /// With no Entity wrapped, the getter gives null and the setter is silently ignored, with
        /// no notification; this holds for every property in the class.
        /// </summary>
        public string VdaId
        {
            get
            {
                return Entity?.VdaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VdaId, value))
                    {
                        Entity.VdaId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so a binding refreshes without the
                    // entry being marked dirty.
                    RaisePropertyChanged(() => this.VdaId);
                }
            }
        }
        public string LookupCode
        {
            get
            {
                return Entity?.LookupCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LookupCode);
                }
            }
        }
        public string Name
        {
            get
            {
                return Entity?.Name;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Name);
                }
            }
        }
        public string Description
        {
            get
            {
                return Entity?.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }
        public string ShortCode
        {
            get
            {
                return Entity?.ShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShortCode);
                }
            }
        }
        /// <summary>
        /// Reads 0 when no Entity is wrapped, so a wrapper with no entry reports the same SortOrder
        /// as an entry whose value is 0.
        /// </summary>
        public int SortOrder
        {
            get
            {
                return Entity?.SortOrder ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed ints by value, so setting 2 over 2 adds no
                    // dirty mark but still notifies.
                    if (!object.Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SortOrder);
                }
            }
        }
    }
}

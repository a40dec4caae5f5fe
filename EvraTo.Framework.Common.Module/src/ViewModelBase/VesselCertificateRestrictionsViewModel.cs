/*
 * Exposes the units and restriction date of a vessel certificate restriction for binding, passing
 * reads and writes through to the entity; with no entity, reads give null and writes are dropped.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCertificateRestrictionsViewModel : BaseEntityWrapper<VesselCertificateRestrictions>
    {
        public decimal? Units
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.Units; }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality ignores scale, so setting 1.00 over a stored 1.0 counts as
                    // no change: the entity keeps 1.0 and nothing is marked dirty.
                    if (!object.Equals(this.Entity.Units, value))
                    {
                        this.Entity.Units = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Units);
                }
            }
        }

        public DateTime? RestrictionDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.RestrictionDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RestrictionDate, value))
                    {
                        this.Entity.RestrictionDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RestrictionDate);
                }
            }
        }
    }
}

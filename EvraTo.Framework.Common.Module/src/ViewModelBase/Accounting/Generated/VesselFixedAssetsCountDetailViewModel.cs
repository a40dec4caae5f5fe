/*
 * Exposes fields of a VesselFixedAssetsResponse entity as bindable nullable properties. While
 * Entity is null, reads return null and writes are ignored. Otherwise a write stores the value and
 * calls AddConditionalIsDirty only when it differs from the stored one. The property-changed event
 * is raised on every write that reaches an Entity, changed or not.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting.Generated
{
    /// <summary>
    /// Defines the <see cref="VesselFixedAssetsCountDetailViewModel" />
    /// </summary>
    public partial class VesselFixedAssetsCountDetailViewModel : BaseEntityWrapper<VesselFixedAssetsResponse>
    {
        /// <summary>
        /// Gets or sets the LastDepreciationDate
        /// </summary>
        public DateTime? LastDepreciationDate
        {
            // A missing Entity reads as null rather than throwing.
            get { return Entity == null ? default(DateTime?) : Entity.LastDepreciationDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so two dates with the same ticks but
                    // different Kind count as equal and the new Kind is not stored.
                    if (!Equals(Entity.LastDepreciationDate, value))
                    {
                        Entity.LastDepreciationDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastDepreciationDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the UnrecordedAssetsInvoiceCount
        /// </summary>
        public int? UnrecordedAssetsInvoiceCount
        {
            // Null here means either that there is no Entity or that the entity holds no count;
            // the getter does not distinguish the two.
            get { return Entity == null ? default(int?) : Entity.UnrecordedAssetsInvoiceCount; }
            set
            {
                if (Entity != null)
                {
                    // Null and 0 are different values, so replacing a null count with 0 is a
                    // change and calls AddConditionalIsDirty.
                    if (!Equals(Entity.UnrecordedAssetsInvoiceCount, value))
                    {
                        Entity.UnrecordedAssetsInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnrecordedAssetsInvoiceCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the UnrecordedAssetsLedgerCount
        /// </summary>
        public int? UnrecordedAssetsLedgerCount
        {
            get { return Entity == null ? default(int?) : Entity.UnrecordedAssetsLedgerCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnrecordedAssetsLedgerCount, value))
                    {
                        Entity.UnrecordedAssetsLedgerCount = value;
                        AddConditionalIsDirty();
                    }
                    // The event is raised even when the value is unchanged.
                    RaisePropertyChanged(() => UnrecordedAssetsLedgerCount);
                }
            }
        }
    }
}

/*
 * Presents a vessel engine logbook response to bindings through four pass-through properties: a
 * vessel id and three nullable dates, each read from and written to the wrapped entity. Reads fall
 * back to null when no entity is attached. Writes reach the entity only when one is present, mark
 * the wrapper dirty only on a real change, and raise a change notice in every case where an entity
 * exists.
 */
using EvraTo.Contracts.Custom.VesselDashboard;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;
using VesselDashboardEngineLogbookResponse = EvraTo.Framework.Common.Model.Marine.VesselDashboard.VesselDashboardEngineLogbookResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDashboardEngineLogbookResponseViewModel : BaseEntityWrapper<VesselDashboardEngineLogbookResponse>
    {
        /// <summary>
        /// Exposes the engine logbook dates for one vessel; with no entity every date reads as
        /// null.
        /// </summary>
        public string VesselId
        {
            get
            {
                return (base.Entity == null) ? null : base.Entity.VesselId;
            }
            set
            {
                // A vessel id assigned while no entity is attached is dropped and raises no
                // notice.
                if ((base.Entity != null))
                {
                    // object.Equals compares strings by content. An equal id built at runtime, for
                    // example a second "V1", does not dirty the wrapper, and null over null also
                    // counts as equal.
                    if ((object.Equals(base.Entity.VesselId, value) == false))
                    {
                        base.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// A null here can mean either no entity or no approval yet; the two cases are not told
        /// apart.
        /// </summary>
        public Nullable<System.DateTime> LastApprovedDate
        {
            get
            {
                return (base.Entity == null) ? new Nullable<System.DateTime>() : base.Entity.LastApprovedDate;
            }
            set
            {
                if ((base.Entity != null))
                {
                    // object.Equals compares nullable dates by value, so setting the same date
                    // again neither marks the wrapper dirty nor changes the entity.
                    if ((object.Equals(base.Entity.LastApprovedDate, value) == false))
                    {
                        // A date is cleared by setting null. Null over a stored date is unequal
                        // under object.Equals, so the entity is written and the wrapper is marked
                        // dirty.
                        base.Entity.LastApprovedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastApprovedDate);
                }
            }
        }

        /// <summary>
        /// LastSubmittedDate and ActiveLogbookDate behave exactly like LastApprovedDate, each
        /// against its own entity member.
        /// </summary>
        public Nullable<System.DateTime> LastSubmittedDate
        {
            get
            {
                return (base.Entity == null) ? new Nullable<System.DateTime>() : base.Entity.LastSubmittedDate;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.LastSubmittedDate, value) == false))
                    {
                        base.Entity.LastSubmittedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastSubmittedDate);
                }
            }
        }

        public Nullable<System.DateTime> ActiveLogbookDate
        {
            get
            {
                return (base.Entity == null) ? new Nullable<System.DateTime>() : base.Entity.ActiveLogbookDate;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.ActiveLogbookDate, value) == false))
                    {
                        base.Entity.ActiveLogbookDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActiveLogbookDate);
                }
            }
        }

    }

}

/*
 * Exposes one group report entity to bindings through four pass-through properties that read null
 * or false while Entity is null. Each setter writes the entity and calls AddConditionalIsDirty
 * only when the new value differs, but raises the change notification on every write, so an equal
 * write still refreshes bindings.
 */
using System;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper
{
    /// <summary>
    /// Wraps one report of a crew headcount group.
    /// </summary>
    public class HobGroupReportsDetailsResponseViewModel : BaseEntityWrapper<HobGroupReportsDetailsResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public HobGroupReportsDetailsResponseViewModel(HobGroupReportsDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public HobGroupReportsDetailsResponseViewModel(HobGroupReportsDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public string HrpId
        {
            get
            {
                return Entity != null ? Entity.HrpId : default(string);
            }
            set
            {
                // Writes made while Entity is null are dropped with no notification, so a binding
                // keeps showing the default.
                if (Entity != null)
                {
                    // Object.Equals counts two nulls as equal, so writing null over a null id
                    // marks nothing dirty; null on only one side counts as a change.
                    if (!Object.Equals(Entity.HrpId, value)) { Entity.HrpId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => HrpId);
                }
            }
        }

        public string CplId
        {
            get
            {
                return Entity != null ? Entity.CplId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CplId, value)) { Entity.CplId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => CplId);
                }
            }
        }

        public bool IsHobReportActive
        {
            get
            {
                // A missing entity reads as false, so it cannot be told apart from a stored false.
                return Entity != null ? Entity.IsHobReportActive : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for Object.Equals, which compares their values, not
                    // references, so true over true marks nothing dirty.
                    if (!Object.Equals(Entity.IsHobReportActive, value)) { Entity.IsHobReportActive = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => IsHobReportActive);
                }
            }
        }

        public bool IsReportForExtraCrew
        {
            get
            {
                return Entity != null ? Entity.IsReportForExtraCrew : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // The entity is updated before AddConditionalIsDirty runs, so that call
                    // already sees the new value.
                    if (!Object.Equals(Entity.IsReportForExtraCrew, value)) { Entity.IsReportForExtraCrew = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => IsReportForExtraCrew);
                }
            }
        }
    }
}

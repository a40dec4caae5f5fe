/*
 * Two nullable date properties of a view model over a linked insurance claim request entity, both
 * following the same write-through pattern with change notification for bound views.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.Insurance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds the claim's open and closed dates. Each one writes through to the entity and marks the
    /// record dirty only when the value actually changes.
    /// </summary>
    public partial class LinkedInsuranceClaimRequestViewModel : BaseEntityWrapper<LinkedInsuranceClaimRequest>
    {
        #region Properties

        #region Mapped Properties

        public DateTime? OpenDate
        {
            // With no entity, reads give null rather than throwing.
            get { return Entity == null ? null : Entity.OpenDate; }
            set
            {
                // Without an entity the assignment is dropped and no notification is raised, so a
                // bound control keeps showing null.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so clearing an already empty date
                    // leaves the record clean; DateTime equality compares ticks only, so equal
                    // tick counts with a different Kind also count as unchanged.
                    if (!object.Equals(Entity.OpenDate, value))
                    {
                        Entity.OpenDate = value;
                        AddConditionalIsDirty();
                    }

                    // Notification is raised even when the value is unchanged, so bindings re-read
                    // the entity.
                    RaisePropertyChanged(() => OpenDate);
                }
            }
        }

        /// <summary>
        /// Nothing here enforces that ClosedDate falls on or after OpenDate.
        /// </summary>
        public DateTime? ClosedDate
        {
            get { return Entity == null ? null : Entity.ClosedDate; }
            set
            {
                if (Entity != null)
                {
                    // Same comparison as OpenDate: null over null, or equal ticks, does not mark
                    // dirty.
                    if (!object.Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }
        #endregion

        #region Unmapped Properties


        #endregion
        #endregion

        #region Methods


        #endregion

    }
}

/*
 * Wraps a PendingDefectWorkOrderDetail and exposes its vessel, work order, defect, status and
 * location names as bindable read-through properties. Each setter writes to the entity and calls
 * AddConditionalIsDirty only for a changed value, and it raises notification whenever an entity is
 * held. StatusId also drives two computed properties: whether the status matches the Rescheduled
 * key, and which of two review captions applies. Both are recomputed on each read and hold no
 * state of their own.
 */
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PendingDefectWorkOrderDetailViewModel : BaseEntityWrapper<PendingDefectWorkOrderDetail>
    {

        #region Public Properties
public string VesId
        {
            get
            {
                // VesId and the other string properties return null when no entity is held.
                return Entity != null ? Entity.VesId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }public string DwoId
        {
            get
            {
                return Entity != null ? Entity.DwoId : default;
            }
            set
            {
                if (Entity != null)
                {
                    // DwoId and DorId are plain strings stored as given; no format or emptiness
                    // check happens here.
                    if (!Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }public string DorId
        {
            get
            {
                return Entity != null ? Entity.DorId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DorId, value))
                    {
                        Entity.DorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DorId);
                }
            }
        }public string StatusId
        {
            get
            {
                return Entity != null ? Entity.StatusId : default;
            }
            set
            {
                if (Entity != null)
                {
                    // StatusId is the only input to the two computed properties below. Changing it
                    // here notifies StatusId alone, so bindings to IsRescheduleWorkOrder or
                    // ReviewType see the new status only when they read again.
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }public string DefectName
        {
            get
            {
                return Entity != null ? Entity.DefectName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectName, value))
                    {
                        Entity.DefectName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectName);
                }
            }
        }public string HierarchyName
        {
            get
            {
                return Entity != null ? Entity.HierarchyName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HierarchyName, value))
                    {
                        Entity.HierarchyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HierarchyName);
                }
            }
        }public string ComponentName
        {
            get
            {
                return Entity != null ? Entity.ComponentName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }public string SystemAreaName
        {
            get
            {
                return Entity != null ? Entity.SystemAreaName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }
        #endregion

        #region Constructors
/// <summary>
/// Forwards true for isStartMarkingDirty.
/// </summary>
public PendingDefectWorkOrderDetailViewModel(PendingDefectWorkOrderDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public PendingDefectWorkOrderDetailViewModel(PendingDefectWorkOrderDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public PendingDefectWorkOrderDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates the entity itself and passes true as the base's third argument, where the
        /// entity-taking overload passes false.
        /// </summary>
        public PendingDefectWorkOrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PendingDefectWorkOrderDetail(), context, true, isStartMarkingDirty)
        {
        }

        public PendingDefectWorkOrderDetailViewModel()
        {
        }

        #endregion
        #region Public Computed Properties

        /// <summary>
        /// Evaluated on every read rather than cached, so it always follows the current StatusId.
        /// </summary>
        public bool IsRescheduleWorkOrder => CheckIsRescheduleWorkOrder();

        /// <summary>
        /// Built on the same check, so it flips together with IsRescheduleWorkOrder.
        /// </summary>
        public string ReviewType => GetReviewType();

        #endregion

        #region Private Methods

        /// <summary>
        /// Compares the stored status key with the key string of DefectWorkOrderStatus.Rescheduled,
        /// using ordinal, case-sensitive string equality. A StatusId holding that exact key gives
        /// true, and any other status or different casing gives false. With no entity, StatusId is
        /// null, which matches only if that key is null too.
        /// </summary>
        private bool CheckIsRescheduleWorkOrder()
        {
            return StatusId == DefectWorkOrderStatus.Rescheduled.GetKeyValue();
        }

        /// <summary>
        /// Example: when StatusId equals the Rescheduled key the caption is "Approve Reschedule
        /// Defect Work Order"; any other status gives "Close Defect Work Order".
        /// </summary>
        private string GetReviewType()
        {
            return CheckIsRescheduleWorkOrder() ? "Approve Reschedule Defect Work Order" : "Close Defect Work Order";
        }

        #endregion
    }
}

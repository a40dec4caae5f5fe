/*
 * Wraps a CopyPreviousInspectionDetailRequest for binding and exposes vessel, inspection and
 * previous-inspection identifiers plus a CopyAllData flag, all stored on the wrapped Entity. Every
 * setter follows the same order. It ignores the write when there is no entity, stores the value
 * and calls AddConditionalIsDirty only when it differs, and then raises PropertyChanged. The
 * constructors either wrap a caller's request or create a new one, and default isStartMarkingDirty
 * to true.
 */
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CopyPreviousInspectionDetailRequestViewModel : BaseEntityWrapper<CopyPreviousInspectionDetailRequest>
    {
        #region Properties

        public string VesselId
        {
            get
            {
                if (Entity != null)
                    return Entity.VesselId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Stored independently of PreviousInspectionId; this wrapper does not compare the two
        /// values.
        /// </summary>
        public string InspectionId
        {
            get
            {
                if (Entity != null)
                    return Entity.InspectionId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }

        public string PreviousInspectionId
        {
            get
            {
                if (Entity != null)
                    return Entity.PreviousInspectionId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Only a value that differs from the entity's current one reaches the store
                    // and AddConditionalIsDirty.
                    if (!Equals(Entity.PreviousInspectionId, value))
                    {
                        Entity.PreviousInspectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousInspectionId);
                }
            }
        }

        public bool CopyAllData
        {
            get
            {
                // Without an entity the flag reads false, the same as an explicit false.
                if (Entity != null)
                    return Entity.CopyAllData;
                return default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CopyAllData, value))
                    {
                        Entity.CopyAllData = value;
                        AddConditionalIsDirty();
                    }
                    // Fires for every write on a live entity, whether or not the value changed.
                    RaisePropertyChanged(() => CopyAllData);
                }
            }
        }
        #endregion Properties

        public CopyPreviousInspectionDetailRequestViewModel(CopyPreviousInspectionDetailRequest entity, INavigationContext context)
               : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's request and passes false as the third base argument, where the
        /// blank-request constructor passes true.
        /// </summary>
        public CopyPreviousInspectionDetailRequestViewModel(CopyPreviousInspectionDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
               : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public CopyPreviousInspectionDetailRequestViewModel(INavigationContext context)
               : this(context, true)
        {
        }

        /// <summary>
        /// Starts from a new CopyPreviousInspectionDetailRequest instead of a supplied one.
        /// </summary>
        public CopyPreviousInspectionDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
               : base(new CopyPreviousInspectionDetailRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Gives the base no entity or context; the null checks in the properties handle an absent
        /// Entity.
        /// </summary>
        public CopyPreviousInspectionDetailRequestViewModel()
        {
        }
    }
}

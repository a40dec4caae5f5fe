/*
 * Wraps a ReopenInspectionReportRequest so its VesselId, InspectionId, IalIdReportStatus and
 * ReopenComment can be bound and edited. Each property reads from the entity, or returns null when
 * there is none, and writes back only while an entity is present. A write marks the wrapper dirty
 * only when the new value differs from the stored one, but it always raises PropertyChanged. The
 * constructors pass the entity, or a newly created one, to the base class and do no further setup.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ReopenInspectionReportRequestViewModel : BaseEntityWrapper<ReopenInspectionReportRequest>
    {
        #region Properties

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                // Without an Entity the setter does nothing, not even a notification. With one, an
                // equal value, for example null over null, leaves the dirty state untouched but
                // still raises PropertyChanged.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string InspectionId
        {
            get { return Entity != null ? Entity.InspectionId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }

        public string IalIdReportStatus
        {
            get { return Entity != null ? Entity.IalIdReportStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IalIdReportStatus, value))
                    {
                        Entity.IalIdReportStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IalIdReportStatus);
                }
            }
        }

        public string ReopenComment
        {
            get { return Entity != null ? Entity.ReopenComment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReopenComment, value))
                    {
                        Entity.ReopenComment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReopenComment);
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public ReopenInspectionReportRequestViewModel(ReopenInspectionReportRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument for a caller-supplied entity, while the
        /// context-only overload passes true.
        /// </summary>
        public ReopenInspectionReportRequestViewModel(ReopenInspectionReportRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context,
            false, isStartMarkingDirty, true)
        {
        }

        public ReopenInspectionReportRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty ReopenInspectionReportRequest for the base, so properties are writable
        /// immediately after construction.
        /// </summary>
        public ReopenInspectionReportRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new ReopenInspectionReportRequest(), context, true,
            isStartMarkingDirty, true)
        {
        }

        public ReopenInspectionReportRequestViewModel()
            : base()
        { }

        #endregion
    }
}

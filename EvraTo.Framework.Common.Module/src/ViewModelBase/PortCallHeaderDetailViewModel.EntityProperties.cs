/*
 * Supplies the entity-backed properties and constructors of the partial
 * PortCallHeaderDetailViewModel, binding a port-call header's VesId, Berth, LatestNoonReportId and
 * two noon-report flags to the wrapped Entity. Each property reads through to Entity and writes
 * only on a changed value. For that change it calls AddConditionalIsDirty, then raises a
 * property-changed notification. With no Entity, reads give defaults and writes are ignored.
 * Constructors wrap a caller's header or a new one and pass the dirty-marking flag to
 * BaseEntityWrapper.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortCallHeaderDetailViewModel : BaseEntityWrapper<PortCallHeaderDetail>
    {

        #region Properties
        /// <summary>
        /// Because the setter compares before writing, a two-way binding on VesId does not mark the
        /// header dirty when the view echoes back the stored value.
        /// </summary>
        public string VesId
        {
            get { return Entity == null ? default(string) : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string Berth
        {
            get { return Entity == null ? default(string) : Entity.Berth; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Berth, value))
                    {
                        Entity.Berth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Berth);
                }
            }
        }
        public string LatestNoonReportId
        {
            get { return Entity == null ? default(string) : Entity.LatestNoonReportId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LatestNoonReportId, value))
                    {
                        Entity.LatestNoonReportId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatestNoonReportId);
                }
            }
        }
        /// <summary>
        /// Both bool flags read as false without an Entity; setting false over a stored false still
        /// notifies but does not mark the header dirty.
        /// </summary>
        public bool IsNoonReportMandatory
        {
            get { return Entity == null ? default(bool) : Entity.IsNoonReportMandatory; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsNoonReportMandatory, value))
                    {
                        Entity.IsNoonReportMandatory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsNoonReportMandatory);
                }
            }
        }
        /// <summary>
        /// The setter raises the notification for its own name only; no other property is notified
        /// when this flag changes.
        /// </summary>
        public bool MakeNoonDateEditable
        {
            get { return Entity == null ? default(bool) : Entity.MakeNoonDateEditable; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakeNoonDateEditable, value))
                    {
                        Entity.MakeNoonDateEditable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MakeNoonDateEditable);
                }
            }
        }
        #endregion Properties
        #region Constructors
        public PortCallHeaderDetailViewModel(PortCallHeaderDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Wraps the caller's header with false as the third base argument and the given
        /// dirty-marking flag.
        /// </summary>
        public PortCallHeaderDetailViewModel(PortCallHeaderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public PortCallHeaderDetailViewModel(INavigationContext context)
            : this(context, true)
        {

        }
        /// <summary>
        /// Creates an empty PortCallHeaderDetail and passes true as the third base argument.
        /// </summary>
        public PortCallHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortCallHeaderDetail(), context, true, isStartMarkingDirty, true)
        {

        }
        /// <summary>
        /// Relies on the base parameterless constructor; the accessors' null checks allow for a
        /// wrapper with no Entity.
        /// </summary>
        public PortCallHeaderDetailViewModel() { }
        #endregion Constructors
    }
}

/*
 * Exposes a MedicalLeaveResponse entity as bindable properties. Each setter writes through to the
 * wrapped entity only when one exists. It first passes the incoming value by ref to a partial
 * Changing hook, which may replace it. If the value differs from the stored one, the setter writes
 * it, marks the wrapper dirty and calls the partial Changed hook. It raises the property-changed
 * notification whether or not the value differed. Both constructors run OnCreated and then
 * OnInitialised after the base wrapper is set up.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Common.Model.Marine.WorkAndRestHours;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkAndRest
{
    /// <summary>
    /// Entity class ViewModel for EntityName : MedicalLeaveResponse
    /// </summary>
    public partial class MedicalLeaveResponsVieweModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.WorkAndRestHours.MedicalLeaveResponse>
    {

        /// <summary>
        /// Joins three wrapped fields with single spaces; a null part becomes an empty string, so
        /// "A1", null, "C" gives "A1  C", and with no entity the result is two spaces. Nothing in
        /// this file raises a change notification for this property when its parts are set.
        /// </summary>
        public string IllnessFullName => ImrShipRefNo + " " + ImvSeverity + " " + ImcClass;

        /// <summary>
        /// Reads return null when no entity is wrapped, so bindings see an empty value rather than
        /// an exception.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised.
                if ((Entity != null))
                {
                    // The hook runs before the comparison, so a hook that rewrites the value to
                    // the stored one means nothing is written and no dirty mark is added.
                    OnVesselIdChanging(ref value);
                    // object.Equals treats two nulls as equal and does not throw when either side
                    // is null, so clearing an already-null field is a no-op.
                    if ((!object.Equals(Entity.VesselId, value)))
                    {
                        Entity.VesselId = value;
                        // Dirty marking happens after the write and before OnVesselIdChanged, so
                        // the Changed hook already sees the new value and the updated dirty state.
                        this.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                    // Raised even when the value was unchanged, so a binding that pushed a value
                    // the Changing hook altered is refreshed with what was actually kept.
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Follows the same guard, hook, compare, write, dirty and notify sequence as VesselId; the
        /// remaining properties repeat it for their own fields.
        /// </summary>
        public string ImrId
        {
            get { return Entity != null ? Entity.ImrId : null; }
            set
            {
                if ((Entity != null))
                {
                    OnImrIdChanging(ref value);
                    if ((!object.Equals(Entity.ImrId, value)))
                    {
                        Entity.ImrId = value;
                        this.AddConditionalIsDirty();
                        this.OnImrIdChanged();
                    }
                    this.RaisePropertyChanged(() => ImrId);
                }
            }
        }
        /// <summary>
        /// For nullable dates the comparison is by value: two equal DateTime values count as
        /// unchanged, and null versus a date counts as a change.
        /// </summary>
        public DateTime? ImrIncDate
        {
            get { return Entity != null ? Entity.ImrIncDate : null; }
            set
            {
                if ((Entity != null))
                {
                    OnImrIncDateChanging(ref value);
                    if ((!object.Equals(Entity.ImrIncDate, value)))
                    {
                        Entity.ImrIncDate = value;
                        this.AddConditionalIsDirty();
                        this.OnImrIncDateChanged();
                    }
                    this.RaisePropertyChanged(() => ImrIncDate);
                }
            }
        }
        /// <summary>
        /// Same sequence as ImrIncDate; the two dates are stored independently, and no ordering
        /// between them is enforced here.
        /// </summary>
        public DateTime? ImrRepDate
        {
            get { return Entity != null ? Entity.ImrRepDate : null; }
            set
            {
                if ((Entity != null))
                {
                    OnImrRepDateChanging(ref value);
                    if ((!object.Equals(Entity.ImrRepDate, value)))
                    {
                        Entity.ImrRepDate = value;
                        this.AddConditionalIsDirty();
                        this.OnImrRepDateChanged();
                    }
                    this.RaisePropertyChanged(() => ImrRepDate);
                }
            }
        }
        public string ImvId
        {
            get { return Entity != null ? Entity.ImvId : null; }
            set
            {
                if ((Entity != null))
                {
                    OnImvIdChanging(ref value);
                    if ((!object.Equals(Entity.ImvId, value)))
                    {
                        Entity.ImvId = value;
                        this.AddConditionalIsDirty();
                        this.OnImvIdChanged();
                    }
                    this.RaisePropertyChanged(() => ImvId);
                }
            }
        }
        public string ImcClass
        {
            get { return Entity != null ? Entity.ImcClass : null; }
            set
            {
                if ((Entity != null))
                {
                    OnImcClassChanging(ref value);
                    if ((!object.Equals(Entity.ImcClass, value)))
                    {
                        Entity.ImcClass = value;
                        this.AddConditionalIsDirty();
                        this.OnImcClassChanged();
                    }
                    this.RaisePropertyChanged(() => ImcClass);
                }
            }
        }
        public string ImdRepType
        {
            get { return Entity != null ? Entity.ImdRepType : null; }
            set
            {
                if ((Entity != null))
                {
                    OnImdRepTypeChanging(ref value);
                    if ((!object.Equals(Entity.ImdRepType, value)))
                    {
                        Entity.ImdRepType = value;
                        this.AddConditionalIsDirty();
                        this.OnImdRepTypeChanged();
                    }
                    this.RaisePropertyChanged(() => ImdRepType);
                }
            }
        }
        /// <summary>
        /// Changing this value alters IllnessFullName, which reads it directly from the entity.
        /// </summary>
        public string ImvSeverity
        {
            get { return Entity != null ? Entity.ImvSeverity : null; }
            set
            {
                if ((Entity != null))
                {
                    OnImvSeverityChanging(ref value);
                    if ((!object.Equals(Entity.ImvSeverity, value)))
                    {
                        Entity.ImvSeverity = value;
                        this.AddConditionalIsDirty();
                        this.OnImvSeverityChanged();
                    }
                    this.RaisePropertyChanged(() => ImvSeverity);
                }
            }
        }
        /// <summary>
        /// Also a part of IllnessFullName; it comes first in the joined string.
        /// </summary>
        public string ImrShipRefNo
        {
            get { return Entity != null ? Entity.ImrShipRefNo : null; }
            set
            {
                if ((Entity != null))
                {
                    OnImrShipRefNoChanging(ref value);
                    if ((!object.Equals(Entity.ImrShipRefNo, value)))
                    {
                        Entity.ImrShipRefNo = value;
                        this.AddConditionalIsDirty();
                        this.OnImrShipRefNoChanged();
                    }
                    this.RaisePropertyChanged(() => ImrShipRefNo);
                }
            }
        }
        public string ImcId
        {
            get { return Entity != null ? Entity.ImcId : null; }
            set
            {
                if ((Entity != null))
                {
                    OnImcIdChanging(ref value);
                    if ((!object.Equals(Entity.ImcId, value)))
                    {
                        Entity.ImcId = value;
                        this.AddConditionalIsDirty();
                        this.OnImcIdChanged();
                    }
                    this.RaisePropertyChanged(() => ImcId);
                }
            }
        }
        public string ImdId
        {
            get { return Entity != null ? Entity.ImdId : null; }
            set
            {
                if ((Entity != null))
                {
                    OnImdIdChanging(ref value);
                    if ((!object.Equals(Entity.ImdId, value)))
                    {
                        Entity.ImdId = value;
                        this.AddConditionalIsDirty();
                        this.OnImdIdChanged();
                    }
                    this.RaisePropertyChanged(() => ImdId);
                }
            }
        }
        /// <summary>
        /// Wraps an entity the service returned; OnCreated runs before OnInitialised.
        /// </summary>
        public MedicalLeaveResponsVieweModel(MedicalLeaveResponse entity, INavigationContext context) : base(entity, context, false, true, true)
        {
            // OnCreated and OnInitialised come after the base constructor, so both can rely on
            // Entity and the context being set.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Creates a new, empty entity, so Entity is never null after this constructor and every
        /// setter writes through. It differs from the other constructor by passing true as the
        /// third base argument and the caller's flag as the fourth.
        /// </summary>
        public MedicalLeaveResponsVieweModel(INavigationContext context, bool isStartMarkingDirty) : base(new MedicalLeaveResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Changing hooks receive the value by ref, so an implementation can normalise or replace
        /// it before it is compared and stored. A partial method with no implementing declaration
        /// does nothing when called.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        /// <summary>
        /// Changed hooks run only when the stored value actually changed, after the dirty mark and
        /// before the notification.
        /// </summary>
        partial void OnVesselIdChanged();
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnImrIncDateChanging(ref DateTime? value);
        partial void OnImrIncDateChanged();
        partial void OnImrRepDateChanging(ref DateTime? value);
        partial void OnImrRepDateChanged();
        partial void OnImvIdChanging(ref string value);
        partial void OnImvIdChanged();
        partial void OnImcClassChanging(ref string value);
        partial void OnImcClassChanged();
        partial void OnImdRepTypeChanging(ref string value);
        partial void OnImdRepTypeChanged();
        partial void OnImvSeverityChanging(ref string value);
        partial void OnImvSeverityChanged();
        partial void OnImrShipRefNoChanging(ref string value);
        partial void OnImrShipRefNoChanged();
        partial void OnImcIdChanging(ref string value);
        partial void OnImcIdChanged();
        /// <summary>
        /// Each of the wrapped fields has one Changing and Changed pair. A new field needs its own
        /// pair plus a property that follows the same sequence.
        /// </summary>
        partial void OnImdIdChanging(ref string value);
        partial void OnImdIdChanged();
    }
}

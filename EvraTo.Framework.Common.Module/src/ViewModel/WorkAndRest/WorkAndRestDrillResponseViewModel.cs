/*
 * Wraps a drill record for binding and adds DrillFullName, a read-only label built from DrillRefNo
 * and DrillName. Each entity-backed property reads through to the entity. Its setter runs a
 * Changing hook, then writes, marks dirty and runs the Changed hook only on a real change, and
 * then notifies. The constructors wrap either a supplied entity or a new WorkAndRestDrillResponse
 * and call OnCreated then OnInitialised.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.WorkAndRestHours;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkAndRest
{
    /// <summary>
    /// Entity class ViewModel for EntityName : WorkAndRestDrillResponse
    /// </summary>
    public partial class WorkAndRestDrillResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.WorkAndRestHours.WorkAndRestDrillResponse>
    {

        /// <summary>
        /// A reference number goes in front of the name when present, e.g. 7 and "Fire" give "7
        /// Fire". Without one the bare name is shown, which may be null.
        /// </summary>
        public string DrillFullName => DrillRefNo.HasValue ? DrillRefNo.ToString() + " " + DrillName : DrillName;

        /// <summary>
        /// With no Entity, DrillId reads as null and sets are ignored.
        /// </summary>
        public string DrillId
        {
            get { return Entity != null ? Entity.DrillId : null; }
            set
            {
                if ((Entity != null))
                {
                    OnDrillIdChanging(ref value);
                    if ((!object.Equals(Entity.DrillId, value)))
                    {
                        Entity.DrillId = value;
                        this.AddConditionalIsDirty();
                        this.OnDrillIdChanged();
                    }
                    this.RaisePropertyChanged(() => DrillId);
                }
            }
        }
        public string DrillName
        {
            // DrillName feeds DrillFullName, yet this setter notifies only DrillName, so a bound
            // label shows the new name only when re-read.
            get { return Entity != null ? Entity.DrillName : null; }
            set
            {
                if ((Entity != null))
                {
                    OnDrillNameChanging(ref value);
                    if ((!object.Equals(Entity.DrillName, value)))
                    {
                        Entity.DrillName = value;
                        this.AddConditionalIsDirty();
                        this.OnDrillNameChanged();
                    }
                    this.RaisePropertyChanged(() => DrillName);
                }
            }
        }
        /// <summary>
        /// A plain int, unlike DrillRefNo, so the entity always holds a number of hours.
        /// </summary>
        public int DrillHours
        {
            // With no Entity this reads as 0, which looks the same as a real zero-hour drill.
            get { return Entity != null ? Entity.DrillHours : 0; }
            set
            {
                if ((Entity != null))
                {
                    // The hook receives a plain int by ref, so it can rewrite the hours, for
                    // example to 0, but never to null.
                    OnDrillHoursChanging(ref value);
                    // Equals boxes the int, so this compares by value.
                    if ((!object.Equals(Entity.DrillHours, value)))
                    {
                        Entity.DrillHours = value;
                        // Reached only when the hours differ, e.g. 4 to 5, not 4 to 4.
                        this.AddConditionalIsDirty();
                        this.OnDrillHoursChanged();
                    }
                    this.RaisePropertyChanged(() => DrillHours);
                }
            }
        }
        public string DrillHistoryId
        {
            // DrillHistoryId is a separate key from DrillId; setting one leaves the other
            // untouched.
            get { return Entity != null ? Entity.DrillHistoryId : null; }
            set
            {
                if ((Entity != null))
                {
                    OnDrillHistoryIdChanging(ref value);
                    if ((!object.Equals(Entity.DrillHistoryId, value)))
                    {
                        Entity.DrillHistoryId = value;
                        this.AddConditionalIsDirty();
                        this.OnDrillHistoryIdChanged();
                    }
                    this.RaisePropertyChanged(() => DrillHistoryId);
                }
            }
        }
        public int? DrillRefNo
        {
            // A null reference number drops the prefix in DrillFullName, which then shows the name
            // alone.
            get { return Entity != null ? Entity.DrillRefNo : null; }
            set
            {
                if ((Entity != null))
                {
                    OnDrillRefNoChanging(ref value);
                    if ((!object.Equals(Entity.DrillRefNo, value)))
                    {
                        Entity.DrillRefNo = value;
                        this.AddConditionalIsDirty();
                        this.OnDrillRefNoChanged();
                    }
                    // Like DrillName, this notifies only DrillRefNo and not DrillFullName.
                    this.RaisePropertyChanged(() => DrillRefNo);
                }
            }
        }

        /// <summary>
        /// Wraps an entity the service returned; OnCreated runs before OnInitialised.
        /// </summary>
        public WorkAndRestDrillResponseViewModel(WorkAndRestDrillResponse entity, INavigationContext context) : base(entity, context, false, true, true)
        {
            // The third base argument is false here, while the constructor that creates a new
            // entity passes true.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// A new empty entity is wrapped; OnCreated runs before OnInitialised.
        /// </summary>
        public WorkAndRestDrillResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkAndRestDrillResponse(), context, true, isStartMarkingDirty, true)
        {
            // Same hook order as above, so OnInitialised can rely on OnCreated having run.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Hook pairs for each entity-backed property; a hook with no implementing body elsewhere
        /// is dropped along with its calls.
        /// </summary>
        partial void OnDrillIdChanging(ref string value);
        partial void OnDrillIdChanged();
        partial void OnDrillNameChanging(ref string value);
        partial void OnDrillNameChanged();
        partial void OnDrillHoursChanging(ref int value);
        partial void OnDrillHoursChanged();
        partial void OnDrillHistoryIdChanging(ref string value);
        partial void OnDrillHistoryIdChanged();
        partial void OnDrillRefNoChanging(ref int? value);
        partial void OnDrillRefNoChanged();
    }
}

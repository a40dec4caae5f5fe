/*
 * Wraps an OnboardCrewMemberDetailRequest so its three string fields can be bound and edited, with
 * change notification and dirty marking coming from BaseEntityWrapper. Each setter writes to the
 * wrapped entity only when the new value differs from the stored one, calls AddConditionalIsDirty
 * after such a write, and then raises a change notification whether or not anything changed. The
 * constructors either wrap a supplied entity or create a new one, and pass that choice on to the
 * base.
 */
using System;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OnboardCrewMemberDetailRequestViewModel : BaseEntityWrapper<OnboardCrewMemberDetailRequest>
    {
        public String VesselId
        {
            // Returns null when no entity is wrapped, the same result as a wrapped entity with no
            // VesselId, so a binding cannot tell the two cases apart.
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    // The null-aware test treats two nulls as equal and compares non-null strings
                    // by exact, case-sensitive match. Stored "A" with value "A" skips the write,
                    // but stored null with value "" evaluates null ?? false, negated to true, so
                    // "" is written and dirty marking runs.
                    if (!(Entity.VesselId?.Equals(value) ?? value == default(string)))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public String CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.CrewId?.Equals(value) ?? value == default(string)))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public String CrewIdTp
        {
            get => Entity?.CrewIdTp;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.CrewIdTp?.Equals(value) ?? value == default(string)))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }

        public OnboardCrewMemberDetailRequestViewModel(OnboardCrewMemberDetailRequest entity, INavigationContext context) : this(entity, context, true)
        {

        }

        /// <summary>
        /// For a supplied entity the base gets false as its third argument, while the constructors
        /// that create a new request pass true; the two-argument forms always forward true for
        /// isStartMarkingDirty.
        /// </summary>
        public OnboardCrewMemberDetailRequestViewModel(OnboardCrewMemberDetailRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {

        }

        public OnboardCrewMemberDetailRequestViewModel(INavigationContext context) : this(context, true)
        {

        }

        public OnboardCrewMemberDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OnboardCrewMemberDetailRequest(), context, true, isStartMarkingDirty)
        {

        }

        public OnboardCrewMemberDetailRequestViewModel()
        {
        }
    }
}

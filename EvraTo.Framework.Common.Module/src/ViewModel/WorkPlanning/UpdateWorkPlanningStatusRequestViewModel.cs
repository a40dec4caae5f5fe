/*
 * Exposes the fields of an UpdateWorkPlanningStatusRequest as bindable properties by wrapping a
 * new instance created in the constructor. Each getter reads straight from the wrapped Entity.
 * Each setter follows the same sequence: a Changing hook that may rewrite the value, an equality
 * check, a write to the entity, dirty marking, a Changed hook, and a property-changed
 * notification. When Entity is null, getters return null or the type default, and setters do
 * nothing.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class UpdateWorkPlanningStatusRequestViewModel : BaseEntityWrapper<UpdateWorkPlanningStatusRequest>
    {
        public String PpwId
        {
            get { return Entity != null ? Entity.PpwId : null; }
            set
            {
                // With no entity, the assignment is dropped silently and no notification is
                // raised.
                if (Entity != null)
                {
                    // The hook takes the value by ref, so any rewrite it makes is what gets
                    // compared and stored.
                    OnPpwIdChanging(ref value);
                    // Object.Equals copes with null strings, so setting null over null is treated
                    // as no change and skips the write and dirty marking.
                    if (!Object.Equals(Entity.PpwId, value))
                    {
                        Entity.PpwId = value;
                        AddConditionalIsDirty();
                        OnPpwIdChanged();
                    }
                    // This runs whether or not the value changed, so bindings are notified even
                    // for a same-value assignment.
                    RaisePropertyChanged(() => PpwId);
                }
            }
        }


        public String VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }


        public Boolean IsDraftMode
        {
            // With no entity this reports false.
            get { return Entity != null ? Entity.IsDraftMode : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    OnIsDraftModeChanging(ref value);
                    if (!Object.Equals(Entity.IsDraftMode, value))
                    {
                        Entity.IsDraftMode = value;
                        AddConditionalIsDirty();
                        OnIsDraftModeChanged();
                    }
                    RaisePropertyChanged(() => IsDraftMode);
                }
            }
        }


        public Int32? MaxRiskFactor
        {
            // With no entity this reports null, not zero.
            get { return Entity != null ? Entity.MaxRiskFactor : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    OnMaxRiskFactorChanging(ref value);
                    // Nullable comparison counts null and 0 as different, so changing from null to
                    // 0 marks the view model dirty.
                    if (!Object.Equals(Entity.MaxRiskFactor, value))
                    {
                        Entity.MaxRiskFactor = value;
                        AddConditionalIsDirty();
                        OnMaxRiskFactorChanged();
                    }
                    RaisePropertyChanged(() => MaxRiskFactor);
                }
            }
        }


        public String LinkedJsaId
        {
            get { return Entity != null ? Entity.LinkedJsaId : null; }
            set
            {
                if (Entity != null)
                {
                    OnLinkedJsaIdChanging(ref value);
                    if (!Object.Equals(Entity.LinkedJsaId, value))
                    {
                        Entity.LinkedJsaId = value;
                        AddConditionalIsDirty();
                        OnLinkedJsaIdChanged();
                    }
                    RaisePropertyChanged(() => LinkedJsaId);
                }
            }
        }


        /// <summary>
        /// A fresh entity is always created here, so the null-entity branches in the properties
        /// apply only if the base later clears Entity. The two hooks run after the base constructor
        /// has finished.
        /// </summary>
        public UpdateWorkPlanningStatusRequestViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new UpdateWorkPlanningStatusRequest(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Partial methods with no implementing declaration are removed together with their call
        /// sites, so properties without hooks skip those steps.
        /// </summary>
        partial void OnPpwIdChanging(ref String value);
        partial void OnPpwIdChanged();
        partial void OnVesselIdChanging(ref String value);
        partial void OnVesselIdChanged();
        partial void OnIsDraftModeChanging(ref Boolean value);
        partial void OnIsDraftModeChanged();
        partial void OnMaxRiskFactorChanging(ref Int32? value);
        partial void OnMaxRiskFactorChanged();
        partial void OnLinkedJsaIdChanging(ref String value);
        partial void OnLinkedJsaIdChanged();
    }
}

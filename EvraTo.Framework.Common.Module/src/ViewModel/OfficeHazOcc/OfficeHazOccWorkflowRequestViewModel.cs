/*
 * Exposes the five identifier fields of an office hazard-occurrence workflow request for binding,
 * storing each value on the wrapped entity rather than in fields of its own. Every setter follows
 * one pattern. It does nothing without an entity, lets the matching Changing hook adjust the
 * value, writes it and marks the model conditionally dirty only when it differs, and raises
 * PropertyChanged whenever an entity exists. The constructor starts from a new, empty request
 * entity and runs OnCreated then OnInitialised.
 */
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccWorkflowRequestViewModel : BaseEntityWrapper<OfficeHazOccWorkflowRequest>
    {
        #region Properties

        /// <summary>
        /// Both getter and setter go straight to the entity; the getter returns null when there is
        /// no entity.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }

            set
            {
                if (Entity != null)
                {
                    // The hook takes the value by ref, so whatever it leaves in value is what gets
                    // compared and stored below.
                    OnVesselIdChanging(ref value);
                    // Equals on two strings compares their text, so assigning the same id twice
                    // dirties the model and calls the Changed hook only on the first call.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }

                    // Raised even when the value did not change, as long as an entity exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string ImrId
        {
            get
            {
                return Entity?.ImrId;
            }

            set
            {
                if (Entity != null)
                {
                    OnImrIdChanging(ref value);
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                        OnImrIdChanged();
                    }

                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string TypeId
        {
            get
            {
                return Entity?.TypeId;
            }

            set
            {
                if (Entity != null)
                {
                    OnTypeIdChanging(ref value);
                    if (!Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                        OnTypeIdChanged();
                    }

                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        public string SeverityId
        {
            get
            {
                return Entity?.SeverityId;
            }

            set
            {
                if (Entity != null)
                {
                    OnSeverityIdChanging(ref value);
                    if (!Equals(Entity.SeverityId, value))
                    {
                        Entity.SeverityId = value;
                        AddConditionalIsDirty();
                        OnSeverityIdChanged();
                    }

                    RaisePropertyChanged(() => SeverityId);
                }
            }
        }

        /// <summary>
        /// StatusId follows the same pattern as the other four setters, with its own pair of hooks.
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity?.StatusId;
            }

            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        #endregion

        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="context">Navigation context</param>
        /// <param name="isStartMarkingDirty">Boolean flag to indicate if the instance can be marked dirty</param>
        public OfficeHazOccWorkflowRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OfficeHazOccWorkflowRequest(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// These partial hooks have no body here; under C# rules, when no other part of the class
        /// implements one, the method and its calls are dropped, and the setters then act as plain
        /// entity writes.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnTypeIdChanging(ref string value);
        partial void OnTypeIdChanged();
        partial void OnSeverityIdChanging(ref string value);
        partial void OnSeverityIdChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
    }
}

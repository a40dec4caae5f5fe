/*
 * Wraps a GenericSearchJobRequest entity as a bindable view model whose properties hold the
 * criteria of a job search. Every property reads from the wrapped Entity and writes back into it,
 * so the entity is the only store of state and this class keeps no copy of its own. Each setter
 * follows the same pattern. It ignores the write when there is no entity, calls
 * AddConditionalIsDirty only on a real change, and raises PropertyChanged in either case.
 */
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The generic argument fixes the type of Entity, the object that every property below forwards
    /// to. These getters raise nothing themselves when Entity is replaced.
    /// </summary>
    public class GenericSearchJobRequestViewModel : BaseEntityWrapper<GenericSearchJobRequest>
    {
        public string TopSystemAreaId
        {
            // With no entity the getter returns null instead of throwing, so a binding made before
            // an entity exists shows an empty field.
            get { return (Entity != null) ? Entity.TopSystemAreaId : null; }
            set
            {
                // A write made while Entity is null is dropped without any notification, so the
                // value is lost rather than held for later.
                if (Entity != null)
                {
                    // Equals(object, object) compares strings by value and treats two nulls as
                    // equal. Setting "abc" over "abc" therefore leaves the dirty state untouched.
                    if (!Equals(Entity.TopSystemAreaId, value))
                    {

                        Entity.TopSystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the change check, so bindings are notified even when
                    // the value is unchanged. Only the dirty call is guarded.
                    RaisePropertyChanged(() => TopSystemAreaId);
                }
            }
        }


        public string CategoryId
        {
            get { return (Entity != null) ? Entity.CategoryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryId, value))
                    {

                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }


        public string VesselId
        {
            get { return (Entity != null) ? Entity.VesselId : null; }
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
        
        public string JobName
        {
            get { return (Entity != null) ? Entity.JobName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {

                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public bool IsFulltextSearch
        {
            get { return (Entity != null) ? Entity.IsFulltextSearch : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFulltextSearch, value))
                    {

                        Entity.IsFulltextSearch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFulltextSearch);
                }
            }
        }

        /// <summary>
        /// Criticality is an int here rather than the bool used by the response view model. With no
        /// entity the getter returns 0.
        /// </summary>
        public int IsCritical
        {
            get { return (Entity != null) ? Entity.IsCritical : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {

                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public bool IsCBM
        {
            get { return (Entity != null) ? Entity.IsCBM : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCBM, value))
                    {

                        Entity.IsCBM = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCBM);
                }
            }
        }

        public string JobTypeId
        {
            get { return (Entity != null) ? Entity.JobTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeId, value))
                    {

                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        public string JobIntervalTypeId
        {
            get { return (Entity != null) ? Entity.JobIntervalTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalTypeId, value))
                    {

                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        /// <summary>
        /// This is nullable, so null is a value in its own right. Equals treats null and null as
        /// equal but null and false as different, so moving from null to false counts as a change
        /// and calls AddConditionalIsDirty.
        /// </summary>
        public bool? JsaRequired
        {
            get { return (Entity != null) ? Entity.JsaRequired : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JsaRequired, value))
                    {

                        Entity.JsaRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaRequired);
                }
            }
        }
    }
}

/*
 * Wraps a GenericComponentSearchRequest so its search fields can be bound and edited, storing each
 * value directly on the wrapped entity. Each setter writes the value and marks the wrapper dirty
 * only when it differs, then raises PropertyChanged. While Entity is null, assignments are ignored
 * and getters return null.
 */
using EvraTo.Contracts.Custom.ComponentMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Uses the same setter pattern as the other entity wrappers. A null Entity drops the
    /// assignment silently, a changed value is written and then flagged with AddConditionalIsDirty,
    /// and PropertyChanged fires for equal and changed values alike.
    /// </summary>
    public class GenericComponentSearchRequestViewModel : BaseEntityWrapper<GenericComponentSearchRequest>
    {
        /// <summary>
        /// Stored separately from SystemAreaId; setting one never updates the other.
        /// </summary>
        public string TopSystemAreaId
        {
            get => Entity?.TopSystemAreaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.TopSystemAreaId, value))
                    {
                        Entity.TopSystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TopSystemAreaId);
                }
            }
        }

        public string SystemAreaId
        {
            get => Entity?.SystemAreaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string PtrId
        {
            get => Entity?.PtrId;
            set
            {
                if (Entity != null)
                {
                    // Equals on strings is ordinal and case-sensitive, so "ab" replacing "AB"
                    // counts as a change and marks the wrapper dirty.
                    if (!Equals(Entity?.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string MakerId
        {
            get => Entity?.MakerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        public string ModelId
        {
            get => Entity?.ModelId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.ModelId, value))
                    {
                        Entity.ModelId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModelId);
                }
            }
        }

        public string DesignerId
        {
            get => Entity?.DesignerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.DesignerId, value))
                    {
                        Entity.DesignerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DesignerId);
                }
            }
        }

        /// <summary>
        /// Nullable, so it has three states. When Entity is null the getter also returns null,
        /// which reads the same as a request whose Criticality is unset.
        /// </summary>
        public bool? Criticality
        {
            get => Entity?.Criticality;
            set
            {
                if (Entity != null)
                {
                    // Null against null is equal, but null against false is not, so switching from
                    // unset to false writes the value and marks the wrapper dirty.
                    if (!Equals(Entity?.Criticality, value))
                    {
                        Entity.Criticality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Criticality);
                }
            }
        }

        public string AlternatiiveNumber
        {
            get => Entity?.AlternatiiveNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.AlternatiiveNumber, value))
                    {
                        Entity.AlternatiiveNumber = value;
                        AddConditionalIsDirty();
                    }
                    // Notifies through the lambda form, so the raised property name always matches
                    // this property's identifier as written.
                    RaisePropertyChanged(() => AlternatiiveNumber);
                }
            }
        }
    }
}

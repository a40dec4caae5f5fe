/*
 * Wraps a JSAAttributeLookup entity for data binding: each property reads straight through to the
 * field of Entity with the same name and writes back to it. Every setter follows one pattern. A
 * change reaches the entity, AddConditionalIsDirty is called only when the value differs, and the
 * change is announced through RaisePropertyChanged. Entity may be null, in which case reads give
 * null and writes are dropped.
 */
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class JSAAttributeLookupViewModel : BaseEntityWrapper<JSAAttributeLookup>
    {
        /// <summary>
        /// When Entity is null, this property reads as null and assigning to it does nothing, with
        /// no change notification; the same holds for every property below.
        /// </summary>
        public string JslId
        {
            get
            {
                return Entity == null ? null : Entity.JslId;
            }
            set
            {
                if (Entity != null)
                {
                    // Static Equals compares strings by value, so assigning an equal but distinct
                    // string instance does not mark the wrapper dirty; the notification still
                    // fires either way.
                    if (!Equals(Entity.JslId, value))
                    {
                        Entity.JslId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JslId);
                }
            }
        }

        public string JslLookupCode
        {
            get
            {
                return Entity == null ? null : Entity.JslLookupCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JslLookupCode, value))
                    {
                        Entity.JslLookupCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JslLookupCode);
                }
            }
        }

        public string JslName
        {
            get
            {
                return Entity == null ? null : Entity.JslName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JslName, value))
                    {
                        Entity.JslName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JslName);
                }
            }
        }

        public string JslDescription
        {
            get
            {
                return Entity == null ? null : Entity.JslDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JslDescription, value))
                    {
                        Entity.JslDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JslDescription);
                }
            }
        }

        public int? SortOrder
        {
            get
            {
                return Entity == null ? null : Entity.SortOrder;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both int? values, so null against null and 3 against 3 compare
                    // equal and give no dirty mark, while going from null to 5 or from 5 to null
                    // marks it.
                    if (!Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }

        public string ParameterDetail
        {
            get
            {
                return Entity == null ? null : Entity.ParameterDetail;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParameterDetail, value))
                    {
                        Entity.ParameterDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParameterDetail);
                }
            }
        }

        /// <summary>
        /// Hands entity, context and isStartMarkingDirty to the base constructor along with two
        /// fixed flags; the wrapper adds no setup of its own, so any initial dirty-tracking
        /// behaviour comes from the base.
        /// </summary>
        public JSAAttributeLookupViewModel(JSAAttributeLookup entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}

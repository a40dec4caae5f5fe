/*
 * Exposes each field of an InspectionRatingHeaderDetail as a bindable property on a view model
 * that wraps the entity through BaseEntityWrapper. Every getter reads straight from Entity and
 * falls back to the type default (null for strings, false for bools) when no entity is held. Every
 * setter writes through to Entity, calls AddConditionalIsDirty only when the stored value actually
 * changes, and then raises PropertyChanged for that property whenever an entity is present. The
 * constructors differ only in whether they wrap a supplied entity or create a new one, and in the
 * isStartMarkingDirty flag they pass on.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionRatingHeaderDetailViewModel : BaseEntityWrapper<InspectionRatingHeaderDetail>
    {
        /// <summary>
        /// When Entity is null a write is dropped without a trace: nothing is stored,
        /// AddConditionalIsDirty is not called and no change notification is raised, so a binding
        /// that pushes a value before an entity exists loses it.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so setting "A" over "A" skips
                    // AddConditionalIsDirty. Setting "" over null counts as a change, because the
                    // two are different values.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // PropertyChanged is raised even when the value was equal and nothing was
                    // marked dirty, so bound controls re-read the property after every write while
                    // an entity is held. The lambda names the property through the compiler rather
                    // than through a string, so a rename cannot leave the notification pointing at
                    // a stale name.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string InspectionId
        {
            get
            {
                return Entity != null ? Entity.InspectionId : default(string);
            }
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

        public string HeaderName
        {
            get
            {
                return Entity != null ? Entity.HeaderName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HeaderName, value))
                    {
                        Entity.HeaderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderName);
                }
            }
        }

        public string SectionCode
        {
            get
            {
                return Entity != null ? Entity.SectionCode : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SectionCode, value))
                    {
                        Entity.SectionCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionCode);
                }
            }
        }

        public string SectionName
        {
            get
            {
                return Entity != null ? Entity.SectionName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SectionName, value))
                    {
                        Entity.SectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionName);
                }
            }
        }

        public string SubSectionCode
        {
            get
            {
                return Entity != null ? Entity.SubSectionCode : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubSectionCode, value))
                    {
                        Entity.SubSectionCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubSectionCode);
                }
            }
        }

        public string SubSectionName
        {
            get
            {
                return Entity != null ? Entity.SubSectionName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubSectionName, value))
                    {
                        Entity.SubSectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubSectionName);
                }
            }
        }

        public bool HasCaution
        {
            get
            {
                // With no entity this yields false, which a view cannot tell apart from an entity
                // whose HasCaution really is false.
                return Entity != null ? Entity.HasCaution : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed before object.Equals, which still compares them by
                    // value. For example, setting false when HasCaution is already false neither
                    // writes nor calls AddConditionalIsDirty, but it still notifies below.
                    if (!object.Equals(Entity.HasCaution, value))
                    {
                        Entity.HasCaution = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasCaution);
                }
            }
        }

        public bool HasExplosion
        {
            get
            {
                return Entity != null ? Entity.HasExplosion : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasExplosion, value))
                    {
                        Entity.HasExplosion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasExplosion);
                }
            }
        }

        public string PgrId
        {
            get
            {
                return Entity != null ? Entity.PgrId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string SyaId
        {
            get
            {
                return Entity != null ? Entity.SyaId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SyaId, value))
                    {
                        Entity.SyaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyaId);
                }
            }
        }

        public string TemplateName
        {
            get
            {
                return Entity != null ? Entity.TemplateName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateName, value))
                    {
                        Entity.TemplateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateName);
                }
            }
        }

        public bool IsPerformanceIndexApplicable
        {
            get
            {
                return Entity != null ? Entity.IsPerformanceIndexApplicable : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPerformanceIndexApplicable, value))
                    {
                        Entity.IsPerformanceIndexApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPerformanceIndexApplicable);
                }
            }
        }

        public bool IsSectionRiskRatingApplicable
        {
            get
            {
                return Entity != null ? Entity.IsSectionRiskRatingApplicable : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSectionRiskRatingApplicable, value))
                    {
                        Entity.IsSectionRiskRatingApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSectionRiskRatingApplicable);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity and delegates with isStartMarkingDirty set to true.
        /// </summary>
        public InspectionRatingHeaderDetailViewModel(InspectionRatingHeaderDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Hands the caller's entity to the base with false as the third argument. The constructors
        /// that build a new entity pass true there instead, and every constructor here passes true
        /// as the last argument.
        /// </summary>
        public InspectionRatingHeaderDetailViewModel(InspectionRatingHeaderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds a view model around a fresh entity and delegates with isStartMarkingDirty set to
        /// true.
        /// </summary>
        public InspectionRatingHeaderDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A new InspectionRatingHeaderDetail is constructed here and passed to the base together
        /// with true as the third argument.
        /// </summary>
        public InspectionRatingHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionRatingHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// No entity is supplied here. If Entity stays null, the getters return defaults and the
        /// setters ignore input until an entity is assigned.
        /// </summary>
        public InspectionRatingHeaderDetailViewModel()
        {
        }
    }
}

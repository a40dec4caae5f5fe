/*
 * Wraps an AppraisalItemDetailsResponse entity so its fields can be bound and edited through
 * change-notifying properties. Every property follows one pattern: the getter returns the type's
 * default when no entity is wrapped, and the setter does nothing then. Otherwise the setter may
 * pass the value through a Changing hook, writes it to the entity only if it differs, marks the
 * wrapper dirty, calls a Changed hook, and raises a property-changed notification. The
 * constructors either create an empty entity or wrap a supplied one, then call OnCreated and
 * OnInitialised in that order.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer
{
    public partial class AppraisalItemDetailsResponseViewModel: BaseEntityWrapper<AppraisalItemDetailsResponse>
    {
        #region Public Declarations
        public System.Action OnSelectedRatingChanged;
        #endregion

        private int _trainingRequiredCount;
        private bool _isLastEvent;
        private bool _isChecked;

        #region Public Properties - Entity
        public string AidId
        {
            get
            {
                // With no entity wrapped, this returns null rather than throwing, so bindings can
                // read it before an entity exists.
                return (this.Entity != null ? this.Entity.AidId : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook receives the value by ref, so it can replace it before the
                    // comparison; the stored value is whatever the hook leaves.
                    OnAidIdChanging(ref value);
                    // Object.Equals treats two nulls as equal and a null against a string as
                    // different. Setting "A" when "A" is already stored skips the write, the dirty
                    // mark and OnAidIdChanged.
                    if (!Object.Equals(this.Entity.AidId, value))
                    {
                        this.Entity.AidId = value;
                        // The dirty mark is added only on a real change, so re-assigning the
                        // current value never makes the wrapper dirty.
                        this.AddConditionalIsDirty();
                        OnAidIdChanged();
                    }
                    // The notification is raised even when the value did not change. This lets
                    // bound controls refresh after a Changing hook rewrote the value back to what
                    // is already stored.
                    this.RaisePropertyChanged(() => AidId);
                }
            }
        }

        public string AihId
        {
            get
            {
                return (this.Entity != null ? this.Entity.AihId : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnAihIdChanging(ref value);
                    if (!Object.Equals(this.Entity.AihId, value))
                    {
                        this.Entity.AihId = value;
                        this.AddConditionalIsDirty();
                        OnAihIdChanged();
                    }
                    this.RaisePropertyChanged(() => AihId);
                }
            }
        }

        public string AslId
        {
            get
            {
                return (this.Entity != null ? this.Entity.AslId : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnAslIdChanging(ref value);
                    if (!Object.Equals(this.Entity.AslId, value))
                    {
                        this.Entity.AslId = value;
                        this.AddConditionalIsDirty();
                        OnAslIdChanged();
                    }
                    this.RaisePropertyChanged(() => AslId);
                }
            }
        }

        /// <summary>
        /// Unlike the identifier properties, this setter has no Changing or Changed hook, so the
        /// incoming value is compared and stored as given.
        /// </summary>
        public string ScaleColor
        {
            get
            {
                return (this.Entity != null ? this.Entity.ScaleColor : default(string));
            }
            set
            {
                if (this.Entity != null)
                {                    
                    if (!Object.Equals(this.Entity.ScaleColor, value))
                    {
                        this.Entity.ScaleColor = value;
                        this.AddConditionalIsDirty();                        
                    }
                    this.RaisePropertyChanged(() => ScaleColor);
                }
            }
        }

        public string ScaleDescription
        {
            get
            {
                return (this.Entity != null ? this.Entity.ScaleDescription : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    // Only a Changing hook exists for this property, so there is no Changed hook
                    // after the write.
                    OnScaleDescriptionChanging(ref value);
                    if (!Object.Equals(this.Entity.ScaleDescription, value))
                    {
                        this.Entity.ScaleDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ScaleDescription);
                }
            }
        }

        public bool? IsSelected
        {
            get
            {
                // The value is nullable, so with no entity this yields null rather than false.
                return (this.Entity != null ? this.Entity.IsSelected : default(bool?));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIsSelectedChanging(ref value);
                    // Both nullable values are boxed before comparison; null against false counts
                    // as a change, and null against null does not.
                    if (!Object.Equals(this.Entity.IsSelected, value))
                    {
                        this.Entity.IsSelected = value;
                        this.AddConditionalIsDirty();
                        OnIsSelectedChanged();
                    }
                    this.RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        public bool? IsDeleted
        {
            get
            {
                return (this.Entity != null ? this.Entity.IsDeleted : default(bool?));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public bool IsTrainingRequired
        {
            get
            {
                // The value is non-nullable, so with no entity this reads as false.
                return (this.Entity != null ? this.Entity.IsTrainingRequired : default(bool));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIsTrainingRequiredChanging(ref value);
                    // Both bools are boxed and compared by value, so assigning true over true
                    // changes nothing but still notifies.
                    if (!Object.Equals(this.Entity.IsTrainingRequired, value))
                    {
                        this.Entity.IsTrainingRequired = value;
                        this.AddConditionalIsDirty();
                        OnIsTrainingRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => IsTrainingRequired);
                }
            }
        }

        /// <summary>
        /// The section, sub-section and scale name properties have no hooks and otherwise follow
        /// the same compare, store and dirty steps.
        /// </summary>
        public string SectionDescription
        {
            get
            {
                return (this.Entity != null ? this.Entity.SectionDescription : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SectionDescription, value))
                    {
                        this.Entity.SectionDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SectionDescription);
                }
            }
        }

        public string SubSectionDescription
        {
            get
            {
                return (this.Entity != null ? this.Entity.SubSectionDescription : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SubSectionDescription, value))
                    {
                        this.Entity.SubSectionDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SubSectionDescription);
                }
            }
        }

        public string ScaleName
        {
            get
            {
                return (this.Entity != null ? this.Entity.ScaleName : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ScaleName, value))
                    {
                        this.Entity.ScaleName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ScaleName);
                }
            }
        }

        #endregion
        /// <summary>
        /// Creates a fresh empty entity instead of taking one. It passes true as the third base
        /// argument, where the entity-taking constructor passes false.
        /// </summary>
        public AppraisalItemDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AppraisalItemDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so initialisation code can rely on
            // creation-time setup having already run.
            this.OnCreated();
            this.OnInitialised();
        }
        /// <summary>
        /// Partial hook declarations. A call to a hook with no implementing declaration does
        /// nothing under C# rules, so the setters behave the same with or without them.
        /// </summary>
        partial void OnAidIdChanging(ref string value);
        partial void OnAidIdChanged();
        partial void OnAihIdChanging(ref string value);
        partial void OnAihIdChanged();
        partial void OnAslIdChanging(ref string value);
        partial void OnAslIdChanged();
        partial void OnScaleDescriptionChanging(ref string value);
        partial void OnIsSelectedChanging(ref bool? value);
        partial void OnIsDeletedChanging(ref bool? value);
        partial void OnIsDeletedChanged();
        partial void OnIsTrainingRequiredChanging(ref bool value);
        partial void OnIsTrainingRequiredChanged();

        /// <summary>
        /// Wraps the given entity, so property reads and writes go straight to that object rather
        /// than to a copy made here.
        /// </summary>
        public AppraisalItemDetailsResponseViewModel(AppraisalItemDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Delegates to the constructor above with isStartMarkingDirty set to true.
        /// </summary>
        public AppraisalItemDetailsResponseViewModel(AppraisalItemDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
    }
}

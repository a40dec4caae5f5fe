/*
 * Wraps a combined-experience detail entity for editing. Each scalar property reads and writes
 * through the wrapped Entity, marks the item dirty only when the value really changes, and raises
 * change notification whenever an entity is present. Chosen ranks live in an observable
 * collection: any change to it marks the item dirty and makes its last entry the SelectedRank that
 * validation checks. Two delegate events let the owner answer duplicate-combination checks and
 * resolve rank ids to lookups. UpdateInternally fills the ranks from the entity's mapping list
 * through that lookup handler, so the handler must be attached first, and Cleanup detaches every
 * handler of the three events before base cleanup.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewReqCombinedExperienceDetViewModel : BaseEntityWrapper<CrewReqCombinedExperienceDet>
    {
        /// <summary>
        /// Backing field written both by the IsSelected setter and by UpdatedIsSelectedInternally,
        /// which skips the IsSelectedChanged event.
        /// </summary>
        bool _isSelected;
        SpecialisedObservableCollection<Lookup> _selectedRanks;
        Lookup _selectedRank;
        public bool IsSelected
        {
            get => _isSelected;
            // IsSelectedChanged is raised before the property notification, and it is raised even
            // when the same value is assigned again.
            set
            {
                _isSelected = value;
                RaiseIsSelectedChanged();
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public string TemplateId
        {
            get
            {
                return Entity != null ? Entity.TemplateId : null;
            }
            set
            {
                // With no entity the setter does nothing, not even notification, and the getter
                // yields null.
                if (Entity != null)
                {
                    // Comparing first keeps a repeated assignment from marking the item dirty;
                    // notification is still raised either way.
                    if (!Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
                }
            }
        }
        public string CombinedExperienceDetId
        {
            get
            {
                return Entity != null ? Entity.CombinedExperienceDetId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CombinedExperienceDetId, value))
                    {
                        Entity.CombinedExperienceDetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CombinedExperienceDetId);
                }
            }
        }

        public string CRWExperienceTypeId
        {
            get
            {
                return Entity != null ? Entity.CRWExperienceTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CRWExperienceTypeId, value))
                    {
                        Entity.CRWExperienceTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CRWExperienceTypeId);
                }
            }
        }

        public string CRWExperienceMatrixTypeId
        {
            get
            {
                return Entity != null ? Entity.CRWExperienceMatrixTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CRWExperienceMatrixTypeId, value))
                    {
                        Entity.CRWExperienceMatrixTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CRWExperienceMatrixTypeId);
                }
            }
        }

        public int? ExperienceRequired
        {
            get
            {
                // The null-conditional read gives null when there is no entity, the same result as
                // an unset value.
                return Entity?.ExperienceRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExperienceRequired, value))
                    {
                        Entity.ExperienceRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExperienceRequired);
                }
            }
        }

        public bool IsCombindExpDetDeleted
        {
            get
            {
                // Reads as false when no entity is wrapped.
                return Entity != null ? Entity.IsCombindExpDetDeleted : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCombindExpDetDeleted, value))
                    {
                        Entity.IsCombindExpDetDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCombindExpDetDeleted);
                }
            }
        }

        /// <summary>
        /// The owner answers whether this row's rank combination already exists; with several
        /// subscribers, only the last handler's return value counts.
        /// </summary>
        public event Func<CrewReqCombinedExperienceDetViewModel, bool> CheckDuplicateRankIdCombinationRequested = null;
        /// <summary>
        /// Resolves a rank id to its Lookup; as a multicast delegate, only the last subscriber's
        /// result is used.
        /// </summary>
        public event Func<string, Lookup> RankLookpByIdentifierRequested = null;

        public SpecialisedObservableCollection<Lookup> SelectedRanks
        {
            get
            {
                return _selectedRanks;
            }
            set
            {
                // Assigning a new collection here does not attach OnCollectionChanged; only the
                // instance created in OnInitialised is subscribed.
                _selectedRanks = value;
                RaisePropertyChanged(() => SelectedRanks);
            }
        }

        public Lookup SelectedRank
        {
            get
            {
                return _selectedRank;
            }
            set
            {
                _selectedRank = value;
                RaisePropertyChanged(() => SelectedRank);
            }
        }

        /// <summary>
        /// The existing entity goes to the base with false as its third argument, while the
        /// constructor below passes a freshly created entity with true.
        /// </summary>
        public CrewReqCombinedExperienceDetViewModel(CrewReqCombinedExperienceDet entity, INavigationContext context, bool isStartMarkingDirty)
                : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public CrewReqCombinedExperienceDetViewModel(INavigationContext context, bool isStartMarkingDirty)
             : base(new CrewReqCombinedExperienceDet(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            AddValidations();
            SelectedRanks = new SpecialisedObservableCollection<Lookup>();
            // From here on, every add or remove marks the item dirty and refreshes SelectedRank.
            SelectedRanks.CollectionChanged += OnCollectionChanged;
        }

        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// When no handler is attached this is true, so SelectedRank validation reports an existing
        /// combination unless the owner supplies a check that returns false.
        /// </summary>
        private bool IsDuplicateRankIdCombinationExist => CheckDuplicateRankIdCombinationRequested == null || CheckDuplicateRankIdCombinationRequested(this);

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            AddConditionalIsDirty();
            // For example, after ranks A then B are added, SelectedRank becomes B; once the
            // collection is emptied it becomes null and fails the blank-rank rule.
            SelectedRank = SelectedRanks != null && SelectedRanks.Any() ? SelectedRanks.Last() : null;
        }

        /// <summary>
        /// Returns null when no lookup handler is attached.
        /// </summary>
        private Lookup GetRankLookupById(string id)
        {
            return RankLookpByIdentifierRequested == null ? null : RankLookpByIdentifierRequested(id);
        }

        public void UpdateInternally()
        {
            // Nothing is added unless the entity, its mapping list and the lookup handler all
            // exist. Entries already in the collection are not cleared, so a second call appends
            // the ranks again. Whatever the handler returns for each RankId, including null, is
            // added.
            if (Entity != null && Entity.CrewRankCombinedExperienceMappingList != null && RankLookpByIdentifierRequested != null)
            {
                SelectedRanks.AddRange(Entity.CrewRankCombinedExperienceMappingList.Select(x => RankLookpByIdentifierRequested(x.RankId)));
            }
        }


        private void AddValidations()
        {
            // Each rule returns an error message, or null when the value is valid; a missing rank
            // is reported before the duplicate check runs.
            AddPropertyValidation(() => SelectedRank, () =>
            {
                if (SelectedRank == null)
                {
                    return "Rank cannot be blank";
                }
                else if (IsDuplicateRankIdCombinationExist)
                {
                    return "Rank combination already exist";
                }

                return null;
            });

            AddPropertyValidation(() => ExperienceRequired, () =>
            {
                if (!ExperienceRequired.HasValue)
                {
                    return "Months cannot be blank";
                }
                else if (ExperienceRequired.HasValue && ExperienceRequired.Value <= 0)
                {
                    return "Months cannot be less than or equal to zero.";
                }

                return null;
            });

            AddPropertyValidation(() => CRWExperienceTypeId, () =>
            {
                // A value made only of whitespace counts as blank.
                if (string.IsNullOrWhiteSpace(CRWExperienceTypeId))
                {
                    return "Experience Type cannot be blank";
                }

                return null;
            });

            AddPropertyValidation(() => CRWExperienceMatrixTypeId, () =>
            {
                if (string.IsNullOrWhiteSpace(CRWExperienceMatrixTypeId))
                {
                    return "Oil Major cannot be blank";
                }

                return null;
            });
        }

        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Lets the owner set selection without invoking IsSelectedChanged, so its own handler is
        /// not called back, while bindings still get the property notification.
        /// </summary>
        public void UpdatedIsSelectedInternally(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Each event's invocation list is walked and every delegate is removed before the field is
        /// nulled, so no owner handler stays referenced by this object.
        /// </summary>
        public override void Cleanup()
        {
            if (IsSelectedChanged != null)
            {
                foreach (EventHandler item in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= item;
                }
                IsSelectedChanged = null;
            }
            if (CheckDuplicateRankIdCombinationRequested != null)
            {
                foreach (Func<CrewReqCombinedExperienceDetViewModel, bool> item in CheckDuplicateRankIdCombinationRequested.GetInvocationList())
                {
                    CheckDuplicateRankIdCombinationRequested -= item;
                }
                CheckDuplicateRankIdCombinationRequested = null;
            }
            if (RankLookpByIdentifierRequested != null)
            {
                foreach (Func<string, Lookup> item in RankLookpByIdentifierRequested.GetInvocationList())
                {
                    RankLookpByIdentifierRequested -= item;
                }
                RankLookpByIdentifierRequested = null;
            }
            // Base cleanup runs only after this class's own events are cleared.
            base.Cleanup();
        }

        /// <summary>
        /// Short form that starts with isStartMarkingDirty set to true.
        /// </summary>
        public CrewReqCombinedExperienceDetViewModel(CrewReqCombinedExperienceDet entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Short form for a new entity that also starts with isStartMarkingDirty set to true.
        /// </summary>
        public CrewReqCombinedExperienceDetViewModel(INavigationContext context)
            : this(context, true)
        {
        }
    }
}

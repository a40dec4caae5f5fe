/*
 * Wraps one relief-rule detail entity and validates it for editing; the entity pairs two crew rank
 * ids with a number of days. Entity-backed properties write and mark dirty only on a real change,
 * and they always raise the change notification. The selected rank Lookup objects live only in the
 * view model. They are filled either by direct assignment or by asking the owner, through
 * LookupDetailsByIdRequested, to resolve the stored rank ids. Rank validation also asks the owner,
 * through CheckDuplicateRankIdCombinationRequested, whether the pair is already used. Cleanup
 * detaches all owner callbacks before the base wrapper cleans up.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewReliefRulesDetailViewModel : BaseEntityWrapper<CrewReliefRulesDetail>
    {
        private bool _isSelected;
        /// <summary>
        /// Rank choices kept apart from FirstCrewRankId and SecondCrewRankId; assigning them here
        /// does not write the rank ids back to the entity.
        /// </summary>
        private Lookup _selectedFirstRank, _selectedSecondRank;


        public string DetailId
        {
            get { return Entity != null ? Entity.DetailId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DetailId, value))
                    {
                        Entity.DetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DetailId);

                }
            }
        }
        public string FirstCrewRankId
        {
            get { return Entity != null ? Entity.FirstCrewRankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstCrewRankId, value))
                    {
                        Entity.FirstCrewRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstCrewRankId);

                }
            }
        }
        public string SecondCrewRankId
        {
            get { return Entity != null ? Entity.SecondCrewRankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecondCrewRankId, value))
                    {
                        Entity.SecondCrewRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SecondCrewRankId);

                }
            }
        }
        public int? DaysDiffrence
        {
            // Null when no entity is wrapped, which the days validation rule then reports as
            // blank.
            get { return Entity == null ? default(int?) : Entity.DaysDiffrence; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DaysDiffrence, value))
                    {
                        Entity.DaysDiffrence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DaysDiffrence);

                }
            }
        }
        public bool IsDetailDeleted
        {
            // Reads as false when no entity is wrapped.
            get { return Entity != null && Entity.IsDetailDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDetailDeleted, value))
                    {
                        Entity.IsDetailDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDetailDeleted);

                }
            }
        }
        public string TemplateId
        {
            get { return Entity != null ? Entity.TemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);

                }
            }
        }

        /// <summary>
        /// Invoked with this detail; a true result means the owner found the same rank pair
        /// elsewhere. With several subscribers only the last one's result is used, as with any
        /// multicast Func.
        /// </summary>
        public event Func<CrewReliefRulesDetailViewModel, bool> CheckDuplicateRankIdCombinationRequested = null;

        #region Constructors
        /// <summary>
        /// An existing entity is passed to the base with false and a freshly created one with true.
        /// Both constructors register the validation rules right away.
        /// </summary>
        public CrewReliefRulesDetailViewModel(CrewReliefRulesDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public CrewReliefRulesDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewReliefRulesDetail(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised through RaiseIsSelectedChanged with this detail as sender;
        /// UpdatedIsSelectedInternally deliberately bypasses it.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// Resolves a rank id to its Lookup; both UpdatedSelected…Internally methods depend on it.
        /// </summary>
        public event Func<string, Lookup> LookupDetailsByIdRequested = null;

        #endregion

        #region properties
        /// <summary>
        /// Treats a missing subscriber as a duplicate. Without a handler, both rank rules report
        /// the combination error once the blank and same-rank checks pass.
        /// </summary>
        private bool IsDuplicateRankIdCombinationExist { get { return CheckDuplicateRankIdCombinationRequested == null || CheckDuplicateRankIdCombinationRequested(this); } }
        #endregion

        private void OnInitialised()
        {
            AddValidations();
        }

        private void AddValidations()
        {
            // Each rule runs its checks in order and returns the first message that applies, with
            // null meaning valid. Example: both ranks with Identifier "R1" give "Rank 1 cannot be
            // same as Rank 2" before the duplicate callback is ever asked.
            AddPropertyValidation(() => SelectedFirstRank, () =>
            {
                if (SelectedFirstRank == null || string.IsNullOrWhiteSpace(SelectedFirstRank.Identifier))
                {
                    return "Rank 1 cannot be blank";
                }
                else if (SelectedFirstRank != null && SelectedSecondRank != null && Equals(SelectedFirstRank.Identifier, SelectedSecondRank.Identifier))
                {
                    return "Rank 1 cannot be same as Rank 2";
                }
                else if (IsDuplicateRankIdCombinationExist)
                {
                    return "Rank combination already exist";
                }
                return null;

            });

            // Mirrors the first-rank rule so each field shows its own message. Both rules consult
            // the same duplicate check, so the owner callback can run once per rule.
            AddPropertyValidation(() => SelectedSecondRank, () =>
            {

                if (SelectedSecondRank == null || string.IsNullOrWhiteSpace(SelectedSecondRank.Identifier))
                {
                    return "Rank 2 cannot be blank";
                }
                else if (SelectedFirstRank != null && SelectedSecondRank != null && Equals(SelectedSecondRank.Identifier, SelectedFirstRank.Identifier))
                {
                    return "Rank 2 cannot be same as Rank 1";
                }
                else if (IsDuplicateRankIdCombinationExist)
                {
                    return "Rank combination already exist";
                }

                return null;
            });

            // Null is reported as blank, and zero and negatives are rejected, so 1 is the smallest
            // accepted value.
            AddPropertyValidation(() => DaysDiffrence, () =>
            {
                if (!DaysDiffrence.HasValue)
                {
                    return "Days cannot be blank";
                }
                else if (DaysDiffrence.HasValue && DaysDiffrence.Value <= 0)
                {
                    return "Days cannot be less than or equal to zero.";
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
        /// Sets the backing field directly and notifies IsSelected without firing
        /// IsSelectedChanged. The owner can therefore change selection without receiving its own
        /// event back.
        /// </summary>
        public void UpdatedIsSelectedInternally(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Rebuilds the selection from the stored FirstCrewRankId through the owner callback. With
        /// no subscriber the selection becomes null, which the first-rank rule then reports as
        /// blank.
        /// </summary>
        public void UpdatedSelectedFirstRankInternally()
        {
            _selectedFirstRank = GetLookupDetailsById(FirstCrewRankId);
            RaisePropertyChanged(() => SelectedFirstRank);
        }
        /// <summary>
        /// Same as the first-rank version, using SecondCrewRankId.
        /// </summary>
        public void UpdatedSelectedSecondRankInternally()
        {
            _selectedSecondRank = GetLookupDetailsById(SecondCrewRankId);
            RaisePropertyChanged(() => SelectedSecondRank);
        }

        //makes a call back to the VM 
        private Lookup GetLookupDetailsById(string id)
        {
            return LookupDetailsByIdRequested != null ? LookupDetailsByIdRequested(id) : null;
        }
        /// <summary>
        /// For all three events, each handler is removed one by one and the field is then set to
        /// null. The owner callbacks are detached before base.Cleanup is called.
        /// </summary>
        public override void Cleanup()
        {
            if (IsSelectedChanged != null)
            {
                foreach (var d in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= (EventHandler)d;
                }
                IsSelectedChanged = null;
            }

            if (CheckDuplicateRankIdCombinationRequested != null)
            {
                foreach (var d in CheckDuplicateRankIdCombinationRequested.GetInvocationList())
                {
                    CheckDuplicateRankIdCombinationRequested -= (Func<CrewReliefRulesDetailViewModel, bool>)d;
                }
                CheckDuplicateRankIdCombinationRequested = null;
            }

            if (LookupDetailsByIdRequested != null)
            {
                foreach (var d in LookupDetailsByIdRequested.GetInvocationList())
                {
                    LookupDetailsByIdRequested -= (Func<string, Lookup>)d;
                }
                LookupDetailsByIdRequested = null;
            }

            base.Cleanup();
        }


        /// <summary>
        /// Setting this only stores the Lookup and notifies; FirstCrewRankId on the entity is left
        /// unchanged.
        /// </summary>
        public Lookup SelectedFirstRank
        {
            get { return _selectedFirstRank; }
            set
            {
                _selectedFirstRank = value;
                RaisePropertyChanged(() => SelectedFirstRank);
            }
        }

        public Lookup SelectedSecondRank
        {
            get { return _selectedSecondRank; }
            set
            {
                _selectedSecondRank = value;
                RaisePropertyChanged(() => SelectedSecondRank);
            }
        }

        /// <summary>
        /// Overloads that start dirty marking immediately by passing true for isStartMarkingDirty.
        /// </summary>
        public CrewReliefRulesDetailViewModel(CrewReliefRulesDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public CrewReliefRulesDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }
    }
}

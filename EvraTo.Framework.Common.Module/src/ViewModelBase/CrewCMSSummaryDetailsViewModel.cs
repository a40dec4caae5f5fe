/*
 * Wraps a crew CMS summary record for binding. Each pass-through property reads from and writes to
 * the wrapped Entity. A setter marks the wrapper dirty only when the value really changes, and it
 * raises a change notification either way. The constructor hands the base a newly created entity
 * and then runs OnInitialised, which derives two display values, RankTypeDescription and
 * CompletedCount, from IsNextRank, Total and Pending. Those two values sit in private fields
 * rather than on the entity, so they are never written back and no entity setter recomputes them.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewCMSSummaryDetailsViewModel : BaseEntityWrapper<Contracts.Custom.Crew.CrewCMSSummaryDetails>
    {
        /// <summary>
        /// Backing field for RankTypeDescription. OnInitialised fills it, and it is not part of the
        /// wrapped entity.
        /// </summary>
        private string _rankTypeDescription;
        /// <summary>
        /// Backing field for CompletedCount, set once in OnInitialised to Total minus Pending.
        /// </summary>
        private int _completedCount;
        public string CrewPCN
        {
            // Returns null when there is no entity, so a binding shows a blank instead of failing.
            get => Entity is not null ? Entity.CrewPCN : default;
            set
            {
                // With no entity the assignment is dropped and no notification is raised.
                if (Entity is not null)
                {
                    // object.Equals compares the strings by value, so assigning an equal string
                    // again leaves the dirty state untouched.
                    if (!object.Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires even when the value was unchanged, so a no-op
                    // assignment still refreshes bindings.
                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }

        public string StatusRootGroupID
        {
            get => Entity is not null ? Entity.StatusRootGroupID : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.StatusRootGroupID, value))
                    {
                        Entity.StatusRootGroupID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusRootGroupID);
                }
            }
        }

        public bool IsNextRank
        {
            // Reads false when there is no entity, and OnInitialised treats that the same as the
            // current-rank case.
            get => Entity is not null ? Entity.IsNextRank : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.IsNextRank, value))
                    {
                        Entity.IsNextRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNextRank);
                }
            }
        }

        public string CompetenceGroupName
        {
            get => Entity is not null ? Entity.CompetenceGroupName : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.CompetenceGroupName, value))
                    {
                        Entity.CompetenceGroupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompetenceGroupName);
                }
            }
        }

        public int Pending
        {
            // Pending and Total feed CompletedCount only at construction. Changing them through
            // these setters does not update CompletedCount.
            get => Entity is not null ? Entity.Pending : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.Pending, value))
                    {
                        Entity.Pending = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Pending);
                }
            }
        }

        public int Total
        {
            get => Entity is not null ? Entity.Total : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.Total, value))
                    {
                        Entity.Total = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Total);
                }
            }
        }

        public decimal Coverage
        {
            get => Entity is not null ? Entity.Coverage : default;
            set
            {
                if (Entity is not null)
                {
                    // The boxed decimals are compared with decimal equality, so 1.0 and 1.00 count
                    // as the same value and do not mark the wrapper dirty.
                    if (!object.Equals(Entity.Coverage, value))
                    {
                        Entity.Coverage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Coverage);
                }
            }
        }

        public int Disapproved
        {
            get => Entity is not null ? Entity.Disapproved : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.Disapproved, value))
                    {
                        Entity.Disapproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Disapproved);
                }
            }
        }

        public int NotAttempted
        {
            get => Entity is not null ? Entity.NotAttempted : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.NotAttempted, value))
                    {
                        Entity.NotAttempted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NotAttempted);
                }
            }
        }

        public int OutDated
        {
            get => Entity is not null ? Entity.OutDated : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.OutDated, value))
                    {
                        Entity.OutDated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutDated);
                }
            }
        }

        public DateTime LastReplicatedOn
        {
            // With no entity this yields DateTime.MinValue, not null, because the type is not
            // nullable.
            get => Entity is not null ? Entity.LastReplicatedOn : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.LastReplicatedOn, value))
                    {
                        Entity.LastReplicatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastReplicatedOn);
                }
            }
        }

        public DateTime LastUpdatedOn
        {
            get => Entity is not null ? Entity.LastUpdatedOn : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.LastUpdatedOn, value))
                    {
                        Entity.LastUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastUpdatedOn);
                }
            }
        }

        public string RankTypeDescription
        {
            get
            {
                return _rankTypeDescription;
            }
            // No dirty marking here, because this display value lives outside the entity.
            set
            {
                _rankTypeDescription = value;
                RaisePropertyChanged(() => RankTypeDescription);
            }
        }

        /// <summary>
        /// OnInitialised has to run after the base constructor, because it reads properties that go
        /// through Entity.
        /// </summary>
        public CrewCMSSummaryDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
          : base(new Contracts.Custom.Crew.CrewCMSSummaryDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Picks the CrewCMSRankType member to describe, and EnumsHelper turns that member's
            // key value back into its enum name. IsNextRank true gives the NextRank name; false,
            // or no entity, gives the CurrentRank name.
            if (IsNextRank)
                RankTypeDescription = EnumsHelper.GetEnumNameFromKeyValue(typeof(CrewCMSRankType), EnumsHelper.GetKeyValue(CrewCMSRankType.NextRank));
            else
                RankTypeDescription = EnumsHelper.GetEnumNameFromKeyValue(typeof(CrewCMSRankType), EnumsHelper.GetKeyValue(CrewCMSRankType.CurrentRank));
            // Example: Total 10 and Pending 3 give 7. Nothing clamps the result, so Pending 5 with
            // Total 3 gives -2, and with no entity both read as 0, giving 0.
            CompletedCount = Total - Pending;
        }

        public int CompletedCount
        {
            get { return _completedCount; }
            // This setter always notifies and never marks dirty. Assigning it is the way to
            // refresh the count after Total or Pending change.
            set
            {
                _completedCount = value;
                RaisePropertyChanged(() => CompletedCount);
            }
        }
    }
}

/*
 * Wraps one WorkOrderRank record for data binding, exposing its id, rank and third-party position
 * fields along with screen-only flags such as IsReadOnly, IsDuplicate and Type. Entity-backed
 * properties read and write the record directly, while the flags and RankLookup are kept in fields
 * and notify through Set. The context-only constructors give the base a new WorkOrderRank and
 * true, where the entity overloads give the caller's record and false. Every constructor except
 * the parameterless one then runs OnInitialised. When a rank is picked in RankLookup, its callback
 * writes the three rank fields through their setters and then clears IsDuplicate.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model for one rank line on a work order, holding the assigned rank or third-party
    /// position and its hours. Entity-backed properties return defaults and ignore sets when there
    /// is no entity. They mark dirty only on a real change and always raise change notification.
    /// </summary>
    public partial class WorkOrderRankViewModel : BaseEntityWrapper<WorkOrderRank>
    {

        public string PhrId
        {
            get
            {
                // With no entity this is null, because default for string is null.
                return Entity == null ? default : Entity.PhrId;
            }

            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // setting null over null marks nothing dirty.
                    if (!object.Equals(Entity.PhrId, value))
                    {
                        Entity.PhrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PhrId);
                }
            }
        }
        public string TmrId
        {
            get
            {
                return Entity == null ? default : Entity.TmrId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmrId, value))
                    {
                        Entity.TmrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TmrId);
                }
            }
        }
        /// <summary>
        /// The lookup callback sets this together with RankDescription and RankShortCode; setting
        /// it directly leaves those two unchanged.
        /// </summary>
        public string RnkId
        {
            get
            {
                return Entity == null ? default : Entity.RnkId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkId);
                }
            }
        }
        public string RankDescription
        {
            get
            {
                return Entity == null ? default : Entity.RankDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        public string RankShortCode
        {
            get
            {
                return Entity == null ? default : Entity.RankShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        /// <summary>
        /// The rank lookup callback never touches this value, so picking or clearing a rank leaves
        /// the position as it was.
        /// </summary>
        public string ThirdPartyPosition
        {
            get
            {
                return Entity == null ? default : Entity.ThirdPartyPosition;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ThirdPartyPosition, value))
                    {
                        Entity.ThirdPartyPosition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ThirdPartyPosition);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and then follows the same path as the
        /// three-argument overload.
        /// </summary>
        public WorkOrderRankViewModel(WorkOrderRank entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public WorkOrderRankViewModel(WorkOrderRank entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            // This runs after the base constructor has received the entity, so initialisation
            // reads the caller's record.
            OnInitialised();
        }

        public WorkOrderRankViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Each instance built this way gets its own new WorkOrderRank, so the entity-backed
        /// setters have a record to write to.
        /// </summary>
        public WorkOrderRankViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkOrderRank(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs no initialisation, so RankLookup stays null and no validation rules are registered.
        /// </summary>
        public WorkOrderRankViewModel()
        {
        }

        public MarineRankLookupControlViewModel RankLookup
        {
            get
            {
                return _rankLookup;
            }

            set
            {
                // Set raises a change notice only when the new reference differs, unlike the
                // entity-backed setters, which always raise one.
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }

            set
            {
                Set(() => IsReadOnly, ref _isReadOnly, value);
            }
        }

        /// <summary>
        /// The lookup callback sets this to false on every selection or clearing, so it must be set
        /// again after each rank change.
        /// </summary>
        public bool IsDuplicate
        {
            get
            {
                return _isDuplicate;
            }

            set
            {
                // Setting the same value again raises no notice, so a binding that depends on a
                // repeated true value is not refreshed.
                Set(() => IsDuplicate, ref _isDuplicate, value);
            }
        }

        public bool IsFromRwd
        {
            get
            {
                return _isFromRwd;
            }

            set
            {
                Set(() => IsFromRwd, ref _isFromRwd, value);
            }
        }

        public string Type
        {
            get
            {
                return _type;
            }

            set
            {
                Set(() => Type, ref _type, value);
            }
        }

        private void InitialiseRankLookup()
        {
            // Selecting a rank copies its id, description and short code, and clearing the
            // selection sets all three to null. Each value goes through its setter, so it marks
            // dirty only if it actually changed.
            RankLookup = new MarineRankLookupControlViewModel(NavigationContext, (selectedRank) =>
            {
                // A selection whose Entity is null is handled like a cleared selection, so all
                // three rank fields become null.
                if (selectedRank != null && selectedRank.Entity != null)
                {
                    // Each assignment raises its own change notice, in this order: id, then
                    // description, then short code.
                    RnkId = selectedRank.Entity.RankId;
                    RankDescription = selectedRank.Entity.RankDescription;
                    RankShortCode = selectedRank.Entity.RankShortCode;
                }
                else
                {
                    RnkId = null;
                    RankDescription = null;
                    RankShortCode = null;
                }

                // Any selection or clearing resets the duplicate flag. The "already exists"
                // message then stays hidden until IsDuplicate is set again for the new rank.
                IsDuplicate = false;
            });
        }
    }
}

/*
 * Wraps a CrewRank entity for editing. Each bindable property forwards to the entity, and two of
 * them also raise events when the department or category really changes. OnInitialised registers
 * the validation rules and copies the stored sequence number into the separate nullable
 * RankSequenceNumber, mapping 0 to null. The RnkEquivalentRank rule also reads
 * SelectedEquivalentRank, which the caller sets, to check that the chosen equivalent shares this
 * rank's department and category. Saving trims the text fields and calls the crewing data service.
 * Deleting marks an active rank inactive and saves it. Cleanup drops the selected rank and every
 * event subscriber before the base cleanup runs.
 */
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using System;
using EvraTo.Contracts.DtoClasses.CrewRankTypes;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewRankViewModel : BaseEntityWrapper<CrewRank>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewRankViewModel(CrewRank entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewRankViewModel(CrewRank entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised needs the entity already in place, because it reads SequenceNumber
            // from it.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CrewRankViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Raised by the DepartmentId and CrewCategoryId setters only on a real change. They fire
        /// after AddConditionalIsDirty and before the property-change notification, so handlers
        /// already see the new value on the entity.
        /// </summary>
        public event EventHandler DepartmentIdChanged;
        public event EventHandler CrewCategoryIdChanged;

        /// <summary>
        /// Editable copy of the sequence number used for binding and validation. It is nullable so
        /// that a stored 0 can show as empty.
        /// </summary>
        private long? _rankSequenceNumber;
        private bool _isSelected;
        /// <summary>
        /// Read only by the RnkEquivalentRank validation to compare department and category. It is
        /// separate from the entity's RnkEquivalentRank id.
        /// </summary>
        private CrewRank _selectedEquivalentRank;

        /// <summary>
        /// Same setter pattern as the other properties: no Entity means no write and no
        /// notification, and notification is raised even when the value is unchanged.
        /// </summary>
        public string CrewCategoryId
        {
            get
            {
                return Entity?.CrewCategoryId;
            }
            set
            {
                if (Entity != null)
                {
                    // The two-argument Equals here binds to the static object.Equals, not to the
                    // Equals(CrewRankViewModel) overload below. For strings it compares ordinally
                    // and case-sensitively, so "a" to "A" counts as a change.
                    if (!Equals(Entity.CrewCategoryId, value))
                    {
                        Entity.CrewCategoryId = value;
                        AddConditionalIsDirty();
                        OnCrewCategoryIdChanged();
                    }
                    RaisePropertyChanged(() => CrewCategoryId);
                }
            }
        }

        public CrewRankCategory CrewRankCategory
        {
            get
            {
                // With no Entity the getter yields the type's default value rather than throwing.
                return Entity == null ? default(CrewRankCategory) : Entity.CrewRankCategory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewRankCategory, value))
                    {
                        Entity.CrewRankCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRankCategory);
                }
            }
        }

        public CrewRankOneDown CrewRankOneDown
        {
            get
            {
                return Entity?.CrewRankOneDown;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewRankOneDown, value))
                    {
                        Entity.CrewRankOneDown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRankOneDown);
                }
            }
        }

        public CrewRankOneUp CrewRankOneUp
        {
            get
            {
                return Entity?.CrewRankOneUp;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewRankOneUp, value))
                    {
                        Entity.CrewRankOneUp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRankOneUp);
                }
            }
        }

        public string CrsId
        {
            get
            {
                return Entity?.CrsId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrsId, value))
                    {
                        Entity.CrsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrsId);
                }
            }
        }
        
        public string Department
        {
            get
            {
                return Entity?.Department;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }

        public string DepartmentId
        {
            get
            {
                return Entity?.DepartmentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                        OnDepartmentIdChanged();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        /// <summary>
        /// Stored as a byte and read as 0 when there is no Entity. ExecuteDelete compares it with
        /// the ActiveStatus values cast to byte.
        /// </summary>
        public byte IsActive
        {
            get
            {
                return Entity?.IsActive ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool IsFamily
        {
            get
            {
                return Entity?.IsFamily ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFamily, value))
                    {
                        Entity.IsFamily = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFamily);
                }
            }
        }

        public bool IsTrainee
        {
            get
            {
                return Entity?.IsTrainee ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsTrainee, value))
                    {
                        Entity.IsTrainee = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTrainee);
                }
            }
        }

        public bool IsValidApplicant
        {
            get
            {
                return Entity?.IsValidApplicant ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsValidApplicant, value))
                    {
                        Entity.IsValidApplicant = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsValidApplicant);
                }
            }
        }

        public bool IsValidAppraiser
        {
            get
            {
                return Entity?.IsValidAppraiser ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsValidAppraiser, value))
                    {
                        Entity.IsValidAppraiser = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsValidAppraiser);
                }
            }
        }

        public bool IsValidSupernumerary
        {
            get
            {
                return Entity?.IsValidSupernumerary ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsValidSupernumerary, value))
                    {
                        Entity.IsValidSupernumerary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsValidSupernumerary);
                }
            }
        }

        public bool IsWatchKeeping
        {
            get
            {
                return Entity?.IsWatchKeeping ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsWatchKeeping, value))
                    {
                        Entity.IsWatchKeeping = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWatchKeeping);
                }
            }
        }
        
        public string RankDescription
        {
            get
            {
                return Entity?.RankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RankId
        {
            get
            {
                return Entity?.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return Entity?.RankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RnkEquivalentRank
        {
            get
            {
                return Entity?.RnkEquivalentRank;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkEquivalentRank, value))
                    {
                        Entity.RnkEquivalentRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkEquivalentRank);
                }
            }
        }

        public string RnkIdOneDown
        {
            get
            {
                return Entity?.RnkIdOneDown;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkIdOneDown, value))
                    {
                        Entity.RnkIdOneDown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkIdOneDown);
                }
            }
        }

        public string RnkIdOneUp
        {
            get
            {
                return Entity?.RnkIdOneUp;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkIdOneUp, value))
                    {
                        Entity.RnkIdOneUp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkIdOneUp);
                }
            }
        }

        public long SequenceNumber
        {
            get
            {
                // Reads 0 when there is no Entity. OnInitialised treats 0 as "not set", so a
                // missing entity and a stored 0 both leave RankSequenceNumber null.
                return Entity?.SequenceNumber ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

        public string AliId
        {
            get
            {
                return Entity?.AliId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AliId, value))
                    {
                        Entity.AliId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AliId);
                }
            }
        }
        public string AliDescription
        {
            get
            {
                return Entity?.AliDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AliDescription, value))
                    {
                        Entity.AliDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AliDescription);
                }
            }
        }

        /// <summary>
        /// Wraps a new empty CrewRank and passes true as the third base argument, where the
        /// existing-entity constructors pass false.
        /// </summary>
        public CrewRankViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewRank(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Must run once per instance after construction. It registers the rules, then seeds
        /// RankSequenceNumber so the sequence rule has a value to check.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidationRules();
            // Example: a stored 0 gives null, which the sequence rule reports as blank; a stored
            // 12 gives 12, which passes.
            if (SequenceNumber == 0)
            {
                RankSequenceNumber = null;
            }
            else
            {
                RankSequenceNumber = SequenceNumber;
            }
        }

        private void OnCrewCategoryIdChanged()
        {
            // The null-conditional invoke does nothing when no handler is attached.
            CrewCategoryIdChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnDepartmentIdChanged()
        {
            DepartmentIdChanged?.Invoke(this, EventArgs.Empty);
        }

        #region Custom Methods
        /// <summary>
        /// Two view models count as equal when their RankId strings match, and two null ids also
        /// match. vm must not be null, because its RankId is read directly.
        /// </summary>
        public bool Equals(CrewRankViewModel vm)
        {
            return Equals(vm.RankId, RankId);
        }

        /// <summary>
        /// Each rule returns an empty string when it finds nothing and a single message otherwise.
        /// Where several checks apply, the last failing one decides the message.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => RankDescription,
            () =>
            {
                string msg = string.Empty;
                if (string.IsNullOrWhiteSpace(RankDescription))
                {
                    msg = $"Rank cannot be blank.";
                }
                return msg;
            });
            AddPropertyValidation(() => RankShortCode,
            () =>
            {
                string msg = string.Empty;
                if (string.IsNullOrWhiteSpace(RankShortCode))
                {
                    msg = $"Short Code cannot be blank.";
                }
                return msg;
            });
            AddPropertyValidation(() => DepartmentId,
            () =>
            {
                string msg = string.Empty;
                if (string.IsNullOrWhiteSpace(DepartmentId))
                {
                    msg = $"Department cannot be blank.";
                }
                return msg;
            });
            AddPropertyValidation(() => CrewCategoryId,
            () =>
            {
                string msg = string.Empty;
                if (string.IsNullOrWhiteSpace(CrewCategoryId))
                {
                    msg = $"Category cannot be blank.";
                }
                return msg;
            });
            AddPropertyValidation(() => RankSequenceNumber,
            () =>
            {
                string msg = string.Empty;
                // Trace: null gives an empty string from ToString, so the blank message is set,
                // and the null comparison with 0 is false, so it stays. A value of 0 or -3 gives
                // "0" or "-3", which is not blank, and the comparison then sets "Invalid Sequence
                // Number.". A value of 5 passes both checks.
                if (string.IsNullOrWhiteSpace(RankSequenceNumber.ToString()))
                {
                    msg = $"Sequence Number cannot be blank.";
                }
                if (RankSequenceNumber <= 0)
                {
                    msg = $"Invalid Sequence Number.";
                }
                return msg;
            });

            AddPropertyValidation(() => RnkEquivalentRank,
            () =>
            {
                string msg = string.Empty;

                //Rule: Do not allow to select same crew Rank as equalent rank
                if(!string.IsNullOrWhiteSpace(RnkEquivalentRank) && !string.IsNullOrWhiteSpace(RankId))
                {
                    if (string.Equals(RankId, RnkEquivalentRank))
                    {
                        msg = $"Equivalent rank cannot be same as current rank.";
                    }
                }

                //Rule: Equivalent rank's department and category should same as current crew rank's department and category.
                if (SelectedEquivalentRank != null
                    && (!Equals(SelectedEquivalentRank.DepartmentId, DepartmentId)
                        || !Equals(SelectedEquivalentRank.CrewCategoryId, CrewCategoryId)))
                {
                    // The message is built from whichever parts differ. Department only gives
                    // "Equivalent rank department is invalid."; category only gives "Equivalent
                    // rank category is invalid."; both give "Equivalent rank department and
                    // category is invalid."
                    msg = $"Equivalent rank ";
                    if (!Equals(SelectedEquivalentRank.DepartmentId, DepartmentId))
                    {
                        msg += $"department ";
                    }
                    if (!Equals(SelectedEquivalentRank.CrewCategoryId, CrewCategoryId))
                    {
                        if (!Equals(SelectedEquivalentRank.DepartmentId, DepartmentId))
                        {
                            msg += $"and ";
                        }
                        msg += $"category ";
                    }
                    msg += $"is invalid.";
                }

                return msg;
            });
        }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// Normalises the text fields, then saves through the crewing data service. A true result
        /// returns a response carrying the entity; anything else returns null.
        /// </summary>
        protected async override Task<UpdateResponse<CrewRank>> ExecuteSave(CrewRank entity, CancellationToken token)
        {
            if (entity != null)
            {
                // Edits the entity passed in: surrounding spaces are removed, and a blank
                // description or short code is stored as null. For example, " 2/O " becomes "2/O".
                entity.RankDescription = !string.IsNullOrWhiteSpace(entity.RankDescription) ? entity.RankDescription.Trim() : null;
                entity.RankShortCode = !string.IsNullOrWhiteSpace(entity.RankShortCode) ? entity.RankShortCode.Trim() : null;
            }

            // Runs even when entity is null; only the trimming above is skipped in that case.
            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewRank(entity, token);
            if (result)
            {
                return new UpdateResponse<CrewRank>() { Result = entity };
            }
            return null;
        }

        /// <summary>
        /// Deletion marks the rank inactive and saves it rather than removing it. entity must not
        /// be null.
        /// </summary>
        protected override async Task<UpdateResponse<CrewRank>> ExecuteDelete(CrewRank entity, CancellationToken token)
        {
            // Only an active rank is changed. An already inactive rank, or any other IsActive
            // value, falls through to the empty response without calling the service.
            if (entity.IsActive == ((byte)ActiveStatus.Active))
            {
                // The flag is changed on the entity before the save, so it stays InActive in
                // memory whether or not the save succeeds.
                entity.IsActive = ((byte)ActiveStatus.InActive);
                var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewRank(entity, token);
                if (result)
                {
                    return new UpdateResponse<CrewRank>() { Result = entity };
                }
            }
            // A failed save and a rank that was not active both end here, with a response whose
            // Result is not set.
            return new UpdateResponse<CrewRank>();
        }

        /// <summary>
        /// Releases the references this view model holds before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _selectedEquivalentRank = null;
            if (DepartmentIdChanged != null)
            {
                // Removes each subscriber one by one and then clears the field, so this instance
                // no longer references any handler.
                foreach (EventHandler del in DepartmentIdChanged.GetInvocationList())
                {
                    DepartmentIdChanged -= del;
                }
                DepartmentIdChanged = null;
            }
            if (CrewCategoryIdChanged != null)
            {
                foreach (EventHandler del in CrewCategoryIdChanged.GetInvocationList())
                {
                    CrewCategoryIdChanged -= del;
                }
                CrewCategoryIdChanged = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter only stores the field and raises notification; it does not change
        /// Entity.SequenceNumber or call AddConditionalIsDirty.
        /// </summary>
        public long? RankSequenceNumber
        {
            get { return _rankSequenceNumber; }
            set
            {
                _rankSequenceNumber = value;
                RaisePropertyChanged(() => RankSequenceNumber);
            }
        }

        /// <summary>
        /// Setting this raises notification only; the selected rank's id is not copied into
        /// RnkEquivalentRank here.
        /// </summary>
        public CrewRank SelectedEquivalentRank
        {
            get { return _selectedEquivalentRank; }
            set
            {
                _selectedEquivalentRank = value;
                RaisePropertyChanged(() => SelectedEquivalentRank);
            }
        }

        /// <summary>
        /// Does not call the base constructor with an entity and does not run OnInitialised, so no
        /// validation rules are registered and RankSequenceNumber stays null.
        /// </summary>
        public CrewRankViewModel()
        {
        }
    }
}

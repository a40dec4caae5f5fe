/*
 * Wraps a seniority-banding row for editing, with each property proxying a field of the wrapped
 * entity. The setters use the same null-entity guard, equality check, conditional dirty marking
 * and unconditional change notification as the other wrappers. SelectedRank, a Lookup, sits on top
 * of RankId and RankDescription, and setting it copies its Identifier and Description into those
 * two entity fields. The constructors that take a navigation context finish with OnInitialised,
 * which seeds SelectedRank from the entity's current rank and then registers validation rules; the
 * parameterless constructor skips both steps. Cleanup drops the rank selection before handing off
 * to the base.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public partial class SeniorityBandingDetailsViewModel : BaseEntityWrapper<SeniorityBandingDetails>
    {
        #region Private variables

        /// <summary>
        /// Backing field for SelectedRank. The Lookup itself is not stored on the entity; only its
        /// Identifier and Description are.
        /// </summary>
        private Lookup _selectedRank;
        #endregion

        #region Public

        public string SeniorityBandingsId
        {
            get { return Entity == null ? default(string) : Entity.SeniorityBandingsId; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.SeniorityBandingsId, value))
                {
                    Entity.SeniorityBandingsId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SeniorityBandingsId);
            }
        }

        public string RankId
        {
            get { return Entity == null ? default(string) : Entity.RankId; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.RankId, value))
                {
                    Entity.RankId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankId);
            }
        }

        public string RankDescription
        {
            get { return Entity == null ? default(string) : Entity.RankDescription; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.RankDescription, value))
                {
                    Entity.RankDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankDescription);
            }
        }

        public int? FromYear
        {
            get { return Entity == null ? default(int?) : Entity.FromYear; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.FromYear, value))
                {
                    Entity.FromYear = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FromYear);
            }
        }

        public int? ToYear
        {
            get { return Entity == null ? default(int?) : Entity.ToYear; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.ToYear, value))
                {
                    Entity.ToYear = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ToYear);
            }
        }

        public decimal? Amount
        {
            get { return Entity == null ? default(decimal?) : Entity.Amount; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.Amount, value))
                {
                    Entity.Amount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Amount);
            }
        }

        public string SeniorityBandingsHeaderId
        {
            get { return Entity == null ? default(string) : Entity.SeniorityBandingsHeaderId; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.SeniorityBandingsHeaderId, value))
                {
                    Entity.SeniorityBandingsHeaderId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SeniorityBandingsHeaderId);
            }
        }

        public string PayItemId
        {
            get { return Entity == null ? default(string) : Entity.PayItemId; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.PayItemId, value))
                {
                    Entity.PayItemId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayItemId);
            }
        }

        /// <summary>
        /// This value is read once, when validation rules are registered, to decide whether ToYear
        /// gets a rule. Changing it later does not add or remove that rule.
        /// </summary>
        public int? SeniorityType
        {
            get { return Entity == null ? default(int?) : Entity.SeniorityType; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.SeniorityType, value))
                {
                    Entity.SeniorityType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SeniorityType);
            }
        }


        public SeniorityBandingDetailsViewModel(SeniorityBandingDetails entity, INavigationContext context)
            : this(entity, context, true)
        {

        }
        public SeniorityBandingDetailsViewModel(SeniorityBandingDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // This runs after the base constructor has set up the entity, because seeding
            // SelectedRank and the ToYear rule decision both read entity fields.
            OnInitialised();
        }

        public SeniorityBandingDetailsViewModel(INavigationContext context)
            : this(context, true)
        {

        }
        public SeniorityBandingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SeniorityBandingDetails(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// OnInitialised does not run here, so SelectedRank stays null and no validation rules are
        /// registered.
        /// </summary>
        public SeniorityBandingDetailsViewModel() { }
        void OnInitialised()
        {
            // The new Lookup carries the entity's own rank values. The write-back in the
            // SelectedRank setter therefore finds them equal and does not call
            // AddConditionalIsDirty, although it still raises change notifications.
            SelectedRank = new Lookup()
            {
                Identifier = this.RankId,
                Description = this.RankDescription
            };
            AddValidationRules();
        }
        public Lookup SelectedRank
        {
            get { return _selectedRank; }
            set
            {
                // The rank fields are updated only when Set reports a change. A null selection
                // clears both RankId and RankDescription to null.
                if (Set(() => SelectedRank, ref _selectedRank, value))
                {
                    RankId = this.SelectedRank != null ? this.SelectedRank.Identifier : null;
                    RankDescription = this.SelectedRank != null ? this.SelectedRank.Description : null;
                }

            }

        }
        void AddValidationRules()
        {

            // Each rule is added only if no rule exists yet for that property, so running this
            // again does not register duplicates.
            if (!ValidationRules.ContainsKey(nameof(RankDescription)))
            {
                AddPropertyValidation(() => RankDescription, () =>
                    (string.IsNullOrWhiteSpace(RankDescription) ? "Rank cannot be blank." : null));
            }

            if (!ValidationRules.ContainsKey(nameof(FromYear)))
            {
                // The checks run in order and the first failure wins: blank, not above zero, above
                // 99, then ToYear below FromYear. For example, FromYear 5 with ToYear 3 gives the
                // from/to message, while FromYear 120 reports the 99 limit before ToYear is looked
                // at.
                AddPropertyValidation(() => FromYear, () =>
                   (!FromYear.HasValue ? "Value cannot be blank." :
                   (FromYear <= 0 ? $"Value should be greater than 0." : (
                   FromYear > 99 ? $"Value cannot be greater than {99}." :
                   ((ToYear.HasValue && ToYear < FromYear) ? $"From value cannot be greater than to value" : null)
                   ))
                   )
                   );

            }

            // ToYear is required only when SeniorityType is unset or equals 4 at the moment the
            // rules are added. For any other type, ToYear gets no rule at all.
            if (!ValidationRules.ContainsKey(nameof(ToYear)) && (!SeniorityType.HasValue || SeniorityType.Value == 4))
            {
                // When FromYear is null, the lifted comparison ToYear < FromYear is false, so only
                // the blank, positive and 99 checks can fail. With FromYear 5 and ToYear 3, the
                // message reads "Value cannot be less than 5."
                AddPropertyValidation(() => ToYear, () =>
                   (!ToYear.HasValue ? "Value cannot be blank." :
                   (ToYear <= 0 ? $"Value should be greater than 0." : (
                   ToYear < FromYear ? $"Value cannot be less than {FromYear}." : (
                   ToYear > 99 ? $"Value cannot be greater than {99}." : null)))
                   )
                   );
            }

            if (!ValidationRules.ContainsKey(nameof(Amount)))
            {
                // Amount must be present and strictly positive. Zero and negative values share one
                // message, and there is no upper bound.
                AddPropertyValidation(() => Amount, () =>
                   (!Amount.HasValue ? "Value cannot be blank." :
                   (Amount <= 0 ? $"Value should be greater than 0." : null)
                   )
                   );
            }

        }

        public override void Cleanup()
        {
            // The field is cleared directly rather than through SelectedRank, so RankId and
            // RankDescription keep their values and no change notification is raised.
            if (_selectedRank != null)
            {
                _selectedRank = null;
            }
            base.Cleanup();
        }


        #endregion
    }
}

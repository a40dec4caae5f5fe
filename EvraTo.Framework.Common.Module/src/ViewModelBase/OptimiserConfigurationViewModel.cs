/*
 * Presents an OptimiserConfiguration entity to a view as bindable properties. Each entity-backed
 * property reads through to Entity, and its setter writes back, calls AddConditionalIsDirty on a
 * real change and raises PropertyChanged. Many numeric settings come as a Value and a nullable
 * Factor that mirror each other at a fixed ratio (200, 20, 3500 or 2000) with two-decimal
 * rounding, so writing either side rewrites the other until both settle. Several flags reset their
 * dependent settings when turned off, and three counts are forced back to 1 when cleared. Every
 * constructor ends in OnInitialised, which registers the validation rules, and two selections held
 * in fields outside the entity feed the rank-category rule.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Interfaces;

using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Interface;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OptimiserConfigurationViewModel : BaseEntityWrapper<OptimiserConfiguration>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OptimiserConfigurationViewModel(OptimiserConfiguration entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OptimiserConfigurationViewModel(OptimiserConfiguration entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has finished, so the rules are registered on a fully
            // built wrapper. The two-argument entity constructor chains here with
            // isStartMarkingDirty set to true.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public OptimiserConfigurationViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// View model over an OptimiserConfiguration entity. Every getter returns a default when
        /// Entity is null, and every setter ignores writes while Entity is null. Setters mark the
        /// model dirty and run their handler only when the value actually changes. They still raise
        /// PropertyChanged even when nothing changed, so a bound editor snaps back to the stored or
        /// rounded value.
        /// </summary>
        LookupViewModel _selectedExperienceRankCategory = null;
        /// <summary>
        /// Held only in this view model, never on the entity. The rank-category validation rule
        /// reads it, and Cleanup sets it back to null.
        /// </summary>
        Lookup _defaultOverridingOption = null;
        #region Properties
        #region DefaultDocLeadTime
        /// <summary>
        /// Nullable pass-through with no handler. Writing null over a stored number is a real
        /// change and marks the model dirty, while writing null over null only re-raises
        /// PropertyChanged.
        /// </summary>
        public int? DefaultDocLeadTime
        {
            // Gives null both when no entity is wrapped and when the entity holds null, so the
            // view cannot tell these two cases apart.
            get { return Entity == null ? default(int?) : Entity.DefaultDocLeadTime; }
            set
            {
                // With no entity the write is dropped entirely, and no PropertyChanged is raised
                // either.
                if (Entity != null)
                {
                    // Object.Equals on the two boxed int? values treats null and null as equal, so
                    // clearing an already empty field is not counted as a change.
                    if (!(Object.Equals(Entity.DefaultDocLeadTime, value)))
                    {
                        Entity.DefaultDocLeadTime = value;
                        // Reached only on a real change, so re-entering a setter with the value
                        // already stored never marks the model dirty.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so the view re-reads the stored
                    // value.
                    RaisePropertyChanged(() => DefaultDocLeadTime);
                }
            }
        }
        #endregion
        #region COEOverInDays
        /// <summary>
        /// Stored on its own. It has no link to COEOverPenaltyValue or COEOverPenaltyFactor, which
        /// have their own mirror handlers.
        /// </summary>
        public int? COEOverInDays
        {
            get { return Entity == null ? default(int?) : Entity.COEOverInDays; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.COEOverInDays, value)))
                    {
                        Entity.COEOverInDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => COEOverInDays);
                }
            }
        }
        #endregion
        #region COEUnderInDays
        /// <summary>
        /// Kept apart from the COEUnder penalty pair. No range or sign is enforced, so a negative
        /// day count is stored as given.
        /// </summary>
        public int? COEUnderInDays
        {
            get { return Entity == null ? default(int?) : Entity.COEUnderInDays; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.COEUnderInDays, value)))
                    {
                        Entity.COEUnderInDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => COEUnderInDays);
                }
            }
        }
        #endregion
        #region IsIncludePoolAdherance
        /// <summary>
        /// Only the off transition has a side effect. Turning the flag back on leaves the
        /// escalation pair at whatever values the reset gave it.
        /// </summary>
        public bool IsIncludePoolAdherance
        {
            // Reads false without an entity, the same as a stored false.
            get { return Entity == null ? false : Entity.IsIncludePoolAdherance; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsIncludePoolAdherance, value)))
                    {
                        Entity.IsIncludePoolAdherance = value;
                        AddConditionalIsDirty();

                        // Runs after the entity is updated, so the handler sees the new flag.
                        OnIsIncludePoolAdheranceChanged();

                    }
                    // Raised after the handler has run, so by the time the view hears about this
                    // flag, the escalation settings have already been reset.
                    RaisePropertyChanged(() => IsIncludePoolAdherance);
                }
            }
        }
        #endregion
        #region IsIncludePlanSingleReliever
        /// <summary>
        /// The region is labelled IsIncludePlanSingleReliever, but the property and the entity
        /// member are IsPlanSingleReliever, so bindings must use IsPlanSingleReliever.
        /// </summary>
        public bool IsPlanSingleReliever
        {
            get { return Entity == null ? false : Entity.IsPlanSingleReliever; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsPlanSingleReliever, value)))
                    {
                        Entity.IsPlanSingleReliever = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPlanSingleReliever);
                }
            }
        }
        #endregion
        #region IsIncludePP
        /// <summary>
        /// Independent flag with no handler. Changing it touches no other setting.
        /// </summary>
        public bool IsIncludePP
        {
            get { return Entity == null ? false : Entity.IsIncludePP; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsIncludePP, value)))
                    {
                        Entity.IsIncludePP = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncludePP);
                }
            }
        }
        #endregion
        #region IsIncludeRankEquivalence
        /// <summary>
        /// Plain flag with no link to the one-up and one-down rank options, which have their own
        /// reset handlers.
        /// </summary>
        public bool IsIncludeRankEquivalence
        {
            get { return Entity == null ? false : Entity.IsIncludeRankEquivalence; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsIncludeRankEquivalence, value)))
                    {
                        Entity.IsIncludeRankEquivalence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncludeRankEquivalence);
                }
            }
        }
        #endregion
        #region IsIncludeIncompatibility
        /// <summary>
        /// Stored and marked dirty like the other flags, with no follow-up handler.
        /// </summary>
        public bool IsIncludeIncompatibility
        {
            get { return Entity == null ? false : Entity.IsIncludeIncompatibility; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsIncludeIncompatibility, value)))
                    {
                        Entity.IsIncludeIncompatibility = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncludeIncompatibility);
                }
            }
        }
        #endregion
        #region IsIncludeRequiredLanguage
        /// <summary>
        /// Plain flag. No language list or other setting depends on it within this class.
        /// </summary>
        public bool IsIncludeRequiredLanguage
        {
            get { return Entity == null ? false : Entity.IsIncludeRequiredLanguage; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsIncludeRequiredLanguage, value)))
                    {
                        Entity.IsIncludeRequiredLanguage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncludeRequiredLanguage);
                }
            }
        }
        #endregion
        #region IsMatchBudgetedNationality
        /// <summary>
        /// Turning this flag off leaves MatchBudgetedNationalityValue and its factor untouched, so
        /// numbers entered while it was on survive it being switched off.
        /// </summary>
        public bool IsMatchBudgetedNationality
        {
            get { return Entity == null ? false : Entity.IsMatchBudgetedNationality; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsMatchBudgetedNationality, value)))
                    {
                        Entity.IsMatchBudgetedNationality = value;
                        AddConditionalIsDirty();

                        // The handler reads the new flag, so it must run after the entity
                        // assignment.
                        OnIsMatchBudgetedNationalityChanged();
                    }
                    RaisePropertyChanged(() => IsMatchBudgetedNationality);
                }
            }
        }
        #endregion
        #region MatchBudgetedNationalityValue
        /// <summary>
        /// Non-nullable, so it reads 0.0 without an entity. Its twin MatchBudgetedNationalityFactor
        /// is nullable, and the mirror turns a null factor into value 0.
        /// </summary>
        public double MatchBudgetedNationalityValue
        {
            get { return Entity == null ? 0.0 : Entity.MatchBudgetedNationalityValue; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on boxed doubles compares exactly. A value that differs only
                    // far after the decimal point still counts as a change and restarts the
                    // mirror.
                    if (!(Object.Equals(Entity.MatchBudgetedNationalityValue, value)))
                    {
                        Entity.MatchBudgetedNationalityValue = value;
                        AddConditionalIsDirty();

                        // Starts the value-to-factor mirror. This recursion ends through the
                        // equality check above.
                        OnMatchBudgetedNationalityValueChanged();
                    }
                    // Raised after the whole mirror has settled, so the view reads the final
                    // rounded value, not the one that was typed.
                    RaisePropertyChanged(() => MatchBudgetedNationalityValue);
                }
            }
        }
        #endregion
        #region MatchBudgetedNationalityFactor
        /// <summary>
        /// Typed factors end up as 200 times a two-decimal value. For example, 33.3 gives value
        /// 0.17 (33.3 / 200 = 0.1665, rounded) and then factor 34, which maps back to 0.17 and
        /// stops.
        /// </summary>
        public double? MatchBudgetedNationalityFactor
        {
            get { return Entity == null ? default(double?) : Entity.MatchBudgetedNationalityFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.MatchBudgetedNationalityFactor, value)))
                    {
                        Entity.MatchBudgetedNationalityFactor = value;
                        AddConditionalIsDirty();

                        // Starts the factor-to-value mirror.
                        OnMatchBudgetedNationalityFactorChanged();
                    }
                    RaisePropertyChanged(() => MatchBudgetedNationalityFactor);
                }
            }
        }
        #endregion
        #region IsIncludeWaitingPenalty
        /// <summary>
        /// No handler, so turning this off leaves WaitingPenaltyValue and WaitingPenaltyFactor as
        /// they are.
        /// </summary>
        public bool IsIncludeWaitingPenalty
        {
            get { return Entity == null ? false : Entity.IsIncludeWaitingPenalty; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsIncludeWaitingPenalty, value)))
                    {
                        Entity.IsIncludeWaitingPenalty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncludeWaitingPenalty);
                }
            }
        }
        #endregion
        #region WaitingPenaltyValue
        /// <summary>
        /// Nullable, unlike most Value properties here, and not mirrored. WaitingPenaltyValue and
        /// WaitingPenaltyFactor are stored independently, so editing one never rewrites the other.
        /// </summary>
        public double? WaitingPenaltyValue
        {
            get { return Entity == null ? default(double?) : Entity.WaitingPenaltyValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.WaitingPenaltyValue, value)))
                    {
                        Entity.WaitingPenaltyValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WaitingPenaltyValue);
                }
            }
        }
        #endregion
        #region WaitingPenaltyFactor
        /// <summary>
        /// No handler, so a null here stays null. It gets none of the null-to-0 replacement that
        /// the rank and paired-seafarer factors get.
        /// </summary>
        public double? WaitingPenaltyFactor
        {
            get { return Entity == null ? default(double?) : Entity.WaitingPenaltyFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.WaitingPenaltyFactor, value)))
                    {
                        Entity.WaitingPenaltyFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WaitingPenaltyFactor);
                }
            }
        }
        #endregion
        #region IsConsiderForPromotion
        /// <summary>
        /// No handler, so the promotion pair is not reset when this flag is turned off, unlike the
        /// one-up and one-down rank options.
        /// </summary>
        public bool IsConsiderForPromotion
        {
            get { return Entity == null ? false : Entity.IsConsiderForPromotion; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsConsiderForPromotion, value)))
                    {
                        Entity.IsConsiderForPromotion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsConsiderForPromotion);
                }
            }
        }
        #endregion
        #region ConsiderForPromotionValue
        /// <summary>
        /// Mirrored with ConsiderForPromotionFactor at a ratio of 200. Value 0.25 gives factor 50,
        /// which maps back to 0.25 and stops after one round.
        /// </summary>
        public double ConsiderForPromotionValue
        {
            get { return Entity == null ? 0.0 : Entity.ConsiderForPromotionValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ConsiderForPromotionValue, value)))
                    {
                        Entity.ConsiderForPromotionValue = value;
                        AddConditionalIsDirty();

                        OnConsiderForPromotionValueChanged();
                    }
                    RaisePropertyChanged(() => ConsiderForPromotionValue);
                }
            }
        }
        #endregion
        #region ConsiderForPromotionFactor
        /// <summary>
        /// Nullable. Clearing it drives the value to 0, but the factor itself stays null if the
        /// value was already 0, because this pair has no null-to-0 step.
        /// </summary>
        public double? ConsiderForPromotionFactor
        {
            get { return Entity == null ? default(double?) : Entity.ConsiderForPromotionFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ConsiderForPromotionFactor, value)))
                    {
                        Entity.ConsiderForPromotionFactor = value;
                        AddConditionalIsDirty();

                        OnConsiderForPromotionFactorChanged();
                    }
                    RaisePropertyChanged(() => ConsiderForPromotionFactor);
                }
            }
        }
        #endregion
        #region IsIncludeCrewChangePenalty
        /// <summary>
        /// No handler. The crew-change pair keeps its values when this flag is turned off.
        /// </summary>
        public bool IsIncludeCrewChangePenalty
        {
            get { return Entity == null ? false : Entity.IsIncludeCrewChangePenalty; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsIncludeCrewChangePenalty, value)))
                    {
                        Entity.IsIncludeCrewChangePenalty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncludeCrewChangePenalty);
                }
            }
        }
        #endregion
        #region CrewChangePenaltyValue
        /// <summary>
        /// Value 0.5 gives factor 100, which divides back to 0.5. The round trip leaves the value
        /// unchanged, so the mirror stops at once.
        /// </summary>
        public double CrewChangePenaltyValue
        {
            get { return Entity == null ? 0.0 : Entity.CrewChangePenaltyValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewChangePenaltyValue, value)))
                    {
                        Entity.CrewChangePenaltyValue = value;
                        AddConditionalIsDirty();

                        OnCrewChangePenaltyValueChanged();
                    }
                    RaisePropertyChanged(() => CrewChangePenaltyValue);
                }
            }
        }
        #endregion
        #region CrewChangePenaltyFactor
        /// <summary>
        /// Factor 150 gives value 0.75, which maps back to 150 and ends the loop after one round. A
        /// factor that is not 200 times a two-decimal number is rewritten.
        /// </summary>
        public double? CrewChangePenaltyFactor
        {
            get { return Entity == null ? default(double?) : Entity.CrewChangePenaltyFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewChangePenaltyFactor, value)))
                    {
                        Entity.CrewChangePenaltyFactor = value;
                        AddConditionalIsDirty();

                        OnCrewChangePenaltyFactorChanged();
                    }
                    RaisePropertyChanged(() => CrewChangePenaltyFactor);
                }
            }
        }
        #endregion
        #region PreferenceFactorBonusValue
        /// <summary>
        /// No flag resets this pair. It changes only through its own two setters and their mirror
        /// handlers.
        /// </summary>
        public double PreferenceFactorBonusValue
        {
            get { return Entity == null ? 0.0 : Entity.PreferenceFactorBonusValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PreferenceFactorBonusValue, value)))
                    {
                        Entity.PreferenceFactorBonusValue = value;
                        AddConditionalIsDirty();

                        OnPreferenceFactorBonusValueChanged();
                    }
                    RaisePropertyChanged(() => PreferenceFactorBonusValue);
                }
            }
        }
        #endregion
        #region PreferenceFactorBonusFactor
        /// <summary>
        /// Nullable, like the other factors. Clearing it leaves it null when the value was already
        /// 0, because this pair has no null-to-0 step.
        /// </summary>
        public double? PreferenceFactorBonusFactor
        {
            get { return Entity == null ? default(double?) : Entity.PreferenceFactorBonusFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PreferenceFactorBonusFactor, value)))
                    {
                        Entity.PreferenceFactorBonusFactor = value;
                        AddConditionalIsDirty();

                        OnPreferenceFactorBonusFactorChanged();
                    }
                    RaisePropertyChanged(() => PreferenceFactorBonusFactor);
                }
            }
        }
        #endregion
        #region TravelCostValue
        /// <summary>
        /// Cost setting with no factor partner. It is stored exactly as given, with no rounding.
        /// </summary>
        public double TravelCostValue
        {
            get { return Entity == null ? 0.0 : Entity.TravelCostValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.TravelCostValue, value)))
                    {
                        Entity.TravelCostValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCostValue);
                }
            }
        }
        #endregion
        #region WagesCostValue
        /// <summary>
        /// Also unmirrored. Unlike RecruitmentCostValue and EscalationCostValue, no handler rounds
        /// it or derives a factor from it.
        /// </summary>
        public double WagesCostValue
        {
            get { return Entity == null ? 0.0 : Entity.WagesCostValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.WagesCostValue, value)))
                    {
                        Entity.WagesCostValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WagesCostValue);
                }
            }
        }
        #endregion
        #region RecruitmentCostFactor
        /// <summary>
        /// Paired with RecruitmentCostValue at a ratio of 3500. Factor 1000 gives value 0.29 (1000
        /// / 3500 is about 0.2857) and then factor 1015, which maps back to 0.29 and stops.
        /// </summary>
        public double? RecruitmentCostFactor
        {
            get { return Entity == null ? default(double?) : Entity.RecruitmentCostFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RecruitmentCostFactor, value)))
                    {
                        Entity.RecruitmentCostFactor = value;
                        AddConditionalIsDirty();

                        OnRecruitmentCostFactorChanged();
                    }
                    RaisePropertyChanged(() => RecruitmentCostFactor);
                }
            }
        }
        #endregion
        #region RecruitmentCostValue
        /// <summary>
        /// Non-nullable half of the recruitment pair. Values are kept to two decimals by the round
        /// trip through the ×3500 factor.
        /// </summary>
        public double RecruitmentCostValue
        {
            get { return Entity == null ? 0.0 : Entity.RecruitmentCostValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RecruitmentCostValue, value)))
                    {
                        Entity.RecruitmentCostValue = value;
                        AddConditionalIsDirty();

                        OnRecruitmentCostValueChanged();
                    }
                    RaisePropertyChanged(() => RecruitmentCostValue);
                }
            }
        }
        #endregion
        #region EscalationCostFactor
        /// <summary>
        /// Mirrored with EscalationCostValue at a ratio of 200. It is also driven to 0 when
        /// IsIncludePoolAdherance is turned off, through the value being set to 0.
        /// </summary>
        public double? EscalationCostFactor
        {
            get { return Entity == null ? default(double?) : Entity.EscalationCostFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.EscalationCostFactor, value)))
                    {
                        Entity.EscalationCostFactor = value;
                        AddConditionalIsDirty();

                        OnEscalationCostFactorChanged();
                    }
                    RaisePropertyChanged(() => EscalationCostFactor);
                }
            }
        }
        #endregion
        #region EscalationCostValue
        /// <summary>
        /// Setting 0 here while it already holds 0 is not a change, so the factor is left alone.
        /// The pool-adherence reset clears the factor only when the value differs from 0.
        /// </summary>
        public double EscalationCostValue
        {
            get { return Entity == null ? 0.0 : Entity.EscalationCostValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.EscalationCostValue, value)))
                    {
                        Entity.EscalationCostValue = value;
                        AddConditionalIsDirty();

                        OnEscalationCostValueChanged();
                    }
                    RaisePropertyChanged(() => EscalationCostValue);
                }
            }
        }
        #endregion
        #region VesselExperienceValue
        /// <summary>
        /// One of six experience pairs mirrored at a ratio of 20. None of them is reset by any
        /// flag, and each changes only through its own setters.
        /// </summary>
        public double VesselExperienceValue
        {
            get { return Entity == null ? 0.0 : Entity.VesselExperienceValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselExperienceValue, value)))
                    {
                        Entity.VesselExperienceValue = value;
                        AddConditionalIsDirty();

                        OnVesselExperienceValueChanged();
                    }
                    RaisePropertyChanged(() => VesselExperienceValue);
                }
            }
        }
        #endregion
        #region VesselExperienceFactor
        /// <summary>
        /// Nullable. Clearing it gives value 0, and the factor stays null if the value was already
        /// 0.
        /// </summary>
        public double? VesselExperienceFactor
        {
            get { return Entity == null ? default(double?) : Entity.VesselExperienceFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselExperienceFactor, value)))
                    {
                        Entity.VesselExperienceFactor = value;
                        AddConditionalIsDirty();

                        OnVesselExperienceFactorChanged();
                    }
                    RaisePropertyChanged(() => VesselExperienceFactor);
                }
            }
        }
        #endregion
        #region VMSExperienceValue
        /// <summary>
        /// Value 0.333 gives factor 6.66, which divides back to 0.33. That differs, so factor 6.6
        /// follows, which maps to 0.33 and stops. The value settles at two decimals.
        /// </summary>
        public double VMSExperienceValue
        {
            get { return Entity == null ? 0.0 : Entity.VMSExperienceValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VMSExperienceValue, value)))
                    {
                        Entity.VMSExperienceValue = value;
                        AddConditionalIsDirty();

                        OnVMSExperienceValueChanged();
                    }
                    RaisePropertyChanged(() => VMSExperienceValue);
                }
            }
        }
        #endregion
        #region VMSExperienceFactor
        /// <summary>
        /// Factor 3.33 gives value 0.17 (3.33 / 20 = 0.1665, rounded) and then factor 3.4, which
        /// maps back to 0.17 and stops.
        /// </summary>
        public double? VMSExperienceFactor
        {
            get { return Entity == null ? default(double?) : Entity.VMSExperienceFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VMSExperienceFactor, value)))
                    {
                        Entity.VMSExperienceFactor = value;
                        AddConditionalIsDirty();

                        OnVMSExperienceFactorChanged();
                    }
                    RaisePropertyChanged(() => VMSExperienceFactor);
                }
            }
        }
        #endregion
        #region ClientExperienceValue
        /// <summary>
        /// Value 2.25 gives factor 45, which divides back to 2.25, so one round is enough.
        /// </summary>
        public double ClientExperienceValue
        {
            get { return Entity == null ? 0.0 : Entity.ClientExperienceValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ClientExperienceValue, value)))
                    {
                        Entity.ClientExperienceValue = value;
                        AddConditionalIsDirty();

                        OnClientExperienceValueChanged();
                    }
                    RaisePropertyChanged(() => ClientExperienceValue);
                }
            }
        }
        #endregion
        #region ClientExperienceFactor
        /// <summary>
        /// Factor 50 gives value 2.5, which maps back to 50. Whole multiples of 0.2 are stored as
        /// typed.
        /// </summary>
        public double? ClientExperienceFactor
        {
            get { return Entity == null ? default(double?) : Entity.ClientExperienceFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ClientExperienceFactor, value)))
                    {
                        Entity.ClientExperienceFactor = value;
                        AddConditionalIsDirty();

                        OnClientExperienceFactorChanged();
                    }
                    RaisePropertyChanged(() => ClientExperienceFactor);
                }
            }
        }
        #endregion
        #region VesGenTypeExperienceValue
        /// <summary>
        /// Same ratio of 20 as the other experience pairs. It is not linked to
        /// VesGenTypeExpMinimumValue.
        /// </summary>
        public double VesGenTypeExperienceValue
        {
            get { return Entity == null ? 0.0 : Entity.VesGenTypeExperienceValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesGenTypeExperienceValue, value)))
                    {
                        Entity.VesGenTypeExperienceValue = value;
                        AddConditionalIsDirty();

                        OnVesGenTypeExperienceValueChanged();
                    }
                    RaisePropertyChanged(() => VesGenTypeExperienceValue);
                }
            }
        }
        #endregion
        #region VesGenTypeExperienceFactor
        /// <summary>
        /// Nullable. A cleared factor drives the value to 0, but stays null itself if the value was
        /// already 0.
        /// </summary>
        public double? VesGenTypeExperienceFactor
        {
            get { return Entity == null ? default(double?) : Entity.VesGenTypeExperienceFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesGenTypeExperienceFactor, value)))
                    {
                        Entity.VesGenTypeExperienceFactor = value;
                        AddConditionalIsDirty();

                        OnVesGenTypeExperienceFactorChanged();
                    }
                    RaisePropertyChanged(() => VesGenTypeExperienceFactor);
                }
            }
        }
        #endregion
        #region RankExperienceValue
        /// <summary>
        /// Mirrored with RankExperienceFactor at a ratio of 20. It is independent of
        /// RankExpMinimumValue and of the one-up and one-down rank options.
        /// </summary>
        public double RankExperienceValue
        {
            get { return Entity == null ? 0.0 : Entity.RankExperienceValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RankExperienceValue, value)))
                    {
                        Entity.RankExperienceValue = value;
                        AddConditionalIsDirty();

                        OnRankExperienceValueChanged();
                    }
                    RaisePropertyChanged(() => RankExperienceValue);
                }
            }
        }
        #endregion
        #region RankExperienceFactor
        /// <summary>
        /// Like the other experience factors, it settles on multiples of 0.2. Any typed number is
        /// rounded through the two-decimal value.
        /// </summary>
        public double? RankExperienceFactor
        {
            get { return Entity == null ? default(double?) : Entity.RankExperienceFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RankExperienceFactor, value)))
                    {
                        Entity.RankExperienceFactor = value;
                        AddConditionalIsDirty();

                        OnRankExperienceFactorChanged();
                    }
                    RaisePropertyChanged(() => RankExperienceFactor);
                }
            }
        }
        #endregion
        #region EngineCategoryExperienceValue
        /// <summary>
        /// Mirrored with EngineCategoryExperienceFactor at a ratio of 20. Nothing here checks it
        /// against EngineCategoryExpMinimumValue.
        /// </summary>
        public double EngineCategoryExperienceValue
        {
            get { return Entity == null ? 0.0 : Entity.EngineCategoryExperienceValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.EngineCategoryExperienceValue, value)))
                    {
                        Entity.EngineCategoryExperienceValue = value;
                        AddConditionalIsDirty();

                        OnEngineCategoryExperienceValueChanged();
                    }
                    RaisePropertyChanged(() => EngineCategoryExperienceValue);
                }
            }
        }
        #endregion
        #region EngineCategoryExperienceFactor
        /// <summary>
        /// Nullable half of the engine-category pair. It follows the same rounding and null rules
        /// as the other experience factors.
        /// </summary>
        public double? EngineCategoryExperienceFactor
        {
            get { return Entity == null ? default(double?) : Entity.EngineCategoryExperienceFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.EngineCategoryExperienceFactor, value)))
                    {
                        Entity.EngineCategoryExperienceFactor = value;
                        AddConditionalIsDirty();

                        OnEngineCategoryExperienceFactorChanged();
                    }
                    RaisePropertyChanged(() => EngineCategoryExperienceFactor);
                }
            }
        }
        #endregion
        #region PlanningDate
        /// <summary>
        /// Required by the PlanningDate rule, whose message calls it the mobilisation date. It has
        /// no handler, so no other date is re-validated when it changes.
        /// </summary>
        public DateTime? PlanningDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.PlanningDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a date that differs only in
                    // DateTimeKind counts as unchanged and is not stored.
                    if (!(Object.Equals(Entity.PlanningDate, value)))
                    {
                        Entity.PlanningDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningDate);
                }
            }
        }

        #endregion
        #region ReliefStartDate
        /// <summary>
        /// A change here re-raises ReliefEndDate, and a change there re-raises this property. The
        /// pair does not loop, because those handlers only raise notifications and never assign.
        /// </summary>
        public DateTime? ReliefStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ReliefStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ReliefStartDate, value)))
                    {
                        Entity.ReliefStartDate = value;
                        AddConditionalIsDirty();

                        OnReliefStartDateChanged();
                    }
                    RaisePropertyChanged(() => ReliefStartDate);
                }
            }
        }
        #endregion
        #region ReliefEndDate
        /// <summary>
        /// Must be set for its own blank-date rule to pass. It is also read by the start-date rule.
        /// </summary>
        public DateTime? ReliefEndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ReliefEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ReliefEndDate, value)))
                    {
                        Entity.ReliefEndDate = value;
                        AddConditionalIsDirty();

                        // Skipped when the date is unchanged, so re-entering the same end date
                        // does not re-raise ReliefStartDate.
                        OnReliefEndDateChanged();
                    }
                    RaisePropertyChanged(() => ReliefEndDate);
                }
            }
        }
        #endregion
        #region PlanningHorizonInDays
        /// <summary>
        /// Nullable and unchecked. Nothing here relates it to PlanningDate or to the relief dates.
        /// </summary>
        public int? PlanningHorizonInDays
        {
            get { return Entity == null ? default(int?) : Entity.PlanningHorizonInDays; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PlanningHorizonInDays, value)))
                    {
                        Entity.PlanningHorizonInDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningHorizonInDays);
                }
            }
        }
        #endregion
        #region Unplanned Berth Tree
        /// <summary>
        /// Returns null without an entity. The tree object is handed out as is, so edits made
        /// inside it bypass this setter.
        /// </summary>
        public UnplannedBerthHierarchyItem UnplannedBerthTree
        {
            get { return Entity == null ? null : Entity.UnplannedBerthTree; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals first checks for the same reference and otherwise calls the
                    // stored item's Equals. Changes made inside the same tree instance therefore
                    // never pass through here or mark the model dirty.
                    if (!(Object.Equals(Entity.UnplannedBerthTree, value)))
                    {
                        Entity.UnplannedBerthTree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnplannedBerthTree);
                }
            }
        }
        #endregion
        #region VesselMainType
        /// <summary>
        /// Nullable enum. Setting Tanker again while it is already Tanker does not rerun the
        /// handler, so rank options turned back on afterwards stay on.
        /// </summary>
        public VesselPlanningType? VesselMainType
        {
            get { return Entity == null ? default(VesselPlanningType?) : Entity.VesselMainType; }
            set
            {
                if (Entity != null)
                {
                    // Setting null or a non-tanker type still stores the value and marks the model
                    // dirty. Only the handler's tanker branch has any side effect.
                    if (!(Object.Equals(Entity.VesselMainType, value)))
                    {
                        Entity.VesselMainType = value;
                        AddConditionalIsDirty();

                        // Runs after the type is stored so the tanker check sees it.
                        OnVesselMainTypeChanged();
                    }
                    RaisePropertyChanged(() => VesselMainType);
                }
            }
        }
        #endregion
        #region COEOverPenaltyValue
        /// <summary>
        /// Mirrored with COEOverPenaltyFactor at a ratio of 200. Value 1.234 gives factor 246.8,
        /// then value 1.23, then factor 246, which maps back to 1.23 and stops.
        /// </summary>
        public double COEOverPenaltyValue
        {
            get { return Entity == null ? 0.0 : Entity.COEOverPenaltyValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.COEOverPenaltyValue, value)))
                    {
                        Entity.COEOverPenaltyValue = value;
                        AddConditionalIsDirty();

                        OnCOEOverPenaltyValueChanged();
                    }
                    RaisePropertyChanged(() => COEOverPenaltyValue);
                }
            }
        }
        #endregion
        #region COEOverPenaltyFactor
        /// <summary>
        /// Nullable. A cleared factor gives value 0 and stays null when the value was already 0.
        /// </summary>
        public double? COEOverPenaltyFactor
        {
            get { return Entity == null ? default(double?) : Entity.COEOverPenaltyFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.COEOverPenaltyFactor, value)))
                    {
                        Entity.COEOverPenaltyFactor = value;
                        AddConditionalIsDirty();

                        OnCOEOverPenaltyFactorChanged();
                    }
                    RaisePropertyChanged(() => COEOverPenaltyFactor);
                }
            }
        }
        #endregion
        #region COEUnderPenaltyValue
        /// <summary>
        /// The under-penalty counterpart of COEOverPenaltyValue, using the same ×200 mirror and
        /// two-decimal rounding.
        /// </summary>
        public double COEUnderPenaltyValue
        {
            get { return Entity == null ? 0.0 : Entity.COEUnderPenaltyValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.COEUnderPenaltyValue, value)))
                    {
                        Entity.COEUnderPenaltyValue = value;
                        AddConditionalIsDirty();

                        OnCOEUnderPenaltyValueChanged();
                    }
                    RaisePropertyChanged(() => COEUnderPenaltyValue);
                }
            }
        }
        #endregion
        #region COEUnderPenaltyFactor
        /// <summary>
        /// Factor 30 gives value 0.15, which maps back to 30, so multiples of 2 pass through
        /// unchanged.
        /// </summary>
        public double? COEUnderPenaltyFactor
        {
            get { return Entity == null ? default(double?) : Entity.COEUnderPenaltyFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.COEUnderPenaltyFactor, value)))
                    {
                        Entity.COEUnderPenaltyFactor = value;
                        AddConditionalIsDirty();

                        OnCOEUnderPenaltyFactorChanged();
                    }
                    RaisePropertyChanged(() => COEUnderPenaltyFactor);
                }
            }
        }
        #endregion
        #region EngineCategoryExpMinimumValue
        /// <summary>
        /// Plain int? with no handler. It is not linked to EngineCategoryExperienceValue or its
        /// factor, and nothing checks one against the other.
        /// </summary>
        public int? EngineCategoryExpMinimumValue
        {
            get { return Entity == null ? default(int?) : Entity.EngineCategoryExpMinimumValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.EngineCategoryExpMinimumValue, value)))
                    {
                        Entity.EngineCategoryExpMinimumValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EngineCategoryExpMinimumValue);
                }
            }
        }

        #endregion
        #region RankExpMinimumValue
        /// <summary>
        /// Plain int? minimum, independent of the rank experience pair and of the one-up and
        /// one-down rank options.
        /// </summary>
        public int? RankExpMinimumValue
        {
            get { return Entity == null ? default(int?) : Entity.RankExpMinimumValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RankExpMinimumValue, value)))
                    {
                        Entity.RankExpMinimumValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankExpMinimumValue);
                }
            }
        }
        #endregion
        #region VesGenTypeExpMinimumValue
        /// <summary>
        /// Stored as given, with no check for a negative number.
        /// </summary>
        public int? VesGenTypeExpMinimumValue
        {
            get { return Entity == null ? default(int?) : Entity.VesGenTypeExpMinimumValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesGenTypeExpMinimumValue, value)))
                    {
                        Entity.VesGenTypeExpMinimumValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesGenTypeExpMinimumValue);
                }
            }
        }

        #endregion
        #region VesselExpMinimumValue
        /// <summary>
        /// Nullable minimum with no handler. Writing null over a number marks the model dirty.
        /// </summary>
        public int? VesselExpMinimumValue
        {
            get { return Entity == null ? default(int?) : Entity.VesselExpMinimumValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselExpMinimumValue, value)))
                    {
                        Entity.VesselExpMinimumValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselExpMinimumValue);
                }
            }
        }
        #endregion
        #region ClientExpMinimumValue
        /// <summary>
        /// Plain int? minimum with no link to the client experience pair.
        /// </summary>
        public int? ClientExpMinimumValue
        {
            get { return Entity == null ? default(int?) : Entity.ClientExpMinimumValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ClientExpMinimumValue, value)))
                    {
                        Entity.ClientExpMinimumValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientExpMinimumValue);
                }
            }
        }
        #endregion
        #region VMSExperienceMinimumValue
        /// <summary>
        /// Plain int? minimum with no link to the VMS experience pair.
        /// </summary>
        public int? VMSExperienceMinimumValue
        {
            get { return Entity == null ? default(int?) : Entity.VMSExperienceMinimumValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VMSExperienceMinimumValue, value)))
                    {
                        Entity.VMSExperienceMinimumValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VMSExperienceMinimumValue);
                }
            }
        }
        #endregion
        #region MinExperienceOverrideType
        /// <summary>
        /// Stored as a plain int. The meaning of each number is defined outside this class.
        /// </summary>
        public int MinExperienceOverrideType
        {
            // Reads 0 without an entity, which the view cannot tell apart from a stored 0.
            get { return Entity == null ? 0 : Entity.MinExperienceOverrideType; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.MinExperienceOverrideType, value)))
                    {
                        Entity.MinExperienceOverrideType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinExperienceOverrideType);
                }
            }
        }
        #endregion
        #region BerthCount
        /// <summary>
        /// The counters are plain ints with no handler. A negative number is stored like any other.
        /// </summary>
        public int BerthCount
        {
            get { return Entity == null ? 0 : Entity.BerthCount; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.BerthCount, value)))
                    {
                        Entity.BerthCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthCount);
                }
            }
        }
        #endregion
        #region PlanningCellCount
        /// <summary>
        /// Plain counter, 0 without an entity. Nothing here derives it from BerthCount or
        /// SlotsCount.
        /// </summary>
        public int PlanningCellCount
        {
            get { return Entity == null ? 0 : Entity.PlanningCellCount; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PlanningCellCount, value)))
                    {
                        Entity.PlanningCellCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellCount);
                }
            }
        }
        #endregion
        #region VesselCount
        /// <summary>
        /// Plain counter. Nothing in this class computes or checks it.
        /// </summary>
        public int VesselCount
        {
            get { return Entity == null ? 0 : Entity.VesselCount; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselCount, value)))
                    {
                        Entity.VesselCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselCount);
                }
            }
        }
        #endregion
        #region SlotsCount
        /// <summary>
        /// Plain counter, stored as given and marked dirty on change.
        /// </summary>
        public int SlotsCount
        {
            get { return Entity == null ? 0 : Entity.SlotsCount; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.SlotsCount, value)))
                    {
                        Entity.SlotsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlotsCount);
                }
            }
        }
        #endregion
        #region IsConsiderForOneUpRank
        /// <summary>
        /// Cleared by OnVesselMainTypeChanged when the type becomes Tanker. That clearing runs the
        /// reset here in the same way a user switching it off does.
        /// </summary>
        public bool IsConsiderForOneUpRank
        {
            get { return Entity == null ? false : Entity.IsConsiderForOneUpRank; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsConsiderForOneUpRank, value)))
                    {
                        Entity.IsConsiderForOneUpRank = value;
                        AddConditionalIsDirty();
                        // Resets the factor and value when the flag is turned off.
                        OnIsConsiderForOneUpRankChanged();
                    }
                    RaisePropertyChanged(() => IsConsiderForOneUpRank);
                }
            }
        }
        #endregion
        #region ConsiderForOneUpRankValue
        public double ConsiderForOneUpRankValue
        {
            get { return Entity == null ? 0.0 : Entity.ConsiderForOneUpRankValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ConsiderForOneUpRankValue, value)))
                    {
                        Entity.ConsiderForOneUpRankValue = value;
                        AddConditionalIsDirty();
                        // Starts the ×200 mirror towards ConsiderForOneUpRankFactor. Value 0.1
                        // gives factor 20, which maps back to 0.1.
                        OnConsiderForOneUpRankValueChanged();
                    }
                    RaisePropertyChanged(() => ConsiderForOneUpRankValue);
                }
            }
        }
        #endregion
        #region ConsiderForOneUpRankFactor
        /// <summary>
        /// The factor handler both mirrors the value and replaces a null factor with 0. Clearing
        /// this field therefore ends with 0, not null.
        /// </summary>
        public double? ConsiderForOneUpRankFactor
        {
            get { return Entity == null ? default(double?) : Entity.ConsiderForOneUpRankFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ConsiderForOneUpRankFactor, value)))
                    {
                        Entity.ConsiderForOneUpRankFactor = value;
                        AddConditionalIsDirty();
                        // Runs the mirror and then the null-to-0 step, in that order. Moving the
                        // null check first would let the mirror run on 0 instead of the null.
                        OnConsiderForOneUpRankFactorChanged();
                    }
                    RaisePropertyChanged(() => ConsiderForOneUpRankFactor);
                }
            }
        }
        #endregion
        #region IsConsiderForOneDownRank
        /// <summary>
        /// Set to false before IsConsiderForOneUpRank when the vessel type becomes Tanker, because
        /// the chained assignment in OnVesselMainTypeChanged runs right to left.
        /// </summary>
        public bool IsConsiderForOneDownRank
        {
            get { return Entity == null ? false : Entity.IsConsiderForOneDownRank; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsConsiderForOneDownRank, value)))
                    {
                        Entity.IsConsiderForOneDownRank = value;
                        AddConditionalIsDirty();
                        OnIsConsiderForOneDownRankChanged();
                    }
                    RaisePropertyChanged(() => IsConsiderForOneDownRank);
                }
            }
        }
        #endregion
        #region ConsiderForOneDownRankValue
        /// <summary>
        /// Mirrored with ConsiderForOneDownRankFactor at a ratio of 200. It is set to 0 when
        /// IsConsiderForOneDownRank is turned off.
        /// </summary>
        public double ConsiderForOneDownRankValue
        {
            get { return Entity == null ? 0.0 : Entity.ConsiderForOneDownRankValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ConsiderForOneDownRankValue, value)))
                    {
                        Entity.ConsiderForOneDownRankValue = value;
                        AddConditionalIsDirty();
                        OnConsiderForOneDownRankValueChanged();
                    }
                    RaisePropertyChanged(() => ConsiderForOneDownRankValue);
                }
            }
        }
        #endregion
        #region ConsiderForOneDownRankFactor
        /// <summary>
        /// Like the one-up factor, a cleared value is replaced with 0 by its handler, so it does
        /// not stay null after an edit.
        /// </summary>
        public double? ConsiderForOneDownRankFactor
        {
            get { return Entity == null ? default(double?) : Entity.ConsiderForOneDownRankFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ConsiderForOneDownRankFactor, value)))
                    {
                        Entity.ConsiderForOneDownRankFactor = value;
                        AddConditionalIsDirty();
                        OnConsiderForOneDownRankFactorChanged();
                    }
                    RaisePropertyChanged(() => ConsiderForOneDownRankFactor);
                }
            }
        }
        #endregion
        #region IsPairedSeafarer
        /// <summary>
        /// Turning this on sets no values of its own. The only effect is that a null factor becomes
        /// 0.
        /// </summary>
        public bool IsPairedSeafarer
        {
            get { return Entity == null ? false : Entity.IsPairedSeafarer; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsPairedSeafarer, value)))
                    {
                        Entity.IsPairedSeafarer = value;
                        AddConditionalIsDirty();
                        // Resets the pair when the flag is turned off.
                        OnIsPairedSeafarerChanged();
                    }
                    RaisePropertyChanged(() => IsPairedSeafarer);
                }
            }
        }
        #endregion
        #region PairedSeafarerValue
        /// <summary>
        /// Reads 0.0 without an entity. Turning IsPairedSeafarer off sets this to 0 after its
        /// factor has been set.
        /// </summary>
        public double PairedSeafarerValue
        {
            get { return Entity == null ? 0.0 : Entity.PairedSeafarerValue; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PairedSeafarerValue, value)))
                    {
                        Entity.PairedSeafarerValue = value;
                        AddConditionalIsDirty();
                        OnPairedSeafarerValueChanged();
                    }
                    RaisePropertyChanged(() => PairedSeafarerValue);
                }
            }
        }
        #endregion
        #region PairedSeafarerFactor
        /// <summary>
        /// Ratio 2000. Factor 125 gives value 0.06 (0.0625 rounded) and then factor 120, which maps
        /// back to 0.06 and stops.
        /// </summary>
        public double? PairedSeafarerFactor
        {
            get { return Entity == null ? default(double?) : Entity.PairedSeafarerFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PairedSeafarerFactor, value)))
                    {
                        Entity.PairedSeafarerFactor = value;
                        AddConditionalIsDirty();
                        OnPairedSeafarerFactorChanged();
                    }
                    RaisePropertyChanged(() => PairedSeafarerFactor);
                }
            }
        }
        #endregion
        #region IsIncludeRecruitedBerth
        /// <summary>
        /// Plain flag with no handler and no dependent settings.
        /// </summary>
        public bool IsIncludeRecruitedBerth
        {
            get { return Entity == null ? false : Entity.IsIncludeRecruitedBerth; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsIncludeRecruitedBerth, value)))
                    {
                        Entity.IsIncludeRecruitedBerth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncludeRecruitedBerth);
                }
            }
        }
        #endregion
        #region SolveType
        /// <summary>
        /// Plain int. No range is enforced here.
        /// </summary>
        public int SolveType
        {
            get { return Entity == null ? 0 : Entity.SolveType; }
            set
            {
                if (Entity != null)
                {
                    // Any int is stored. Without an entity the getter shows 0.
                    if (!(Object.Equals(Entity.SolveType, value)))
                    {
                        Entity.SolveType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SolveType);
                }
            }
        }
        #endregion
        #region VesselMainTypeId
        /// <summary>
        /// Held separately from VesselMainType. Neither setter updates the other, so the two can
        /// disagree.
        /// </summary>
        public int VesselMainTypeId
        {
            get { return Entity == null ? 0 : Entity.VesselMainTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselMainTypeId, value)))
                    {
                        Entity.VesselMainTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselMainTypeId);
                }
            }
        }
        #endregion
        #region IsIncludeOpenAndOpenEsc
        /// <summary>
        /// Only turning it off has an effect. Turning it on keeps whatever count is stored.
        /// </summary>
        public bool IsIncludeOpenAndOpenEsc
        {
            get { return Entity == null ? false : Entity.IsIncludeOpenAndOpenEsc; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsIncludeOpenAndOpenEsc, value)))
                    {
                        Entity.IsIncludeOpenAndOpenEsc = value;
                        AddConditionalIsDirty();
                        // Resets the count to 1 when the flag is turned off.
                        OnIsIncludeOpenAndOpenEscChanged();
                    }
                    RaisePropertyChanged(() => IsIncludeOpenAndOpenEsc);
                }
            }
        }
        #endregion
        #region IsIncludeApplicant
        /// <summary>
        /// Turning this off sets IncludeApplicantCount to 1. Turning it on leaves the count alone.
        /// </summary>
        public bool IsIncludeApplicant
        {
            get { return Entity == null ? false : Entity.IsIncludeApplicant; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsIncludeApplicant, value)))
                    {
                        Entity.IsIncludeApplicant = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new flag, so the handler tests the value
                        // just written.
                        OnIsIncludeApplicantChanged();
                    }
                    RaisePropertyChanged(() => IsIncludeApplicant);
                }
            }
        }
        #endregion
        #region IsIncludeSfC
        /// <summary>
        /// Turning this off sets IncludeSfCCount to 1. No other SfC setting is touched.
        /// </summary>
        public bool IsIncludeSfC
        {
            get { return Entity == null ? false : Entity.IsIncludeSfC; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsIncludeSfC, value)))
                    {
                        Entity.IsIncludeSfC = value;
                        AddConditionalIsDirty();
                        OnIsIncludeSfCChanged();
                    }
                    RaisePropertyChanged(() => IsIncludeSfC);
                }
            }
        }
        #endregion
        #region IncludeOpenAndOpenEscCount
        /// <summary>
        /// Nullable in type, but a null written here is put back to 1 by its handler. Zero and
        /// negative numbers are kept as given.
        /// </summary>
        public int? IncludeOpenAndOpenEscCount
        {
            get { return Entity == null ? default(int?) : Entity.IncludeOpenAndOpenEscCount; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IncludeOpenAndOpenEscCount, value)))
                    {
                        Entity.IncludeOpenAndOpenEscCount = value;
                        AddConditionalIsDirty();
                        // Puts a null count back to 1.
                        OnIncludeOpenAndOpenEscCountChanged();
                    }
                    RaisePropertyChanged(() => IncludeOpenAndOpenEscCount);
                }
            }
        }
        #endregion
        #region IncludeApplicantCount
        /// <summary>
        /// Same null-to-1 rule as IncludeOpenAndOpenEscCount. It is also reset to 1 when
        /// IsIncludeApplicant is turned off.
        /// </summary>
        public int? IncludeApplicantCount
        {
            get { return Entity == null ? default(int?) : Entity.IncludeApplicantCount; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IncludeApplicantCount, value)))
                    {
                        Entity.IncludeApplicantCount = value;
                        AddConditionalIsDirty();
                        // Replaces a null count with 1. The replacement passes through this setter
                        // again and stops there.
                        OnIncludeApplicantCountChanged();
                    }
                    RaisePropertyChanged(() => IncludeApplicantCount);
                }
            }
        }
        #endregion
        #region IncludeSfCCount
        /// <summary>
        /// Cleared values return to 1. It is also set to 1 when IsIncludeSfC is turned off.
        /// </summary>
        public int? IncludeSfCCount
        {
            get { return Entity == null ? default(int?) : Entity.IncludeSfCCount; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IncludeSfCCount, value)))
                    {
                        Entity.IncludeSfCCount = value;
                        AddConditionalIsDirty();
                        OnIncludeSfCCountChanged();
                    }
                    RaisePropertyChanged(() => IncludeSfCCount);
                }
            }
        }
        #endregion
        #region IncludeOptimiser
        /// <summary>
        /// Plain flag. Nothing in this class reads it.
        /// </summary>
        public bool IncludeOptimiser
        {
            get { return Entity == null ? false : Entity.IncludeOptimiser; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IncludeOptimiser, value)))
                    {
                        Entity.IncludeOptimiser = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeOptimiser);
                }
            }
        }
        #endregion
        #region IncludeSuperRestrictedSf
        /// <summary>
        /// Plain flag with no handler.
        /// </summary>
        public bool IncludeSuperRestrictedSf
        {
            get { return Entity == null ? false : Entity.IncludeSuperRestrictedSf; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IncludeSuperRestrictedSf, value)))
                    {
                        Entity.IncludeSuperRestrictedSf = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeSuperRestrictedSf);
                }
            }
        }
        #endregion
        #region BerthAttributeOverrideType
        /// <summary>
        /// Plain int override type, 0 without an entity. The numbers are given meaning elsewhere.
        /// </summary>
        public int BerthAttributeOverrideType
        {
            get { return Entity == null ? 0 : Entity.BerthAttributeOverrideType; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.BerthAttributeOverrideType, value)))
                    {
                        Entity.BerthAttributeOverrideType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthAttributeOverrideType);
                }
            }
        }
        #endregion
        #region DocTimeOverrideType
        /// <summary>
        /// Plain int with no range check, stored as given.
        /// </summary>
        public int DocTimeOverrideType
        {
            get { return Entity == null ? 0 : Entity.DocTimeOverrideType; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.DocTimeOverrideType, value)))
                    {
                        Entity.DocTimeOverrideType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocTimeOverrideType);
                }
            }
        }
        #endregion
        #region ReliefRuleOverrideType
        /// <summary>
        /// Plain int. It is not linked to ReliefRuleSelectedTemplateId, so changing one does not
        /// clear the other.
        /// </summary>
        public int ReliefRuleOverrideType
        {
            get { return Entity == null ? 0 : Entity.ReliefRuleOverrideType; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ReliefRuleOverrideType, value)))
                    {
                        Entity.ReliefRuleOverrideType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReliefRuleOverrideType);
                }
            }
        }
        #endregion
        #region ReliefRuleSelectedTemplateId
        /// <summary>
        /// Null when there is no entity. Any string is accepted as is.
        /// </summary>
        public string ReliefRuleSelectedTemplateId
        {
            get { return Entity == null ? null : Entity.ReliefRuleSelectedTemplateId; }
            set
            {
                if (Entity != null)
                {
                    // Strings are compared ordinally and case-sensitively, so a change of letter
                    // case alone counts as a change and marks the model dirty.
                    if (!(Object.Equals(Entity.ReliefRuleSelectedTemplateId, value)))
                    {
                        Entity.ReliefRuleSelectedTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReliefRuleSelectedTemplateId);
                }
            }
        }
        #endregion
        #region CombinedExperiencedOverrideType
        /// <summary>
        /// Plain int with no handler. It is independent of the two combined-experience string ids.
        /// </summary>
        public int CombinedExperiencedOverrideType
        {
            get { return Entity == null ? 0 : Entity.CombinedExperiencedOverrideType; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CombinedExperiencedOverrideType, value)))
                    {
                        Entity.CombinedExperiencedOverrideType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CombinedExperiencedOverrideType);
                }
            }
        }
        #endregion
        #region CombinedExperiencedSelectedTemplateId
        /// <summary>
        /// Any string, including empty, is stored. Null is returned when there is no entity.
        /// </summary>
        public string CombinedExperiencedSelectedTemplateId
        {
            get { return Entity == null ? null : Entity.CombinedExperiencedSelectedTemplateId; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CombinedExperiencedSelectedTemplateId, value)))
                    {
                        Entity.CombinedExperiencedSelectedTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CombinedExperiencedSelectedTemplateId);
                }
            }
        }
        #endregion
        #region CombinedExperienceSelectedMatrixTypeId
        /// <summary>
        /// Stored on its own. Nothing ties it to CombinedExperiencedSelectedTemplateId.
        /// </summary>
        public string CombinedExperienceSelectedMatrixTypeId
        {
            get { return Entity == null ? null : Entity.CombinedExperienceSelectedMatrixTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CombinedExperienceSelectedMatrixTypeId, value)))
                    {
                        Entity.CombinedExperienceSelectedMatrixTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CombinedExperienceSelectedMatrixTypeId);
                }
            }
        }
        #endregion
        #region IsVesselTypeExpForLastXMonths
        /// <summary>
        /// Plain flag. No month count is held or checked in this class.
        /// </summary>
        public bool IsVesselTypeExpForLastXMonths
        {
            get { return Entity == null ? false : Entity.IsVesselTypeExpForLastXMonths; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsVesselTypeExpForLastXMonths, value)))
                    {
                        Entity.IsVesselTypeExpForLastXMonths = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVesselTypeExpForLastXMonths);
                }
            }
        }
        #endregion
        #region IncludeEmptyBerth
        /// <summary>
        /// Plain flag with no handler.
        /// </summary>
        public bool IncludeEmptyBerth
        {
            get { return Entity == null ? false : Entity.IncludeEmptyBerth; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IncludeEmptyBerth, value)))
                    {
                        Entity.IncludeEmptyBerth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeEmptyBerth);
                }
            }
        }
        #endregion
        #region IncludeAgeRestriction
        /// <summary>
        /// No handler. AgeRestrictionLimit keeps its value when this is turned off.
        /// </summary>
        public bool IncludeAgeRestriction
        {
            get { return Entity == null ? false : Entity.IncludeAgeRestriction; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IncludeAgeRestriction, value)))
                    {
                        Entity.IncludeAgeRestriction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeAgeRestriction);
                }
            }
        }
        #endregion
        #region AgeRestrictionLimit
        /// <summary>
        /// Plain int, 0 without an entity. No range check, and no link to IncludeAgeRestriction.
        /// </summary>
        public int AgeRestrictionLimit
        {
            get { return Entity == null ? 0 : Entity.AgeRestrictionLimit; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.AgeRestrictionLimit, value)))
                    {
                        Entity.AgeRestrictionLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgeRestrictionLimit);
                }
            }
        }
        #endregion
        #region IncludeTPACrew
        /// <summary>
        /// Plain flag, stored and marked dirty like the others.
        /// </summary>
        public bool IncludeTPACrew
        {
            get { return Entity == null ? false : Entity.IncludeTPACrew; }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IncludeTPACrew, value)))
                    {
                        Entity.IncludeTPACrew = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeTPACrew);
                }
            }
        }
        #endregion
        #endregion
        #region Constructor.
        /// <summary>
        /// Wraps a fresh OptimiserConfiguration. isStartMarkingDirty is passed to the base.
        /// </summary>
        public OptimiserConfigurationViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OptimiserConfiguration(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion
        #region Action Methods
        /// <summary>
        /// Off transition only. With EscalationCostValue already 0 the assignment is not a change,
        /// so the factor is left as it is even if it holds another number.
        /// </summary>
        private void OnIsIncludePoolAdheranceChanged()
        {
            if (!IsIncludePoolAdherance)
            {
                // Turning pool adherence off zeroes the escalation value. The escalation handler
                // then zeroes the escalation factor as well.
                EscalationCostValue = 0;
            }
        }
        /// <summary>
        /// Called only after the flag really changed, so setting true over true does not zero the
        /// pair a second time.
        /// </summary>
        private void OnIsMatchBudgetedNationalityChanged()
        {
            if (IsMatchBudgetedNationality)
            {
                // This zeroing runs when the flag is turned on, not off. Both sides end at 0
                // whatever the mirror does.
                MatchBudgetedNationalityFactor = 0.0;
                // Usually unchanged by now, because the factor line already drove the value to 0
                // through the mirror. It matters when the factor was already 0 but the value was
                // not.
                MatchBudgetedNationalityValue = 0.0;
            }
        }
        private void OnMatchBudgetedNationalityValueChanged()
        {
            // Value and factor are mirrors at a ratio of 200, and each setter calls the other's
            // handler. The loop ends only because each setter skips its handler once the stored
            // value already equals the new one. For example, setting the value to 0.123 gives
            // factor 24.6, which rounds back to value 0.12. That differs, so it runs once more:
            // factor 24, value 0.12, which now matches and stops. The value therefore settles at
            // two decimals.
            MatchBudgetedNationalityFactor = Math.Round(MatchBudgetedNationalityValue * 200, 2);
        }
        private void OnMatchBudgetedNationalityFactorChanged()
        {
            // A null factor counts as 0 here, so clearing the factor sets the value to 0. The
            // value handler then writes factor 0, but only if the value was not already 0;
            // otherwise the factor stays null. Because of the rounding, the factor settles on
            // steps of 2: typing 25.55 gives value 0.13 and then factor 26.
            MatchBudgetedNationalityValue = Math.Round(MatchBudgetedNationalityFactor.GetValueOrDefault() / 200, 2);
        }
        /// <summary>
        /// Same ×200 mirror as the budgeted-nationality pair. The loop ends when a round trip
        /// leaves the stored number unchanged.
        /// </summary>
        private void OnConsiderForPromotionValueChanged()
        {
            ConsiderForPromotionFactor = Math.Round(ConsiderForPromotionValue * 200, 2);
        }
        /// <summary>
        /// A cleared factor maps to value 0 through GetValueOrDefault.
        /// </summary>
        private void OnConsiderForPromotionFactorChanged()
        {
            ConsiderForPromotionValue = Math.Round(ConsiderForPromotionFactor.GetValueOrDefault() / 200, 2);
        }
        /// <summary>
        /// Crew-change value to factor at ×200, rounded to two decimals before it is stored.
        /// </summary>
        private void OnCrewChangePenaltyValueChanged()
        {
            CrewChangePenaltyFactor = Math.Round(CrewChangePenaltyValue * 200, 2);
        }
        /// <summary>
        /// Factor back to value at ÷200. Together with the handler above, this keeps the value to
        /// two decimals.
        /// </summary>
        private void OnCrewChangePenaltyFactorChanged()
        {
            CrewChangePenaltyValue = Math.Round(CrewChangePenaltyFactor.GetValueOrDefault() / 200, 2);
        }
        /// <summary>
        /// Value to factor at ×200. This re-enters the factor setter, which maps back and stops
        /// when the value matches.
        /// </summary>
        private void OnPreferenceFactorBonusValueChanged()
        {
            PreferenceFactorBonusFactor = Math.Round(PreferenceFactorBonusValue * 200, 2); ;
        }
        /// <summary>
        /// A null factor becomes value 0. The factor stays null if the value was already 0.
        /// </summary>
        private void OnPreferenceFactorBonusFactorChanged()
        {
            PreferenceFactorBonusValue = Math.Round(PreferenceFactorBonusFactor.GetValueOrDefault() / 200, 2);
        }
        private void OnRecruitmentCostFactorChanged()
        {
            // The recruitment pair uses a ratio of 3500 where most pairs use 200. The factor
            // therefore settles on steps of 35: factor 100 gives value 0.03 and then factor 105.
            RecruitmentCostValue = Math.Round(RecruitmentCostFactor.GetValueOrDefault() / 3500, 2);
        }
        private void OnRecruitmentCostValueChanged()
        {
            // The reverse of the recruitment mirror at ×3500. For example, value 0.5 gives factor
            // 1750, which maps back to 0.5 and stops.
            RecruitmentCostFactor = Math.Round(RecruitmentCostValue * 3500, 2);
        }
        /// <summary>
        /// Factor 10 gives value 0.05, which maps back to 10 and stops.
        /// </summary>
        private void OnEscalationCostFactorChanged()
        {
            EscalationCostValue = Math.Round(EscalationCostFactor.GetValueOrDefault() / 200, 2);
        }
        /// <summary>
        /// Also reached from the pool-adherence reset, where value 0 gives factor 0.
        /// </summary>
        private void OnEscalationCostValueChanged()
        {
            EscalationCostFactor = Math.Round(EscalationCostValue * 200, 2);
        }
        private void OnVesselExperienceValueChanged()
        {
            // The experience pairs use a ratio of 20, so their factors settle on steps of 0.2. For
            // example, value 1.5 gives factor 30, which divides back to 1.5.
            VesselExperienceFactor = Math.Round(VesselExperienceValue * 20, 2);
        }
        private void OnVesselExperienceFactorChanged()
        {
            // A null factor counts as 0. Factor 7.3 gives value 0.37 (7.3 / 20 = 0.365, and
            // Math.Round's default rounds the midpoint to even) and then factor 7.4.
            VesselExperienceValue = Math.Round(VesselExperienceFactor.GetValueOrDefault() / 20, 2);
        }
        /// <summary>
        /// VMS value to factor at ×20, rounded to two decimals.
        /// </summary>
        private void OnVMSExperienceValueChanged()
        {
            VMSExperienceFactor = Math.Round(VMSExperienceValue * 20, 2);
        }
        /// <summary>
        /// VMS factor to value at ÷20, with null counted as 0.
        /// </summary>
        private void OnVMSExperienceFactorChanged()
        {
            VMSExperienceValue = Math.Round(VMSExperienceFactor.GetValueOrDefault() / 20, 2);
        }
        /// <summary>
        /// Client value to factor at ×20.
        /// </summary>
        private void OnClientExperienceValueChanged()
        {
            ClientExperienceFactor = Math.Round(ClientExperienceValue * 20, 2);
        }
        /// <summary>
        /// Client factor to value at ÷20. The loop stops once the round trip reproduces the stored
        /// value.
        /// </summary>
        private void OnClientExperienceFactorChanged()
        {
            ClientExperienceValue = Math.Round(ClientExperienceFactor.GetValueOrDefault() / 20, 2);
        }
        /// <summary>
        /// Vessel general type value to factor at ×20.
        /// </summary>
        private void OnVesGenTypeExperienceValueChanged()
        {
            VesGenTypeExperienceFactor = Math.Round(VesGenTypeExperienceValue * 20, 2);
        }
        /// <summary>
        /// Vessel general type factor to value at ÷20, with null counted as 0.
        /// </summary>
        private void OnVesGenTypeExperienceFactorChanged()
        {
            VesGenTypeExperienceValue = Math.Round(VesGenTypeExperienceFactor.GetValueOrDefault() / 20, 2);
        }
        /// <summary>
        /// Rank value to factor at ×20.
        /// </summary>
        private void OnRankExperienceValueChanged()
        {
            RankExperienceFactor = Math.Round(RankExperienceValue * 20, 2);
        }
        /// <summary>
        /// Rank factor to value at ÷20. Factor 50 gives 2.5 and stops.
        /// </summary>
        private void OnRankExperienceFactorChanged()
        {
            RankExperienceValue = Math.Round(RankExperienceFactor.GetValueOrDefault() / 20, 2);
        }
        /// <summary>
        /// Engine-category value to factor at ×20.
        /// </summary>
        private void OnEngineCategoryExperienceValueChanged()
        {
            EngineCategoryExperienceFactor = Math.Round(EngineCategoryExperienceValue * 20, 2);
        }
        /// <summary>
        /// Engine-category factor to value at ÷20, with null counted as 0.
        /// </summary>
        private void OnEngineCategoryExperienceFactorChanged()
        {
            EngineCategoryExperienceValue = Math.Round(EngineCategoryExperienceFactor.GetValueOrDefault() / 20, 2);
        }
        private void OnReliefStartDateChanged()
        {
            // Raising the end date here makes the view re-run validation on the paired field. This
            // matters because the start-after-end rule depends on both dates.
            RaisePropertyChanged(() => ReliefEndDate);
        }
        private void OnReliefEndDateChanged()
        {
            // Raising the start date here refreshes the start/end order error, which is checked
            // only on the start date.
            RaisePropertyChanged(() => ReliefStartDate);
        }
        private void OnVesselMainTypeChanged()
        {
            // Only the tanker type triggers this. Switching to any other type leaves the rank
            // options as they were.
            if (VesselMainType == VesselPlanningType.Tanker)
            {
                // The tanker type switches both rank options off. Through their handlers, this
                // also zeroes the one-up and one-down factors and values.
                IsConsiderForOneUpRank = IsConsiderForOneDownRank = false;
            }
        }
        /// <summary>
        /// COE-over value to factor at ×200, rounded to two decimals.
        /// </summary>
        private void OnCOEOverPenaltyValueChanged()
        {
            COEOverPenaltyFactor = Math.Round(COEOverPenaltyValue * 200, 2);

        }
        /// <summary>
        /// COE-over factor to value at ÷200. A null factor gives 0.
        /// </summary>
        private void OnCOEOverPenaltyFactorChanged()
        {
            COEOverPenaltyValue = Math.Round(COEOverPenaltyFactor.GetValueOrDefault() / 200, 2);
        }
        /// <summary>
        /// COE-under value to factor at ×200.
        /// </summary>
        private void OnCOEUnderPenaltyValueChanged()
        {
            COEUnderPenaltyFactor = Math.Round(COEUnderPenaltyValue * 200, 2);
        }
        /// <summary>
        /// COE-under factor to value at ÷200. Factor 30 gives 0.15, which maps back to 30.
        /// </summary>
        private void OnCOEUnderPenaltyFactorChanged()
        {
            COEUnderPenaltyValue = Math.Round(COEUnderPenaltyFactor.GetValueOrDefault() / 200, 2);
        }
        private void OnIsConsiderForOneUpRankChanged()
        {
            if (!IsConsiderForOneUpRank)
            {
                // Turning the option off zeroes both halves of the pair. Setting the factor first
                // drives the value to 0 through the mirror, and the explicit value line then finds
                // it unchanged.
                ConsiderForOneUpRankFactor = 0.0;
                ConsiderForOneUpRankValue = 0.0;
            }
            // Whatever the flag, a null factor is replaced by 0, so turning the option on never
            // leaves an empty factor.
            ConsiderForOneUpRankFactor = !ConsiderForOneUpRankFactor.HasValue ? 0.0 : ConsiderForOneUpRankFactor;
        }
        private void OnConsiderForOneUpRankValueChanged()
        {
            ConsiderForOneUpRankFactor = Math.Round(ConsiderForOneUpRankValue * 200, 2);
        }
        private void OnConsiderForOneUpRankFactorChanged()
        {
            ConsiderForOneUpRankValue = Math.Round(ConsiderForOneUpRankFactor.GetValueOrDefault() / 200, 2);
            // Stops a cleared factor from staying null. The value line above leaves it null when
            // the value was already 0.
            ConsiderForOneUpRankFactor = !ConsiderForOneUpRankFactor.HasValue ? 0.0 : ConsiderForOneUpRankFactor;
        }
        /// <summary>
        /// Also reached when the vessel type becomes Tanker, through the IsConsiderForOneDownRank
        /// setter.
        /// </summary>
        private void OnIsConsiderForOneDownRankChanged()
        {
            if (!IsConsiderForOneDownRank)
            {
                // Turning the option off zeroes the factor and the value.
                ConsiderForOneDownRankFactor = 0.0;
                // Already 0 in the normal case, because the factor line above mirrored it. It
                // matters when the stored factor was 0 but the value was not.
                ConsiderForOneDownRankValue = 0.0;
            }
            // Same null-to-0 rule as for the one-up-rank factor.
            ConsiderForOneDownRankFactor = !ConsiderForOneDownRankFactor.HasValue ? 0.0 : ConsiderForOneDownRankFactor;
        }
        /// <summary>
        /// One-down value to factor at ×200, rounded to two decimals.
        /// </summary>
        private void OnConsiderForOneDownRankValueChanged()
        {
            ConsiderForOneDownRankFactor = Math.Round(ConsiderForOneDownRankValue * 200, 2);
        }
        /// <summary>
        /// Mirrors first, then fixes a null factor, so a cleared field ends at 0 in both halves.
        /// </summary>
        private void OnConsiderForOneDownRankFactorChanged()
        {
            ConsiderForOneDownRankValue = Math.Round(ConsiderForOneDownRankFactor.GetValueOrDefault() / 200, 2);
            // Forces a null factor to 0 after the value is mirrored.
            ConsiderForOneDownRankFactor = !ConsiderForOneDownRankFactor.HasValue ? 0.0 : ConsiderForOneDownRankFactor;
        }
        /// <summary>
        /// Runs on both transitions. Turning the option on only applies the null-to-0 step below.
        /// </summary>
        private void OnIsPairedSeafarerChanged()
        {
            if (!IsPairedSeafarer)
            {
                // Turning paired seafarers off zeroes the factor and the value.
                PairedSeafarerFactor = 0.0;
                // Normally already 0 through the mirror from the factor line. It covers a factor
                // that was already 0 while the value was not.
                PairedSeafarerValue = 0.0;
            }
            // Same null-to-0 rule. It applies whether or not the flag is on.
            PairedSeafarerFactor = !PairedSeafarerFactor.HasValue ? 0.0 : PairedSeafarerFactor;
        }

        private void OnPairedSeafarerValueChanged()
        {
            // The paired-seafarer pair uses a ratio of 2000, so its factor settles on steps of 20.
            // For example, value 0.05 gives factor 100.
            PairedSeafarerFactor = Math.Round(PairedSeafarerValue * 2000, 2);
        }
        private void OnPairedSeafarerFactorChanged()
        {
            // A null factor becomes value 0. The next line then replaces the null with 0, because
            // the value handler leaves it null when the value was already 0.
            PairedSeafarerValue = Math.Round(PairedSeafarerFactor.GetValueOrDefault() / 2000, 2);
            // Forces a null factor to 0. Setting it re-enters this handler, which does no harm:
            // the value is 0 / 2000 = 0, which is unchanged, and the factor is no longer null.
            PairedSeafarerFactor = !PairedSeafarerFactor.HasValue ? 0.0 : PairedSeafarerFactor;
        }
        /// <summary>
        /// Off transition only. Turning the option on keeps the stored count.
        /// </summary>
        private void OnIsIncludeOpenAndOpenEscChanged()
        {
            if (!IsIncludeOpenAndOpenEsc)
            {
                // Turning the option off resets the count to 1, not to null or 0.
                IncludeOpenAndOpenEscCount = 1;
            }
        }
        /// <summary>
        /// Off transition only. The count setter's own null rule does not come into play here,
        /// because 1 is written.
        /// </summary>
        private void OnIsIncludeApplicantChanged()
        {
            if (!IsIncludeApplicant)
            {
                // Turning applicants off resets their count to 1.
                IncludeApplicantCount = 1;
            }
        }
        /// <summary>
        /// Writes 1 through the setter, so the model is marked dirty if the count held any other
        /// number.
        /// </summary>
        private void OnIsIncludeSfCChanged()
        {
            if (!IsIncludeSfC)
            {
                // Turning the SfC option off resets its count to 1.
                IncludeSfCCount = 1;
            }
        }
        private void OnIncludeOpenAndOpenEscCountChanged()
        {
            // A cleared count is put back to 1, so the count is never left null. The nested set
            // re-enters this handler, sees 1 and stops.
            if (IncludeOpenAndOpenEscCount == null)
            {
                // The stored null differs from 1, so this counts as a real change and marks the
                // model dirty.
                IncludeOpenAndOpenEscCount = 1;
            }
        }
        /// <summary>
        /// Called only when the count really changed. A null written over a stored null never
        /// reaches here.
        /// </summary>
        private void OnIncludeApplicantCountChanged()
        {
            // A cleared applicant count is put back to 1.
            if (IncludeApplicantCount == null)
            {
                // Re-enters the setter with 1. The handler then sees a non-null count and does
                // nothing.
                IncludeApplicantCount = 1;
            }
        }
        /// <summary>
        /// Same rule as the other two count handlers.
        /// </summary>
        private void OnIncludeSfCCountChanged()
        {
            // A cleared SfC count is put back to 1.
            if (IncludeSfCCount == null)
            {
                // Marks the model dirty, because null and 1 differ.
                IncludeSfCCount = 1;
            }
        }
        /// <summary>
        /// Reached from every constructor. It only registers the validation rules.
        /// </summary>
        private void OnInitialised()
        {
            AddValidations();
        }

        /// <summary>
        /// Registers the date and rank-category rules. An empty string or null means the field is
        /// valid.
        /// </summary>
        private void AddValidations()
        {
            // Start-date rule: a blank start date gives the blank message. When both dates exist
            // and the start is later than the end, the order message is returned instead.
            AddPropertyValidation(() => ReliefStartDate, () =>
            {
                string message = string.Empty;
                // A null start date makes the order comparison below false, so the blank message
                // is kept.
                if (ReliefStartDate == null)
                {
                    message = "Relief start date cannot be blank.";
                }
                // This check runs only when both dates are present, so it never overwrites the
                // blank message. The order error is reported on the start date only.
                if (ReliefStartDate != null && ReliefEndDate != null && ReliefStartDate > ReliefEndDate)
                {
                    message = "Relief start date cannot greater than relief end date.";
                }
                // Valid dates give string.Empty, which counts as valid.
                return message;
            });

            // The end-date rule checks only for a blank value.
            AddPropertyValidation(() => ReliefEndDate, () =>
            {
                string message = string.Empty;
                // The end date is checked only for being blank. The start/end order error appears
                // on the start-date field.
                if (ReliefEndDate == null)
                {
                    message = "Relief end date cannot be blank.";
                }
                return message;
            });

            // Only a null date fails. Any date, past or future, passes.
            AddPropertyValidation(() => PlanningDate, () =>
            {
                string message = string.Empty;
                if (PlanningDate == null)
                {
                    message = "Mobilisation date cannot be blank.";
                }
                return message;
            });

            // Registered under SelectedExperienceRankCategory only. DefaultOverridingOption raises
            // only its own name, so a change to it alone does not raise the name this rule is
            // keyed on.
            AddPropertyValidation(() => SelectedExperienceRankCategory, () =>
            {
                // Valid if either a default overriding option or a selected rank category is set.
                if (DefaultOverridingOption == null && SelectedExperienceRankCategory == null)
                {
                    return "Select at least one rank category.";
                }
                // Returns null rather than string.Empty. Both count as valid.
                return null;
            });
        }

        /// <summary>
        /// After this call only the rank-category rule is checked. The private AddValidations is
        /// the only place that registers the date rules, and nothing here calls it again.
        /// </summary>
        public void ResetValidationForMaintainer()
        {
            // Removes every rule, including the date rules, and re-adds only the rank-category
            // rule. After this the dates are no longer checked.
            ResetValidation();
            // A copy of the rule in AddValidations. The two copies must be changed together to
            // keep the same behaviour.
            AddPropertyValidation(() => SelectedExperienceRankCategory, () =>
            {
                if (DefaultOverridingOption == null && SelectedExperienceRankCategory == null)
                {
                    return "Select at least one rank category.";
                }
                return null;
            });
        }
        /// <summary>
        /// With the current setter, which only stores and raises, this has the same effect as
        /// assigning SelectedExperienceRankCategory.
        /// </summary>
        public void UpdateAndRaiseSelectedExperienceRankCategory(LookupViewModel value)
        {
            // Writes the backing field directly rather than through the
            // SelectedExperienceRankCategory setter, so any logic in that setter is skipped. It
            // then raises the property change so bindings and validation see the new value.
            _selectedExperienceRankCategory = value;
            RaisePropertyChanged(() => SelectedExperienceRankCategory);
        }
        #endregion  
        /// <summary>
        /// Clears the two selections held outside the entity before the base releases its own
        /// state.
        /// </summary>
        public override void Cleanup()
        {
            // Releases the selections before the base cleanup runs.
            _selectedExperienceRankCategory = null;
            // Set through the property rather than the field, so its setter runs during cleanup.
            DefaultOverridingOption = null;
            // Called last, so this class's fields are cleared before the base cleanup runs.
            base.Cleanup();
        }

        /// <summary>
        /// Not stored on the entity and not compared before it is written. Every set, even of the
        /// same option, raises PropertyChanged, and none marks the model dirty.
        /// </summary>
        public Lookup DefaultOverridingOption
        {
            get { return _defaultOverridingOption; }
            set
            {
                // No equality check and no AddConditionalIsDirty call, unlike the entity-backed
                // properties.
                _defaultOverridingOption = value;
                RaisePropertyChanged(() => DefaultOverridingOption);
            }
        }

        /// <summary>
        /// Not on the entity. Setting it raises the name the rank-category rule is registered
        /// under, and the value is never marked dirty.
        /// </summary>
        public LookupViewModel SelectedExperienceRankCategory
        {
            get { return _selectedExperienceRankCategory; }
            set
            {
                _selectedExperienceRankCategory = value;
                RaisePropertyChanged(() => SelectedExperienceRankCategory);
            }
        }
    }
}

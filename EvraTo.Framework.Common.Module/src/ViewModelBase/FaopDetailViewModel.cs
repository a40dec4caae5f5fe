/*
 * Wraps a FaopDetail entity so a form can bind to it and validate it. Most public properties pass
 * straight through to the entity. With an entity attached, a setter stores only a value that
 * differs, calls AddConditionalIsDirty, and raises a change notice either way. A second group of
 * plain properties holds limits and previous-report values that are set from outside the class,
 * and the validation rules read these. A real change to Fore or Aft recomputes DraftMean, and
 * several setters round or adjust values through hook methods before comparing. CreateValidations
 * registers the full rule set, ResetValidationToCargoAndBallastOnly replaces it with a smaller
 * one, and AddValidationsForReeferCount adds to whichever set is current.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class FaopDetailViewModel : BaseEntityWrapper<FaopDetail>
    {
        /// <summary>
        /// These flags back two radio buttons for the route question. They are seeded from
        /// SpaRouteChanged in OnInitialised, but setting them does not write back to
        /// SpaRouteChanged.
        /// </summary>
        private bool _spaRouteChangedYes;
        /// <summary>
        /// This is the partner of _spaRouteChangedYes. When SpaRouteChanged has a value at
        /// initialisation, the two are set to opposite values. When it is null, both keep their
        /// current values, which are false unless something set them earlier, so neither button
        /// starts checked.
        /// </summary>
        private bool _spaRouteChangedNo;
        /// <summary>
        /// This flag gates the blank and zero cargo checks registered by
        /// ResetValidationToCargoAndBallastOnly. Those checks test it with == true, so null and
        /// false both switch them off.
        /// </summary>
        private bool? _canValidateCargo;
        /// <summary>
        /// This flag gates the blank and zero ballast checks in the reduced rule set in the same
        /// way. A value of null behaves exactly like false.
        /// </summary>
        private bool? _canValidateBallast;

        //for validatiion
        DateTime? _eventDateForValidation;
        /// <summary>
        /// This is the upper bound for the mean-draft check. While it is null, the mean draft is
        /// not range-checked at all.
        /// </summary>
        float? _vesMaxDraft;

        /// <summary>
        /// The previous-report ROB values are plain holders. Most setters raise no change notice,
        /// so bindings will not see later updates to them.
        /// </summary>
        float? _robPrevSludge;

        /// <summary>
        /// Like most previous-report holders here, the setter stores the value as given. It does no
        /// rounding, makes no dirty call, raises no change notice and does not touch the wrapped
        /// entity.
        /// </summary>
        public float? RobPrevSludge { get { return _robPrevSludge; } set { _robPrevSludge = value; } }

        float? _robPrevBilge;

        public float? RobPrevBilge
        {
            get { return _robPrevBilge; }
            // Unlike most RobPrev values, this one notifies bindings when set.
            set { _robPrevBilge = value; RaisePropertyChanged(() => RobPrevBilge); }
        }

        float? _robPrevSlops;

        public float? RobPrevSlops { get { return _robPrevSlops; } set { _robPrevSlops = value; } }

        float? _robPrevSewage;

        public float? RobPrevSewage { get { return _robPrevSewage; } set { _robPrevSewage = value; } }

        float? _robPrevSewageGreyWater;

        public float? RobPrevSewageGreyWater { get { return _robPrevSewageGreyWater; } set { _robPrevSewageGreyWater = value; } }

        float? _robPrevAuxLubeOil;

        public float? RobPrevAuxLubeOil { get { return _robPrevAuxLubeOil; } set { _robPrevAuxLubeOil = value; } }

        float? _robPrevClo;

        public float? RobPrevClo { get { return _robPrevClo; } set { _robPrevClo = value; } }

        float? _robPrevCrankCase;

        public float? RobPrevCrankCase { get { return _robPrevCrankCase; } set { _robPrevCrankCase = value; } }

        float? _robPrevGeneralLubeOil;

        /// <summary>
        /// Like RobPrevBilge, this previous value raises a change notice, so a binding on it
        /// refreshes when the value is replaced.
        /// </summary>
        public float? RobPrevGeneralLubeOil
        {
            get { return _robPrevGeneralLubeOil; }
            set { _robPrevGeneralLubeOil = value; RaisePropertyChanged(() => RobPrevGeneralLubeOil); }
        }

        float? _robPrevDo;

        public float? RobPrevDo { get { return _robPrevDo; } set { _robPrevDo = value; } }

        float? _robPrevDomestic;

        public float? RobPrevDomestic { get { return _robPrevDomestic; } set { _robPrevDomestic = value; } }

        float? _robPrevFo;

        public float? RobPrevFo { get { return _robPrevFo; } set { _robPrevFo = value; } }

        float? _robPrevGo;

        public float? RobPrevGo { get { return _robPrevGo; } set { _robPrevGo = value; } }

        float? _robPrevLng;

        public float? RobPrevLng { get { return _robPrevLng; } set { _robPrevLng = value; } }

        float? _prevFaopBallastQty;
        float? _robPrevLngCargo;
        float? _robPrevLsfo;

        /// <summary>
        /// These three holders behave like the other silent previous values: plain storage with no
        /// notice and no link to the entity.
        /// </summary>
        public float? PrevFaopBallastQty { get { return _prevFaopBallastQty; } set { _prevFaopBallastQty = value; } }
        public float? RobPrevLngCargo { get { return _robPrevLngCargo; } set { _robPrevLngCargo = value; } }
        public float? RobPrevLsfo { get { return _robPrevLsfo; } set { _robPrevLsfo = value; } }

        float? _robPrevTechnical;

        public float? RobPrevTechnical { get { return _robPrevTechnical; } set { _robPrevTechnical = value; } }

        /// <summary>
        /// The capacities are limits for the ROB checks. A null capacity switches off the check for
        /// that tank.
        /// </summary>
        float? _cLOLuboilCapacity;

        /// <summary>
        /// The RobClo rule reads this limit. It is a float, and the rule converts it with
        /// Convert.ToDecimal, which keeps about 7 significant digits. A capacity of 1234.5678, for
        /// example, is compared as 1234.568.
        /// </summary>
        public float? CLOLuboilCapacity { get { return _cLOLuboilCapacity; } set { _cLOLuboilCapacity = value; } }

        float? _auxLuboilCapacity;

        /// <summary>
        /// This is the limit for RobAuxLubeOil in CreateValidations, converted from float to
        /// decimal before the comparison.
        /// </summary>
        public float? AuxLuboilCapacity { get { return _auxLuboilCapacity; } set { _auxLuboilCapacity = value; } }

        float? _fWTechnicalCapacity;

        /// <summary>
        /// This is the limit for RobTechnical. Both are float, so the rule compares them without a
        /// decimal conversion.
        /// </summary>
        public float? FWTechnicalCapacity { get { return _fWTechnicalCapacity; } set { _fWTechnicalCapacity = value; } }

        float? _fWDomesticCapacity;

        /// <summary>
        /// This is the limit for RobDomestic, which is decimal, so the capacity is converted with
        /// Convert.ToDecimal before comparing.
        /// </summary>
        public float? FWDomesticCapacity { get { return _fWDomesticCapacity; } set { _fWDomesticCapacity = value; } }

        float? _lngCapacity;

        public float? LngCapacity { get { return _lngCapacity; } set { _lngCapacity = value; } }

        float? _lngCargoCapacity;

        public float? LngCargoCapacity { get { return _lngCargoCapacity; } set { _lngCargoCapacity = value; } }

        float? _doCapacity;

        public float? DoCapacity { get { return _doCapacity; } set { _doCapacity = value; } }

        float? _goCapacity;

        public float? GoCapacity { get { return _goCapacity; } set { _goCapacity = value; } }

        float? _lsfoCapacity;

        public float? LsfoCapacity { get { return _lsfoCapacity; } set { _lsfoCapacity = value; } }

        float? _foCapacity;

        public float? FoCapacity { get { return _foCapacity; } set { _foCapacity = value; } }

        float? _crankLuboilCapacity;

        /// <summary>
        /// This is the limit for RobCrankCase, converted to decimal in its rule.
        /// </summary>
        public float? CrankLuboilCapacity { get { return _crankLuboilCapacity; } set { _crankLuboilCapacity = value; } }

        float? _sludgeCapacity;

        /// <summary>
        /// This is the limit for RobSludge, converted to decimal in its rule.
        /// </summary>
        public float? SludgeCapacity { get { return _sludgeCapacity; } set { _sludgeCapacity = value; } }

        float? _bilgeCapacity;

        /// <summary>
        /// This is the limit for RobBilge, the current value, and not for the RobPrevBilge holder.
        /// </summary>
        public float? BilgeCapacity { get { return _bilgeCapacity; } set { _bilgeCapacity = value; } }

        float? _slopsCapacity;

        /// <summary>
        /// This is the limit for RobSlops, converted to decimal in its rule.
        /// </summary>
        public float? SlopsCapacity { get { return _slopsCapacity; } set { _slopsCapacity = value; } }

        float? _sewageCapacity;
        float? _sewageCapacityGreyWater;

        /// <summary>
        /// These two limits also appear in their error messages through float ToString. With a
        /// capacity of 250.5, for example, the text ends with 250.5 in the current culture's
        /// format.
        /// </summary>
        public float? SewageCapacity { get { return _sewageCapacity; } set { _sewageCapacity = value; } }
        public float? SewageCapacityGreyWater { get { return _sewageCapacityGreyWater; } set { _sewageCapacityGreyWater = value; } }

        float? _generalLubOilCapacity;
        /// <summary>
        /// The ballast capacity is decimal and is rounded to 2 places before comparing. The reefer
        /// capacities are ints compared directly.
        /// </summary>
        decimal? _ballastTankCapacity;
        /// <summary>
        /// The reefer limits are read only by the rules that AddValidationsForReeferCount adds.
        /// Until that method runs, no rule compares the counts with them.
        /// </summary>
        int? _reeferCountCapacity;
        int? _nonReeferCapacity;

        /// <summary>
        /// The rule for SpaGeneralLubeOilRob uses this limit. It is not compared with the
        /// RobPrevGeneralLubeOil holder.
        /// </summary>
        public float? GeneralLubOilCapacity { get { return _generalLubOilCapacity; } set { _generalLubOilCapacity = value; } }
        /// <summary>
        /// Aft is the after draft and is stored on the entity as a float. Its setter follows the
        /// same pattern as most wrapped properties here, with one extra step that recomputes
        /// DraftMean.
        /// </summary>
        public float? Aft
        {
            // With no entity attached, every wrapped property reads null and its setter does
            // nothing at all, not even the change notice.
            get { return Entity == null ? default(float?) : Entity.Aft; }
            set
            {
                if (Entity != null)
                {
                    // Equals on the boxed nullable values treats null and null as equal, so
                    // clearing an already empty field does not mark the entity dirty.
                    if (!Equals(Entity.Aft, value))
                    {
                        // The entity is updated before OnAftChanged runs, because the average
                        // reads Aft back through the getter. If the order were reversed, DraftMean
                        // would be computed from the old aft value.
                        Entity.Aft = value;
                        AddConditionalIsDirty();
                        // This runs only when the value really changed, so setting the same aft
                        // draft again does not recompute DraftMean. That keeps a manually entered
                        // mean draft in place.
                        OnAftChanged();
                    }

                    // The change is raised even when the value is the same. A bound control that
                    // reformatted the input is then refreshed from the entity.
                    RaisePropertyChanged(() => Aft);
                }
            }
        }
        /// <summary>
        /// This capacity is decimal, unlike the float tank capacities. Both ballast rules round it
        /// to 2 places before comparing and before showing it in a message.
        /// </summary>
        public decimal? BallastTankCapacity { get { return _ballastTankCapacity; } set { _ballastTankCapacity = value; } }
        public int? ReeferCountCapacity { get { return _reeferCountCapacity; } set { _reeferCountCapacity = value; } }
        public int? NonReeferCapacity { get { return _nonReeferCapacity; } set { _nonReeferCapacity = value; } }
        /// <summary>
        /// This setter only stores the flag and raises a notice. It neither clears
        /// SpaRouteChangedNo nor writes SpaRouteChanged, so both flags can end up true if a caller
        /// sets both.
        /// </summary>
        public bool SpaRouteChangedYes
        {
            get { return _spaRouteChangedYes; }
            set
            {
                _spaRouteChangedYes = value;
                RaisePropertyChanged(() => SpaRouteChangedYes);
            }
        }
        /// <summary>
        /// This mirrors SpaRouteChangedYes and has the same independence from the stored answer.
        /// </summary>
        public bool SpaRouteChangedNo
        {
            get { return _spaRouteChangedNo; }
            set
            {
                _spaRouteChangedNo = value;
                RaisePropertyChanged(() => SpaRouteChangedNo);
            }
        }
        /// <summary>
        /// This is the stored answer that the route rule reads in both rule sets. Setting it back
        /// to null makes that rule report the confirmation as missing again.
        /// </summary>
        public bool? SpaRouteChanged
        {
            get { return Entity == null ? default(bool?) : Entity.SpaRouteChanged; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaRouteChanged, value))
                    {
                        Entity.SpaRouteChanged = value;
                        AddConditionalIsDirty();
                        // This runs only when the stored answer really changes.
                        OnSpaRouteChangedChanged();
                    }

                    RaisePropertyChanged(() => SpaRouteChanged);
                }
            }
        }
        /// <summary>
        /// DraftMean can be written by the user and also by OnAftChanged and OnForeChanged. A real
        /// change of either draft overwrites whatever was entered here.
        /// </summary>
        public decimal? DraftMean
        {
            get { return Entity == null ? default(decimal?) : Entity.DraftMean; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores trailing zeros. Replacing 8.8 with 8.80 therefore
                    // counts as no change and makes no dirty call, although the notice below still
                    // fires.
                    if (!Equals(Entity.DraftMean, value))
                    {
                        Entity.DraftMean = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DraftMean);
                }
            }
        }
        /// <summary>
        /// Fore is the forward draft and, like Aft, is stored as a float.
        /// </summary>
        public float? Fore
        {
            get { return Entity == null ? default(float?) : Entity.Fore; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Fore, value))
                    {
                        // Fore is stored before OnForeChanged runs, for the same reason as Aft,
                        // because the average reads it back through the getter.
                        Entity.Fore = value;
                        AddConditionalIsDirty();
                        // Like Aft, DraftMean is recomputed only on a real change of the forward
                        // draft.
                        OnForeChanged();
                    }

                    RaisePropertyChanged(() => Fore);
                }
            }
        }
        /// <summary>
        /// The degree is stored as entered, without the rounding applied to minutes. The 0 to 90
        /// range is checked only by validation, so a value outside it still reaches the entity.
        /// </summary>
        public decimal? LatDegree
        {
            get { return Entity == null ? default(decimal?) : Entity.LatDegree; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatDegree, value))
                    {
                        Entity.LatDegree = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatDegree);
                }
            }
        }
        /// <summary>
        /// The stored latitude minute always has at most two decimal places, because its changing
        /// hook rounds any non-null value first.
        /// </summary>
        public decimal? LatMinute
        {
            get { return Entity == null ? default(decimal?) : Entity.LatMinute; }
            set
            {
                if (Entity != null)
                {
                    // Rounding happens before the equality check. If the rounded value equals the
                    // stored one, nothing is marked dirty. For example, 12.344 becomes 12.34,
                    // which matches the 59.99 limit of two decimals.
                    OnLatMinuteChanging(ref value);

                    if (!Equals(Entity.LatMinute, value))
                    {
                        Entity.LatMinute = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatMinute);
                }
            }
        }
        /// <summary>
        /// The longitude degree is stored unrounded, and its 0 to 180 range is checked only by
        /// validation.
        /// </summary>
        public decimal? LongDegree
        {
            get { return Entity == null ? default(decimal?) : Entity.LongDegree; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongDegree, value))
                    {
                        Entity.LongDegree = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LongDegree);
                }
            }
        }
        public decimal? LongMinute
        {
            get { return Entity == null ? default(decimal?) : Entity.LongMinute; }
            set
            {
                if (Entity != null)
                {
                    // Rounding to 2 places comes before the compare, as for latitude minutes.
                    // Math.Round on decimal uses banker's rounding, so 10.125 becomes 10.12.
                    OnLongMinuteChanging(ref value);

                    if (!Equals(Entity.LongMinute, value))
                    {
                        Entity.LongMinute = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LongMinute);
                }
            }
        }
        /// <summary>
        /// Mid is a decimal draft that is independent of Fore and Aft. Changing it does not touch
        /// DraftMean.
        /// </summary>
        public decimal? Mid
        {
            get { return Entity == null ? default(decimal?) : Entity.Mid; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Mid, value))
                    {
                        Entity.Mid = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Mid);
                }
            }
        }
        /// <summary>
        /// This decimal ROB is checked against AuxLuboilCapacity after that float is converted to
        /// decimal.
        /// </summary>
        public decimal? RobAuxLubeOil
        {
            get { return Entity == null ? default(decimal?) : Entity.RobAuxLubeOil; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobAuxLubeOil, value))
                    {
                        Entity.RobAuxLubeOil = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobAuxLubeOil);
                }
            }
        }
        public decimal? RobClo
        {
            get { return Entity == null ? default(decimal?) : Entity.RobClo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobClo, value))
                    {
                        Entity.RobClo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobClo);
                }
            }
        }
        public decimal? RobCrankCase
        {
            get { return Entity == null ? default(decimal?) : Entity.RobCrankCase; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobCrankCase, value))
                    {
                        Entity.RobCrankCase = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobCrankCase);
                }
            }
        }
        /// <summary>
        /// Among the ROB values, RobDo, RobFo, RobGo, RobLsfo and RobTechnical are float on the
        /// entity, while the rest are decimal. This affects how they compare with the float
        /// capacities.
        /// </summary>
        public float? RobDo
        {
            get { return Entity == null ? default(float?) : Entity.RobDo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobDo, value))
                    {
                        Entity.RobDo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobDo);
                }
            }
        }
        public decimal? RobDomestic
        {
            get { return Entity == null ? default(decimal?) : Entity.RobDomestic; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobDomestic, value))
                    {
                        Entity.RobDomestic = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobDomestic);
                }
            }
        }
        public float? RobFo
        {
            get { return Entity == null ? default(float?) : Entity.RobFo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobFo, value))
                    {
                        Entity.RobFo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobFo);
                }
            }
        }
        public float? RobGo
        {
            get { return Entity == null ? default(float?) : Entity.RobGo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobGo, value))
                    {
                        Entity.RobGo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobGo);
                }
            }
        }
        public decimal? RobLng
        {
            get { return Entity == null ? default(decimal?) : Entity.RobLng; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobLng, value))
                    {
                        Entity.RobLng = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobLng);
                }
            }
        }
        public float? RobLsfo
        {
            get { return Entity == null ? default(float?) : Entity.RobLsfo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobLsfo, value))
                    {
                        Entity.RobLsfo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobLsfo);
                }
            }
        }
        public float? RobTechnical
        {
            get { return Entity == null ? default(float?) : Entity.RobTechnical; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobTechnical, value))
                    {
                        Entity.RobTechnical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobTechnical);
                }
            }
        }
        /// <summary>
        /// The sewage ROB is decimal and has no changing hook, unlike RobSewageGreyWater, which has
        /// both hooks.
        /// </summary>
        public decimal? RobSewage
        {
            get { return Entity == null ? default(decimal?) : Entity.RobSewage; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobSewage, value))
                    {
                        Entity.RobSewage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobSewage);
                }
            }
        }
        public decimal? RobBilge
        {
            get { return Entity == null ? default(decimal?) : Entity.RobBilge; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobBilge, value))
                    {
                        Entity.RobBilge = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobBilge);
                }
            }
        }
        public decimal? RobSlops
        {
            get { return Entity == null ? default(decimal?) : Entity.RobSlops; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobSlops, value))
                    {
                        Entity.RobSlops = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobSlops);
                }
            }
        }
        public decimal? RobSludge
        {
            get { return Entity == null ? default(decimal?) : Entity.RobSludge; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobSludge, value))
                    {
                        Entity.RobSludge = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobSludge);
                }
            }
        }

        /// <summary>
        /// The cargo LNG ROB has a matching LngCargoCapacity holder, and its setter follows the
        /// plain pattern.
        /// </summary>
        public decimal? RobLngCargo
        {
            get { return Entity == null ? default(decimal?) : Entity.RobLngCargo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobLngCargo, value))
                    {
                        Entity.RobLngCargo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RobLngCargo);
                }
            }
        }
        /// <summary>
        /// SpaDate holds a date and a time. The rule compares the full value, so with an event date
        /// of 10:00, a SpaDate of 09:30 on the same day fails.
        /// </summary>
        public DateTime? SpaDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.SpaDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaDate, value))
                    {
                        Entity.SpaDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaDate);
                }
            }
        }
        /// <summary>
        /// The total revolutions are stored as a float. The required check and the upper cap live
        /// in CreateValidations.
        /// </summary>
        public float? TotRev2
        {
            get { return Entity == null ? default(float?) : Entity.TotRev2; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotRev2, value))
                    {
                        Entity.TotRev2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotRev2);
                }
            }
        }
        /// <summary>
        /// MeanDraft is a separate entity value from DraftMean. The draft averaging and the
        /// mean-draft rule in this class use DraftMean and never this property.
        /// </summary>
        public decimal? MeanDraft
        {
            get { return Entity == null ? default(decimal?) : Entity.MeanDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeanDraft, value))
                    {
                        Entity.MeanDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MeanDraft);
                }
            }
        }
        /// <summary>
        /// The ballast quantity has a different rule depending on which rule set is active: a
        /// capacity cap only, or also blank and zero checks under CanValidateBallast.
        /// </summary>
        public decimal? SpaBallastQty
        {
            get { return Entity == null ? default(decimal?) : Entity.SpaBallastQty; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaBallastQty, value))
                    {
                        Entity.SpaBallastQty = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaBallastQty);
                }
            }
        }
        /// <summary>
        /// The cargo quantity is checked against a fixed cap in the full set. In the reduced set it
        /// also gets blank and zero checks under CanValidateCargo.
        /// </summary>
        public decimal? SpaCargoQty
        {
            get { return Entity == null ? default(decimal?) : Entity.SpaCargoQty; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaCargoQty, value))
                    {
                        Entity.SpaCargoQty = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaCargoQty);
                }
            }
        }
        /// <summary>
        /// Its rule compares this ROB with GeneralLubOilCapacity after converting that float to
        /// decimal.
        /// </summary>
        public decimal? SpaGeneralLubeOilRob
        {
            get { return Entity == null ? default(decimal?) : Entity.SpaGeneralLubeOilRob; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaGeneralLubeOilRob, value))
                    {
                        Entity.SpaGeneralLubeOilRob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaGeneralLubeOilRob);
                }
            }
        }
        /// <summary>
        /// Dwt is rounded to two places by OnDwtChanging before comparing, so 15000.004 and
        /// 15000.00 count as the same stored value.
        /// </summary>
        public decimal? Dwt
        {
            get { return Entity == null ? default(decimal?) : Entity.Dwt; }
            set
            {
                if (Entity != null)
                {
                    // Deadweight is held to 2 decimals before storing. Any value that rounds to
                    // 0.00 then fails the lower bound of 0.01 in validation.
                    OnDwtChanging(ref value);

                    if (!Equals(Entity.Dwt, value))
                    {
                        Entity.Dwt = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Dwt);
                }
            }
        }
        /// <summary>
        /// The reefer counts are checked only by rules that AddValidationsForReeferCount adds, so
        /// in the full or reduced set alone, any count is accepted.
        /// </summary>
        public int? ReeferCount
        {
            get { return Entity == null ? default(int?) : Entity.ReeferCount; }
            set
            {
                if (Entity != null)
                {
                    // This hook runs before the compare and may adjust the incoming value. It runs
                    // even when the value does not change.
                    OnReeferCountChanging(ref value);

                    if (!Equals(Entity.ReeferCount, value))
                    {
                        Entity.ReeferCount = value;
                        AddConditionalIsDirty();
                        // This follow-up runs only on an actual change, after the entity is
                        // updated and marked dirty.
                        OnReeferCountChanged();
                    }

                    RaisePropertyChanged(() => ReeferCount);
                }
            }
        }
        /// <summary>
        /// This setter uses the same hook order as ReeferCount: adjust the value, compare, store,
        /// call AddConditionalIsDirty, run the follow-up, then notify.
        /// </summary>
        public int? NonReeferCount
        {
            get { return Entity == null ? default(int?) : Entity.NonReeferCount; }
            set
            {
                if (Entity != null)
                {
                    OnNonReeferCountChanging(ref value);

                    if (!Equals(Entity.NonReeferCount, value))
                    {
                        Entity.NonReeferCount = value;
                        AddConditionalIsDirty();
                        OnNonReeferCountChanged();
                    }

                    RaisePropertyChanged(() => NonReeferCount);
                }
            }
        }
        /// <summary>
        /// No rule in this class checks the passenger count. Any adjustment to it comes only from
        /// its changing hook.
        /// </summary>
        public int? TotalNoOfPassengers
        {
            get { return Entity == null ? default(int?) : Entity.TotalNoOfPassengers; }
            set
            {
                if (Entity != null)
                {
                    OnTotalNoOfPassengersChanging(ref value);

                    if (!Equals(Entity.TotalNoOfPassengers, value))
                    {
                        Entity.TotalNoOfPassengers = value;
                        AddConditionalIsDirty();
                        OnTotalNoOfPassengersChanged();
                    }

                    RaisePropertyChanged(() => TotalNoOfPassengers);
                }
            }
        }
        /// <summary>
        /// The crew count has the same hook pair and the same absence of a validation rule as the
        /// passenger count.
        /// </summary>
        public int? TotalNoOfCrew
        {
            get { return Entity == null ? default(int?) : Entity.TotalNoOfCrew; }
            set
            {
                if (Entity != null)
                {
                    OnTotalNoOfCrewChanging(ref value);

                    if (!Equals(Entity.TotalNoOfCrew, value))
                    {
                        Entity.TotalNoOfCrew = value;
                        AddConditionalIsDirty();
                        OnTotalNoOfCrewChanged();
                    }

                    RaisePropertyChanged(() => TotalNoOfCrew);
                }
            }
        }
        /// <summary>
        /// The supernumerary count follows the same hooked pattern, with no validation rule
        /// registered here.
        /// </summary>
        public int? NoOfSupernumeraries
        {
            get { return Entity == null ? default(int?) : Entity.NoOfSupernumeraries; }
            set
            {
                if (Entity != null)
                {
                    OnNoOfSupernumerariesChanging(ref value);

                    if (!Equals(Entity.NoOfSupernumeraries, value))
                    {
                        Entity.NoOfSupernumeraries = value;
                        AddConditionalIsDirty();
                        OnNoOfSupernumerariesChanged();
                    }

                    RaisePropertyChanged(() => NoOfSupernumeraries);
                }
            }
        }
        /// <summary>
        /// This is the only decimal ROB with changing and changed hooks. Its capacity rule runs
        /// against the value as it stands after the hook.
        /// </summary>
        public decimal? RobSewageGreyWater
        {
            get { return Entity == null ? default(decimal?) : Entity.RobSewageGreyWater; }
            set
            {
                if (Entity != null)
                {
                    OnRobSewageGreyWaterChanging(ref value);

                    if (!Equals(Entity.RobSewageGreyWater, value))
                    {
                        Entity.RobSewageGreyWater = value;
                        AddConditionalIsDirty();
                        OnRobSewageGreyWaterChanged();
                    }

                    RaisePropertyChanged(() => RobSewageGreyWater);
                }
            }
        }

        /// <summary>
        /// Use for intializing Radio buttons
        /// </summary>
        private void OnInitialised()
        {
            // When SpaRouteChanged is null, neither flag is written and no notice is raised for
            // them.
            if (SpaRouteChanged.HasValue)
            {
                // Convert.ToBoolean on a bool? that has a value returns that value, so Yes and No
                // are always opposite here.
                _spaRouteChangedYes = Convert.ToBoolean(SpaRouteChanged);
                // The backing fields are written directly rather than through the properties, so
                // each write needs its own notice to refresh the buttons.
                RaisePropertyChanged(() => SpaRouteChangedYes);
                _spaRouteChangedNo = !Convert.ToBoolean(SpaRouteChanged);
                RaisePropertyChanged(() => SpaRouteChangedNo);
            }

            // The validations are registered once at initialisation.
            // ResetValidationToCargoAndBallastOnly later replaces this whole set.
            CreateValidations();
        }
        private void OnAftChanged()
        {
            // Mean draft is the plain average of fore and aft, and a missing side counts as zero.
            // For example, Fore 8.4 and Aft 9.2 give 8.8, but Fore 8.4 with Aft unset gives 4.2.
            // The float sum is cast to decimal, so float rounding carries into DraftMean.
            // Assigning through the DraftMean property marks the entity dirty and raises its
            // change notice.
            DraftMean = (decimal)((this.Fore.GetValueOrDefault() + this.Aft.GetValueOrDefault()) / 2);
        }
        private void OnForeChanged()
        {
            // This is the same formula as in OnAftChanged, and the two must stay identical.
            // Otherwise the result would depend on which draft was edited last.
            DraftMean = (decimal)((this.Fore.GetValueOrDefault() + this.Aft.GetValueOrDefault()) / 2);
        }
        /// <summary>
        /// Math.Round on decimal uses banker's rounding. For example, 12.345 becomes 12.34 and
        /// 12.355 becomes 12.36.
        /// </summary>
        private void OnLatMinuteChanging(ref decimal? value)
        {
            // A null value passes through unchanged, so a blank field stays blank rather than
            // becoming 0.
            if (value.HasValue)
            {
                value = Math.Round(value.Value, 2);
            }
        }
        /// <summary>
        /// This is the same two-place rounding as for latitude minutes, and a null value is passed
        /// through.
        /// </summary>
        private void OnLongMinuteChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = Math.Round(value.Value, 2);
            }
        }

        /// <summary>
        /// With banker's rounding, 0.005 becomes 0.00 and 0.015 becomes 0.02 before the value is
        /// stored.
        /// </summary>
        private void OnDwtChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = Math.Round(value.Value, 2);
            }
        }

        /// <summary>
        /// Each AddPropertyValidation call pairs a property selector with a function that returns
        /// message text, null or an empty string. Every function reads the current property values
        /// when it runs, so later changes to capacities, VesMaxDraft or EventDateForValidation take
        /// effect without registering the rule again.
        /// </summary>
        private void CreateValidations()
        {
            // The date is required. When an event date is known, the date may not be earlier than
            // it. The message shows that bound in the application's long date-time format.
            AddPropertyValidation(() => SpaDate,
               () =>
               {
                   // A null event date removes the lower bound, so any non-null SpaDate passes.
                   // Comparing DateTime? values with < yields false if either side is null.
                   if (!SpaDate.HasValue)
                       return "Sea passage activity date time cannot be blank";
                   else if (EventDateForValidation != null && SpaDate < EventDateForValidation)
                       return string.Format("Date cannot be less than {0}", EventDateForValidation.Value.ToString(Framework.Resource.Helpers.Constants.ApplicationLongDateTimeFormat));
                   else
                       return null;
               });

            // The route rule accepts true and false alike and reports only a missing answer.
            AddPropertyValidation(() => SpaRouteChanged,
               () => !SpaRouteChanged.HasValue ? "Planned route confirmation is mandatory." : null);

            // Degree and minute are checked separately. Degree runs from 0 to 90, and the
            // hemisphere comes from LatDirection rather than a sign.
            AddPropertyValidation(() => LatDegree,
               () =>
               {
                   // The range is inclusive. For example, 0 and 90 pass, while 90.01 and -1 fail.
                   if (!LatDegree.HasValue)
                       return "Latitude degree cannot be blank";
                   else if (LatDegree.Value < 0 || LatDegree.Value > 90)
                       return "Degree value should be between 0 to 90.";
                   return null;
               });

            // The upper bound of 59.99 matches the two-decimal rounding applied in the LatMinute
            // setter.
            AddPropertyValidation(() => LatMinute,
               () =>
               {
                   // The setter has already rounded the value, so 59.994 is stored as 59.99 and
                   // passes. A value of 59.995 rounds to 60.00 and fails.
                   if (!LatMinute.HasValue)
                       return "Latitude minute cannot be blank";
                   else if (LatMinute.Value < 0 || LatMinute.Value > 59.99M)
                       return "Minutes value should be between 0 to 59.99.";
                   return null;
               });

            // This rule returns string.Empty, not null, when valid, unlike most rules here. The
            // base class must treat both as no error.
            AddPropertyValidation(() => LatDirection, () => LatDirection == null ? "Latitude direction cannot be blank" : string.Empty);

            // Longitude degrees run from 0 to 180, with east or west carried by LongDirection.
            AddPropertyValidation(() => LongDegree,
               () =>
               {
                   // The bounds are inclusive, so 180 passes and 180.5 fails.
                   if (!LongDegree.HasValue)
                       return "Longitude degree cannot be blank";
                   else if (LongDegree.Value < 0 || LongDegree.Value > 180)
                       return "Degree value should be between 0 to 180.";
                   return null;
               });
            AddPropertyValidation(() => LongMinute,
              () =>
              {
                  // This has the same inclusive 0 to 59.99 range as latitude minutes, applied
                  // after the setter's rounding.
                  if (!LongMinute.HasValue)
                      return "Longitude minute cannot be blank";
                  else if (LongMinute.Value < 0 || LongMinute.Value > 59.99M)
                      return "Minutes value should be between 0 to 59.99.";
                  return null;
              });

            // As with LatDirection, only null fails this rule, and an empty string passes.
            AddPropertyValidation(() => LongDirection, () => LongDirection == null ? "Longitude direction cannot be blank" : string.Empty);
            // The forward draft is required and must be between 0.001 and 99. Zero is rejected.
            AddPropertyValidation(() => Fore,
               () =>
               {
                   // The blank check runs first, so the range branch always sees a value. For
                   // example, 0.0005 fails as too small, while 99 itself passes.
                   if (!Fore.HasValue)
                       return "Forward" + " draft value cannot be blank";
                   else if (Fore.HasValue && (Fore.Value < 0.001f || Fore.Value > 99))
                       return string.Format("{0} draft should be between {1} and {2}.", "Forward", 0.001f, 99);
                   return null;
               });
            AddPropertyValidation(() => Aft,
               () =>
               {
                   // This copy of the forward rule requires the aft draft too. A form with a
                   // missing draft fails here, even though DraftMean treats the missing side as
                   // zero.
                   if (!Aft.HasValue)
                       return "After" + " draft value cannot be blank";
                   else if (Aft.HasValue && (Aft.Value < 0.001f || Aft.Value > 99))
                       return string.Format("{0} draft should be between {1} and {2}.", "After", 0.001f, 99);
                   return null;
               });
            // A blank mean draft is accepted. When both the mean draft and the vessel maximum are
            // known, the mean must be between 0.001 and the maximum. For example, with a maximum
            // of 12.5, a mean of 12.6 fails.
            AddPropertyValidation(() => DraftMean,
               () =>
               {
                   // The cast of the float maximum to decimal may carry float rounding. A maximum
                   // of 12.3f can compare as 12.3000002 rather than exactly 12.3.
                   if (DraftMean.HasValue && VesMaxDraft.HasValue && (DraftMean.Value < 0.001M || DraftMean.Value > (decimal)(VesMaxDraft.Value)))
                       return string.Format("{0} draft should be between {1} and {2}.", "Mean", 0.001f, VesMaxDraft.Value);
                   return null;
               });
            // The mid draft is optional and is not part of the DraftMean formula. When given, it
            // must be between 0.001 and 99.
            AddPropertyValidation(() => Mid,
               () =>
               {
                   // Mid is compared as a decimal, so the 0.001M bound is exact. The Fore and Aft
                   // rules use float bounds instead.
                   if (Mid.HasValue && (Mid.Value < 0.001M || Mid.Value > 99))
                       return string.Format("{0} draft should be between {1} and {2}.", "Mid", 0.001f, 99);
                   return null;
               });

            // Total revolutions are required and capped at 999999999. Negative values pass this
            // rule.
            AddPropertyValidation(() => TotRev2,
                () =>
                {
                    // This rule reports success with string.Empty, as the direction rules do.
                    if (TotRev2 == null)
                        return "Total revolution cannot be blank.";
                    else if (TotRev2 > 999999999)
                        return "Total revolution cannot be greater than 999999999.";
                    else
                        return string.Empty;
                });
            // Each ROB rule fires only when both the ROB and its capacity are known. A value equal
            // to the capacity is allowed.
            AddPropertyValidation(() => RobClo,
                () =>
                {
                    // For example, with a capacity of 150, RobClo of 150.5 fails, 150 passes, and
                    // any value passes while the capacity is null.
                    if ((RobClo.HasValue && CLOLuboilCapacity.HasValue) && (RobClo.Value > Convert.ToDecimal(CLOLuboilCapacity.Value)))
                        return "ROB value cannot be greater than tank capacity.";
                    return null;
                });

            AddPropertyValidation(() => RobAuxLubeOil,
                () =>
                {
                    if ((RobAuxLubeOil.HasValue && AuxLuboilCapacity.HasValue) && (RobAuxLubeOil.Value > Convert.ToDecimal(AuxLuboilCapacity.Value)))
                        return "ROB value cannot be greater than tank capacity.";
                    return null;
                });

            AddPropertyValidation(() => RobTechnical,
                () =>
                {
                    // RobTechnical and its capacity are both float, so they are compared without
                    // converting to decimal.
                    if ((RobTechnical.HasValue && FWTechnicalCapacity.HasValue) && (RobTechnical.Value > FWTechnicalCapacity.Value))
                        return "ROB value cannot be greater than tank capacity.";
                    return null;
                });

            AddPropertyValidation(() => RobDomestic,
                () =>
                {
                    // The domestic water ROB uses the same pattern, with FWDomesticCapacity
                    // converted to decimal.
                    if ((RobDomestic.HasValue && FWDomesticCapacity.HasValue) && (RobDomestic.Value > Convert.ToDecimal(FWDomesticCapacity.Value)))
                        return "ROB value cannot be greater than tank capacity.";
                    return null;
                });

            AddPropertyValidation(() => RobCrankCase,
                () =>
                {
                    if ((RobCrankCase.HasValue && CrankLuboilCapacity.HasValue) && (RobCrankCase.Value > Convert.ToDecimal(CrankLuboilCapacity.Value)))
                        return "ROB value cannot be greater than tank capacity.";
                    return null;
                });

            AddPropertyValidation(() => RobSludge,
                () =>
                {
                    // The sludge ROB is compared with SludgeCapacity, and a null on either side
                    // skips the check.
                    if ((RobSludge.HasValue && SludgeCapacity.HasValue) && (RobSludge.Value > Convert.ToDecimal(SludgeCapacity.Value)))
                        return "ROB value cannot be greater than tank capacity.";
                    return null;
                });

            AddPropertyValidation(() => RobBilge,
                () =>
                {
                    if ((RobBilge.HasValue && BilgeCapacity.HasValue) && (RobBilge.Value > Convert.ToDecimal(BilgeCapacity.Value)))
                        return "ROB value cannot be greater than tank capacity.";
                    return null;
                });

            AddPropertyValidation(() => RobSlops,
                () =>
                {
                    if ((RobSlops.HasValue && SlopsCapacity.HasValue) && (RobSlops.Value > Convert.ToDecimal(SlopsCapacity.Value)))
                        return "ROB value cannot be greater than tank capacity.";
                    return null;
                });

            // The sewage rule puts the capacity in its message, so the user sees the limit that
            // was exceeded.
            AddPropertyValidation(() => RobSewage,
                () =>
                {
                    // Only the sewage messages include the capacity, using the default float
                    // formatting.
                    if ((RobSewage.HasValue && SewageCapacity.HasValue) && (RobSewage.Value > Convert.ToDecimal(SewageCapacity.Value)))
                        return string.Format("ROB value cannot be greater than tank capacity {0}.", SewageCapacity.ToString());
                    return null;
                });

            AddPropertyValidation(() => RobSewageGreyWater,
               () =>
               {
                   // The grey water rule mirrors the sewage rule and uses its own grey water
                   // capacity.
                   if ((RobSewageGreyWater.HasValue && SewageCapacityGreyWater.HasValue) && (RobSewageGreyWater.Value > Convert.ToDecimal(SewageCapacityGreyWater.Value)))
                       return string.Format("ROB value cannot be greater than tank capacity {0}.", SewageCapacityGreyWater.ToString());
                   return null;
               });
            AddPropertyValidation(() => SpaGeneralLubeOilRob,
                () =>
                {
                    // This rule checks the SPA general lube oil ROB, converting
                    // GeneralLubOilCapacity to decimal.
                    if ((SpaGeneralLubeOilRob.HasValue && GeneralLubOilCapacity.HasValue) && (SpaGeneralLubeOilRob.Value > Convert.ToDecimal(GeneralLubOilCapacity.Value)))
                        return "ROB value cannot be greater than tank capacity.";
                    return null;
                });

            AddPropertyValidation(() => SpaCargoQty,
                () =>
                {
                    // The cargo quantity has only an upper cap. Negative and zero quantities pass
                    // in the full rule set.
                    if (SpaCargoQty != null && SpaCargoQty > 9999999999999999.99M)
                        return "Cargo quantity cannot be greater than 9999999999999999.99";
                    return null;
                });
            // A null ballast quantity or a null capacity skips this check entirely.
            AddPropertyValidation(() => SpaBallastQty,
                () =>
                {
                    // The entered ballast is compared with the capacity rounded to 2 decimals. For
                    // example, a capacity of 1500.456 allows up to 1500.46.
                    if (SpaBallastQty != null && BallastTankCapacity != null && SpaBallastQty > Math.Round(BallastTankCapacity.Value, 2))
                        return string.Format("Ballast quantity cannot be greater than {0}", Math.Round(BallastTankCapacity.Value, 2));
                    return null;
                });
            // The setter has already rounded Dwt to two places. A null Dwt passes, so a blank
            // deadweight is not an error in this rule.
            AddPropertyValidation(() => Dwt,
                () =>
                {
                    //min value is 0.01 and max value is 999999.00
                    if (Dwt != null && (Dwt == 0 || Dwt < 0.01M || Dwt > 999999))
                        return string.Format("{0} should be between {1} and {2}.", "Deadweight", "0.01", "999999.00");
                    return null;
                });
        }
        /// <summary>
        /// Resets the validation rule list of the entity wrapper to route change, cargo and ballast qty only.
        /// </summary>
        public void ResetValidationToCargoAndBallastOnly()
        {
            // This clears every rule from CreateValidations, including date, position and drafts.
            // Only the route, cargo and ballast rules remain afterward.
            ResetValidation();

            // The route rule is registered again because ResetValidation removed the copy added by
            // CreateValidations.
            AddPropertyValidation(() => SpaRouteChanged,
              () => !SpaRouteChanged.HasValue ? "Planned route confirmation is mandatory." : null);
            // For example, with CanValidateCargo true, 0 gives the zero message. With the flag
            // false, 0 passes. A negative quantity passes either way, because the cap branch needs
            // a value greater than 0.
            AddPropertyValidation(() => SpaCargoQty,
               () =>
               {
                   // Blank and zero cargo are errors only when CanValidateCargo is true. A null
                   // value of that flag counts as false.
                   if (CanValidateCargo == true && SpaCargoQty == null)
                       return "Cargo quantity cannot be blank";
                   else if (CanValidateCargo == true && SpaCargoQty == 0)
                       return "Cargo quantity cannot be zero";
                   else if (SpaCargoQty > 0 && SpaCargoQty > 9999999999999999.99M)
                       return "Cargo quantity cannot be greater than 9999999999999999.99";
                   return null;
               });

            // For example, a capacity of 800.004 rounds to 800.00, so 800.01 fails. With a null
            // capacity, only the blank and zero checks can fire.
            AddPropertyValidation(() => SpaBallastQty,
               () =>
               {
                   // The ballast rules mirror the cargo rules, gated by CanValidateBallast, with
                   // the capacity rounded to 2 decimals.
                   if (CanValidateBallast == true && SpaBallastQty == null)
                       return "Ballast quantity cannot be blank";
                   else if (CanValidateBallast == true && SpaBallastQty == 0)
                       return "Ballast quantity cannot be zero";
                   else if (SpaBallastQty > 0 && BallastTankCapacity != null && SpaBallastQty > Math.Round(BallastTankCapacity.Value, 2))
                       return string.Format("Ballast quantity cannot be greater than {0}", Math.Round(BallastTankCapacity.Value, 2));
                   return null;
               });
        }
        /// <summary>
        /// These rules add to the current set instead of replacing it. Calling this twice registers
        /// each reefer rule again.
        /// </summary>
        public void AddValidationsForReeferCount()
        {
            // For example, with a capacity of 40, a count of 41 fails and 40 passes. The message
            // shows the capacity value.
            AddPropertyValidation(() => ReeferCount,
               () =>
               {
                   // Counts are checked only against capacity. A null count or a null capacity
                   // skips the check, and equal to the capacity is allowed.
                   if (ReeferCount.HasValue && ReeferCountCapacity.HasValue && ReeferCount.Value > ReeferCountCapacity.Value)
                       return string.Format("Reefer count exceeds vessel capacity of {0} reefers.", ReeferCountCapacity.Value);
                   return null;
               });

            // The non-reefer count is compared with NonReeferCapacity in the same way and skipped
            // when either side is null.
            AddPropertyValidation(() => NonReeferCount,
               () =>
               {
                   if (NonReeferCount.HasValue && NonReeferCapacity.HasValue && NonReeferCount.Value > NonReeferCapacity.Value)
                       return string.Format("Non Reefer count exceeds vessel capacity of {0} reefers.", NonReeferCapacity.Value);
                   return null;
               });
        }
        /// <summary>
        /// By the language rules, a partial method with no implementing declaration is removed
        /// along with every call to it. The setters then store the incoming value unchanged, and
        /// nothing extra follows a change.
        /// </summary>
        partial void OnSpaRouteChangedChanged();
        partial void OnReeferCountChanging(ref int? value);
        partial void OnReeferCountChanged();
        partial void OnNonReeferCountChanging(ref int? value);
        partial void OnNonReeferCountChanged();
        partial void OnTotalNoOfPassengersChanging(ref int? value);
        partial void OnTotalNoOfPassengersChanged();
        partial void OnTotalNoOfCrewChanging(ref int? value);
        partial void OnTotalNoOfCrewChanged();
        partial void OnNoOfSupernumerariesChanging(ref int? value);
        partial void OnNoOfSupernumerariesChanged();
        partial void OnRobSewageGreyWaterChanging(ref decimal? value);
        partial void OnRobSewageGreyWaterChanged();

        /// <summary>
        /// This is the lower bound for SpaDate, and null removes it. Setting it raises a notice
        /// only for this property.
        /// </summary>
        public DateTime? EventDateForValidation
        {
            get
            {
                return _eventDateForValidation;
            }
            set
            {
                _eventDateForValidation = value;
                RaisePropertyChanged(() => EventDateForValidation);
            }
        }

        /// <summary>
        /// Only the DraftMean rule reads this value. It appears in the message with default float
        /// formatting, so a maximum of 12.5 shows as 12.5.
        /// </summary>
        public float? VesMaxDraft
        {
            get
            {
                return _vesMaxDraft;
            }
            set
            {
                _vesMaxDraft = value;
                RaisePropertyChanged(() => VesMaxDraft);
            }
        }

        /// <summary>
        /// Object.Equals on strings is ordinal and case-sensitive. Changing N to n therefore counts
        /// as a change and calls AddConditionalIsDirty.
        /// </summary>
        public string LatDirection
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.LatDirection;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.LatDirection, value)))
                    {
                        Entity.LatDirection = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatDirection);
                }
            }
        }

        /// <summary>
        /// This works the same way as LatDirection, with its own required rule in
        /// CreateValidations.
        /// </summary>
        public string LongDirection
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.LongDirection;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.LongDirection, value)))
                    {
                        Entity.LongDirection = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LongDirection);
                }
            }
        }

        /// <summary>
        /// Setting the flag raises its own notice but does not touch SpaCargoQty. The cargo rule
        /// reflects the new value the next time it is evaluated.
        /// </summary>
        public bool? CanValidateCargo
        {
            get
            {
                return _canValidateCargo;
            }
            set
            {
                _canValidateCargo = value;
                RaisePropertyChanged(() => CanValidateCargo);
            }
        }

        /// <summary>
        /// This is the ballast counterpart of CanValidateCargo, read only by the reduced ballast
        /// rule.
        /// </summary>
        public bool? CanValidateBallast
        {
            get
            {
                return _canValidateBallast;
            }
            set
            {
                _canValidateBallast = value;
                RaisePropertyChanged(() => CanValidateBallast);
            }
        }
    }
}

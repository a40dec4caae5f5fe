/*
 * Wraps a NoonReportVesselDraft entity for editing the forward, aft, mid and mean drafts, writing
 * each value straight to the entity with the same sequence of compare, write, dirty call and
 * notification. After a real change, the forward, aft and mid setters also call partial hooks.
 * CalculateDraftMean derives the mean from the forward and aft drafts and writes it back through
 * the mean setter. Two rule sets are available: ResetAndAddValidations requires forward and aft,
 * while ResetAndAddValidationsForSaveAsDraft allows them to be blank, and each one replaces any
 * earlier rules. MaxVesselDraft is held only in the view model and sets the mean's upper bound,
 * and that check is skipped while MaxVesselDraft is null.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class NoonReportVesselDraftViewModel : BaseEntityWrapper<NoonReportVesselDraft>
    {
        #region Properties

        /// <summary>
        /// This backs MaxVesselDraft and is never written to the entity, and its setter does not
        /// call AddConditionalIsDirty.
        /// </summary>
        private float? _maxVesselDraft;

        /// <summary>
        /// The mean is decimal while the forward and aft drafts are float, so CalculateDraftMean
        /// converts its float average; setting the mean triggers no hook.
        /// </summary>
        public decimal? SpaDraftMeanD
        {
            get
            {
                return Entity?.SpaDraftMeanD;
            }
            set
            {
                if (Entity != null)
                {

                    if (!Equals(Entity.SpaDraftMeanD, value))
                    {
                        Entity.SpaDraftMeanD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaDraftMeanD);
                }
            }
        }

        public decimal? SpaDraftMidD
        {
            get
            {
                return Entity?.SpaDraftMidD;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaDraftMidD, value))
                    {
                        Entity.SpaDraftMidD = value;
                        AddConditionalIsDirty();
                        // The hook runs only after the value really changed and before the
                        // notification, so any hook body sees the new entity value.
                        OnSpaDraftMidDChanged();
                    }
                    RaisePropertyChanged(() => SpaDraftMidD);
                }
            }
        }

        public float? SpaDrftAftD
        {
            get
            {
                return Entity?.SpaDrftAftD;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaDrftAftD, value))
                    {
                        Entity.SpaDrftAftD = value;
                        AddConditionalIsDirty();
                        OnSpaDrftAftDChanged();
                    }
                    RaisePropertyChanged(() => SpaDrftAftD);
                }
            }
        }

        public float? SpaDrftFwdD
        {
            get
            {
                return Entity?.SpaDrftFwdD;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaDrftFwdD, value))
                    {
                        Entity.SpaDrftFwdD = value;
                        AddConditionalIsDirty();
                        OnSpaDrftFwdDChanged();
                    }
                    RaisePropertyChanged(() => SpaDrftFwdD);
                }
            }
        }



        #endregion



        #region ValidatorConfig

        public void ResetAndAddValidations()
        {
            // IsValidated is captured before ResetValidation is called; at the end, validation is
            // run again only if it was already on beforehand.
            bool isValidated = IsValidated;
            ResetValidation();


            AddPropertyValidation(() => SpaDrftFwdD, () =>
            {
                if (!SpaDrftFwdD.HasValue)
                {
                    return string.Format("{0} draft value cannot be blank", "Forward");
                }

                // The bounds are inclusive: 0.001 and 99 pass, while 0 or 99.5 fail with the range
                // message. A blank value is caught by the rule above first.
                if (SpaDrftFwdD.HasValue && (SpaDrftFwdD.Value < 0.001f || SpaDrftFwdD.Value > 99f))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "Forward", 0.001f, 99f);
                }

                return null;
            });

            AddPropertyValidation(() => SpaDrftAftD, () =>
            {
                if (!SpaDrftAftD.HasValue)
                {
                    return string.Format("{0} draft value cannot be blank", "After");
                }
                if (SpaDrftAftD.HasValue && (SpaDrftAftD.Value < 0.001f || SpaDrftAftD.Value > 99f))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "After", 0.001f, 99f);
                }

                return null;
            });

            // The mean is optional and is checked only when both it and MaxVesselDraft have
            // values; for example, with MaxVesselDraft 12.5 a mean of 13 fails and the message
            // reports 12.5 as the limit.
            AddPropertyValidation(() => SpaDraftMeanD, new Func<string>(() =>
            {
                if (SpaDraftMeanD.HasValue && MaxVesselDraft.HasValue && (SpaDraftMeanD.Value < 0.001m || SpaDraftMeanD.Value > (decimal)MaxVesselDraft.Value))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "Mean", 0.001f, MaxVesselDraft.Value);
                }
                return null;
            }));

            // The mid draft is optional and is bounded by the fixed value 99, not by
            // MaxVesselDraft.
            AddPropertyValidation(() => SpaDraftMidD, new Func<string>(() =>
            {
                if (SpaDraftMidD.HasValue && (SpaDraftMidD.Value < 0.001m || SpaDraftMidD.Value > 99m))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "Mid", 0.001f, 99f);
                }
                return null;
            }));

            // Validate is called only if validation had run before, so replacing the rules on a
            // wrapper that was never validated does not validate it.
            if (isValidated)
            {
                Validate();
            }
        }

        /// <summary>
        /// To make validations specific for save as draft
        /// </summary>
        public void ResetAndAddValidationsForSaveAsDraft()
        {
            bool isValidated = IsValidated;
            ResetValidation();

            // Unlike the full rule set, a blank forward or aft draft passes here, and only a value
            // that is present is range-checked.
            AddPropertyValidation(() => SpaDrftFwdD, () =>
            {
                if (SpaDrftFwdD.HasValue && (SpaDrftFwdD.Value < 0.001f || SpaDrftFwdD.Value > 99f))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "Forward", 0.001f, 99f);
                }
                return null;
            });

            AddPropertyValidation(() => SpaDrftAftD, () =>
            {
                if (SpaDrftAftD.HasValue && (SpaDrftAftD.Value < 0.001f || SpaDrftAftD.Value > 99f))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "After", 0.001f, 99f);
                }
                return null;
            });

            AddPropertyValidation(() => SpaDraftMeanD, new Func<string>(() =>
            {
                if (SpaDraftMeanD.HasValue && MaxVesselDraft.HasValue && (SpaDraftMeanD.Value < 0.001m || SpaDraftMeanD.Value > (decimal)MaxVesselDraft.Value))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "Mean", 0.001f, MaxVesselDraft.Value);
                }

                return null;
            }));

            AddPropertyValidation(() => SpaDraftMidD, new Func<string>(() =>
            {
                if (SpaDraftMidD.HasValue && (SpaDraftMidD.Value < 0.001m || SpaDraftMidD.Value > 99m))
                {
                    return string.Format("{0} draft should be between {1} and {2}.", "Mid", 0.001f, 99f);
                }

                return null;
            }));

            if (isValidated)
            {
                Validate();
            }
        }
        #endregion

        public void CalculateDraftMean()
        {
            // This is lifted float? addition, so if either draft is null the sum is null; for
            // example, forward 8.2 and aft 9.0 give 17.2, which is halved to about 8.6.
            float? dm = SpaDrftFwdD + SpaDrftAftD;
            if (dm != null)
            {
                float avg = dm.Value / 2;
                // The mean is assigned through the property, so the mean setter's comparison,
                // dirty call and notification all apply; the float-to-decimal cast keeps at most
                // seven significant digits.
                SpaDraftMeanD = (decimal?)avg;
            }
            else
            {
                // A missing forward or aft draft leaves the mean empty, which the optional mean
                // rule accepts.
                SpaDraftMeanD = null;
            }
        }
        /// <summary>
        /// These are partial hooks called by the mid, aft and forward setters after a change; a
        /// partial method that has no declared body is removed together with its calls.
        /// </summary>
        partial void OnSpaDraftMidDChanged();
        partial void OnSpaDrftAftDChanged();
        partial void OnSpaDrftFwdDChanged();

        public float? MaxVesselDraft
        {
            get { return _maxVesselDraft; }
            set
            {
                // The setter makes no entity check and no equality test: every assignment raises
                // the notification, even for the same value, and it works before an entity is
                // wrapped.
                _maxVesselDraft = value;
                RaisePropertyChanged(() => MaxVesselDraft);
            }
        }
    }
}

/*
 * Holds the answer logic for a question item. On questionnaire items Value is 1, 2 or 3 for yes,
 * no and not applicable, and IsChecked stores 1 when ticked and 0 when cleared. The entity's
 * LookupCode chooses the handling twice: once when the flags are set at construction, and again
 * when a change is reported. Switching a flag on writes Value, clears its sibling flags and fires
 * one callback. Direct-cause codes fire DirectCauseActionChanged with the item, and every other
 * code fires AnswerChanged.
 */
using System;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazOccQuestionsViewModel : BaseEntityWrapper<HazOccQuestions>
    {
        /// <summary>
        /// Plain delegate fields that Cleanup sets to null. RaiseAnswerChanged invokes one or the
        /// other, depending on LookupCode.
        /// </summary>
        public Action AnswerChanged;
        public Action<HazOccQuestionsViewModel> DirectCauseActionChanged;

        private string _parentName;
        private int _srNo;
        private bool _isYes;
        private bool _isNo;
        private bool _isNa;
        private bool _isChecked;

        /// <summary>
        /// Same write-through pattern as the string properties. The flag handlers write Value
        /// through this setter, so a real change reaches AddConditionalIsDirty.
        /// </summary>
        public int? Value
        {
            get { return this.Entity == null ? null : this.Entity.Value; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnValueChanging(ref value);
                    if (!object.Equals(this.Entity.Value, value))
                    {
                        this.Entity.Value = value;
                        this.AddConditionalIsDirty();
                        this.OnValueChanged();
                    }

                    this.RaisePropertyChanged(() => this.Value);
                }
            }
        }

        /// <summary>
        /// Runs for every item, whatever its LookupCode. For example, ticking writes Value 1 and
        /// unticking writes 0.
        /// </summary>
        private void OnIsCheckedChanged()
        {
            if (this._isChecked)
            {
                this.Value = 1;
            }
            else
            {
                this.Value = 0;
            }

            this.RaiseAnswerChanged();
        }

        /// <summary>
        /// Writes backing fields rather than properties, so that setting up the flags does not run
        /// the change handlers. Those handlers would rewrite Value, call AddConditionalIsDirty and
        /// fire callbacks during construction. A code found in neither list leaves every flag
        /// false.
        /// </summary>
        private void OnInitialised()
        {
            if (this.Entity != null)
            {
                if (this.IsFromQuestionnaireTab())
                {
                    this.SetQuestionnaireTabValues();
                }
                else if (this.IsFromDirectCauseTab())
                {
                    this.SetDirectCauseTabValues();
                }
            }
        }

        private void SetDirectCauseTabValues()
        {
            // Only a stored 1 ticks the item. Any other value, null included, leaves _isChecked
            // false.
            if (this.Entity.Value == 1)
            {
                this._isChecked = true;
            }

            this.RaisePropertyChanged(() => this.IsChecked);
        }

        private void SetQuestionnaireTabValues()
        {
            // A missing answer defaults to 3, written on the entity directly, so neither
            // AddConditionalIsDirty nor a Value notification follows.
            if (this.Entity.Value == null)
            {
                this.Entity.Value = 3;
                this._isNa = true;
            }
            else
            {
                // For example, Value 2 sets only IsNo, and a value outside 1 to 3 leaves all three
                // flags false.
                this._isYes = this.Entity.Value == 1;
                this._isNo = this.Entity.Value == 2;
                this._isNa = this.Entity.Value == 3;
            }

            this.RaisePropertyChanged(() => this.IsYes);
            this.RaisePropertyChanged(() => this.IsNo);
            this.RaisePropertyChanged(() => this.IsNa);
        }

        private bool IsFromDirectCauseTab()
        {
            // Only these two codes count as direct-cause. They also send callbacks to
            // DirectCauseActionChanged instead of AnswerChanged.
            if (this.Entity.LookupCode == HazOccStatCodes.DIRECTCAUSEANALYSIS_IAD.GetKeyValue())
            {
                return true;
            }

            if (this.Entity.LookupCode == HazOccStatCodes.DIRECTCAUSEANALYSIS_PREVENTIVE.GetKeyValue())
            {
                return true;
            }
            return false;
        }

        private bool IsFromQuestionnaireTab()
        {
            if (this.Entity.LookupCode == HazOccStatCodes.BARRIERANDDEFENCESFROGGERS.GetKeyValue())
            {
                return true;
            }

            if (this.Entity.LookupCode == HazOccStatCodes.BARRIERANDDEFENCEMEASURES.GetKeyValue())
            {
                return true;
            }

            if (this.Entity.LookupCode == HazOccStatCodes.NEGATIVEWORKCULTURE_WORKPLACEHEALTH_ATTITUDEBEHAVIOURS.GetKeyValue())
            {
                return true;
            }

            if (this.Entity.LookupCode == HazOccStatCodes.NEGATIVEWORKCULTURE_SHIPMANAGEMENT_ATTITUDEBEHAVIOURS.GetKeyValue())
            {
                return true;
            }

            if (this.Entity.LookupCode == HazOccStatCodes.SITUATIONAL_FACTORS.GetKeyValue())
            {
                return true;
            }
            return false;
        }

        private void OnIsNaChanged()
        {
            // Only switching the flag on acts. Clearing IsNa by itself leaves Value at 3.
            if (this.IsNa)
            {
                this.Value = 3;
                // Clearing the sibling flags may run their handlers, which do nothing when their
                // flag is false, so one click fires a single callback.
                this.IsYes = false;
                this.IsNo = false;
                this.RaiseAnswerChanged();
            }
        }

        private void OnIsNoChanged()
        {
            if (this.IsNo)
            {
                this.Value = 2;
                this.IsYes = false;
                this.IsNa = false;
                this.RaiseAnswerChanged();
            }
        }

        private void OnIsYesChanged()
        {
            if (this.IsYes)
            {
                this.Value = 1;
                this.IsNa = false;
                this.IsNo = false;
                this.RaiseAnswerChanged();
            }
        }

        /// <summary>
        /// Questionnaire items, and items whose code is in neither list, use the parameterless
        /// AnswerChanged.
        /// </summary>
        private void RaiseAnswerChanged()
        {
            if (this.IsFromDirectCauseTab())
            {
                if (this.DirectCauseActionChanged != null)
                {
                    this.DirectCauseActionChanged(this);
                }
            }
            else
            {
                if (this.AnswerChanged != null)
                {
                    this.AnswerChanged();
                }
            }
        }
    }
}

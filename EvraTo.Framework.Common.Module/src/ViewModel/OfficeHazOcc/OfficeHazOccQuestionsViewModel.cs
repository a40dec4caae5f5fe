/*
 * Wraps one office hazard/occurrence question entity for binding and turns its nullable integer
 * Value into either three mutually exclusive Yes/No/N/A flags or a single checkbox, depending on
 * the entity's LookupCode. The entity-backed properties pass writes through to the entity, mark
 * the wrapper dirty and raise change notifications. OnInitialised reads the stored Value into the
 * flags without triggering their handlers. Later user changes flow from a flag setter to its
 * handler, which writes Value, clears the sibling flags and reports through AnswerChanged or
 * DirectCauseActionChanged. Cleanup drops both callbacks before base cleanup.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{ 
    public partial class OfficeHazOccQuestionsViewModel : BaseEntityWrapper<OfficeHazOccQuestions>
    {
        #region Actions

        /// <summary>
        /// Invoked after a questionnaire answer changes; it is a plain delegate field, so holders
        /// assign it directly and Cleanup sets it to null.
        /// </summary>
        public Action AnswerChanged;
        /// <summary>
        /// Invoked instead of AnswerChanged when the item's LookupCode is a direct-cause code, and
        /// passes this item so the receiver knows which row changed.
        /// </summary>
        public Action<OfficeHazOccQuestionsViewModel> DirectCauseActionChanged;

        #endregion Actions

        #region Properties

        /// <summary>
        /// Each entity-backed property follows the same pattern: with no Entity the getter returns
        /// null and the setter ignores the write. Otherwise the Changing hook may rewrite the value
        /// by ref, and only a real change updates the entity, marks dirty and calls the Changed
        /// hook. PropertyChanged is raised even when the value is equal.
        /// </summary>
        public string IadId
        {
            get { return Entity != null ? Entity.IadId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnIadIdChanging(ref value);
                    if (!Equals(Entity.IadId, value))
                    {
                        Entity.IadId = value;
                        AddConditionalIsDirty();
                        OnIadIdChanged();
                    }
                    RaisePropertyChanged(() => IadId);
                }
            }
        }

        public string IdcId
        {
            get { return Entity != null ? Entity.IdcId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnIdcIdChanging(ref value);
                    if (!Equals(Entity.IdcId, value))
                    {
                        Entity.IdcId = value;
                        AddConditionalIsDirty();
                        OnIdcIdChanged();
                    }
                    RaisePropertyChanged(() => IdcId);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string LongDescription
        {
            get { return Entity != null ? Entity.LongDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnLongDescriptionChanging(ref value);
                    if (!Equals(Entity.LongDescription, value))
                    {
                        Entity.LongDescription = value;
                        AddConditionalIsDirty();
                        OnLongDescriptionChanged();
                    }
                    RaisePropertyChanged(() => LongDescription);
                }
            }
        }

        public string LookupCode
        {
            get { return Entity != null ? Entity.LookupCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnLookupCodeChanging(ref value);
                    if (!Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                        OnLookupCodeChanged();
                    }
                    RaisePropertyChanged(() => LookupCode);
                }
            }
        }

        /// <summary>
        /// Holds the stored answer; the Yes/No/N/A handlers write it with OfficeHazOccAnswer
        /// members, and OnIsCheckedChanged writes the literals 1 and 0.
        /// </summary>
        public int? Value
        {
            get { return Entity != null ? Entity.Value : default(int?); }
            set
            {
                if (Entity != null)
                {
                    OnValueChanging(ref value);
                    if (!Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                        OnValueChanged();
                    }
                    RaisePropertyChanged(() => Value);
                }
            }
        }

        public string ParentIadId
        {
            get { return Entity != null ? Entity.ParentIadId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnParentIadIdChanging(ref value);
                    if (!Equals(Entity.ParentIadId, value))
                    {
                        Entity.ParentIadId = value;
                        AddConditionalIsDirty();
                        OnParentIadIdChanged();
                    }
                    RaisePropertyChanged(() => ParentIadId);
                }
            }
        }

        private string _parentName;

        public string ParentName
        {
            get { return _parentName; }
            set { Set(() => ParentName, ref _parentName, value); }
        }

        private int _srNo;

        public int SrNo
        {
            get { return _srNo; }
            set { Set(() => SrNo, ref _srNo, value); }
        }

        /// <summary>
        /// The three answer flags act like a radio group: their handlers run only when Set reports
        /// a change, and only a change to true does any work.
        /// </summary>
        private bool _isYes;

        public bool IsYes
        {
            get { return _isYes; }
            set
            {
                if (Set(() => IsYes, ref _isYes, value))
                {
                    OnIsYesChanged();
                }
            }
        }

        private bool _isNo;

        public bool IsNo
        {
            get { return _isNo; }
            set
            {
                if (Set(() => IsNo, ref _isNo, value))
                {
                    OnIsNoChanged();
                }
            }
        }

        private bool _isNa;

        public bool IsNa
        {
            get { return _isNa; }
            set
            {
                if (Set(() => IsNa, ref _isNa, value))
                {
                    OnIsNaChanged();
                }
            }
        }

        /// <summary>
        /// Checkbox form of the answer used for direct-cause items; toggling it rewrites Value.
        /// </summary>
        private bool _isChecked;

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    OnIsCheckedChanged();
                }
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Wraps an existing entity and derives the flags from its stored Value.
        /// </summary>
        public OfficeHazOccQuestionsViewModel(OfficeHazOccQuestions entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh entity; OnCreated runs before OnInitialised, so the flags are derived
        /// from whatever state the entity has after OnCreated.
        /// </summary>
        public OfficeHazOccQuestionsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OfficeHazOccQuestions(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion Constructors

        #region Handlers

        /// <summary>
        /// Unlike the Yes/No/N/A handlers, this reacts to both true and false, so unchecking also
        /// writes Value and raises a notification.
        /// </summary>
        private void OnIsCheckedChanged()
        {
            if (_isChecked)
            {
                Value = 1;
            }
            else
            {
                Value = 0;
            }

            RaiseAnswerChanged();
        }
        /// <summary>
        /// Picks the mode from LookupCode; a code in neither list leaves every flag false.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null)
            {
                if (IsFromQuestionnaireTab())
                {
                    SetQuestionnaireTabValues();
                }
                else if (IsFromDirectCauseTab())
                {
                    SetDirectCauseTabValues();
                }
            }
        }


        /// <summary>
        /// Writes the backing field so that OnIsCheckedChanged does not fire and Value is not
        /// rewritten during setup. Any Value other than Yes, including null, leaves the box
        /// unchecked.
        /// </summary>
        private void SetDirectCauseTabValues()
        {
            if (Entity.Value == (int)OfficeHazOccAnswer.Yes)
            {
                _isChecked = true;
            }

            RaisePropertyChanged(() => IsChecked);
        }

        /// <summary>
        /// Backing fields are set directly so the handlers, dirty marking and AnswerChanged stay
        /// quiet while the stored answer is loaded, and notifications are raised manually
        /// afterwards.
        /// </summary>
        private void SetQuestionnaireTabValues()
        {
            if (Entity.Value == null)
            {
                // A missing answer defaults to N/A. It is written straight to the entity, so the
                // Value setter's dirty marking and hooks are bypassed.
                Entity.Value = (int)OfficeHazOccAnswer.NotApplicable;
                _isNa = true;
            }
            else
            {
                _isYes = Entity.Value == (int)OfficeHazOccAnswer.Yes;
                _isNo = Entity.Value == (int)OfficeHazOccAnswer.No;
                _isNa = Entity.Value == (int)OfficeHazOccAnswer.NotApplicable;
            }

            RaisePropertyChanged(() => IsYes);
            RaisePropertyChanged(() => IsNo);
            RaisePropertyChanged(() => IsNa);
        }
        /// <summary>
        /// True only for the two direct-cause lookup codes; RaiseAnswerChanged also uses it to
        /// route notifications.
        /// </summary>
        private bool IsFromDirectCauseTab()
        {
            if (Entity.LookupCode == OfficeHazOccLookupCodes.OSBACT.GetKeyValue())
            {
                return true;
            }
            else if (Entity.LookupCode == OfficeHazOccLookupCodes.OSBCON.GetKeyValue())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for exactly five questionnaire lookup codes; each comparison is against the key
        /// value of an OfficeHazOccLookupCodes member.
        /// </summary>
        private bool IsFromQuestionnaireTab()
        {
            if (Entity.LookupCode == OfficeHazOccLookupCodes.OPLPR.GetKeyValue())
            {
                return true;
            }
            else if (Entity.LookupCode == OfficeHazOccLookupCodes.OVEEQ.GetKeyValue())
            {
                return true;
            }
            else if (Entity.LookupCode == OfficeHazOccLookupCodes.OJFTS.GetKeyValue())
            {
                return true;
            }
            else if (Entity.LookupCode == OfficeHazOccLookupCodes.OPEFA.GetKeyValue())
            {
                return true;
            }
            else if (Entity.LookupCode == OfficeHazOccLookupCodes.OTRSK.GetKeyValue())
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Clearing the siblings through their properties is harmless, because their handlers act
        /// only on true. Setting IsNa to false directly leaves Value unchanged.
        /// </summary>
        private void OnIsNaChanged()
        {
            if (IsNa)
            {
                Value = (int)OfficeHazOccAnswer.NotApplicable;
                IsYes = false;
                IsNo = false;

                RaiseAnswerChanged();
            }
        }

        /// <summary>
        /// Trace: if the question was Yes and the user picks No, Set changes _isNo, Value becomes
        /// No and marks dirty, and IsYes=false changes the field while its handler does nothing.
        /// IsNa=false is already false, so Set reports no change, and RaiseAnswerChanged fires
        /// once.
        /// </summary>
        private void OnIsNoChanged()
        {
            if (IsNo)
            {
                Value = (int)OfficeHazOccAnswer.No;
                IsYes = false;
                IsNa = false;

                RaiseAnswerChanged();
            }
        }

        /// <summary>
        /// Same shape as the No and N/A handlers. Sibling order does not matter, because setting a
        /// flag to false never triggers another notification.
        /// </summary>
        private void OnIsYesChanged()
        {
            if (IsYes)
            {
                Value = (int)OfficeHazOccAnswer.Yes;
                IsNa = false;
                IsNo = false;

                RaiseAnswerChanged();
            }
        }

        /// <summary>
        /// Raises exactly one of the two callbacks: direct-cause items notify with the item and
        /// return early, and every other item, including codes in neither list, raises the
        /// parameterless AnswerChanged.
        /// </summary>
        private void RaiseAnswerChanged()
        {
            if (IsFromDirectCauseTab())
            {
                DirectCauseActionChanged?.Invoke(this);
                return;
            }

            AnswerChanged?.Invoke();
        }

        #endregion Handlers

        #region Cleanup

        /// <summary>
        /// Nulling the delegates first releases the subscribers held by this wrapper before the
        /// base class tidies up.
        /// </summary>
        public override void Cleanup()
        {
            AnswerChanged = null;
            DirectCauseActionChanged = null;

            base.Cleanup();
        }

        #endregion Cleanup
        /// <summary>
        /// The Changing hooks take the value by ref so an implementation can alter it before the
        /// equality check, and the Changed hooks run only after the entity has really changed.
        /// </summary>
        partial void OnIadIdChanging(ref string value);
        partial void OnIadIdChanged();
        partial void OnIdcIdChanging(ref string value);
        partial void OnIdcIdChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnLongDescriptionChanging(ref string value);
        partial void OnLongDescriptionChanged();
        partial void OnLookupCodeChanging(ref string value);
        partial void OnLookupCodeChanged();
        partial void OnValueChanging(ref int? value);
        partial void OnValueChanged();
        partial void OnParentIadIdChanging(ref string value);
        partial void OnParentIadIdChanged();
    }
}

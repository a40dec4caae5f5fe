using System;
using System.Windows;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class HazOccQuestionsViewModel : BaseEntityWrapper<HazOccQuestions>
    {
        /// <summary>
        /// These are plain delegate fields, not events, so assigning one replaces whatever listener
        /// was there before.
        /// </summary>
        public System.Action AnswerChanged;
        public System.Action<HazOccQuestionsViewModel> DirectCauseActionChanged;

        private string _parentName;
        public string ParentName
        {
            get
            {
                return _parentName;
            }
            set
            {
                Set(() => ParentName, ref _parentName, value);
            }
        }

        private int _srNo;
        public int SrNo
        {
            get
            {
                return _srNo;
            }
            set
            {
                Set(() => SrNo, ref _srNo, value);
            }
        }

        private bool _isYes;
        public bool IsYes
        {
            get
            {
                return _isYes;
            }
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
            get
            {
                return _isNo;
            }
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
            get
            {
                return _isNa;
            }
            set
            {
                if (Set(() => IsNa, ref _isNa, value))
                {
                    OnIsNaChanged();
                }
            }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    OnIsCheckedChanged();
                }
            }
        }

        public HazOccQuestionsViewModel(HazOccQuestions entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public HazOccQuestionsViewModel(HazOccQuestions entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public HazOccQuestionsViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        public HazOccQuestionsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.HazardousOccurrences.HazOccQuestions(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Runs no initialisation, so all answer flags stay false.
        /// </summary>
        public HazOccQuestionsViewModel()
        {
        }

        /// <summary>
        /// Unlike the questionnaire answers, both checking and unchecking write a value (1 or 0)
        /// and notify.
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

        private void OnCreated()
        {
        }

        /// <summary>
        /// A lookup code outside both tab lists leaves every flag false and Value untouched.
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
        /// A direct cause shows as checked only when the stored value is exactly 1. A stored 0,
        /// null or any other value shows as unchecked.
        /// </summary>
        private void SetDirectCauseTabValues()
        {
            if (Entity.Value == 1)
            {
                _isChecked = true;
            }

            RaisePropertyChanged(() => IsChecked);
        }

        /// <summary>
        /// Questionnaire answers are stored as 1 for yes, 2 for no and 3 for not applicable. The
        /// backing fields are written directly, so the answer handlers do not run while loading.
        /// Each flag is then announced once so bindings pick up the loaded state.
        /// </summary>
        private void SetQuestionnaireTabValues()
        {
            // A record with no answer yet is treated as not applicable. This writes to Entity
            // rather than through Value, so loading alone neither marks the record as changed nor
            // notifies listeners.
            if (!Entity.Value.HasValue)
            {
                Entity.Value = 3;
                _isNa = true;
            }
            else
            {
                _isYes = Entity.Value == 1;
                _isNo = Entity.Value == 2;
                _isNa = Entity.Value == 3;
            }

            RaisePropertyChanged(() => IsYes);
            RaisePropertyChanged(() => IsNo);
            RaisePropertyChanged(() => IsNa);
        }

        private bool IsFromDirectCauseTab()
        {
            if (Entity.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Hoc_Dq_Bi_Occ_DcInjury))
            {
                return true;
            }
            else if (Entity.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Hoc_Dq_Bi_Occ_DcSeverity))
            {
                return true;
            }
            return false;
        }

        private bool IsFromQuestionnaireTab()
        {
            if (Entity.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Hoc_Dq_Richmond_Minimize))
            {
                return true;
            }
            else if (Entity.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Hoc_Dq_Richmond_Outcome))
            {
                return true;
            }
            else if (Entity.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Hoc_Dq_Richmond_TakeOwnership))
            {
                return true;
            }
            else if (Entity.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Hoc_Dq_Richmond_Unsave))
            {
                return true;
            }
            else if (Entity.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Hoc_Dq_Richmond_Hierarchy))
            {
                return true;
            }
            return false;
        }

        private void OnIsNaChanged()
        {
            if (IsNa)
            {
                Value = 3;
                IsYes = false;
                IsNo = false;
                RaiseAnswerChanged();
            }
        }

        private void OnIsNoChanged()
        {
            if (IsNo)
            {
                Value = 2;
                IsYes = false;
                IsNa = false;
                RaiseAnswerChanged();
            }
        }

        /// <summary>
        /// Only a flag turning true writes a new answer. Clearing the other two flags re-enters
        /// their setters, but their handlers do nothing when false. So there is no loop, and
        /// exactly one notification goes out per selection. Value is written before the others are
        /// cleared, so the listener sees the final state. Setting a flag to false on its own leaves
        /// Value unchanged.
        /// </summary>
        private void OnIsYesChanged()
        {
            if (IsYes)
            {
                Value = 1;
                IsNa = false;
                IsNo = false;
                RaiseAnswerChanged();
            }
        }

        /// <summary>
        /// The lookup code decides the listener. Direct-cause questions go to
        /// DirectCauseActionChanged with this item; every other code goes to AnswerChanged.
        /// </summary>
        private void RaiseAnswerChanged()
        {
            if (IsFromDirectCauseTab())
            {
                if (DirectCauseActionChanged != null)
                {
                    DirectCauseActionChanged(this);
                }
            }
            else
            {
                if (AnswerChanged != null)
                {
                    AnswerChanged();
                }
            }
        }
        private void OnParentIadIdChanging(ref string value)
        {
        }

        private void OnParentIadIdChanged()
        {
        }

        private void OnValueChanging(ref System.Nullable<int> value)
        {
        }

        private void OnValueChanged()
        {
        }

        private void OnLookupCodeChanging(ref string value)
        {
        }

        private void OnLookupCodeChanged()
        {
        }

        private void OnLongDescriptionChanging(ref string value)
        {
        }

        private void OnLongDescriptionChanged()
        {
        }

        private void OnDescriptionChanging(ref string value)
        {
        }

        private void OnDescriptionChanged()
        {
        }

        private void OnIdcIdChanging(ref string value)
        {
        }

        private void OnIdcIdChanged()
        {
        }

        private void OnIadIdChanging(ref string value)
        {
        }

        private void OnIadIdChanged()
        {
        }

        /// <summary>
        /// Both delegates are dropped before the base cleanup, so no listener is called back from
        /// this item afterwards.
        /// </summary>
        public override void Cleanup()
        {
            AnswerChanged = null;
            DirectCauseActionChanged = null;
            base.Cleanup();
        }
        
        public string IadId
        {
            get
            {
                return Entity != null ? Entity.IadId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnIadIdChanging(ref value);

                    if (!object.Equals(Entity.IadId, value))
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
            get
            {
                return Entity != null ? Entity.IdcId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnIdcIdChanging(ref value);

                    if (!object.Equals(Entity.IdcId, value))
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
            get
            {
                return Entity != null ? Entity.Description : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);

                    if (!object.Equals(Entity.Description, value))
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
            get
            {
                return Entity != null ? Entity.LongDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnLongDescriptionChanging(ref value);

                    if (!object.Equals(Entity.LongDescription, value))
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
            get
            {
                return Entity != null ? Entity.LookupCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnLookupCodeChanging(ref value);

                    if (!object.Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                        OnLookupCodeChanged();
                    }

                    RaisePropertyChanged(() => LookupCode);
                }
            }
        }

        public System.Nullable<int> Value
        {
            get
            {
                return Entity != null ? Entity.Value : default(System.Nullable<int>);
            }
            // The changing hook may alter the incoming value before it is compared. The record is
            // marked as changed only when the value actually differs, but the property change is
            // raised on every assignment. With no Entity the assignment is ignored.
            set
            {
                if (Entity != null)
                {
                    OnValueChanging(ref value);

                    if (!object.Equals(Entity.Value, value))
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
            get
            {
                return Entity != null ? Entity.ParentIadId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnParentIadIdChanging(ref value);

                    if (!object.Equals(Entity.ParentIadId, value))
                    {
                        Entity.ParentIadId = value;
                        AddConditionalIsDirty();
                        OnParentIadIdChanged();
                    }

                    RaisePropertyChanged(() => ParentIadId);
                }
            }
        }
    }
}

/*
 * Wraps a WorkPlanningChecklistResponse entity for data binding in a checklist screen. Each
 * entity-backed property reads from and writes through to the entity, marks the wrapper dirty only
 * on a real change, and calls partial hooks around the write. Boolean questions are shown as a
 * pair of Yes and No flags that are kept opposite and mirrored into BooleanAnswer, but only when
 * AnswerTypeId matches the Boolean answer-type key. On construction, OnInitialised seeds the
 * Yes/No pair from any stored answer. It also builds comma-joined LinksRequired and
 * ApprovalsRequired texts from the entity's attributes and required permits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningChecklistResponseViewModel : BaseEntityWrapper<WorkPlanningChecklistResponse>
    {
        #region Public Fields And Events

        #region Events

        /// <summary>
        /// Receives the QudId of this response when RaiseAnswerChanged fires; the value is null if
        /// no entity is wrapped.
        /// </summary>
        public Action<string> OnAnswerChanged;

        #endregion

        #region Fields

        /// <summary>
        /// Form-only position number; it is never written to the entity.
        /// </summary>
        private int _serialNo;
        /// <summary>
        /// The Yes and No flags are form state; the answer that is stored lives in
        /// Entity.BooleanAnswer.
        /// </summary>
        private bool _booleanAnswerYes;
        private bool _booleanAnswerNo;
        private string _radioButtonGroupName;
        /// <summary>
        /// Both texts are filled only by OnInitialised and stay null when there is nothing to list.
        /// </summary>
        private string _linksRequired;
        private string _approvalsRequired;

        #endregion

        #endregion

        #region Public Properties

        #region Entity Properties

        /// <summary>
        /// Every entity property below follows this pattern: with no entity the setter does
        /// nothing, not even notify.
        /// </summary>
        public string MqaId
        {
            get => Entity?.MqaId;
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison, so a value it rewrites through ref is
                    // the one compared and stored.
                    OnMqaIdChanging(ref value);
                    if (!Equals(Entity.MqaId, value))
                    {
                        Entity.MqaId = value;
                        // Dirty marking and the Changed hook happen only when the stored value
                        // actually differs.
                        AddConditionalIsDirty();
                        OnMqaIdChanged();
                    }
                    // Raised whether or not the value changed.
                    RaisePropertyChanged(() => MqaId);
                }
            }
        }

        public string QudId
        {
            get => Entity?.QudId;
            set
            {
                if (Entity != null)
                {
                    OnQudIdChanging(ref value);
                    if (!Equals(Entity.QudId, value))
                    {
                        Entity.QudId = value;
                        AddConditionalIsDirty();
                        OnQudIdChanged();
                    }
                    RaisePropertyChanged(() => QudId);
                }
            }
        }

        public string ReferenceNumber
        {
            get => Entity?.ReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    OnReferenceNumberChanging(ref value);
                    if (!Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                        OnReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }

        public string Question
        {
            get => Entity?.Question;
            set
            {
                if (Entity != null)
                {
                    OnQuestionChanging(ref value);
                    if (!Equals(Entity.Question, value))
                    {
                        Entity.Question = value;
                        AddConditionalIsDirty();
                        OnQuestionChanged();
                    }
                    RaisePropertyChanged(() => Question);
                }
            }
        }

        public string QuesDescription
        {
            get => Entity?.QuesDescription;
            set
            {
                if (Entity != null)
                {
                    OnQuesDescriptionChanging(ref value);
                    if (!Equals(Entity.QuesDescription, value))
                    {
                        Entity.QuesDescription = value;
                        AddConditionalIsDirty();
                        OnQuesDescriptionChanged();
                    }
                    RaisePropertyChanged(() => QuesDescription);
                }
            }
        }

        public string AnswerTypeId
        {
            get => Entity?.AnswerTypeId;
            set
            {
                if (Entity != null)
                {
                    OnAnswerTypeIdChanging(ref value);
                    if (!Equals(Entity.AnswerTypeId, value))
                    {
                        Entity.AnswerTypeId = value;
                        AddConditionalIsDirty();
                        OnAnswerTypeIdChanged();
                    }
                    RaisePropertyChanged(() => AnswerTypeId);
                }
            }
        }

        /// <summary>
        /// Equals on two nulls is true, so setting null over an unanswered question neither marks
        /// dirty nor calls the hook.
        /// </summary>
        public bool? BooleanAnswer
        {
            get => Entity?.BooleanAnswer;
            set
            {
                if (Entity != null)
                {
                    OnBooleanAnswerChanging(ref value);
                    if (!Equals(Entity.BooleanAnswer, value))
                    {
                        Entity.BooleanAnswer = value;
                        AddConditionalIsDirty();
                        OnBooleanAnswerChanged();
                    }
                    RaisePropertyChanged(() => BooleanAnswer);
                }
            }
        }

        public string VlkIdSource
        {
            get => Entity?.VlkIdSource;
            set
            {
                if (Entity != null)
                {
                    OnVlkIdSourceChanging(ref value);
                    if (!Equals(Entity.VlkIdSource, value))
                    {
                        Entity.VlkIdSource = value;
                        AddConditionalIsDirty();
                        OnVlkIdSourceChanged();
                    }
                    RaisePropertyChanged(() => VlkIdSource);
                }
            }
        }

        public bool IsQuestionSystemGenerated
        {
            // Reads as false when no entity is wrapped.
            get => Entity != null && Entity.IsQuestionSystemGenerated;
            set
            {
                if (Entity != null)
                {
                    OnIsQuestionSystemGeneratedChanging(ref value);
                    if (!Equals(Entity.IsQuestionSystemGenerated, value))
                    {
                        Entity.IsQuestionSystemGenerated = value;
                        AddConditionalIsDirty();
                        OnIsQuestionSystemGeneratedChanged();
                    }
                    RaisePropertyChanged(() => IsQuestionSystemGenerated);
                }
            }
        }

        public string MlaIdRiskFactor
        {
            get => Entity?.MlaIdRiskFactor;
            set
            {
                if (Entity != null)
                {
                    OnMlaIdRiskFactorChanging(ref value);
                    if (!Equals(Entity.MlaIdRiskFactor, value))
                    {
                        Entity.MlaIdRiskFactor = value;
                        AddConditionalIsDirty();
                        OnMlaIdRiskFactorChanged();
                    }
                    RaisePropertyChanged(() => MlaIdRiskFactor);
                }
            }
        }

        public int CowRiskCount
        {
            // Reads as 0 when no entity is wrapped.
            get => Entity != null ? Entity.CowRiskCount : 0;
            set
            {
                if (Entity != null)
                {
                    OnCowRiskCountChanging(ref value);
                    if (!Equals(Entity.CowRiskCount, value))
                    {
                        Entity.CowRiskCount = value;
                        AddConditionalIsDirty();
                        OnCowRiskCountChanged();
                    }
                    RaisePropertyChanged(() => CowRiskCount);
                }
            }
        }

        #endregion

        #region Form Properties

        public int SerialNo
        {
            get => _serialNo;
            // Set stores the value and raises notification; the setters below rely on its bool
            // result meaning the value changed.
            set => Set(() => SerialNo, ref _serialNo, value);
        }

        public bool BooleanAnswerYes
        {
            get => _booleanAnswerYes;
            set
            {
                // Acting only on a real change keeps repeated ticks of the same value from
                // rewriting the entity.
                if (Set(() => BooleanAnswerYes, ref _booleanAnswerYes, value))
                {
                    // For any other answer type the flag changes alone, and neither No nor the
                    // entity is touched.
                    if (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.Boolean))
                    {
                        // The No field is written directly, not through its setter, so the No
                        // setter cannot run and flip Yes back. For example, Yes=true on a Boolean
                        // question gives No=false and BooleanAnswer=true.
                        _booleanAnswerNo = !value;
                        RaisePropertyChanged(() => BooleanAnswerNo);
                        BooleanAnswer = value;
                    }
                }
            }
        }

        public bool BooleanAnswerNo
        {
            get => _booleanAnswerNo;
            set
            {
                if (Set(() => BooleanAnswerNo, ref _booleanAnswerNo, value))
                {
                    // Mirrors the Yes setter with the answer inverted.
                    if (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.Boolean))
                    {
                        _booleanAnswerYes = !value;
                        RaisePropertyChanged(() => BooleanAnswerYes);
                        // Ticking No stores false and unticking it stores true, so the entity
                        // always matches the Yes flag.
                        BooleanAnswer = !value;
                    }
                }
            }
        }

        /// <summary>
        /// Ticks Yes, as a user would, so No and the stored answer follow as the Yes setter says.
        /// </summary>
        public void SetBooleanAnswerToYes()
        {
            // If Yes is already ticked, Set reports no change and BooleanAnswer is not written.
            BooleanAnswerYes = true;
        }

        public string RadioButtonGroupName
        {
            get => _radioButtonGroupName;
            // Holds the group name set by the caller; no other code here reads it.
            set => Set(() => RadioButtonGroupName, ref _radioButtonGroupName, value);
        }

        /// <summary>
        /// Read-only to bindings; the values are computed once at construction.
        /// </summary>
        public string LinksRequired => _linksRequired;
        public string ApprovalsRequired => _approvalsRequired;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps a fresh entity. OnCreated runs before OnInitialised, so the seeding sees the
        /// entity as OnCreated leaves it.
        /// </summary>
        public WorkPlanningChecklistResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkPlanningChecklistResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity, so a stored Boolean answer is shown on the Yes/No pair
        /// straight away.
        /// </summary>
        public WorkPlanningChecklistResponseViewModel(WorkPlanningChecklistResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        #endregion

        #region Private Methods

        private void OnInitialised()
        {
            // With no stored answer or a non-Boolean type, both flags stay false.
            // BooleanAnswer=false seeds Yes=false and No=true. The fields are written directly so
            // that loading neither writes back to the entity nor marks it dirty.
            if (BooleanAnswer != null && AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.Boolean))
            {
                _booleanAnswerYes = Convert.ToBoolean(BooleanAnswer);
                RaisePropertyChanged(() => BooleanAnswerYes);
                _booleanAnswerNo = !Convert.ToBoolean(BooleanAnswer);
                RaisePropertyChanged(() => BooleanAnswerNo);
            }

            // Calculate Approvals & Links Required
            if (Entity != null)
            {
                // reqList collects link names and appList collects authority names.
                var reqList = new List<string>();
                var appList = new List<string>();

                if (Entity.Attributes != null && Entity.Attributes.Any())
                {
                    // Attribute names come first, then permit names; duplicates are kept here.
                    reqList.AddRange(Entity.Attributes.Select(x => x.AttributeName));
                }

                if (Entity.RequiredPermits != null && Entity.RequiredPermits.Any())
                {
                    reqList.AddRange(Entity.RequiredPermits.Select(x => x.EPermitName));
                }

                if (reqList != null && reqList.Any())
                {
                    // For example, attribute "A" with permits "P1" and "P2" gives "A, P1, P2".
                    _linksRequired = string.Join(", ", reqList);
                    RaisePropertyChanged(() => LinksRequired);
                }

                // Approvals come from the Authorities of each required permit, using their
                // AttributeName.
                if (Entity.RequiredPermits != null && Entity.RequiredPermits.Any())
                {
                    foreach (var ePrm in Entity.RequiredPermits)
                    {
                        if (ePrm.Authorities != null && ePrm.Authorities.Any())
                        {
                            appList.AddRange(ePrm.Authorities.Select(x => x.AttributeName));
                        }
                    }

                    if (appList != null && appList.Any())
                    {
                        // Distinct drops repeats, so an authority named by two permits appears
                        // once. For example, authorities [X, Y] and [Y] give "X, Y".
                        _approvalsRequired = string.Join(", ", appList.Distinct());
                        RaisePropertyChanged(() => ApprovalsRequired);
                    }
                }
            }
        }

        private void RaiseAnswerChanged()
        {
            // The null-conditional call makes this a no-op when no handler is attached.
            OnAnswerChanged?.Invoke(QudId);
        }

        #endregion
        /// <summary>
        /// Partial methods with no body are no-ops, so the setters work without them. A Changing
        /// hook may replace the incoming value through ref, and a Changed hook runs only after a
        /// real change.
        /// </summary>
        partial void OnMqaIdChanging(ref string value);
        partial void OnMqaIdChanged();
        partial void OnQudIdChanging(ref string value);
        partial void OnQudIdChanged();
        partial void OnReferenceNumberChanging(ref string value);
        partial void OnReferenceNumberChanged();
        partial void OnQuestionChanging(ref string value);
        partial void OnQuestionChanged();
        partial void OnQuesDescriptionChanging(ref string value);
        partial void OnQuesDescriptionChanged();
        partial void OnAnswerTypeIdChanging(ref string value);
        partial void OnAnswerTypeIdChanged();
        partial void OnBooleanAnswerChanging(ref bool? value);
        partial void OnBooleanAnswerChanged();
        partial void OnVlkIdSourceChanging(ref string value);
        partial void OnVlkIdSourceChanged();
        partial void OnIsQuestionSystemGeneratedChanging(ref bool value);
        partial void OnIsQuestionSystemGeneratedChanged();
        partial void OnMlaIdRiskFactorChanging(ref string value);
        partial void OnMlaIdRiskFactorChanged();
        partial void OnCowRiskCountChanging(ref int value);
        partial void OnCowRiskCountChanged();
    }
}

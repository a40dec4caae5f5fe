/*
 * Wraps an InsuranceClaimChecklistResponse entity for binding, exposing each entity field as a
 * property whose setter writes through to the entity, marks the row dirty on a real change and
 * raises change notification. Yes/No flags held only in the view model drive BooleanAnswer for
 * questions whose AnswerTypeId is the Boolean answer type, and OnInitialised copies a stored
 * BooleanAnswer back into those flags at construction. A change to BooleanAnswer through its
 * setter also invokes PropertyChangedAction, letting an owner react to answer edits.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.InsuranceClaim;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.InsuranceClaim
{
    public class InsuranceClaimChecklistResponseViewModel : BaseEntityWrapper<InsuranceClaimChecklistResponse>
    {
        /// <summary>
        /// Called whenever the row's dirty state changes.
        /// </summary>
        public Action PropertyChangedAction;

        /// <summary>
        /// Backing field for the Yes option; BooleanAnswer changes made elsewhere do not update it,
        /// and only OnInitialised copies into it.
        /// </summary>
        private bool _booleanAnswerYes;
        public bool BooleanAnswerYes
        {
            get { return _booleanAnswerYes; }
            set
            {
                // BooleanAnswer is written only when Set returns true and the question is of
                // Boolean type, so for other answer types the flag lives in the view model alone.
                // Setting Yes to true gives BooleanAnswer true; setting it to false gives false.
                if (Set<bool>(() => BooleanAnswerYes, ref _booleanAnswerYes, value))
                {
                    if (AnswerTypeId.Equals(EvraTo.DataServices.Shared.Enumerations.QuestionAnswerType.Boolean.GetKeyValue()))
                    {
                        BooleanAnswer = value;
                    }
                }
            }
        }

        private bool _booleanAnswerNo;
        public bool BooleanAnswerNo
        {
            get { return _booleanAnswerNo; }
            set
            {
                if (Set<bool>(() => BooleanAnswerNo, ref _booleanAnswerNo, value))
                {
                    if (AnswerTypeId.Equals(EvraTo.DataServices.Shared.Enumerations.QuestionAnswerType.Boolean.GetKeyValue()))
                    {
                        // Inverted mapping: No set to true stores BooleanAnswer false, and No set
                        // to false stores true. Where Yes and No are bound as a radio pair,
                        // checking No yields false whichever of the two setters runs last.
                        BooleanAnswer = !value;
                    }
                }
            }
        }

        /// <summary>
        /// Stored only in the view model, not on the entity, and changes to it never mark the row
        /// dirty.
        /// </summary>
        private string _radioButtonGroupName;
        public string RadioButtonGroupName
        {
            get { return _radioButtonGroupName; }
            set
            {
                Set<string>(() => RadioButtonGroupName, ref _radioButtonGroupName, value);
            }
        }

        /// <summary>
        /// Every entity-backed property follows one pattern: with no entity the setter does nothing
        /// and the getter yields null; otherwise the entity is written and AddConditionalIsDirty
        /// called only when the value differs, while the change notification is raised even for an
        /// unchanged value.
        /// </summary>
        public string MqaId
        {
            get { return Entity?.MqaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MqaId, value))
                    {
                        Entity.MqaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MqaId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VlkId
        {
            get { return Entity?.VlkId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkId, value))
                    {
                        Entity.VlkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VlkId);
                }
            }
        }

        public string VlkIdSource
        {
            get { return Entity?.VlkIdSource; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkIdSource, value))
                    {
                        Entity.VlkIdSource = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VlkIdSource);
                }
            }
        }

        public string QuesId
        {
            get { return Entity?.QuesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuesId, value))
                    {
                        Entity.QuesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuesId);
                }
            }
        }

        public string QuesDescription
        {
            get { return Entity?.QuesDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuesDescription, value))
                    {
                        Entity.QuesDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuesDescription);
                }
            }
        }

        public string ReferenceNumber
        {
            get { return Entity?.ReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Compared against the Boolean answer type key by the Yes/No setters and OnInitialised, so
        /// changing it after construction alters whether those flags write BooleanAnswer but does
        /// not resync them.
        /// </summary>
        public string AnswerTypeId
        {
            get { return Entity?.AnswerTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnswerTypeId, value))
                    {
                        Entity.AnswerTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AnswerTypeId);
                }
            }
        }

        public bool? BooleanAnswer
        {
            get { return Entity?.BooleanAnswer; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BooleanAnswer, value))
                    {
                        Entity.BooleanAnswer = value;
                        AddConditionalIsDirty();
                        // Only BooleanAnswer notifies the owner through PropertyChangedAction, and
                        // only after a real change has been stored and marked dirty.
                        OnBooleanAnswerChanged();
                    }

                    RaisePropertyChanged(() => BooleanAnswer);
                }
            }
        }

        public bool IsDeleted
        {
            // With no entity the row reads as not deleted.
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string TextAnswer
        {
            get { return Entity?.TextAnswer; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TextAnswer, value))
                    {
                        Entity.TextAnswer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TextAnswer);
                }
            }
        }

        public decimal? NumericAnswer
        {
            get { return Entity?.NumericAnswer; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumericAnswer, value))
                    {
                        Entity.NumericAnswer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumericAnswer);
                }
            }
        }

        public System.DateTime? DateAnswer
        {
            get { return Entity?.DateAnswer; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateAnswer, value))
                    {
                        Entity.DateAnswer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateAnswer);
                }
            }
        }

        public string Question
        {
            get { return Entity?.Question; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Question, value))
                    {
                        Entity.Question = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Question);
                }
            }
        }

        /// <summary>
        /// Passes true for isStartMarkingDirty.
        /// </summary>
        public InsuranceClaimChecklistResponseViewModel(InsuranceClaimChecklistResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity; differs from the fresh-entity constructor only in passing
        /// false instead of true as the third base argument.
        /// </summary>
        public InsuranceClaimChecklistResponseViewModel(InsuranceClaimChecklistResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public InsuranceClaimChecklistResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InsuranceClaimChecklistResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Writes the backing fields directly instead of using the Yes/No setters, so construction
        /// does not push the value back into BooleanAnswer or mark the row dirty. A stored true
        /// gives Yes true and No false; a null answer or a non-Boolean answer type leaves both
        /// false.
        /// </summary>
        private void OnInitialised()
        {
            if (BooleanAnswer !=null && AnswerTypeId == EvraTo.DataServices.Shared.Enumerations.QuestionAnswerType.Boolean.GetKeyValue())
            {
                _booleanAnswerYes = Convert.ToBoolean(BooleanAnswer);
                RaisePropertyChanged(() => BooleanAnswerYes);
                _booleanAnswerNo = !Convert.ToBoolean(BooleanAnswer);
                RaisePropertyChanged(() => BooleanAnswerNo);
            }

        }

        /// <summary>
        /// Invoked only from the BooleanAnswer setter; when no action is assigned nothing happens.
        /// </summary>
        private void OnBooleanAnswerChanged()
        {
            if (PropertyChangedAction != null)
            {
                PropertyChangedAction();
            }
        }
    }
}

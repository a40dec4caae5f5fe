/*
 * Wraps one entry of a user-defined answer-list library: bindable Sequence and
 * TotalQuestionsMapped, validation of name and sequence, and save and delete through
 * VesselEnvManService. Duplicate detection is left to callbacks supplied from outside, and when no
 * callback is set the value counts as repeated. Child values, those with an EllIdParent, get the
 * duplicate and sequence checks, while top-level entries only need a non-blank name. Cleanup drops
 * the callbacks so the owner can be released.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement
{
    public partial class EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel : BaseEntityWrapper<EnvmanAdditionalDetailsAnswerListLibraryResponse>
    {
        #region Lamda Expression to check for duplicate 

        /// <summary>
        /// Should return true when another entry already uses this entry's name.
        /// </summary>
        public Func<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel, bool> CheckForDuplicateName;

        /// <summary>
        /// With no callback this is true, so a child value without one always fails with "cannot be
        /// repeated".
        /// </summary>
        public bool IsNameRepeated
        {
            get
            {
                return CheckForDuplicateName == null || CheckForDuplicateName(this);
            }
        }

        /// <summary>
        /// Should return true when another entry already uses this entry's sequence.
        /// </summary>
        public Func<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel, bool> CheckForDuplicateListSequence;

        /// <summary>
        /// Like IsNameRepeated, a missing callback counts as a repeat.
        /// </summary>
        public bool IsSequenceRepeated
        {
            get
            {
                return CheckForDuplicateListSequence == null || CheckForDuplicateListSequence(this);
            }
        }

        #endregion

        #region Bindable Virtual Properties

        /// <summary>
        /// Set in OnInitialised and read by both validations.
        /// </summary>
        private bool _isChildListValue;

        /// <summary>
        /// The setter follows the same pattern as the other bindable properties: no entity means no
        /// write, and dirty marking happens only on a real change.
        /// </summary>
        public int? Sequence
        {
            get
            {
                return Entity == null ? null : Entity.Sequence;
            }
            set
            {
                if (Entity != null)
                {
                    OnSequenceChanging(ref value);
                    if (!Equals(Entity.Sequence, value))
                    {
                        Entity.Sequence = value;
                        AddConditionalIsDirty();
                        OnSequenceChanged();
                    }
                    RaisePropertyChanged(() => Sequence);
                }
            }
        }

        public int? TotalQuestionsMapped
        {
            get
            {
                return Entity == null ? null : Entity.TotalQuestionsMapped;
            }
            set
            {
                if (Entity != null)
                {
                    OnTotalQuestionsMappedChanging(ref value);
                    if (!Equals(Entity.TotalQuestionsMapped, value))
                    {
                        Entity.TotalQuestionsMapped = value;
                        AddConditionalIsDirty();
                        OnTotalQuestionsMappedChanged();
                    }
                    RaisePropertyChanged(() => TotalQuestionsMapped);
                }
            }
        }



        #endregion

        #region Methods

        /// <summary>
        /// IsChildListValue is derived only for entries that already have an EllId, so a new entry
        /// keeps its current value. Validations are registered after it is set.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(EllId))
            {
                IsChildListValue = !string.IsNullOrWhiteSpace(EllIdParent);
            }
            CreateValidations();
        }

        /// <summary>
        /// The request asks the service to refetch after saving. The returned EllId is copied onto
        /// the wrapped Entity, so a later save or delete targets the stored record.
        /// </summary>
        protected override async Task<UpdateResponse<EnvmanAdditionalDetailsAnswerListLibraryResponse>> ExecuteSave(EnvmanAdditionalDetailsAnswerListLibraryResponse entity, System.Threading.CancellationToken token)
        {
            var result = await VMService.DataService.VesselEnvManService.SaveUserDefinedList(new SaveEnvmanAdditionalDetailsAnswerListLibraryRequest()
            {
                Request = entity,
                RefetchAfterSave = true
            }, token);
            if (result != null && result.Result != null)
            {
                entity = result.Result; Entity.EllId = result.Result.EllId;
            }
            return result;
        }
        /// <summary>
        /// Deletes by EllId. The returned response carries only OperationSuccess, which keeps its
        /// default when the service returns null.
        /// </summary>
        protected override async Task<UpdateResponse<EnvmanAdditionalDetailsAnswerListLibraryResponse>> ExecuteDelete(EnvmanAdditionalDetailsAnswerListLibraryResponse entity, System.Threading.CancellationToken token)
        {
            var result = await VMService.DataService.VesselEnvManService.DeleteUserDefinedList(entity.EllId, token);
            UpdateResponse<EnvmanAdditionalDetailsAnswerListLibraryResponse> response = new UpdateResponse<EnvmanAdditionalDetailsAnswerListLibraryResponse>();
            if (result != null)
            {
                response.OperationSuccess = result.OperationSuccess;
            }
            return response;
        }

        /// <summary>
        /// Both validators return string.Empty when valid.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => EllName, () =>
            {
                // Example: "" fails as blank; a child value whose name check returns true fails as
                // repeated; a top-level entry never checks repeats.
                if (string.IsNullOrWhiteSpace(EllName))
                {
                    return "Value cannot be blank.";
                }
                else if(IsChildListValue && IsNameRepeated)
                {
                    return "Value cannot be repeated.";
                }
                return string.Empty;
            });
            
            AddPropertyValidation(() => Sequence, () =>
            {
                // Top-level entries skip sequence checks entirely; a child needs a sequence, and
                // that sequence must not be repeated.
                if(IsChildListValue)
                {
                    if (!Sequence.HasValue)
                    {
                        return "Sequence number cannot be blank.";
                    }

                    if(IsSequenceRepeated)
                    {
                        return "Sequence cannot be repeated.";
                    }
                }
                return string.Empty;
            });
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// Clearing both callbacks releases the owner that supplied them.
        /// </summary>
        public override void Cleanup()
        {
            if (CheckForDuplicateName != null)
            {
                CheckForDuplicateName = null;
            }

            if(CheckForDuplicateListSequence != null)
            {
                CheckForDuplicateListSequence = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}

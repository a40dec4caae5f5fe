/*
 * Wraps a ConflictRuleDetail entity for binding and exposes its fields as properties that write
 * through to the entity, flag the wrapper dirty and raise change notifications. Separately from
 * the entity, it keeps a chosen FailedRecordStatus value, seeded at construction from the entity's
 * numeric status id. The constructors that take a navigation context call OnInitialised after the
 * base constructor has set up the wrapper. OnInitialised seeds that chosen value and registers the
 * required-field validations. The parameterless constructor skips both steps.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ConflictRuleDetailViewModel : BaseEntityWrapper<ConflictRuleDetail>
    {
        /// <summary>
        /// Stored only in this wrapper and never copied into Entity. The constructors that call
        /// OnInitialised set it only for status ids 6 and 5; otherwise it stays null.
        /// </summary>
        private FailedRecordStatus? _selectedActionStatus;
        #region Custom Properties
        public int? FailedRecordRulesId
        {
            get { return Entity?.FailedRecordRulesId; }
            set { if (Entity != null) { if (!Equals(Entity.FailedRecordRulesId, value)) { Entity.FailedRecordRulesId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FailedRecordRulesId); } }
        }

        public int TableId
        {
            // Non-nullable properties fall back to a default when Entity is null: 0 here and for
            // FailedRecordStatusId, and false for IsActive.
            get { return Entity?.TableId ?? 0; }
            set { if (Entity != null) { if (!Equals(Entity.TableId, value)) { Entity.TableId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TableId); } }
        }

        public string TableName
        {
            get { return Entity?.TableName; }
            set { if (Entity != null) { if (!Equals(Entity.TableName, value)) { Entity.TableName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TableName); } }
        }

        public string ErrorMessage
        {
            get { return Entity?.ErrorMessage; }
            set { if (Entity != null) { if (!Equals(Entity.ErrorMessage, value)) { Entity.ErrorMessage = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ErrorMessage); } }
        }

        public int FailedRecordStatusId
        {
            get { return Entity?.FailedRecordStatusId ?? 0; }
            set { if (Entity != null) { if (!Equals(Entity.FailedRecordStatusId, value)) { Entity.FailedRecordStatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FailedRecordStatusId); } }
        }

        public string FailedRecordStatus
        {
            get { return Entity?.FailedRecordStatus; }
            set { if (Entity != null) { if (!Equals(Entity.FailedRecordStatus, value)) { Entity.FailedRecordStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FailedRecordStatus); } }
        }

        public bool IsActive
        {
            get { return Entity?.IsActive ?? false; }
            set { if (Entity != null) { if (!Equals(Entity.IsActive, value)) { Entity.IsActive = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsActive); } }
        }

        public string CreatedBy
        {
            get { return Entity?.CreatedBy; }
            set { if (Entity != null) { if (!Equals(Entity.CreatedBy, value)) { Entity.CreatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CreatedBy); } }
        }

        public DateTime? CreatedOn
        {
            get { return Entity?.CreatedOn; }
            set { if (Entity != null) { if (!Equals(Entity.CreatedOn, value)) { Entity.CreatedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CreatedOn); } }
        }

        public string UpdatedBy
        {
            get { return Entity?.UpdatedBy; }
            set { if (Entity != null) { if (!Equals(Entity.UpdatedBy, value)) { Entity.UpdatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UpdatedBy); } }
        }

        public DateTime? UpdatedOn
        {
            get { return Entity?.UpdatedOn; }
            set { if (Entity != null) { if (!Equals(Entity.UpdatedOn, value)) { Entity.UpdatedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UpdatedOn); } }
        }

        /// <summary>
        /// Must run after the base constructor, because it reads entity-backed properties and
        /// registers validations on the finished wrapper.
        /// </summary>
        private void OnInitialised()
        {
            // A null FailedRecordRulesId also passes this test, because the lifted comparison of
            // null with 0 yields not-equal. A new, empty entity therefore enters this block too.
            if (FailedRecordRulesId != 0)
            {
                if (FailedRecordStatusId == 6)
                {
                    // Inside this class the bare name FailedRecordStatus resolves to the string
                    // property, so the enum member is written with its full namespace. For
                    // example, a status id of 6 gives Failed, 5 gives Error, and any other id such
                    // as 0 leaves the selection null.
                    _selectedActionStatus = EvraTo.DataServices.Shared.Enumerations.Replication.FailedRecordStatus.Failed;
                }
                else if (FailedRecordStatusId == 5)
                {
                    _selectedActionStatus = EvraTo.DataServices.Shared.Enumerations.Replication.FailedRecordStatus.Error;
                }

                // Notifies here because the code above writes the backing field directly, which
                // skips the SelectedActionStatus setter and its notification.
                RaisePropertyChanged(() => SelectedActionStatus);
            }

            AddPropertyValidations();
        }

        private void AddPropertyValidations()
        {
            // A null or empty ErrorMessage produces the mandatory-field message; any non-empty
            // text passes.
            AddPropertyValidation(() => ErrorMessage, () => string.IsNullOrEmpty(ErrorMessage) ? "Field is mandatory." : null);

            // Fails whenever no status is chosen, which includes the case where the entity's
            // status id was neither 5 nor 6 at construction.
            AddPropertyValidation(() => SelectedActionStatus, () => !SelectedActionStatus.HasValue ? "Field is mandatory." : null);
        }
        #endregion

        public FailedRecordStatus? SelectedActionStatus
        {
            get { return _selectedActionStatus; }
            // Assigns and notifies on every set, even with an equal value. It does not call
            // AddConditionalIsDirty and does not update Entity.FailedRecordStatusId.
            set
            {
                _selectedActionStatus = value;
                RaisePropertyChanged(() => SelectedActionStatus);
            }
        }

        #region Constructors

        public ConflictRuleDetailViewModel(ConflictRuleDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a supplied entity, with false as the third base argument, then seeds the selected
        /// status from the entity's values.
        /// </summary>
        public ConflictRuleDetailViewModel(ConflictRuleDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public ConflictRuleDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Passes true as the third base argument for a newly created ConflictRuleDetail.
        /// OnInitialised then sees null and zero fields, so the selected status stays null.
        /// </summary>
        public ConflictRuleDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ConflictRuleDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Does not call OnInitialised, so no validations are registered and the selected status
        /// stays null.
        /// </summary>
        public ConflictRuleDetailViewModel()
        {
        }

        #endregion
    }
}

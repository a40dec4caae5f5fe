/*
 * Edits a ChangeDefectDueDate through four string properties that write through to Entity and mark
 * it dirty on a real change. It supplies a fixed message for a successful save, and validation is
 * created only by constructors that take a navigation context.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Collects a new due date, a reason (PwrId) and a comment for a defect. It validates them and
    /// saves through UpdateDefectDueDate.
    /// </summary>
    public partial class ChangeDefectDueDateViewModel : BaseEntityWrapper<ChangeDefectDueDate>
    {


        /// <summary>
        /// The entity argument is not used, so every successful save shows the same text.
        /// </summary>
        protected override string GetSuccessSaveMessage(ChangeDefectDueDate entity)
        {
            return "Due date changed successfully";
        }

        #region Property setter getter

        /// <summary>
        /// With no Entity, each of these four properties reads null and ignores writes. The static
        /// Equals compares strings by value, so re-entering the same text notifies without marking
        /// dirty.
        /// </summary>
        public string DorId { get { return this.Entity == null ? default : this.Entity.DorId; } set { if (this.Entity != null) { if (!Equals(this.Entity.DorId, value)) { this.Entity.DorId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => this.DorId); } } }
        public string DwoId { get { return this.Entity == null ? default : this.Entity.DwoId; } set { if (this.Entity != null) { if (!Equals(this.Entity.DwoId, value)) { this.Entity.DwoId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => this.DwoId); } } }
        public string PwrId { get { return this.Entity == null ? default : this.Entity.PwrId; } set { if (this.Entity != null) { if (!Equals(this.Entity.PwrId, value)) { this.Entity.PwrId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => this.PwrId); } } }
        public string ApproverComment { get { return this.Entity == null ? default : this.Entity.ApproverComment; } set { if (this.Entity != null) { if (!Equals(this.Entity.ApproverComment, value)) { this.Entity.ApproverComment = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ApproverComment); } } }

        #endregion Property setter getter
        #region Ctor(s)
        /// <summary>
        /// Turns dirty marking on, then goes on to the constructor that registers validation.
        /// </summary>
        public ChangeDefectDueDateViewModel(ChangeDefectDueDate entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public ChangeDefectDueDateViewModel(ChangeDefectDueDate entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Validation is registered only by the constructors that call OnInitialised. The
            // parameterless constructor adds no rules.
            this.OnInitialised();
        }
        public ChangeDefectDueDateViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// A new empty entity is wrapped, and the third base argument is true here, while the
        /// entity constructor passes false.
        /// </summary>
        public ChangeDefectDueDateViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ChangeDefectDueDate(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Registers no validation rules.
        /// </summary>
        public ChangeDefectDueDateViewModel()
        { }

        /// <summary>
        /// Runs after the base constructor, so Entity is already in place when CreateValidation
        /// registers its rules.
        /// </summary>
        private void OnInitialised()
        {
            this.CreateValidation();
        }
        #endregion Ctor(s)
    }
}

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
    public class ChangeDefectDueDateViewModel : BaseEntityWrapper<ChangeDefectDueDate>
    {
        private void CreateValidation()
        {
            // A rule reports valid by returning an empty string. Whitespace-only text in the
            // reason or comment fails just as null does.
            AddPropertyValidation(() => this.NewDueDate, () => !this.NewDueDate.HasValue ? "New due date cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.PwrId, () => string.IsNullOrWhiteSpace(this.PwrId) ? "Reason cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.ApproverComment, () => string.IsNullOrWhiteSpace(this.ApproverComment) ? "Comment cannot be blank." : string.Empty);
        }

        protected override Task<UpdateResponse<ChangeDefectDueDate>> ExecuteSave(ChangeDefectDueDate entity, CancellationToken token)
        {
            // The cancellation token is passed straight through, so cancelling the save reaches
            // the service call.
            return this.VMService.DataService.VesselServiceCoreAPI.UpdateDefectDueDate(entity, false, token);
        }

        protected override string GetSuccessSaveMessage(ChangeDefectDueDate entity)
        {
            return "Due date changed successfully";
        }

        #region Property setter getter

        public string DorId { get { return this.Entity == null ? default : this.Entity.DorId; } set { if (this.Entity != null) { if (!Equals(this.Entity.DorId, value)) { this.Entity.DorId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => this.DorId); } } }
        public string DwoId { get { return this.Entity == null ? default : this.Entity.DwoId; } set { if (this.Entity != null) { if (!Equals(this.Entity.DwoId, value)) { this.Entity.DwoId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => this.DwoId); } } }
        public string PwrId { get { return this.Entity == null ? default : this.Entity.PwrId; } set { if (this.Entity != null) { if (!Equals(this.Entity.PwrId, value)) { this.Entity.PwrId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => this.PwrId); } } }
        public string ApproverComment { get { return this.Entity == null ? default : this.Entity.ApproverComment; } set { if (this.Entity != null) { if (!Equals(this.Entity.ApproverComment, value)) { this.Entity.ApproverComment = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ApproverComment); } } }
        /// <summary>
        /// Equals on DateTime? compares values. Setting the same date again does not mark the item
        /// dirty.
        /// </summary>
        public DateTime? NewDueDate { get { return this.Entity == null ? default : this.Entity.NewDueDate; } set { if (this.Entity != null) { if (!Equals(this.Entity.NewDueDate, value)) { this.Entity.NewDueDate = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => this.NewDueDate); } } }
        /// <summary>
        /// Non-nullable, so with no Entity the getter returns DateTime.MinValue.
        /// </summary>
        public DateTime PreviousDueDate { get { return this.Entity == null ? default : this.Entity.PreviousDueDate; } set { if (this.Entity != null) { if (!Equals(this.Entity.PreviousDueDate, value)) { this.Entity.PreviousDueDate = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => this.PreviousDueDate); } } }

        #endregion Property setter getter
        #region Ctor(s)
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

        private void OnInitialised()
        {
            this.CreateValidation();
        }
        #endregion Ctor(s)
    }
}

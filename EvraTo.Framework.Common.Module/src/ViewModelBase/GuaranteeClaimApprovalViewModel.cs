/*
 * Wraps a GuaranteeClaimApproval for editing, adds validation rules on top of the plain
 * entity-backed properties, and sends the record to the vessel service on save. Each constructor
 * runs OnInitialised, either directly or by chaining, so the due-date rule is registered on every
 * path, while the mandatory-comment rule exists only after a caller invokes CreateValidation. The
 * properties share one pattern: defaults while Entity is null, AddConditionalIsDirty on a real
 * change, and PropertyChanged on each set that finds an entity. ExecuteSave overrides the base
 * save step and forwards whatever entity it is handed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class GuaranteeClaimApprovalViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.DefectManager.GuaranteeClaimApproval>
    {
        /// <summary>
        /// Wraps an entity the caller already has, passing false as the third base argument where
        /// the new-record constructor passes true.
        /// </summary>
        public GuaranteeClaimApprovalViewModel(EvraTo.Contracts.Custom.DefectManager.GuaranteeClaimApproval entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds a fresh GuaranteeClaimApproval, so this path always hands the base a non-null
        /// entity to edit.
        /// </summary>
        public GuaranteeClaimApprovalViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.DefectManager.GuaranteeClaimApproval(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Shortcut for a new record with isStartMarkingDirty set to true.
        /// </summary>
        public GuaranteeClaimApprovalViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        #region public Property
        public string DwoId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.DwoId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DwoId, value))
                    {
                        this.Entity.DwoId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DwoId);

                }
            }
        }
        public string Comment
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Comment : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Comment, value))
                    {
                        this.Entity.Comment = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Comment);
                }
            }
        }
        /// <summary>
        /// This flag alone switches the due-date rule on; while it is false, DueDate may be empty
        /// or earlier than ReportDate.
        /// </summary>
        public bool IsGuaranteeAccepted
        {
            get
            {
                return (this.Entity != null) ? this.Entity.IsGuaranteeAccepted : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsGuaranteeAccepted, value))
                    {
                        this.Entity.IsGuaranteeAccepted = value;
                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.IsGuaranteeAccepted);
                }
            }
        }
        public string YardGuaranteeNumber
        {
            get
            {
                return (this.Entity != null) ? this.Entity.YardGuaranteeNumber : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.YardGuaranteeNumber, value))
                    {
                        this.Entity.YardGuaranteeNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.YardGuaranteeNumber);
                }
            }
        }
        public DateTime? DueDate
        {
            get
            {
                return (this.Entity != null) ? this.Entity.DueDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }
        public DateTime? ReportDate
        {
            get
            {
                return (this.Entity != null) ? this.Entity.ReportDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportDate, value))
                    {
                        this.Entity.ReportDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReportDate);
                }
            }


        }
        #endregion
        #region Validations



        /// <summary>
        /// The rule is attached to DueDate but also reads IsGuaranteeAccepted and ReportDate.
        /// Trace: accepted with no due date gives the blank message; accepted, due on day 3 and
        /// reported on day 5 gives the earlier-than message; a null ReportDate makes the lifted
        /// comparison false, so the rule passes; not accepted always yields an empty string,
        /// meaning valid.
        /// </summary>
        private void OnInitialised()
        {
            this.AddPropertyValidation(() => this.DueDate, () => (this.IsGuaranteeAccepted && this.DueDate == null) ? "Due date cannot be blank." : ((this.IsGuaranteeAccepted && this.DueDate < this.ReportDate) ? "Due date cannot be less than report date." : string.Empty));
        }



        /// <summary>
        /// No constructor calls this, so Comment stays optional until a caller opts in;
        /// whitespace-only text such as "  " fails the rule just as null does.
        /// </summary>
        public void CreateValidation()
        {
            this.AddPropertyValidation(() => this.Comment, () => string.IsNullOrWhiteSpace(this.Comment) ? "Comment is mandatory" : string.Empty);
        }
        #endregion

        /// <summary>
        /// Sends the entity argument, not necessarily this.Entity, with a fixed true flag, and
        /// returns the service task unawaited, so cancellation and faults reach the caller.
        /// </summary>
        protected override Task<UpdateResponse<EvraTo.Contracts.Custom.DefectManager.GuaranteeClaimApproval>> ExecuteSave(EvraTo.Contracts.Custom.DefectManager.GuaranteeClaimApproval entity, CancellationToken token)
        {
            return this.VMService.DataService.VesselServiceCoreAPI.GuaranteeClaimApprovalStatus(entity, true, token);
        }
    }
}

/*
 * Wraps a FundReqDetailStatusRequest entity and exposes its issue date and FnlId as
 * change-tracked, bindable properties. It also registers a validation rule for each of the two.
 * The rules are in force only after AddValidationRules is called. Each rule reads the wrapper
 * property, so it checks the value the entity holds when validation runs.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Finance;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.ViewModel;
    public partial class FundReqDetailStatusRequestViewModel : BaseEntityWrapper<FundReqDetailStatusRequest>
    {
        public DateTime? IssueDate
        {
            get
            {
                return this.Entity?.IssueDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Because DateTime equality ignores Kind, a value that differs from the stored
                    // one only in Kind is not written and does not mark the wrapper dirty.
                    if (!System.Object.Equals(this.Entity.IssueDate, value))
                    {
                        this.Entity.IssueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<DateTime?>(() => this.IssueDate);
                }
            }
        }
        /// <summary>
        /// A null message means valid; both the issue date and the sender are required before the
        /// status request is sent.
        /// </summary>
        public void AddValidationRules()
        {
            this.AddPropertyValidation<DateTime?>(() => this.IssueDate, () => 
            {
                // Only presence is checked, so any date passes, whether past or future.
                return !IssueDate.HasValue ? "Fund request Issue date is missing" : null;
            });

            this.AddPropertyValidation<string>(() => this.FnlId, () =>
            {
                // A value made only of whitespace fails, just as an empty one does. With no entity
                // the getter returns null, so this rule fails too.
                return string.IsNullOrWhiteSpace(FnlId) ? "Fund request sent from is missing" : null;
            });
        }

        public string FnlId
        {
            // With no entity the value read is null, which the validation rule reports as missing.
            get { return Entity != null ? Entity.FnlId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FnlId, value))
                    {
                        Entity.FnlId = value;
                        AddConditionalIsDirty();
                    }
                    // As with IssueDate, the notification is raised whether or not the value
                    // changed, but only when an entity exists.
                    RaisePropertyChanged(() => FnlId);
                }
            }
        }
    }
}

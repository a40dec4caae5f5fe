/*
 * Wraps an approval record for data binding: each string property reads and writes the wrapped
 * entity, marks the wrapper dirty only when the value really changes, and raises change
 * notification whenever an entity is present. Validate adds a rule on top of the base rules: when
 * the status equals the approve key and the postpone flag is off, every checklist item must have
 * an answer. Saving passes the entity to the vessel service's ApproveMOC call, and the success
 * text is then picked from the saved status.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model wrapper for the entity class <see cref="MOCApprovalDetail"/>.
    /// </summary>
    public class MOCApprovalDetailViewModel : BaseEntityWrapper<MOCApprovalDetail>
    {
        private bool _isInitialised;
        /// <summary>
        /// When true, Validate skips the checklist requirement even for an approval.
        /// </summary>
        private bool _isPostponeWorkOrderViaMoc;

        #region Properties

        public string ModId
        {
            get
            {
                return this.Entity != null ? this.Entity.ModId : null;
            }

            // With no entity the assignment is dropped silently; with an entity, notification is
            // raised even when the value did not change.
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ModId, value))
                    {
                        this.Entity.ModId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ModId);
                }
            }
        }

        public string StatusId
        {
            get
            {
                return this.Entity != null ? this.Entity.StatusId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string Reason
        {
            get
            {
                return this.Entity != null ? this.Entity.Reason : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Reason, value))
                    {
                        this.Entity.Reason = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => Reason);
                }
            }
        }

        public string ClosedRemark
        {
            get
            {
                return this.Entity != null ? this.Entity.ClosedRemark : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClosedRemark, value))
                    {
                        this.Entity.ClosedRemark = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ClosedRemark);
                }
            }
        }

        public string ApproverComment
        {
            get
            {
                return this.Entity != null ? this.Entity.ApproverComment : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApproverComment, value))
                    {
                        this.Entity.ApproverComment = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ApproverComment);
                }
            }
        }

        public List<MocCheckListDetail> ApprovalCheckList
        {
            get
            {
                return this.Entity != null ? this.Entity.ApprovalCheckList : null;
            }

            // Unlike the other setters, assigning the list neither marks the wrapper dirty nor
            // raises change notification.
            set
            {
                if (this.Entity != null)
                {
                    this.Entity.ApprovalCheckList = value;
                }
            }
        }
        #endregion

        #region Validation

        public override bool Validate()
        {
            bool result = true;
            // The checklist rule applies only when StatusId matches the approve key; reject or
            // reopen statuses pass straight to the base rules.
            if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Approve) && !_isPostponeWorkOrderViaMoc)
            {
                // An item counts as answered whether IsChecked is true or false; only null fails.
                // A null list fails, but an empty list passes because All returns true for no
                // items. For example, three items answered true, false and null fail the check and
                // show the warning.
                result = ApprovalCheckList != null && ApprovalCheckList.All(obj => obj.IsChecked.HasValue);
                if (!result)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "All questions are mandatory for approve");
                }
            }

            // base.Validate() runs first and is always evaluated, so its own rules still report
            // after a checklist failure; both results must be true.
            return base.Validate() && result;
        }
        #endregion Validation

        #region Helper methods

        protected override Task<UpdateResponse<MOCApprovalDetail>> ExecuteSave(MOCApprovalDetail entity, CancellationToken token)
        {
            // The token is passed through so the call can be cancelled, and the second argument is
            // always true.
            return this.VMService.DataService.VesselMOCServiceCoreAPI.ApproveMOC(entity, true, token);
        }

        protected override string GetSuccessCreateMessage(MOCApprovalDetail entity)
        {
            // A null entity, a blank status or a status other than approve, reject or open falls
            // through to null. For example, a status equal to the reject key yields the rejected
            // message.
            if(entity != null && !string.IsNullOrWhiteSpace(entity.StatusId) && entity.StatusId == EnumsHelper.GetKeyValue(MOCStatus.Approve))
            {
                return "Management of change approved successfully";
            } 
            else if(entity != null && !string.IsNullOrWhiteSpace(entity.StatusId) && entity.StatusId == EnumsHelper.GetKeyValue(MOCStatus.Reject))
            {
                return "Management of change rejected successfully";
            }
            else if(entity != null && !string.IsNullOrWhiteSpace(entity.StatusId) && entity.StatusId == EnumsHelper.GetKeyValue(MOCStatus.Open))
            {
                return "Management of change reopened successfully";
            }
            return null;
        }

        private void CreateValidations()
        {
            // Each rule returns an error text when the value is null, empty or whitespace, and
            // string.Empty otherwise; Reason is the field whose message calls it remarks.
            this.AddPropertyValidation(() => this.Reason, () => string.IsNullOrWhiteSpace(this.Reason) ? "Remarks cannot be blank." : string.Empty);

            this.AddPropertyValidation(() => this.StatusId, () => string.IsNullOrWhiteSpace(this.StatusId) ? "Status cannot be blank" : string.Empty);
        }

        #endregion Helper methods            
    }
}

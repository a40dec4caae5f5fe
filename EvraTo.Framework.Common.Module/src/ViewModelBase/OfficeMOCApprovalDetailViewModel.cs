/*
 * Wraps an OfficeMOCApprovalDetail entity for editing an approval decision. Each scalar property
 * reads from and writes to the wrapped Entity, flags the wrapper dirty only on a real change, and
 * raises a change notification. Before saving, Validate rejects an Approved status unless every
 * checklist answer is set. ExecuteSave then sends the entity to ApproveOfficeMOC, and
 * GetSuccessCreateMessage turns the saved status into message text. While Entity is null, getters
 * return null and setters do nothing.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Data;
using System.Linq.Expressions;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading.Tasks;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeMOCApprovalDetailViewModel : BaseEntityWrapper<OfficeMOCApprovalDetail>
    {
        #region Fields
        private bool _isInitialised = default(bool);
        #endregion

        #region Properties
        #region ApprovalDetail DB Table fields
        public string ModId
        {
            get
            {
                // With no wrapped entity the property reads as null; StatusId, Reason and
                // ClosedRemark follow the same pattern.
                if (this.Entity != null)
                {
                    return this.Entity.ModId;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    // The dirty flag is touched only when the value really changes, so assigning
                    // the same string leaves the wrapper clean. The notification below still fires
                    // on every assignment while an entity exists.
                    if (!object.Equals(this.Entity.ModId, value))
                    {
                        this.Entity.ModId = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.ModId);
                }

            }
        }
        public string StatusId
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.StatusId;
                }

                return default(string);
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
                    this.RaisePropertyChanged(() => this.StatusId);
                }

            }
        }
        public string Reason
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.Reason;
                }

                return default(string);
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
                    this.RaisePropertyChanged(() => this.Reason);
                }

            }
        }
        public string ClosedRemark
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.ClosedRemark;
                }

                return default(string);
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
                    this.RaisePropertyChanged(() => this.ClosedRemark);
                }

            }
        }
        #endregion

        #region Navigation Properties
        public List<OfficeMocCheckListDetail> ApprovalCheckList
        {
            get
            {
                // The null-conditional read yields null both when Entity is null and when the
                // entity holds no list.
                return this.Entity?.ApprovalCheckList;
            }
            set
            {

                // Unlike the scalar properties, replacing the list neither calls
                // AddConditionalIsDirty nor raises a notification.
                if (this.Entity != null)
                {
                    this.Entity.ApprovalCheckList = value;
                }

            }
        }
        #endregion
        #endregion

        #region Events

        #endregion

        #region Methods
        public override bool Validate()
        {
            bool canApprove = true;

            // The checklist rule applies only when StatusId matches the key for
            // MOCStatus.Approved; any other status passes this step with canApprove still true.
            if (this.StatusId == EnumsHelper.GetKeyValue(MOCStatus.Approved))
            {
                // A null list fails, and an empty list passes because All is true on no items.
                // Example: three items with IsChecked true, false and null give false, since only
                // the third has no value.
                canApprove = this.ApprovalCheckList != null && this.ApprovalCheckList.All(obj => obj.IsChecked.HasValue);

                if (!canApprove)
                {
                    // The alert is shown before base.Validate runs, so it can appear alongside
                    // other validation failures.
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "All questions are mandatory for approve");
                }
            }

            // base.Validate() is evaluated in every case, and the result is true only when both
            // checks pass.
            return base.Validate() && canApprove;
        }

        protected override Task<UpdateResponse<OfficeMOCApprovalDetail>> ExecuteSave(OfficeMOCApprovalDetail entity, CancellationToken token)
        {
            // The service task is returned without awaiting, so its failures surface to whoever
            // awaits ExecuteSave.
            return VMService.DataService.OfficeMOCServiceCoreAPI.ApproveOfficeMOC(entity, true, token);
        }

        protected override string GetSuccessCreateMessage(OfficeMOCApprovalDetail entity)
        {
            // Each branch guards against a null entity and a blank StatusId before comparing.
            // OnHold maps to the rejected text and Closed to the reopened text, and any other
            // status returns null.
            if (entity != null && !String.IsNullOrWhiteSpace(entity.StatusId) && entity.StatusId == EnumsHelper.GetKeyValue(MOCStatus.Approved))
            {
                return "Office management of change approved successfully";
            }
            else if (entity != null && !String.IsNullOrWhiteSpace(entity.StatusId) && entity.StatusId == EnumsHelper.GetKeyValue(MOCStatus.OnHold))
            {
                return "Office management of change rejected successfully";
            }
            else if (entity != null && !String.IsNullOrWhiteSpace(entity.StatusId) && entity.StatusId == EnumsHelper.GetKeyValue(MOCStatus.Closed))
            {
                return "Office management of change reopened successfully";
            }
            else
                return null;
        }

        private void CreateValidations()
        {

            // Each rule returns an error text when the value is null, empty or whitespace, and an
            // empty string when it is valid.
            this.AddPropertyValidation(() => this.Reason, () => String.IsNullOrWhiteSpace(this.Reason) ? "Remarks cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.StatusId, () => String.IsNullOrWhiteSpace(this.StatusId) ? "Status cannot be blank" : string.Empty);

        }
        #endregion

        #region Commands

        #endregion
    }
}

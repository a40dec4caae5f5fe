/*
 * Saves an order header through the purchasing data service and declares the field rules that gate
 * it. Before the save, the auxiliary codes held on the view model are copied into the entity's
 * AuxiliaryDetail, so edits to them reach the service only through this path. Once the header save
 * returns a non-null response, the order's tracking record is created or deleted when IsTracking
 * differs from _oldIsTracked. The validation rules read the same view-model properties. Each rule
 * returns an error message or null, and several apply only when a status, stage or
 * applicable-auxiliary flag calls for them.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityOrderHeaderDetailViewModel
    {

        /// <summary>
        /// Returns the service's response. It returns null when entity is null or when the save is
        /// cancelled before a response arrives. The tracking calls run only after the header save
        /// has returned, so they never run for a header that was not saved.
        /// </summary>
        protected override async Task<UpdateResponse<EntityOrderHeaderDetail>> ExecuteSave(EntityOrderHeaderDetail entity, CancellationToken token)
        {
            UpdateResponse<EntityOrderHeaderDetail> response = null;
            // A null entity skips the whole save, including the busy indicator, and the method
            // returns null.
            if (entity != null)
            {
                // Runs before the request is built so the entity carries the current auxiliary
                // values. It writes into AuxiliaryDetail and creates that object first if it is
                // missing.
                SetAuxiliary();
                UpdateResponse<bool> responseDelete = null;
                // Paired with RemoveIsBusy in the finally block, so the busy count is released on
                // success, on cancellation and on any other exception.
                AddIsBusy();
                try
                {
                    // RefetchAfterSave is false here and in the tracking request, so the service
                    // is not asked to send back a refreshed copy of the entity.
                    var req = new SaveEntityOrderHeaderDetailRequest
                    {
                        Item = entity,
                        RefetchAfterSave = false
                    };
                    response = await VMService.DataService.PurchasingDataserviceAPI.SaveEntityOrderHeaderDetail(req, token);

                    // Tracking changes only when the flag differs from the value in _oldIsTracked.
                    // For example, false to true creates a tracking record, true to false deletes
                    // it, and an unchanged flag makes no extra call. A null response skips both
                    // calls.
                    if (response != null && _oldIsTracked != entity.IsTracking)
                    {
                        if (entity.IsTracking)
                        {
                            #region Updating order tracking
                            // The tracking record is keyed by the accounting company and order
                            // number of the entity that was just saved.
                            SaveOrderTrackingRequest request = new SaveOrderTrackingRequest();
                            request.AccountingCompanyId = entity.AccountingCompanyId;
                            request.OrderNumber = entity.OrderNumber;
                            request.RefetchAfterSave = false;

                            var responseSave = await VMService.DataService.PurchasingDataserviceAPI.SaveEntityOrderTrackingDetail(request, token);
                            #endregion 
                        }
                        else
                        {
                            #region Deleting order tracking
                            // Deletion uses the same two keys as creation, so it targets the
                            // record the create branch would have made for this order.
                            DeleteEntityOrderTrackingDetailRequest request = new DeleteEntityOrderTrackingDetailRequest();
                            request.AccountingCompanyId = entity.AccountingCompanyId;
                            request.OrderNumber = entity.OrderNumber;
                            responseDelete = await VMService.DataService.PurchasingDataserviceAPI.DeleteEntityOrderTrackingDetail(request, token);
                            #endregion 
                        }
                    }

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return response;
        }

        /// <summary>
        /// Copies the view model's eleven auxiliary values into the entity's AuxiliaryDetail. These
        /// values are stored in view-model fields, not on the entity, so this copy is the only way
        /// they reach the saved item.
        /// </summary>
        private void SetAuxiliary()
        {
            // Assigning a new AuxiliaryDetail goes through the property setter, which marks the
            // wrapper dirty when an entity is loaded.
            if (AuxiliaryDetail == null)
            {
                AuxiliaryDetail = new AuxiliaryDetail();
            }
            AuxiliaryDetail.EntityVesselId = EntityVesselId;
            AuxiliaryDetail.DepartmentId = DepartmentId;
            AuxiliaryDetail.ProjectId = ProjectId;
            AuxiliaryDetail.GroupId = GroupId;
            AuxiliaryDetail.EmployeeId = EmployeeId;
            AuxiliaryDetail.Aux7Id = Aux7Id;
            AuxiliaryDetail.Aux8Id = Aux8Id;
            AuxiliaryDetail.Aux9Id = Aux9Id;
            AuxiliaryDetail.ExpenseId = ExpenseId;
            // The HFM values go under names with different casing: HfmC1 becomes Hfmc1Id and HfmC3
            // becomes Hfmc3Id.
            AuxiliaryDetail.Hfmc1Id = HfmC1;
            AuxiliaryDetail.Hfmc3Id = HfmC3;
        }

        /// <summary>
        /// Adds the validation rules.
        /// </summary>
        public void AddValidationRules()
        {
            // Each rule is keyed by property name and returns a message when the value is invalid,
            // or null otherwise. The title is required only while the order is neither Rejected
            // nor Cancelled and its stage is Draft, Bidding or BalanceOverdue. For example, a
            // blank title on a Cancelled draft passes, and so does a blank title at any other
            // stage.
            ValidationRules.Add(GetPropertyName(() => OrderTitle), () =>
            {
                if (PsoId != EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.Rejected) &&
                    PsoId != EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.Cancelled))
                    if (EosId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStage.Draft) || EosId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStage.Bidding) || EosId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStage.BalanceOverdue))
                        if (string.IsNullOrWhiteSpace(OrderTitle))
                            return "Title is mandatory.";
                return null;
            });

            // The delivery date is required in every status and stage.
            ValidationRules.Add(GetPropertyName(() => ExpectedDeliveryDate), () =>
            {
                if (!ExpectedDeliveryDate.HasValue)
                    return "Expected delivery date is mandatory.";
                return null;
            });

            #region Purchasing fields

            // The account, order type and priority rules fail on null, empty or whitespace-only
            // values, whatever the order's status.
            ValidationRules.Add(GetPropertyName(() => AccId), () =>
            {
                if (string.IsNullOrWhiteSpace(AccId))
                    return "Account code is mandatory.";
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => PatIdOrderType), () =>
            {
                if (string.IsNullOrWhiteSpace(PatIdOrderType))
                    return "Order type is mandatory.";
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => PatIdPriority), () =>
            {
                if (string.IsNullOrWhiteSpace(PatIdPriority))
                    return "Order priority is mandatory.";
                return null;
            });

            #endregion

            #region Auxiliary fields

            // Each auxiliary code is required only when its flag in ApplicableAuxFlags is true. A
            // null flags object, or a flag that is null or false, leaves the field optional.
            ValidationRules.Add(GetPropertyName(() => EntityVesselId), () =>
            {
                if (ApplicableAuxFlags?.Vessel == true &&
                    string.IsNullOrWhiteSpace(EntityVesselId))
                    return "Vessel aux is mandatory.";
                return null;
            });
            ValidationRules.Add(GetPropertyName(() => ExpenseId), () =>
            {
                if (ApplicableAuxFlags?.Expense == true &&
                    string.IsNullOrWhiteSpace(ExpenseId))
                    return "Expense aux is mandatory.";
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => Aux7Id), () =>
            {
                if (ApplicableAuxFlags?.Aux7 == true &&
                    string.IsNullOrWhiteSpace(Aux7Id))
                    return "Aux 7 is mandatory.";
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => Aux8Id), () =>
            {
                if (ApplicableAuxFlags?.Aux8 == true &&
                    string.IsNullOrWhiteSpace(Aux8Id))
                    return "Aux 8 is mandatory.";
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => GroupId), () =>
            {
                if (ApplicableAuxFlags?.Group == true &&
                    string.IsNullOrWhiteSpace(GroupId))
                    return "Group aux is mandatory.";
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => DepartmentId), () =>
            {
                if (ApplicableAuxFlags?.Department == true &&
                    string.IsNullOrWhiteSpace(DepartmentId))
                    return "Department aux is mandatory.";
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => ProjectId), () =>
            {
                if (ApplicableAuxFlags?.Project == true &&
                    string.IsNullOrWhiteSpace(ProjectId))
                    return "Project aux is mandatory.";
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => EmployeeId), () =>
            {
                if (ApplicableAuxFlags?.Employee == true &&
                    string.IsNullOrWhiteSpace(EmployeeId))
                    return "Employee aux is mandatory.";
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => Aux9Id), () =>
            {
                if (ApplicableAuxFlags?.Aux9 == true &&
                    string.IsNullOrWhiteSpace(Aux9Id))
                    return "Aux 9 is mandatory.";
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => HfmC1), () =>
            {
                // Spells out the same test the other auxiliary rules write with ?.: null flags, a
                // null Hfmc1 or a false value all leave HfmC1 optional.
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.Hfmc1.HasValue && ApplicableAuxFlags.Hfmc1.Value && string.IsNullOrWhiteSpace(HfmC1))
                    return "HFM C1 aux is mandatory.";
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => HfmC3), () =>
            {
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.Hfmc3.HasValue && ApplicableAuxFlags.Hfmc3.Value && string.IsNullOrWhiteSpace(HfmC3))
                    return "HFM C3 aux is mandatory.";
                return null;
            });

            #endregion
        }
    }

}

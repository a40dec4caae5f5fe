/*
 * Wraps a request to re-plan a work order's due date. Saving sends the entity to the vessel core
 * API's PlannedForWorkOrder call and returns its update response. The validations require a
 * non-empty reason. They also require a requested date after the original due date and no more
 * than MaxAllowedDays past it.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PlannedForWODetailViewModel : BaseEntityWrapper<PlannedForWODetail>
    {
        #region Variables

        private int _maxAllowedDays;

        #endregion

        #region Properties

        public DateTime? RequestedDueDate
        {
            get => Entity?.RequestedDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }

        public DateTime OriginalDueDate
        {
            // Without an entity the original due date reads as DateTime.MinValue rather than null.
            get => Entity?.OriginalDueDate ?? new DateTime();
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }

        #endregion

        #region Base Methods

        protected async override Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<PlannedForWODetail>> ExecuteSave(PlannedForWODetail entity, CancellationToken token)
        {
            var result = await VMService.DataService.VesselServiceCoreAPI.PlannedForWorkOrder(entity,false,token);
            return result;
        }

        #endregion

        #region Validations

        private void CreateValidations()
        {
            AddPropertyValidation(() => Reason, () =>
            {
                if (string.IsNullOrEmpty(Reason))
                {
                    return "Reason and Justification cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => RequestedDueDate, () =>
            {
                if (RequestedDueDate == null)
                {
                    return "Plan date cannot be blank.";
                }
                else if (RequestedDueDate.Value.Date <= OriginalDueDate.Date)
                {
                    return "Plan date should be greater than original due date.";
                }
                else if (RequestedDueDate.Value.Date > OriginalDueDate.AddDays(MaxAllowedDays))
                {
                    return $"Re-planning a work order can only be done for {MaxAllowedDays} days beyond its due date.";
                }
                return string.Empty;
            });            
        }

        #endregion
    }
}

/*
 * Wraps a SaveLubeOilRobAndConsumptionRequest for editing and submits it. Six properties pass
 * through to the entity under one rule: they read null when no entity is wrapped, store and mark
 * dirty only on a real change, and notify on every set made while an entity exists. ExecuteSave
 * sends the entity to the VesselPMSService while the busy state is held. It reports success as an
 * empty response, and failure or cancellation as null. A validation rule requires remarks that are
 * not blank.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    public class SaveLubeOilRobAndConsumptionRequestViewModel : BaseEntityWrapper<SaveLubeOilRobAndConsumptionRequest>
    {
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string LosId
        {
            get
            {
                return Entity?.LosId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LosId, value))
                    {
                        Entity.LosId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LosId);
                }
            }
        }
        public DateTime? ReadingDate
        {
            get
            {
                return Entity?.ReadingDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Nullable reading dates compare by value, so setting the same date again adds
                    // no dirty mark but still raises notification.
                    if (!Equals(Entity.ReadingDate, value))
                    {
                        Entity.ReadingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReadingDate);
                }
            }
        }
        public string MlaIdStatus
        {
            get
            {
                return Entity?.MlaIdStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdStatus, value))
                    {
                        Entity.MlaIdStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaIdStatus);
                }
            }
        }
        public string MlaIdSourceType
        {
            get
            {
                return Entity?.MlaIdSourceType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdSourceType, value))
                    {
                        Entity.MlaIdSourceType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaIdSourceType);
                }
            }
        }
        public string Remarks
        {
            get
            {
                return Entity?.Remarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// Chains to the next constructor with isStartMarkingDirty set to true.
        /// </summary>
        public SaveLubeOilRobAndConsumptionRequestViewModel(SaveLubeOilRobAndConsumptionRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public SaveLubeOilRobAndConsumptionRequestViewModel(SaveLubeOilRobAndConsumptionRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called last, once the base constructor has finished with the entity and context.
            OnInitialised();
        }

        public SaveLubeOilRobAndConsumptionRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SaveLubeOilRobAndConsumptionRequest(),
               context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        protected override async Task<UpdateResponse<SaveLubeOilRobAndConsumptionRequest>> ExecuteSave(SaveLubeOilRobAndConsumptionRequest entity, CancellationToken token)
        {
            // Busy is added before any await. The finally block removes it on every exit,
            // including both returns inside the try and a cancellation.
            AddIsBusy();

            // The previous current token is released before a new one is created. The new token,
            // not the token argument, is what the service call receives.
            ReleaseCurrentCancelationToken();

            CancellationToken cancellationToken = CreateCurrentCancelationToken();

            try
            {
                UpdateResponse<SaveLubeOilRobAndConsumptionRequest> response = await VMService.DataService.VesselPMSService.SaveLubeOilRobAndConsumption(entity, cancellationToken);

                if (response != null && response.OperationSuccess)
                {
                    // On success a fresh empty response is returned, not the service's own
                    // response object.
                    return new UpdateResponse<SaveLubeOilRobAndConsumptionRequest>();
                }
                else
                {
                    // A null response and a response with OperationSuccess false both end here as
                    // null.
                    return null;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Reached only when the service call was cancelled, so a cancellation is reported the
            // same way as a failed save.
            return null;
        }

        void AddValidation()
        {
            // Registers a rule on Remarks. The delegate returns an error message when Remarks is
            // null, empty or whitespace only, such as "   ", and string.Empty otherwise.
            AddPropertyValidation(
                () => Remarks,
                () =>
                {
                    if (string.IsNullOrWhiteSpace(Remarks))
                    {
                        return "Please enter remarks.";
                    }

                    return string.Empty;
                }
            );
        }
    }
}

/*
 * Wraps a vessel service request for editing. Its properties read and write the entity's fields,
 * mark the wrapper dirty when a value actually changes, and raise change notifications. The
 * constructors that take a navigation context register blank-field validations for the name,
 * description and component id. The parameterless constructor registers none. Saving goes through
 * ExecuteSave, which calls the vessel service API while keeping the busy indicator raised. If the
 * operation is cancelled, the save yields null instead of an exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselServiceRequestViewModel:BaseEntityWrapper<VesselServiceRequest>
    {
        /// <summary>
        /// Starts from a new, empty VesselServiceRequest and registers validations, so a fresh
        /// record reports its blank required fields right away.
        /// </summary>
        public VesselServiceRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new VesselServiceRequest(), context, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so an instance built this way has no validation rules, and its
        /// wrapped entity depends entirely on the base class.
        /// </summary>
        public VesselServiceRequestViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing request supplied by the caller and registers the same validations as
        /// the new-record constructor.
        /// </summary>
        public VesselServiceRequestViewModel(VesselServiceRequest entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        public string VesselInventoryId
        {
            // String getters return null when no entity is wrapped. Setters below ignore
            // assignments in that case and raise no notification.
            get { return Entity != null ? Entity.VesselInventoryId : null; }
            set
            {
                if (Entity != null)
                {
                    // Only a differing value is written and marks the wrapper dirty. The
                    // notification after it is raised either way.
                    if (!Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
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

        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string ServiceName
        {
            get { return Entity != null ? Entity.ServiceName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceName, value))
                    {
                        Entity.ServiceName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceName);
                }
            }
        }
        public string ServiceUnit
        {
            get { return Entity != null ? Entity.ServiceUnit : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceUnit, value))
                    {
                        Entity.ServiceUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceUnit);
                }
            }
        }
        public string ServiceDescription
        {
            get { return Entity != null ? Entity.ServiceDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceDescription, value))
                    {
                        Entity.ServiceDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceDescription);
                }
            }
        }

        /// <summary>
        /// With nullable dates, Equals treats null and a date as different, so clearing a date
        /// marks the record dirty, while assigning null to a null date does not.
        /// </summary>
        public DateTime? LastServiceDate
        {
            get { return Entity != null ? Entity.LastServiceDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastServiceDate, value))
                    {
                        Entity.LastServiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastServiceDate);
                }
            }
        }

        public DateTime? ReceivedDate
        {
            get { return Entity != null ? Entity.ReceivedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }

        public string ReceivedPort
        {
            get { return Entity != null ? Entity.ReceivedPort : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedPort, value))
                    {
                        Entity.ReceivedPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedPort);
                }
            }
        }

        /// <summary>
        /// Three states: null, true and false. Moving from null to false counts as a change and
        /// marks the record dirty.
        /// </summary>
        public bool? CertificateReceived
        {
            get { return Entity != null ? Entity.CertificateReceived : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertificateReceived, value))
                    {
                        Entity.CertificateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateReceived);
                }
            }
        }

        public bool? CertificateRequired
        {
            get { return Entity != null ? Entity.CertificateRequired : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertificateRequired, value))
                    {
                        Entity.CertificateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateRequired);
                }
            }
        }

        /// <summary>
        /// Runs only from the two constructors that take a navigation context.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Each rule returns a message when its field is null, empty or whitespace, and
        /// string.Empty otherwise.
        /// </summary>
        private void CreateValidations()
        {
            // For example, a ServiceName of "   " yields "Name cannot be blank.", and "Pump"
            // yields string.Empty.
            AddPropertyValidation(() => ServiceName, () => string.IsNullOrWhiteSpace(ServiceName) ? "Name cannot be blank." : string.Empty);
            AddPropertyValidation(() => ServiceDescription, () => string.IsNullOrWhiteSpace(ServiceDescription) ? "Description cannot be blank." : string.Empty);
            // The required check is on ComponentId, not ComponentName, so a component with a name
            // but no id still fails.
            AddPropertyValidation(() => ComponentId, () => string.IsNullOrWhiteSpace(ComponentId) ? "Component cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Sends the entity to the vessel service API and returns the API's response. Cancellation
        /// is turned into a null result, while any other exception propagates to the caller.
        /// </summary>
        protected override async Task<UpdateResponse<VesselServiceRequest>> ExecuteSave(VesselServiceRequest entity, CancellationToken token)
        {
            // Raised before the try block, and the matching RemoveIsBusy in finally lowers it
            // again on success, cancellation or any exception.
            AddIsBusy();
            UpdateResponse<VesselServiceRequest> result=null;
            try
            {
                return await VMService.DataService.VesselServiceCoreAPI.SaveVesselService(entity, true, token);
            }
            catch (System.OperationCanceledException) {
                return result;
            }
            finally {
            // Always paired with the AddIsBusy at the top of the method.
            RemoveIsBusy();
            }
        }
    }
}

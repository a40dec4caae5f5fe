namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

    using SD.LLBLGen.Pro.ORMSupportClasses;

    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;

    using EvraTo.Contracts.Custom.ContractBase;
    using EvraTo.Contracts.Custom.EntityPurchasing;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// View model for EntityServiceRequest
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper&lt;EntityServiceRequest&gt;" />
    public class EntityServiceRequestViewModel: BaseEntityWrapper<EntityServiceRequest>
    {
        #region Entity Properties

        /// <summary>
        /// Gets or sets the entity service request accounting company identifier.
        /// </summary>
        /// <value>
        /// The entity service request accounting company identifier.
        /// </value>
        public string AccountingCompanyId
        {
            // Entity properties read through to the wrapped entity and return null when none is
            // attached.
            get => this.Entity?.AccountingCompanyId;
            set
            {
                // With no entity the assigned value is dropped and no change notification is
                // raised.
                if (this.Entity != null)
                {
                    // Only an actual value change marks the wrapper dirty; notification is raised
                    // regardless so the binding re-reads the entity.
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the entity service request epi identifier.
        /// </summary>
        /// <value>
        /// The entity service request epi identifier.
        /// </value>
        public string EpiId
        {
            get => this.Entity?.EpiId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EpiId, value))
                    {
                        this.Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EpiId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the entity service request component identifier.
        /// </summary>
        /// <value>
        /// The entity service request component identifier.
        /// </value>
        public string ComponentId
        {
            get => this.Entity?.ComponentId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ComponentId, value))
                    {
                        this.Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the component name.
        /// </summary>
        /// <value>
        /// The name of the component.
        /// </value>
        public string ComponentName
        {
            get => this.Entity?.ComponentName;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the service.
        /// </summary>
        /// <value>
        /// The name of the service.
        /// </value>
        public string ServiceName
        {
            get => this.Entity?.ServiceName;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceName, value))
                    {
                        this.Entity.ServiceName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ServiceName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the entity service request service maker reference number.
        /// </summary>
        /// <value>
        /// The entity service request service maker reference number.
        /// </value>
        public string ServiceMakerRefNo
        {
            get => this.Entity?.ServiceMakerRefNo;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceMakerRefNo, value))
                    {
                        this.Entity.ServiceMakerRefNo = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ServiceMakerRefNo);
                }
            }
        }

        /// <summary>
        /// Gets or sets the entity service request service unit.
        /// </summary>
        /// <value>
        /// The entity service request service unit.
        /// </value>
        public string ServiceUnit
        {
            get => this.Entity?.ServiceUnit;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceUnit, value))
                    {
                        this.Entity.ServiceUnit = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ServiceUnit);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the service description.
        /// </summary>
        /// <value>
        /// The service description.
        /// </value>
        public string ServiceDescription
        {
            get => this.Entity?.ServiceDescription;
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceDescription, value))
                    {
                        this.Entity.ServiceDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ServiceDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Last service date.
        /// </summary>
        /// <value>
        /// The Last service date.
        /// </value>
        public DateTime? LastServiceDate
        {
            // Null is returned both when no entity is attached and when no last service date is
            // recorded.
            get => this.Entity?.LastServiceDate;

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastServiceDate, value))
                    {
                        this.Entity.LastServiceDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastServiceDate);
                }
            }
        }

        #endregion

        /// <summary>
        /// Adds the validations.
        /// </summary>
        private void AddValidations()
        {
            // Each rule returns an empty string rather than null to mean valid; whitespace-only
            // text counts as blank.
            this.AddPropertyValidation(() => ServiceName, () => string.IsNullOrWhiteSpace(ServiceName) ? "Name cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => ServiceDescription, () => string.IsNullOrWhiteSpace(ServiceDescription) ? "Description cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => ServiceMakerRefNo, () => string.IsNullOrWhiteSpace(ServiceMakerRefNo) ? "Reference number cannot be blank." : string.Empty);
            // The component id is the value checked for the category field, so a chosen category
            // name without an id still fails.
            this.AddPropertyValidation(() => ComponentId, () => string.IsNullOrWhiteSpace(ComponentId) ? "Category cannot be blank." : string.Empty);

        }

        /// <summary>
        /// Saving asks for a refetch so the returned response carries the entity as stored,
        /// including values set on the server.
        /// </summary>
        protected override async Task<UpdateResponse<EntityServiceRequest>> ExecuteSave(EntityServiceRequest entity, CancellationToken token)
        {
            UpdateResponse<EntityServiceRequest> result = null;
            try
            {
                SaveEntityServiceRequest request = new SaveEntityServiceRequest { ServiceDetails = entity, RefetchAfterSave = true };
                // The awaited response is returned directly; the local result is reached only
                // after a cancellation.
                return await VMService.DataService.PurchasingDataserviceAPI.SaveEntityService(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            // A cancelled save yields null instead of a response, so callers must handle a null
            // result; other exceptions propagate.
            return result;
        }
    }
}

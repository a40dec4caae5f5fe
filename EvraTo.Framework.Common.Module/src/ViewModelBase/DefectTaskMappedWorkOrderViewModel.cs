/*
 * Wraps a mapped defect work-order entity as bindable properties and derives a KPI colour from its
 * status. Each entity-backed property reads through the wrapped Entity and writes back to it,
 * calling AddConditionalIsDirty only on a real change. StatusCode alone keeps its own state in
 * this class. DefectStatusColor is computed on each read from WorkOrdersStatus, so the colour
 * follows that property and StatusCode plays no part in it.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using Model;
    using ViewModel;
    using System;
    using KPI = EvraTo.Framework.Common.Model.KPI;

    public class DefectTaskMappedWorkOrderViewModel : BaseEntityWrapper<Contracts.Custom.DefectManager.DefectTaskMappedWorkOrder>
    {
        /// <summary>
        /// Held in the view model rather than on the entity, so assigning StatusCode never writes
        /// to the entity; it starts at the enum's zero value.
        /// </summary>
        DefectWorkOrderStatus _statusCode = new DefectWorkOrderStatus();

        /// <summary>
        /// Passes the entity and navigation context to the base wrapper unchanged. Every property
        /// below null-checks this.Entity, so a null entity makes getters return null or the zero
        /// status and makes setters do nothing.
        /// </summary>
        public DefectTaskMappedWorkOrderViewModel(Contracts.Custom.DefectManager.DefectTaskMappedWorkOrder entity, Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// The status shown for the mapped work order.
        /// </summary>
        public DefectWorkOrderStatus StatusCode
        {
            get { return _statusCode; }
            set { Set(() => StatusCode, ref _statusCode, value); }
        }

        public string DwmId
        {
            get
            {
                return this.Entity?.DwmId;
            }

            set
            {
                // With no entity the assigned value is dropped silently. With an entity,
                // AddConditionalIsDirty is called only when object.Equals finds a difference, but
                // the change notification is raised either way, so assigning the current value
                // still notifies listeners without the dirty call.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DwmId, value))
                    {
                        this.Entity.DwmId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DwmId);
                }
            }
        }

        public string DwoId
        {
            get
            {
                return this.Entity?.DwoId;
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

        public string DefectNumber
        {
            get
            {
                return this.Entity?.DefectNumber;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectNumber, value))
                    {
                        this.Entity.DefectNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DefectNumber);
                }
            }
        }

        public string DefectName
        {
            get
            {
                return this.Entity?.DefectName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectName, value))
                    {
                        this.Entity.DefectName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DefectName);
                }
            }
        }

        public string StatusShortCode
        {
            get
            {
                return this.Entity?.StatusShortCode;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusShortCode, value))
                    {
                        this.Entity.StatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusShortCode);
                }
            }
        }

        public string StatusDescription
        {
            get
            {
                return this.Entity?.StatusDescription;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        public string Category
        {
            get
            {
                return this.Entity?.Category;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Category, value))
                    {
                        this.Entity.Category = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Category);
                }
            }
        }

        public DateTime? DueDate
        {
            get
            {
                return this.Entity?.DueDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares the boxed nullable values including the time of day:
                    // null against null is equal and skips the dirty call, while two values a
                    // minute apart differ and trigger it.
                    if (!object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }

        public DefectWorkOrderStatus WorkOrdersStatus
        {
            get
            {
                // With no entity the literal 0 converts to the enum's zero value, so callers get a
                // status rather than null; which named status that is depends on the enum's
                // definition.
                return this.Entity?.WorkOrdersStatus ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WorkOrdersStatus, value))
                    {
                        this.Entity.WorkOrdersStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.WorkOrdersStatus);
                }
            }
        }

        /// <summary>
        /// Computed from WorkOrdersStatus on every read and stored nowhere; the chain checks four
        /// statuses in turn, and any other enum value falls through to None.
        /// </summary>
        public KPI DefectStatusColor
        {
            get
            {
                // Goes through the WorkOrdersStatus getter, so with no entity the chain sees the
                // zero status instead of throwing.
                if (WorkOrdersStatus == DefectWorkOrderStatus.New)
                    return KPI.opportunity;
                else if (WorkOrdersStatus == DefectWorkOrderStatus.Due)
                    return KPI.Warning;
                else if (WorkOrdersStatus == DefectWorkOrderStatus.Postponed)
                    return KPI.data;
                else if (WorkOrdersStatus == DefectWorkOrderStatus.Overdue)
                    return KPI.high;
                else
                    return KPI.None;
            }
        }
    }
}

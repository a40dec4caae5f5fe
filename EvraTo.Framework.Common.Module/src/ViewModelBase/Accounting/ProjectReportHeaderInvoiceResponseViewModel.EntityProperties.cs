/*
 * Wraps a ProjectReportHeaderInvoiceResponse entity as a view model with one bindable string
 * property per exposed member. Each getter reads from Entity and returns null when no entity is
 * attached. Each setter writes through to Entity, calls AddConditionalIsDirty only when
 * object.Equals reports a different value, and then raises a change notification whenever an
 * entity is present. The class is partial, so other declarations of it may add members alongside
 * these. Constructors wrap a supplied entity or build a new empty one.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.Tooling;
using EvraTo.Framework.Common.Model.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class ProjectReportHeaderInvoiceResponseViewModel : BaseEntityWrapper<ProjectReportHeaderInvoiceResponse>
    {
        #region Primitive Properties

    /// <summary>
    /// CoyId and the seven string properties after it share one pattern, so a change to how writes
    /// or notifications work has to be applied to all eight.
    /// </summary>
    public string CoyId
    {
        // Returns null rather than throwing while no entity is attached, so a binding can evaluate
        // early.
        get { return Entity != null ? Entity.CoyId : null; }
        set
        {
                // Without an entity the value is discarded and no notification is sent.
                if (Entity != null)
                {
                    // Null-safe comparison: clearing a property that is already null is not
                    // treated as a change. For example, setting OrderNumber from "100" to "100"
                    // skips the dirty mark, while "100" to "101" stores the value and marks it.
                    if (!object.Equals(Entity.CoyId, value))
                    {
                     
                        Entity.CoyId = value;
                                                this.AddConditionalIsDirty();

                    }

                // Fires on every set while an entity exists, including a repeat of the same value,
                // because it sits outside the equality check.
                RaisePropertyChanged(() => this.CoyId);
                }
        }
    }

    public string OrderNumber
    {
        get { return Entity != null ? Entity.OrderNumber : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                     
                        Entity.OrderNumber = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.OrderNumber);
                }
        }
    }

    public string VesselName
    {
        get { return Entity != null ? Entity.VesselName : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                     
                        Entity.VesselName = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VesselName);
                }
        }
    }

    public string ProjectNo
    {
        get { return Entity != null ? Entity.ProjectNo : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectNo, value))
                    {
                     
                        Entity.ProjectNo = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.ProjectNo);
                }
        }
    }

    public string ProjectDesc
    {
        get { return Entity != null ? Entity.ProjectDesc : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectDesc, value))
                    {
                     
                        Entity.ProjectDesc = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.ProjectDesc);
                }
        }
    }

    public string InvCurrency
    {
        get { return Entity != null ? Entity.InvCurrency : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvCurrency, value))
                    {
                     
                        Entity.InvCurrency = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.InvCurrency);
                }
        }
    }

    public string SupInvoice
    {
        get { return Entity != null ? Entity.SupInvoice : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupInvoice, value))
                    {
                     
                        Entity.SupInvoice = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.SupInvoice);
                }
        }
    }

    public string CompanyName
    {
        get { return Entity != null ? Entity.CompanyName : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                     
                        Entity.CompanyName = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.CompanyName);
                }
        }
    }


        #endregion


        #region Custom Properties

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps a supplied entity and defaults isStartMarkingDirty to true.
        /// </summary>
        public ProjectReportHeaderInvoiceResponseViewModel(ProjectReportHeaderInvoiceResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
 
        /// <summary>
        /// The third base argument is false here and true in the blank-entity overload, which is
        /// the only difference between the two base calls.
        /// </summary>
        public ProjectReportHeaderInvoiceResponseViewModel(ProjectReportHeaderInvoiceResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            
        }

        public ProjectReportHeaderInvoiceResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }
 
        /// <summary>
        /// Each instance gets its own new ProjectReportHeaderInvoiceResponse, so two view models
        /// built this way never share one.
        /// </summary>
        public ProjectReportHeaderInvoiceResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ProjectReportHeaderInvoiceResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// No entity is attached here. Until Entity is set, getters return null and setters do
        /// nothing.
        /// </summary>
        public ProjectReportHeaderInvoiceResponseViewModel()
        {
        }
 
        #endregion
    }
}

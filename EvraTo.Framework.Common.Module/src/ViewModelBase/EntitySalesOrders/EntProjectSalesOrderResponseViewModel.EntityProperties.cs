/*
 * Defines how a project sales order wrapper gets its entity and exposes that order's text fields
 * for binding. Two constructors wrap a given order and two create an empty one, each pair with and
 * without an explicit isStartMarkingDirty. All four reach a five-argument base constructor whose
 * last argument is true, and the parameterless constructor passes nothing to the base. Every
 * property follows one order of steps: guard against a null Entity, compare with object.Equals,
 * write, call AddConditionalIsDirty on change, then raise PropertyChanged. No property notifies or
 * updates another one, so related fields such as an id and its name can drift apart until each is
 * set.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.SalesOrder;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Wraps an EntProjectSalesOrderResponse for the screen. Every facade property reads and writes
    /// straight through to Entity, and none keeps its own copy of the value.
    /// </summary>
    public partial class EntProjectSalesOrderResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EntProjectSalesOrderResponse>
    {
        #region Constructors

        /// <summary>
        /// Starts marking dirty straight away. Use the overload below to choose otherwise.
        /// </summary>
        public EntProjectSalesOrderResponseViewModel(EntProjectSalesOrderResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing record, so the base gets false in the slot where the blank-record
        /// overloads pass true. isStartMarkingDirty is forwarded unchanged.
        /// </summary>
        public EntProjectSalesOrderResponseViewModel(EntProjectSalesOrderResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Same as the two-argument blank overload with marking dirty switched on. On this path
        /// Entity starts as a fresh order rather than null.
        /// </summary>
        public EntProjectSalesOrderResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a blank record to wrap. True goes in the slot that the existing-record overloads
        /// fill with false.
        /// </summary>
        public EntProjectSalesOrderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntProjectSalesOrderResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Every property below copes with a null Entity. Reads return null or empty, and writes
        /// are ignored.
        /// </summary>
        public EntProjectSalesOrderResponseViewModel()
        {
        }

        #endregion //Constructors
        #region Public Properties
        #endregion //Public Properties
        #region Facade Properties

        public string CustCmpName
        {
            // The ternary returns null both when there is no entity and when the stored name is
            // null.
            get { return (Entity == null ? null : Entity.CustCmpName); }
            set
            {
                // With no entity the write is dropped and no PropertyChanged is raised, so
                // listeners get no notice that the value stayed null.
                if (Entity != null)
                {
                    // String comparison is ordinal and case-sensitive. A change of letter case
                    // alone marks the record dirty, and null and empty text count as different
                    // values.
                    if (!object.Equals(Entity.CustCmpName, value))
                    {
                        Entity.CustCmpName = value;
                        // This runs only after Entity already holds the new value, and once per
                        // real change. Setting "A", then "B", then "A" again calls it three times.
                        AddConditionalIsDirty();
                    }
                    // The notice is raised even when the value was equal. Assigning the same name
                    // twice gives two notices but only one call to AddConditionalIsDirty at most.
                    RaisePropertyChanged(() => CustCmpName);
                }
            }
        }

        public string ReqDeliveryLocation
        {
            get { return (Entity == null ? null : Entity.ReqDeliveryLocation); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReqDeliveryLocation, value))
                    {
                        Entity.ReqDeliveryLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReqDeliveryLocation);
                }
            }
        }

        /// <summary>
        /// SloId is a plain pass-through. Its value is stored with no check of format or length.
        /// </summary>
        public string SloId
        {
            get { return (Entity == null ? null : Entity.SloId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SloId, value))
                    {
                        Entity.SloId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SloId);
                }
            }
        }

        /// <summary>
        /// CoyId and CoyName are stored separately. Changing the id neither looks up nor refreshes
        /// the name.
        /// </summary>
        public string CoyId
        {
            get { return (Entity == null ? null : Entity.CoyId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string CoyName
        {
            get { return (Entity == null ? null : Entity.CoyName); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyName);
                }
            }
        }

        /// <summary>
        /// OrderNo and OrderName are likewise independent. An empty string is stored exactly as
        /// given and is not turned into null.
        /// </summary>
        public string OrderNo
        {
            get { return (Entity == null ? null : Entity.OrderNo); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        public string OrderName
        {
            get { return (Entity == null ? null : Entity.OrderName); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderName);
                }
            }
        }

        /// <summary>
        /// StageDescription and StatusDescription are both free text here, and each is stored and
        /// announced on its own.
        /// </summary>
        public string StageDescription
        {
            get { return (Entity == null ? null : Entity.StageDescription); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StageDescription, value))
                    {
                        Entity.StageDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StageDescription);
                }
            }
        }

        /// <summary>
        /// Setting a status text does not touch StageDescription, even when both describe the same
        /// order state.
        /// </summary>
        public string StatusDescription
        {
            get { return (Entity == null ? null : Entity.StatusDescription); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// CurId and BaseCurId are two separate currency ids. Setting one never copies into or
        /// notifies the other, so they may hold the same id or different ones.
        /// </summary>
        public string CurId
        {
            get { return (Entity == null ? null : Entity.CurId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        /// <summary>
        /// No conversion or rate is applied when the base currency id changes; only the text is
        /// stored.
        /// </summary>
        public string BaseCurId
        {
            get { return (Entity == null ? null : Entity.BaseCurId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseCurId, value))
                    {
                        Entity.BaseCurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseCurId);
                }
            }
        }

        /// <summary>
        /// Each project field is written and announced on its own. Setting ProjectId leaves
        /// ProjectCode and ProjectDesc unchanged.
        /// </summary>
        public string ProjectId
        {
            get { return (Entity == null ? null : Entity.ProjectId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectId, value))
                    {
                        Entity.ProjectId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectId);
                }
            }
        }

        public string ProjectCode
        {
            get { return (Entity == null ? null : Entity.ProjectCode); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectCode, value))
                    {
                        Entity.ProjectCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectCode);
                }
            }
        }

        public string ProjectDesc
        {
            get { return (Entity == null ? null : Entity.ProjectDesc); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectDesc, value))
                    {
                        Entity.ProjectDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectDesc);
                }
            }
        }

        /// <summary>
        /// CustCmpName is a separate field, so it is not refreshed when this customer company id
        /// changes.
        /// </summary>
        public string CustCmpId
        {
            get { return (Entity == null ? null : Entity.CustCmpId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustCmpId, value))
                    {
                        Entity.CustCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustCmpId);
                }
            }
        }

        /// <summary>
        /// Free-text customer reference, compared and stored the same way as the other strings,
        /// with no trimming.
        /// </summary>
        public string CustReference
        {
            get { return (Entity == null ? null : Entity.CustReference); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustReference, value))
                    {
                        Entity.CustReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustReference);
                }
            }
        }

        /// <summary>
        /// Feeds CustCoyAndOrder. This setter raises only CustCoyId, so the combined label updates
        /// only when it is read again.
        /// </summary>
        public string CustCoyId
        {
            // Returns null when there is no entity, which counts as blank for any label that
            // checks this value.
            get { return (Entity == null ? null : Entity.CustCoyId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustCoyId, value))
                    {
                        Entity.CustCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustCoyId);
                }
            }
        }

        /// <summary>
        /// Second half of CustCoyAndOrder. It is ignored there while CustCoyId is blank.
        /// </summary>
        public string CustOrderNumber
        {
            get { return (Entity == null ? null : Entity.CustOrderNumber); }
            set
            {
                if (Entity != null)
                {
                    // A value that differs only in letter case, or a swap between null and "",
                    // counts as a change here too.
                    if (!object.Equals(Entity.CustOrderNumber, value))
                    {
                        Entity.CustOrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustOrderNumber);
                }
            }
        }
        #endregion //Facade Properties
    }
}

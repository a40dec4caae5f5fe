/*
 * Wraps a CopySalesOrderRequest so a view can read and edit its fields through properties on the
 * wrapper. Each entity-backed property reads through to Entity. On set, it writes the value back,
 * calls AddConditionalIsDirty only when the stored value actually changes, and then raises a
 * change notification for that property. SourceCoyName is the one property held in a wrapper field
 * rather than on the entity. The constructors either wrap a supplied request or create a new empty
 * one, and pass each path to the base constructor with a different third argument.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    using System;
    using EvraTo.Framework.Common.Model.SalesOrder;
    using Microsoft.Practices.Prism.Commands;
    using System.ComponentModel.DataAnnotations;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;
    using Model;
    using EvraTo.DataServices.Shared;
    using Telerik.Windows.Controls;
    using System.Windows;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using Newtonsoft.Json;
    using Contracts.Custom.Purchasing;

    public partial class CopySalesOrderRequestViewModel : BaseEntityWrapper<CopySalesOrderRequest>
    {

        #region Public properties 
        /// <summary>
        /// All entity-backed properties below follow this pattern. With no Entity, the getter
        /// yields the type's default (null for strings), and the setter is ignored entirely,
        /// raising no notification either.
        /// </summary>
        public string ReqDeliveryLocation
        {
            get { return Entity != null ? Entity.ReqDeliveryLocation : default(string); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // assigning "X" over an existing "X" skips both the write and
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.ReqDeliveryLocation, value))
                    {
                        Entity.ReqDeliveryLocation = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value was unchanged, so a binding that pushes
                    // the same text back is still notified; only the dirty call is suppressed.
                    RaisePropertyChanged(() => this.ReqDeliveryLocation);
                }
            }
        }

        public string SourceCoyId
        {
            get { return Entity != null ? Entity.SourceCoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceCoyId, value))
                    {
                        Entity.SourceCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SourceCoyId);
                }
            }
        }

        public string SourceOrderNo
        {
            get { return Entity != null ? Entity.SourceOrderNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is case-sensitive, so changing only letter case, for
                    // example "so1" to "SO1", counts as a change and reaches
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.SourceOrderNo, value))
                    {
                        Entity.SourceOrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SourceOrderNo);
                }
            }
        }

        public string DestinationCoyId
        {
            get { return Entity != null ? Entity.DestinationCoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DestinationCoyId, value))
                    {
                        Entity.DestinationCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DestinationCoyId);
                }
            }
        }

        public string QuoteName
        {
            get { return Entity != null ? Entity.QuoteName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuoteName, value))
                    {
                        Entity.QuoteName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.QuoteName);
                }
            }
        }

        public string CurId
        {
            get { return Entity != null ? Entity.CurId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurId);
                }
            }
        }

        public string ProjectId
        {
            get { return Entity != null ? Entity.ProjectId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectId, value))
                    {
                        Entity.ProjectId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProjectId);
                }
            }
        }


        public string CustCmpId
        {
            get { return Entity != null ? Entity.CustCmpId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustCmpId, value))
                    {
                        Entity.CustCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustCmpId);
                }
            }
        }

        public string CustReference
        {
            get { return Entity != null ? Entity.CustReference : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Whitespace counts too: replacing "ABC" with "ABC " is treated as a different
                    // value, so it is written to the entity and AddConditionalIsDirty is called.
                    if (!object.Equals(Entity.CustReference, value))
                    {
                        Entity.CustReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustReference);
                }
            }
        }

        public string CustCoyId
        {
            get { return Entity != null ? Entity.CustCoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustCoyId, value))
                    {
                        Entity.CustCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustCoyId);
                }
            }
        }

        public string CustOrderNumber
        {
            get { return Entity != null ? Entity.CustOrderNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustOrderNumber, value))
                    {
                        Entity.CustOrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustOrderNumber);
                }
            }
        }

        public string Note
        {
            get { return Entity != null ? Entity.Note : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Null and empty are distinct here, so clearing a null Note to "" is treated
                    // as a change and calls AddConditionalIsDirty, even though both look blank in
                    // a text box.
                    if (!object.Equals(Entity.Note, value))
                    {
                        Entity.Note = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Note);
                }
            }
        }

        /// <summary>
        /// This is the same pattern for a bool, so with no Entity the getter returns false.
        /// object.Equals compares the boxed values, so setting true over true leaves the dirty
        /// handling untouched but still notifies.
        /// </summary>
        public bool RefetchAfterSave
        {
            get { return Entity != null ? Entity.RefetchAfterSave : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RefetchAfterSave, value))
                    {
                        Entity.RefetchAfterSave = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RefetchAfterSave);
                }
            }
        }
        /// <summary>
        /// The value is held in _sourceCoyName rather than on Entity, so it works even when Entity
        /// is null. This setter never calls AddConditionalIsDirty; any change handling is left to
        /// the base Set helper.
        /// </summary>
        public string SourceCoyName
        {
            get { return _sourceCoyName; }
            set { Set(() => SourceCoyName, ref _sourceCoyName, value); }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Wraps an existing request, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public CopySalesOrderRequestViewModel(CopySalesOrderRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Hands the supplied entity to the base with false as the third argument. This flag and
        /// the origin of the entity are the only differences from the creating constructor further
        /// down.
        /// </summary>
        public CopySalesOrderRequestViewModel(CopySalesOrderRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Creates a wrapper around a new request, again defaulting isStartMarkingDirty to true.
        /// </summary>
        public CopySalesOrderRequestViewModel(INavigationContext context)
            : this(context, true)
        { }
        /// <summary>
        /// Builds a fresh, empty CopySalesOrderRequest and passes true as the third base argument,
        /// so every entity-backed property starts from that object's defaults.
        /// </summary>
        public CopySalesOrderRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CopySalesOrderRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Runs the base parameterless constructor and assigns no entity here. Unless the base
        /// supplies one, every entity-backed getter returns null or false and every entity-backed
        /// setter does nothing; only SourceCoyName still stores values.
        /// </summary>
        public CopySalesOrderRequestViewModel() { }
        #endregion

    }
}

/*
 * Wraps an EntProjectPurchaseOrderResponse so a view can bind to its fields. Every persisted
 * string property reads from Entity, giving null when no entity is wrapped. Its setter writes
 * through only when an entity exists, marks the wrapper dirty only when the stored value really
 * differs, and raises PropertyChanged after every write to an existing entity. PoCurr can only be
 * read, and CompanySDocDetail is kept in its own field rather than on the entity. The constructors
 * all end in the base wrapper, either with a caller-supplied entity or with a newly created empty
 * one, and GetCompanyDetail starts a company lookup without waiting for it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Grid row for an EntProjectPurchaseOrderResponse. Properties read and write through Entity
    /// with the same null and dirty rules as the other row models. It can also load a company's
    /// details on demand into CompanySDocDetail.
    /// </summary>
    public partial class EntProjectPurchaseOrderResponseViewModel : BaseEntityWrapper<EntProjectPurchaseOrderResponse>
    {

        #region persisted properties

        public string CoyId
        {
            get
            {
                // default(string) is null, so a view sees the same value for a missing entity and
                // for an entity whose CoyId is null.
                return this.Entity is not null ? this.Entity.CoyId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    // The static Object.Equals copes with null on either side before it uses
                    // string value equality. Setting "C01" over "C01" is not a change, but setting
                    // "" over null is, so that write marks the wrapper dirty.
                    if (!Object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        // This runs only inside the change branch, so binding the same text back
                        // many times never adds dirty state.
                        this.AddConditionalIsDirty();
                    }
                    // This is outside the change branch, so an unchanged value still notifies.
                    // When Entity is null the whole block is skipped and no notice is raised at
                    // all.
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        /// <summary>
        /// SopCode and SopId further down are separate entity fields. Writing one never updates or
        /// notifies the other.
        /// </summary>
        public string SopCode
        {
            get
            {
                return this.Entity is not null ? this.Entity.SopCode : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.SopCode, value))
                    {
                        this.Entity.SopCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SopCode);
                }
            }
        }

        public string EpoId
        {
            get
            {
                return this.Entity is not null ? this.Entity.EpoId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.EpoId, value))
                    {
                        this.Entity.EpoId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EpoId);
                }
            }
        }

        /// <summary>
        /// AccId follows the same null, compare, dirty and notify steps as CoyId. It has no link to
        /// any other property in this class.
        /// </summary>
        public string AccId
        {
            get
            {
                return this.Entity is not null ? this.Entity.AccId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.AccId, value))
                    {
                        this.Entity.AccId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccId);
                }
            }
        }

        public string OrderNo
        {
            get
            {
                return this.Entity is not null ? this.Entity.OrderNo : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.OrderNo, value))
                    {
                        this.Entity.OrderNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderNo);
                }
            }
        }

        public string OrderName
        {
            get
            {
                return this.Entity is not null ? this.Entity.OrderName : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.OrderName, value))
                    {
                        this.Entity.OrderName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderName);
                }
            }
        }

        public string OrderPriority
        {
            get
            {
                return this.Entity is not null ? this.Entity.OrderPriority : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.OrderPriority, value))
                    {
                        this.Entity.OrderPriority = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderPriority);
                }
            }
        }

        public string CoyName
        {
            get
            {
                return this.Entity is not null ? this.Entity.CoyName : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.CoyName, value))
                    {
                        this.Entity.CoyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyName);
                }
            }
        }

        /// <summary>
        /// CoyCurr can be written, unlike PoCurr near the end of the class. A change here leaves
        /// PoCurr untouched and raises no notice for it.
        /// </summary>
        public string CoyCurr
        {
            get
            {
                return this.Entity is not null ? this.Entity.CoyCurr : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.CoyCurr, value))
                    {
                        this.Entity.CoyCurr = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyCurr);
                }
            }
        }

        /// <summary>
        /// StageId and StageDesc are kept apart. Setting a new StageId does not refresh StageDesc,
        /// so a caller that needs both to match must set each one.
        /// </summary>
        public string StageId
        {
            get
            {
                return this.Entity is not null ? this.Entity.StageId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.StageId, value))
                    {
                        this.Entity.StageId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StageId);
                }
            }
        }

        public string StageDesc
        {
            get
            {
                return this.Entity is not null ? this.Entity.StageDesc : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.StageDesc, value))
                    {
                        this.Entity.StageDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StageDesc);
                }
            }
        }

        /// <summary>
        /// StatusId and StatusDesc work like the stage pair: each setter touches only its own
        /// entity field and raises only its own notice.
        /// </summary>
        public string StatusId
        {
            get
            {
                return this.Entity is not null ? this.Entity.StatusId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        public string StatusDesc
        {
            get
            {
                return this.Entity is not null ? this.Entity.StatusDesc : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.StatusDesc, value))
                    {
                        this.Entity.StatusDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusDesc);
                }
            }
        }

        /// <summary>
        /// PatId and PatName are also independent. Changing the id leaves the old name in place
        /// until PatName is set too.
        /// </summary>
        public string PatId
        {
            get
            {
                return this.Entity is not null ? this.Entity.PatId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.PatId, value))
                    {
                        this.Entity.PatId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PatId);
                }
            }
        }

        public string PatName
        {
            get
            {
                return this.Entity is not null ? this.Entity.PatName : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.PatName, value))
                    {
                        this.Entity.PatName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PatName);
                }
            }
        }

        /// <summary>
        /// CompanyId is a different entity field from CoyId, and CompanyName is different from
        /// CoyName. Writing one member of either pair does not change the other.
        /// </summary>
        public string CompanyId
        {
            get
            {
                return this.Entity is not null ? this.Entity.CompanyId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.CompanyId, value))
                    {
                        this.Entity.CompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompanyId);
                }
            }
        }

        public string CompanyName
        {
            get
            {
                return this.Entity is not null ? this.Entity.CompanyName : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.CompanyName, value))
                    {
                        this.Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompanyName);
                }
            }
        }

        /// <summary>
        /// SopId pairs with SopDesc below in name only. Neither setter writes the other field.
        /// </summary>
        public string SopId
        {
            get
            {
                return this.Entity is not null ? this.Entity.SopId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.SopId, value))
                    {
                        this.Entity.SopId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SopId);
                }
            }
        }

        public string SopDesc
        {
            get
            {
                return this.Entity is not null ? this.Entity.SopDesc : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.SopDesc, value))
                    {
                        this.Entity.SopDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SopDesc);
                }
            }
        }
        /// <summary>
        /// Read-only. There is no setter, so it is never dirty-tracked and raises no change
        /// notification of its own.
        /// </summary>
        public string PoCurr
        {
            get
            {
                // This returns null when no entity is wrapped. Otherwise it returns whatever the
                // entity currently holds, because the wrapper keeps no copy of it.
                return this.Entity is not null ? this.Entity.PoCurr : default(string);
            }
        }
        /// <summary>
        /// MVVM Light Set raises PropertyChanged only when the new reference differs from the
        /// stored one.
        /// </summary>
        public CompanyEntityDetailsViewModel CompanySDocDetail
        {
            get
            {
                // The backing field is separate from Entity, so the detail object stays as it is
                // whatever happens to the wrapped entity.
                return _companySDocDetail;
            }
            set
            {
                // Set assigns the field only when the value differs, so the stored object and the
                // notification stay in step.
                Set(() => CompanySDocDetail, ref _companySDocDetail, value);
            }
        }
        #endregion

        /// <summary>
        /// Calls through the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public EntProjectPurchaseOrderResponseViewModel(EntProjectPurchaseOrderResponse entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// The entity is passed on as given, with false (default(bool)) as the third base argument
        /// and true as the fifth. If a null entity is passed, every getter reads null and every
        /// setter does nothing.
        /// </summary>
        public EntProjectPurchaseOrderResponseViewModel(EntProjectPurchaseOrderResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, default(bool), isStartMarkingDirty, true) { }

        /// <summary>
        /// Same as the overload below, with isStartMarkingDirty fixed to true.
        /// </summary>
        public EntProjectPurchaseOrderResponseViewModel(INavigationContext context) : this(
            context, true) { }
        /// <summary>
        /// The object initializer sets no members, so each field starts at the model's own default.
        /// Unlike the existing-entity overloads, this passes true as the third base argument, and
        /// it also passes true as the fifth.
        /// </summary>
        public EntProjectPurchaseOrderResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new EntProjectPurchaseOrderResponse
            {
            }
            , context
            , true
            , isStartMarkingDirty, true)
        { }
        /// <summary>
        /// Only the base parameterless constructor runs here, so Entity stays whatever that base
        /// leaves it as.
        /// </summary>
        public EntProjectPurchaseOrderResponseViewModel() { }

        /// <summary>
        /// Blank or whitespace ids are ignored and the current detail is kept. Otherwise the load
        /// starts and the command returns at once; the task is not awaited.
        /// </summary>
        private void GetCompanyDetail(string companyId)
        {
            // IsNullOrWhiteSpace turns away null, "" and "   ". Any other id is passed on exactly
            // as given, without trimming, so " C01 " goes on with its spaces. Because the returned
            // task is discarded, an exception it ends with stays on that task and does not surface
            // in this method.
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                // The discard keeps the task running without blocking the UI thread that invoked
                // the command.
                var _ = GetCompanyDetailId(companyId);
            }
        }
    }

}

/*
 * Wraps a VesselCrewProfileDetail entity for data binding. Each string property reads from and
 * writes to Entity, calls AddConditionalIsDirty only when the stored value actually changes, and
 * then raises change notification under its own name. While Entity is null, reads return null and
 * writes are dropped. The invoicing company lookup lives on the view model itself, not on the
 * entity. The constructors that take a navigation context finish by calling OnInitialised, which
 * creates the validations once the base wrapper is set up.
 */
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    public partial class VesselCrewProfileDetailViewModel : BaseEntityWrapper<VesselCrewProfileDetail>
    {

        #region Children
        /// <summary>
        /// Child lookup kept in a backing field and assigned through Set rather than written to
        /// Entity. This setter never calls AddConditionalIsDirty, and nothing here links it to
        /// CmpIdInvoiceCompany or InvoiceCompany.
        /// </summary>
        public CompanyLookupControlViewModel InvoicingCompanyLookup
        {
            get { return _invoicingCompanyLookup; }
            set { Set(() => this.InvoicingCompanyLookup, ref _invoicingCompanyLookup, value); }
        }
        #endregion

        #region Properties
        public string VesselManagementId
        {
            get { return Entity == null ? null : Entity.VesselManagementId; }
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised.
                if (Entity != null)
                {
                    // Equals compares the stored and new strings by value and accepts nulls.
                    // Assigning "A" over "A", or null over null, skips AddConditionalIsDirty but
                    // still reaches RaisePropertyChanged below.
                    if (!Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselManagementId);
                }
            }
        }
        public string VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string VcpId
        {
            get { return Entity == null ? null : Entity.VcpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VcpId, value))
                    {
                        Entity.VcpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VcpId);
                }
            }
        }
        public string VlkIdInvoiceType
        {
            get { return Entity == null ? null : Entity.VlkIdInvoiceType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkIdInvoiceType, value))
                    {
                        Entity.VlkIdInvoiceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VlkIdInvoiceType);
                }
            }
        }
        /// <summary>
        /// Display text stored apart from VlkIdInvoiceType; neither setter updates the other, so
        /// keeping the id and its name in step is left to the caller.
        /// </summary>
        public string InvoiceTypeName
        {
            get { return Entity == null ? null : Entity.InvoiceTypeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceTypeName, value))
                    {
                        Entity.InvoiceTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceTypeName);
                }
            }
        }
        public string CmpIdInvoiceCompany
        {
            get { return Entity == null ? null : Entity.CmpIdInvoiceCompany; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpIdInvoiceCompany, value))
                    {
                        Entity.CmpIdInvoiceCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CmpIdInvoiceCompany);
                }
            }
        }
        /// <summary>
        /// Independent of CmpIdInvoiceCompany in the same way: setting the id leaves this name
        /// unchanged, and the reverse.
        /// </summary>
        public string InvoiceCompany
        {
            get { return Entity == null ? null : Entity.InvoiceCompany; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceCompany, value))
                    {
                        Entity.InvoiceCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceCompany);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public VesselCrewProfileDetailViewModel(VesselCrewProfileDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Passes false as the third base argument, where the new-entity constructor passes true,
        /// and then builds validations.
        /// </summary>
        public VesselCrewProfileDetailViewModel(VesselCrewProfileDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        public VesselCrewProfileDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Wraps a freshly created, empty VesselCrewProfileDetail instead of a supplied one.
        /// </summary>
        public VesselCrewProfileDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCrewProfileDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        /// <summary>
        /// Calls only base(), so OnInitialised and CreateValidations do not run on this path.
        /// </summary>
        public VesselCrewProfileDetailViewModel()
            : base()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// OnInitialised.
        /// </summary>
        private void OnInitialised()
        {
            // Runs in the constructor bodies, after the base constructor has received the entity
            // and context.
            this.CreateValidations();
        }

            #region HOBDayOfMonth
            #endregion

        #endregion
    }
}

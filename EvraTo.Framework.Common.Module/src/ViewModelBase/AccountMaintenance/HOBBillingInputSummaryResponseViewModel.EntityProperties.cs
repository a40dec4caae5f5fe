/*
 * Holds the text fields of the per-customer summary row: the customer ids, the vessel id and name,
 * the invoiced company and the customer type. Each property passes straight through to the Entity
 * held by the base class, storing and notifying under the same rules as the billing-line wrapper.
 * The constructors either wrap a given entity or create an empty one.
 */
using Sdcontracts;
using System;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.MetaFields;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance 
{
    /// <summary>
    /// Wraps one per-customer billing summary row. The sums and the count are stored values set
    /// from outside. Nothing here adds up detail lines or keeps LineCount in step with them.
    /// </summary>
    public partial class HOBBillingInputSummaryResponseViewModel: BaseEntityWrapper<HOBBillingInputSummaryResponse> {

        /// <summary>
        /// CustomerCmpId and CustomerCoyId are separate fields with separate setters, so setting
        /// one leaves the other as it was.
        /// </summary>
        public string CustomerCmpId
        {
            // Reading before an Entity exists gives null rather than throwing, so the row can be
            // bound before it is filled.
            get { return (Entity != null) ? Entity.CustomerCmpId : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.CustomerCmpId, value)) {
                            Entity.CustomerCmpId = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => CustomerCmpId);
                    }
            }
        }

        public string CustomerCoyId
        {
            get { return (Entity != null) ? Entity.CustomerCoyId : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.CustomerCoyId, value)) {
                            Entity.CustomerCoyId = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => CustomerCoyId);
                    }
            }
        }

        /// <summary>
        /// VesselId and VesselName are independent in the same way: assigning a new id keeps the
        /// old name until VesselName is set as well.
        /// </summary>
        public string VesselId
        {
            get { return (Entity != null) ? Entity.VesselId : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.VesselId, value)) {
                            Entity.VesselId = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => VesselId);
                    }
            }
        }

        /// <summary>
        /// This display text is held as given, and nothing ties it to either customer id.
        /// </summary>
        public string InvoicedCompany
        {
            get { return (Entity != null) ? Entity.InvoicedCompany : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.InvoicedCompany, value)) {
                            Entity.InvoicedCompany = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => InvoicedCompany);
                    }
            }
        }

        public string VesselName
        {
            get { return (Entity != null) ? Entity.VesselName : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.VesselName, value)) {
                            Entity.VesselName = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => VesselName);
                    }
            }
        }

        /// <summary>
        /// Any string is accepted, including null and empty, and no check against a list of known
        /// types happens here.
        /// </summary>
        public string CustomerType
        {
            get { return (Entity != null) ? Entity.CustomerType : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.CustomerType, value)) {
                            Entity.CustomerType = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => CustomerType);
                    }
            }
        }
        /// <summary>
        /// Wraps the given entity with isStartMarkingDirty defaulted to true.
        /// </summary>
        public HOBBillingInputSummaryResponseViewModel(HOBBillingInputSummaryResponse entity, INavigationContext context) : this(entity, context,true) {
        }
        /// <summary>
        /// isStartMarkingDirty goes straight through as the fourth base argument, and the fifth
        /// argument is true in every constructor of this class.
        /// </summary>
        public HOBBillingInputSummaryResponseViewModel(HOBBillingInputSummaryResponse entity, INavigationContext context,bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        

        /// <summary>
        /// Defaults isStartMarkingDirty to true and chains to the constructor that builds a new
        /// empty entity, so the setters take effect straight away.
        /// </summary>
        public HOBBillingInputSummaryResponseViewModel(INavigationContext context) : this(context,true) {
        }

        /// <summary>
        /// Wraps a new empty HOBBillingInputSummaryResponse, passing true as the third base
        /// argument where the entity constructors pass false.
        /// </summary>
        public HOBBillingInputSummaryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new HOBBillingInputSummaryResponse(),  context, true, isStartMarkingDirty, true) {
        }
        /// <summary>
        /// Leaves Entity to the base class. While it is null, getters return null and setters do
        /// nothing.
        /// </summary>
        public HOBBillingInputSummaryResponseViewModel() {
        }
    }
}

/*
 * Backs a request to transfer a vessel's management office. Two string properties, VesselId and
 * VesselManagementId, write through to the wrapped entity and mark the wrapper dirty when they
 * change. The procurement and management dates and the three service and fleet lists live only on
 * the view model and go through Set instead. The constructors choose between wrapping a supplied
 * request and creating an empty one, and the save message is overridden with a fixed text.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TransferManagementOfficeServiceRequestViewModel : BaseEntityWrapper<TransferManagementOfficeServiceRequest>
    {
        #region properties
        /// <summary>
        /// This returns null and ignores assignments while no entity is wrapped. Otherwise a
        /// differing value is stored on Entity and marks the wrapper dirty, and a notification
        /// follows on every assignment.
        /// </summary>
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
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselManagementId
        {
            get
            {
                return Entity?.VesselManagementId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementId);
                }
            }
        }


        #endregion properties

        #region constructor
        /// <summary>
        /// Supplying a request passes false as the base's third argument; the context-only
        /// overloads below pass true along with a new request.
        /// </summary>
        public TransferManagementOfficeServiceRequestViewModel(
            TransferManagementOfficeServiceRequest entity,
            INavigationContext context) : this(
            entity,
            context,
            true)
        {
        }

        public TransferManagementOfficeServiceRequestViewModel(
            TransferManagementOfficeServiceRequest entity,
            INavigationContext context,
            bool isStartMarkingDirty) : base(
                entity,
                context,
                false,
                isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true, then chains to the overload that builds the empty
        /// request.
        /// </summary>
        public TransferManagementOfficeServiceRequestViewModel(
            INavigationContext context) : this(
                context,
                true)
        {
        }

        public TransferManagementOfficeServiceRequestViewModel(
            INavigationContext context,
            bool isStartMarkingDirty) : base(new TransferManagementOfficeServiceRequest(), context, true, isStartMarkingDirty)
        {
        }

        public TransferManagementOfficeServiceRequestViewModel() : base()
        {
        }
        #endregion constructor

        /// <summary>
        /// Unlike VesselId, this and the other dates are stored in the view model's own fields, so
        /// assigning them neither touches Entity nor calls AddConditionalIsDirty.
        /// </summary>
        public DateTime? ProcurementStartDate
        {
            get
            {
                return _procurementStartDate;
            }
            set
            {
                // The lambda names the property for the notification, and the ref lets Set write
                // the backing field.
                Set(() => ProcurementStartDate, ref _procurementStartDate, value);
            }
        }

        public DateTime? ProcurementEndDate
        {
            get
            {
                return _procurementEndDate;
            }
            set
            {
                Set(() => ProcurementEndDate, ref _procurementEndDate, value);
            }
        }

        public DateTime? EstimatedManagementStartDate
        {
            get
            {
                return _estimatedManagementStartDate;
            }
            set
            {
                Set(() => EstimatedManagementStartDate, ref _estimatedManagementStartDate, value);
            }
        }

        public DateTime? EstimatedManagementEndDate
        {
            get
            {
                return _estimatedManagementEndDate;
            }
            set
            {
                Set(() => EstimatedManagementEndDate, ref _estimatedManagementEndDate, value);
            }
        }

        /// <summary>
        /// ManagementStartDate and ManagementEndDate are separate from the estimated pair above;
        /// nothing here keeps start before end or copies the estimates across.
        /// </summary>
        public DateTime? ManagementStartDate
        {
            get
            {
                return _managementStartDate;
            }
            set
            {
                Set(() => ManagementStartDate, ref _managementStartDate, value);
            }
        }

        public DateTime? ManagementEndDate
        {
            get
            {
                return _managementEndDate;
            }
            set
            {
                Set(() => ManagementEndDate, ref _managementEndDate, value);
            }
        }

        /// <summary>
        /// Only replacing the whole list goes through Set. Adding or removing items in the existing
        /// List raises nothing, since List&lt;T&gt; has no change notifications.
        /// </summary>
        public List<VesselManagementOfficeServiceViewModel> OfficeServicesList
        {
            get
            {
                return _officeServicesList;
            }
            set
            {
                Set(() => OfficeServicesList, ref _officeServicesList, value);
            }
        }

        public List<VesselManagementResponsibilityServiceViewModel> ResponsibilityServicesList
        {
            get
            {
                return _responsibilityServicesList;
            }
            set
            {
                Set(() => ResponsibilityServicesList, ref _responsibilityServicesList, value);
            }
        }
        /// <summary>
        /// This has the same replace-only behaviour as the two service lists above.
        /// </summary>
        public List<VesselManageFleetDetailViewModel> FleetDetailsList
        {
            get
            {
                return _fleetDetailsList;
            }
            set
            {
                Set(() => FleetDetailsList, ref _fleetDetailsList, value);
            }
        }

        #region methods
        #endregion methods

        #region messages

        /// <summary>
        ///     This provides a method to provide custom saved message
        /// </summary>
        protected override string GetSuccessSaveMessage(TransferManagementOfficeServiceRequest entity)
        {
            // The entity argument is ignored, so every successful save reports the same text
            // regardless of which vessel was transferred.
            return "Office Transfered Successfully";
        }

        #endregion messages
        #region clean up


        #endregion clean up
    }
}

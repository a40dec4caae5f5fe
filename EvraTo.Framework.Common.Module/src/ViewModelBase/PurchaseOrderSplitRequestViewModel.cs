/*
 * Wraps a PurchaseOrderSplitRequest entity so a view can bind to it. Two properties read and write
 * the entity directly. Two more properties hold objects that belong only to the view model: the
 * details of the split order and the preview of the order being split. Cleanup releases both of
 * these before the base class does its own cleanup.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PurchaseOrderSplitRequestViewModel : BaseEntityWrapper<PurchaseOrderSplitRequest>
    {
        #region Fields

        private int _totalOrderLines;
        private int _selectedOrderLines;
        private int _zeroValueOrderLinesSelected;
        private bool _isSelectedOrderLinesForSplit;
        private OrderDetails _splitOrderDetails;
        private string _projectDescription;
        private OrderPreviewViewModel _parentOrder;

        #endregion

        public string PurchaseOrderIdentifier
        {
            get => Entity?.PurchaseOrderIdentifier;
            // Does nothing, not even raise a notification, while there is no entity. The dirty
            // flag is set only when the value really changes, but PropertyChanged is raised even
            // when an equal value is assigned.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchaseOrderIdentifier, value))
                    {
                        Entity.PurchaseOrderIdentifier = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchaseOrderIdentifier);
                }
            }
        }

        public string ProjectId
        {
            get => Entity?.ProjectId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectId, value))
                    {
                        Entity.ProjectId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectId);
                }
            }
        }

        /// <summary>
        /// Only ParentOrder gets a cascading Cleanup call. SplitOrderDetails is simply dropped,
        /// because it is plain data.
        /// </summary>
        public override void Cleanup()
        {
            if (SplitOrderDetails != null)
            {
                SplitOrderDetails = null;
            }

            if (ParentOrder != null)
            {
                // The preview is cleaned up before the reference is dropped, so its own resources
                // are released while it can still be reached.
                ParentOrder.Cleanup();
                ParentOrder = null;
            }

            base.Cleanup();
        }

        public OrderDetails SplitOrderDetails
        {
            get { return _splitOrderDetails; }
            set
            {
                _splitOrderDetails = value;
                RaisePropertyChanged(() => SplitOrderDetails);
            }
        }

        public OrderPreviewViewModel ParentOrder
        {
            get { return _parentOrder; }
            set
            {
                _parentOrder = value;
                RaisePropertyChanged(() => ParentOrder);
            }
        }
    }
}

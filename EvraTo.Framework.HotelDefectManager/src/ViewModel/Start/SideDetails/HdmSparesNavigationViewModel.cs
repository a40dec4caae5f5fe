/*
 * Navigation entry titled "Required Spares" that lists the spares a hotel work order needs. The
 * framework calls Refresh with a dictionary, and its "WorkOrderRequest" entry supplies the work
 * order detail. GetRequiredSpares copies that detail's RequiredSpares into a new bindable
 * collection, or sets an empty one when there are none. In design mode two sample rows are shown.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Resource.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Model.VesselHDM;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails
{
    public class HdmSparesNavigationViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {

        private SpecialisedObservableCollection<HDMWorkOrderMappedSpares> _requiredSparesDetailList;
        public SpecialisedObservableCollection<HDMWorkOrderMappedSpares> RequiredSparesDetailList { get { return _requiredSparesDetailList; } set { Set(() => RequiredSparesDetailList, ref _requiredSparesDetailList, value); } }
           
       
         
        /// <summary>
        /// The same text is passed for both title arguments and no icon is given. Sample rows are
        /// added only when IsInDesignMode is true.
        /// </summary>
        public HdmSparesNavigationViewModel() : base("Required Spares","Required Spares",
            (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {               
                RequiredSparesDetailList = new SpecialisedObservableCollection<HDMWorkOrderMappedSpares>();
                RequiredSparesDetailList.Add(new HDMWorkOrderMappedSpares()
                {
                    PartId= "OMKN00000212",
                    PartName="SEALING RING -049",
                    MakerReferenceNo="Maker Ref 56",
                    DrawingPosition="45 82 56",
                    QuantityNeeded=5,
                    ROB=8
                });
                RequiredSparesDetailList.Add(new HDMWorkOrderMappedSpares()
                {
                    PartId = "OMKN00000211",
                    PartName = "SEALING RING -037",
                    MakerReferenceNo = "Maker Ref 56",
                    DrawingPosition = "45 82 57",
                    QuantityNeeded = 2,
                    ROB = 2
                });
            }           
        }

        #region Overrides
        /// <summary>
        /// A parameter that is not a string-to-object dictionary is ignored, and the current list
        /// stays. If the key is missing, the indexer throws KeyNotFoundException. A value of
        /// another type becomes null and yields an empty list.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var paramater = parameter as Dictionary<string, object>;

            if (paramater != null)
            {
                HotelDefectWorkOrderDetail workOrderDetails = paramater["WorkOrderRequest"] as HotelDefectWorkOrderDetail;
                GetRequiredSpares(workOrderDetails);
            }
        }      

        #endregion

        #region Private methods
        /// <summary>
        /// Each call replaces the whole collection rather than editing it, and the previous
        /// collection is not cleaned up here. The busy state wraps only the synchronous copy of the
        /// list.
        /// </summary>
        private void GetRequiredSpares(HotelDefectWorkOrderDetail workOrderDetails)
        {
            if (workOrderDetails != null && workOrderDetails.RequiredSpares != null && workOrderDetails.RequiredSpares.Any())
            {
                AddIsBusy();
                RequiredSparesDetailList = new SpecialisedObservableCollection<HDMWorkOrderMappedSpares>(workOrderDetails.RequiredSpares);
                RemoveIsBusy();
            }

            else
            {
                RequiredSparesDetailList = new SpecialisedObservableCollection<HDMWorkOrderMappedSpares>();
            }

        }

        #endregion

        #region Clean Up

        /// <summary>
        /// The items are cleaned up before the collection itself, and then the property is set to
        /// null, which raises a change notification before base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (RequiredSparesDetailList != null)
            {
                RequiredSparesDetailList.CleanupItems();
                RequiredSparesDetailList.Cleanup();
                RequiredSparesDetailList = null;
            }                 
                base.Cleanup();          
        }

        #endregion

    }
}

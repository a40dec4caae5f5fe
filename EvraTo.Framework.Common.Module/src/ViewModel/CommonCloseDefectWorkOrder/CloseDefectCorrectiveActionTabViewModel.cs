/*
 * Backs a tab that lists the corrective actions recorded against one defect work order on one
 * vessel. The constructor only stores the two ids, and nothing loads until Refresh runs. Refresh
 * builds a request from the vessel id, the defect source type and the work order id, wraps it in a
 * new detail collection, publishes that collection through the bound property and then asks it to
 * load. Cleanup releases the collection before handing over to the base tab.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCloseDefectWorkOrder
{
    public partial class CloseDefectCorrectiveActionTabViewModel : EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel
    {
        #region Field Declaration
        /// <summary>
        /// Set only by the runtime constructor and read only by Refresh to build each request; the
        /// design-time constructor leaves them null.
        /// </summary>
        private string _vesselId;
        private string _defectWorkOrderId;
        private MarineCorrectiveActionDetailCollection _marineCorrectiveActionDetails;
        #endregion

        #region Constructor
        /// <summary>
        /// Designer constructor that uses a design navigation context and sets neither id.
        /// </summary>
        public CloseDefectCorrectiveActionTabViewModel() : base(NavigationContext.DesignContext(), "CORRECTIVE ACTION", true, false)
        {
            if (this.IsInDesignMode)
            {
                //// Code runs in Blend --> create design time data.
            }
        }

        public CloseDefectCorrectiveActionTabViewModel(INavigationContext navigationContext, string vesselId, string defectWorkOrderId) : base(navigationContext, "CORRECTIVE ACTION", true, false)
        {
            _vesselId = vesselId;
            _defectWorkOrderId = defectWorkOrderId;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the corrective action details of the defect.
        /// </summary>
        /// <param name="parameter">input parameter</param>
        public override void Refresh(object parameter)
        {
            // Each call replaces the collection with a new one, so the property setter tells
            // bindings about the change; the source type limits the lookup to defect-sourced
            // corrective actions.
            MarineCorrectiveActionDetails = new MarineCorrectiveActionDetailCollection(this.NavigationContext, new MarineCorrectiveActionDetailRequest() { VesId = _vesselId, VlkIdSourceType = EnumsHelper.GetKeyValue(CorrectiveActionSource.Defect), SourceId = _defectWorkOrderId});
            // Loading starts after assignment, so the view is already bound to the collection it
            // fills.
            MarineCorrectiveActionDetails.Refresh();
        }

        /// <summary>
        /// resource cleanup for class
        /// </summary>
        public override void Cleanup()
        {
            // The null check keeps Cleanup harmless before Refresh has run or when called twice,
            // because the field is cleared after use.
            if (_marineCorrectiveActionDetails != null)
            {
                _marineCorrectiveActionDetails.Cleanup();
                _marineCorrectiveActionDetails = null;
            }
            base.Cleanup();
        }
        #endregion

        public MarineCorrectiveActionDetailCollection MarineCorrectiveActionDetails
        {
            get { return _marineCorrectiveActionDetails; }
            set
            {
                _marineCorrectiveActionDetails = value;
                RaisePropertyChanged(() => MarineCorrectiveActionDetails);
            }
        }
    }
}

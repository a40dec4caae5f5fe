/*
 * Hosts one requisition expander for the links tab of a defect being added or edited. The
 * constructor stores the vessel and the work order, then creates the expander once with those
 * values and a callback. Through that callback, changes go to the owner's ExternalChange unless
 * the tab is in view mode. Before saving, SetSaveData writes the work order id onto each
 * requisition row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect.Links;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    /// <summary>
    /// Links tab of the add/edit defect page: the requisitions linked to the defect, in one
    /// expander over the shared work order.
    /// </summary>
    public class AddEditHotelDefectLinksTabViewModel : TabItemViewModel
    {
        #region Fields

        /// <summary>
        /// The owner's change callback. The constructor sets it and Cleanup clears it.
        /// </summary>
        public Action ExternalChange;
        private HotelDefectWorkOrderViewModel _sharedObject;
        private string _vesselId;
        private string _vesselName;
        private bool _isViewMode;
        /// <summary>
        /// Built once: the null check in InitialiseExpanders stops a second call from replacing it.
        /// </summary>
        private HDMRequisitionExpanderViewModel _requisitionExpander;

        #endregion

        #region Properties

        public HDMRequisitionExpanderViewModel RequisitionExpander
        {
            get => _requisitionExpander;
            set => Set(() => RequisitionExpander, ref _requisitionExpander, value);
        }

        public bool IsViewMode
        {
            get => _isViewMode;
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }

        #endregion

        #region Constructor

        public AddEditHotelDefectLinksTabViewModel(INavigationContext context, HotelDefectWorkOrderViewModel sharedObject, string vesselId,
            bool isViewMode, string vesselName, Action externalChange)
            : base(context, "LINKS", true, false)
        {
            _sharedObject = sharedObject;
            _vesselId = vesselId;
            _isViewMode = isViewMode;
            _vesselName = vesselName;
            ExternalChange = externalChange;
            // This runs last, because the expander's inputs are read from the fields set above.
            InitialiseExpanders();
        }

        #endregion

        #region Methods

        private void InitialiseExpanders()
        {
            if (_requisitionExpander == null)
            {
                // Inputs reach the expander under these string keys. RaiseExternalChanges is
                // passed as ActionToBePerformed, so whenever the expander invokes it,
                // ExternalChange runs unless the tab is in view mode.
                var navParam = new Dictionary<string, object>
                {
                    { "VesselId", _vesselId },
                    { "VesselName", _vesselName },
                    { "SharedObject", _sharedObject },
                    { "ActionToBePerformed", new Action(RaiseExternalChanges) }
                };
                RequisitionExpander = new HDMRequisitionExpanderViewModel(NavigationContext, navParam);
                // The expander is refreshed once here, and nothing in this class refreshes it
                // again.
                RequisitionExpander.Refresh();
            }
        }

        /// <summary>
        /// Called before the work order is saved: ties every linked requisition row (not the add
        /// button row) to the shared work order, so the links are kept under it.
        /// </summary>
        public void SetSaveData()
        {
            if (_requisitionExpander == null || _requisitionExpander.Orders == null || _sharedObject == null)
            {
                return;
            }

            // Each row receives the HdwId that the work order holds at the time of this call. A
            // later change to HdwId is not copied to the rows.
            foreach (var order in _requisitionExpander.Orders.Where(x => !x.IsAddButton))
            {
                order.HDwoId = _sharedObject.HdwId;
            }
        }

        private void RaiseExternalChanges()
        {
            // IsViewMode is read at every change, so switching it later affects each following
            // change.
            if (ExternalChange != null && !IsViewMode)
            {
                ExternalChange();
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            ExternalChange = null;
            // The expander is cleaned up before the work order reference is released and base
            // cleanup runs.
            if (_requisitionExpander != null)
            {
                _requisitionExpander.Cleanup();
                _requisitionExpander = null;
            }

            _sharedObject = null;
            base.Cleanup();
        }

        #endregion
    }
}

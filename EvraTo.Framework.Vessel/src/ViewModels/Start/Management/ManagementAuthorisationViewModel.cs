/*
 * Authorisation tab that exposes a VesselManagementAddEditViewModel and its office limit for
 * binding, and notifies its owner whenever any property of that detail changes. The main
 * constructor stores the owner's callback and subscribes to the detail's PropertyChanged, and
 * every change there invokes the callback. Setting OfficeLimit writes the new value through to the
 * detail's WelnerenAuthOfficeLimit. Cleanup removes the subscription before releasing the detail.
 */
using CefSharp.DevTools.CacheStorage;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Resource.Localization.LocalizationResources;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    /// <summary>
    /// View model class for Vessel Management Authorisation
    /// </summary>
    public class ManagementAuthorisationViewModel : TabItemViewModel<VesselManagementAddEditViewModel>
    {
        #region Fields
        /// <summary>
        /// Owner's callback, invoked on each detail property change; it is null after Cleanup or
        /// when the constructor received null.
        /// </summary>
        private Action _raise;
        private decimal? _officeLimit;
        private VesselManagementAddEditViewModel _vesselManagementDetail;

        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the Office Limit Value
        /// </summary>
        public decimal? OfficeLimit
        {
            get { return _officeLimit; }
            set
            {
                // Set returns true only when the value actually differs, so the write-through
                // happens once per real change; VesselManagementDetail must be non-null at that
                // point.
                if (Set(() => OfficeLimit, ref _officeLimit, value))
                {
                    VesselManagementDetail.WelnerenAuthOfficeLimit = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Vessel Management Details
        /// </summary>
        public VesselManagementAddEditViewModel VesselManagementDetail
        {
            get { return _vesselManagementDetail; }
            set { Set(() => VesselManagementDetail, ref _vesselManagementDetail, value); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementAuthorisationViewModel" /> class.
        /// </summary>
        public ManagementAuthorisationViewModel(
            INavigationContext context,
            VesselManagementAddEditViewModel managementDetails,
            Action raiseCommandChange
            ) : base(context, "AUTHORISATION", true, false)
        {
            _raise = raiseCommandChange;
            // Assigned before subscribing so the handler attaches to the same instance that
            // Cleanup later detaches from.
            VesselManagementDetail = managementDetails;
            VesselManagementDetail.PropertyChanged += VesselManagementDetail_PropertyChanged;
        }
        #endregion
        /// <summary>
        /// Designer-only constructor: outside design mode it leaves VesselManagementDetail null,
        /// and it never attaches the PropertyChanged handler or a callback.
        /// </summary>
        public ManagementAuthorisationViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "AUTHORISATION", false)
        {
            // Sample authorisation values shown only in the designer preview.
            int vLimit = 1000;
            int oLimit = 10000;
            int lCrew = 15000;
            int lInspectors = 20000;
            int lOffice = 25000;
            if (IsInDesignMode)
            {
                VesselManagementDetail = new VesselManagementAddEditViewModel(
             new EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail
             {
                 WelnerenAuthVesselLimit = vLimit,
                 WelnerenAuthOfficeLimit = oLimit,
                 WelnerenAuthLevel1 = lCrew,
                 WelnerenAuthLevel2 = lInspectors,
                 WelnerenAuthLevel3 = lOffice,
             }, NavigationContext, null);
            }

        }

        #region Events

        /// <summary>
        /// Forwards every detail property change to the owner's callback without looking at which
        /// property changed.
        /// </summary>
        private void VesselManagementDetail_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (_raise != null) _raise();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Detaches the handler before cleaning up the detail, so later changes on it no longer
        /// reach the callback; both references are then dropped before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselManagementDetail != null)
            {
                VesselManagementDetail.PropertyChanged -= VesselManagementDetail_PropertyChanged;
                VesselManagementDetail.Cleanup();
                VesselManagementDetail = null;
            }

            if (_raise != null) _raise = null;
            base.Cleanup();
        }
        #endregion
    }
}

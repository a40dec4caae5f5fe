using GalaSoft.MvvmLight;
using System.Collections.Generic;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// Sales Invoice List Column Visibility.
    /// </summary>
    public class SalesInvoiceListColumnVisibility : ObservableObject
    {
        #region Fields.

        private bool _isIssueDateVisibile;
        private bool _isManagementTypeVisible;
        private bool _isOwnerVisible;
        private bool _isResponsibleOfficeVisible;
        private bool _isVesselVisible;

        #endregion

        #region Properties.

        /// <summary>
        /// Gets or sets a value indicating whether is issue date visible.
        /// </summary>
        public bool IsIssueDateVisibile
        {
            get { return _isIssueDateVisibile; }
            set { this.Set(() => IsIssueDateVisibile, ref _isIssueDateVisibile, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is management type visible.
        /// </summary>
        public bool IsManagementTypeVisible
        {
            get { return _isManagementTypeVisible; }
            set { this.Set(() => IsManagementTypeVisible, ref _isManagementTypeVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is owner visible.
        /// </summary>
        public bool IsOwnerVisible
        {
            get { return _isOwnerVisible; }
            set { this.Set(() => IsOwnerVisible, ref _isOwnerVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is responsible office visible.
        /// </summary>
        public bool IsResponsibleOfficeVisible
        {
            get { return _isResponsibleOfficeVisible; }
            set { this.Set(() => IsResponsibleOfficeVisible, ref _isResponsibleOfficeVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is vessel visible.
        /// </summary>
        public bool IsVesselVisible
        {
            get { return _isVesselVisible; }
            set { this.Set(() => IsVesselVisible, ref _isVesselVisible, value); }
        }

        #endregion
    }
}

/*
 * Shows the general details of a spare being duplicated, reading everything from a
 * VesselInventoryViewModel handed in by the parent screen. The constructor stores that object and
 * the unit text, then SetDetails derives the display values: the alternative part number list, a
 * barcode string, and certificate and dangerous-goods text that fall back to "No". SetDetails ends
 * by starting the image load without awaiting it, so the tab is shown before the image arrives.
 * Cleanup releases the alternative part list and drops the image before the base cleanup runs.
 */
using EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare;
using System.Threading.Tasks;
using System.Windows.Media;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class DuplicateSpareGeneralTabViewModel : TabItemViewModel
    {
        #region Properties
        /// <summary>
        /// Stays null until GetSpareImage finishes, and remains null when the spare has no VivId,
        /// is not flagged as having an image, or the load is cancelled.
        /// </summary>
        private ImageSource _spareImageSource;
        public ImageSource SpareImageSource
        {
            get => _spareImageSource;
            set => Set(ref _spareImageSource, value);
        }
        private CommonAlternativePartCollectionViewModel _alternativePartNumberList;
        public CommonAlternativePartCollectionViewModel AlternativePartNumberList
        {
            get => _alternativePartNumberList;
            set => Set(() => AlternativePartNumberList, ref _alternativePartNumberList, value);
        }
        /// <summary>
        /// DuplicateSpareViewModel passes this same instance to the stock and mapped-components
        /// tabs, so all three tabs read one spare.
        /// </summary>
        private VesselInventoryViewModel _sharedObject;
        public VesselInventoryViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }
        /// <summary>
        /// Built in SetDetails as "SP-" plus VivId, so VivId "123" gives "SP-123"; left null when
        /// VivId is blank.
        /// </summary>
        private string _barcodeText;
        public string BarcodeText
        {
            get => _barcodeText;
            set => Set(() => BarcodeText, ref _barcodeText, value);
        }
        private string _certificateName;
        public string CertificateName
        {
            get => _certificateName;
            set => Set(() => CertificateName, ref _certificateName, value);
        }
        private string _dangerousGoods;
        public string DangerousGoods
        {
            get => _dangerousGoods;
            set => Set(() => DangerousGoods, ref _dangerousGoods, value);
        }
        /// <summary>
        /// Unit description resolved by the parent screen; it can be null when no unit matched.
        /// </summary>
        private string _selectedUnit;
        public string SelectedUnit
        {
            get => _selectedUnit;
            set => Set(() => SelectedUnit, ref _selectedUnit, value);
        }
        #endregion

        #region Constructor
        public DuplicateSpareGeneralTabViewModel(INavigationContext context, VesselInventoryViewModel sharedObject, string selectedUnit) : base(context, "GENERAL DETAILS", true, true)
        {
            // SharedObject must be set before SetDetails, which dereferences it and its Entity, so
            // a null object or entity throws here.
            SharedObject = sharedObject;
            SelectedUnit = selectedUnit;
            SetDetails();
        }
        /// <summary>
        /// Design-time constructor: sample values are filled only in design mode, so at run time
        /// every property stays null.
        /// </summary>
        public DuplicateSpareGeneralTabViewModel() : base(NavigationContext.DesignContext(), "GENERAL DETAILS", true, true)
        {
            if (IsInDesignMode)
            {
                SharedObject = new VesselInventoryViewModel(new VesselInventory(), NavigationContext);
                SharedObject.IsCritical = true;
                SelectedUnit = "PCS";
                BarcodeText = "SP-12345673";
                AlternativePartNumberList = new CommonAlternativePartCollectionViewModel();
            }
        }
        #endregion

        #region Helper
        void SetDetails()
        {
            // Built even when VivId is blank; only the barcode depends on VivId being present.
            AlternativePartNumberList = new CommonAlternativePartCollectionViewModel(NavigationContext, SharedObject.Entity.AlternativePartNumberDetails, SharedObject.VivId);
            if (!string.IsNullOrWhiteSpace(SharedObject.VivId))
            {
                BarcodeText = "SP-" + SharedObject.VivId;
            }
            if (!string.IsNullOrWhiteSpace(SharedObject.CertificateName))
            {
                CertificateName = SharedObject.CertificateName;
            }
            else
            {
                // Blank or whitespace certificate names show as "No"; the dangerous-goods text
                // below follows the same rule.
                CertificateName = "No";
            }
            if (!string.IsNullOrWhiteSpace(SharedObject.DangerousGoods))
            {
                DangerousGoods = SharedObject.DangerousGoods;
            }
            else
            {
                DangerousGoods = "No";
            }
            // The task is discarded, so SetDetails and the constructor return before the image is
            // fetched.
            _ = GetSpareImage();
        }
        private async Task GetSpareImage()
        {
            if (!string.IsNullOrWhiteSpace(SharedObject.VivId) && SharedObject.IsSpareImageAvailable)
            {
                // Drops the earlier token and creates the one this load runs under.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // A cancelled load is caught and ignored below, leaving SpareImageSource
                    // unchanged.
                    SpareImageSource = await VMService.DataService.DocumentService.GetSparePartImage(SharedObject.VivId, cancelToken);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    // Busy is removed after a completed, cancelled or failed load.
                    RemoveIsBusy();
                }
            }
        }
        #endregion

        #region Protected Method
        /// <summary>
        /// Adds nothing beyond the base refresh; the details are set once in the constructor.
        /// </summary>
        public override void Refresh(object parameter)
        {
            base.Refresh(parameter);
        }
        #endregion

        #region cleanup
        /// <summary>
        /// Child items are cleaned and the list emptied before the list itself is cleaned and
        /// released.
        /// </summary>
        public override void Cleanup()
        {
            if (AlternativePartNumberList != null)
            {
                AlternativePartNumberList.CleanupItems();
                AlternativePartNumberList.Clear();
                AlternativePartNumberList.Cleanup();
                AlternativePartNumberList = null;
            }
            if (SpareImageSource != null)
            {
                SpareImageSource = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

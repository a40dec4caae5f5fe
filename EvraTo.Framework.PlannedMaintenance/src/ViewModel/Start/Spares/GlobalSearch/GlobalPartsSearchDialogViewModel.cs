/*
 * Hosts a global spare-parts search that is filtered by vessel, part name and maker reference
 * number. Refresh copies these values from a PMSNavigationParameter. The first Refresh then
 * creates a GlobalSparesScrollCollection with them, which supplies the results. The side panel
 * starts open, and Cleanup disposes the collection before the base cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.GlobalSearch
{
    public class GlobalPartsSearchDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        string _vesselId;
        string _parentId;
        string _partName;
        string _makerRefNo;
        /// <summary>
        /// The side panel starts open.
        /// </summary>
        bool _isSidePanelOpen = true;
        GlobalSparesScrollCollection _parts;
        #endregion

        #region Public Variables
        public bool IsSidePanelOpen
        {
            get { return _isSidePanelOpen; }
            set { Set(() => IsSidePanelOpen, ref _isSidePanelOpen, value); }
        }
        public GlobalSparesScrollCollection Parts
        {
            get { return _parts; }
            set { Set(() => Parts, ref _parts, value); }
        }
        #endregion        
        public GlobalPartsSearchDialogViewModel()
            : base("Global Parts Search", "Global Parts Search")
        {
            if (IsInDesignMode)
            {
                Parts = new GlobalSparesScrollCollection();
            }
        }
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);            
            InitialiseParts();
        }
        /// <summary>
        /// Reloads the existing collection with its current filters and does nothing before the
        /// collection exists.
        /// </summary>
        private void RefreshParts()
        {
            if (_parts != null)
            {
                _parts.Refresh();
            }
        }
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the filter fields unchanged, which means null on a
            // first Refresh.
            if (parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter parameters = parameter as PMSNavigationParameter;
                if (parameters != null)
                {
                    _vesselId = parameters.VesselId;
                    _parentId = parameters.ParentId;
                    _partName = parameters.PartName;
                    _makerRefNo = parameters.MakerRefNo;                
                }
            }
        }
        private void InitialiseParts()
        {
            // Only the first Refresh creates the collection, so later Refreshes do not apply new
            // filter values.
            if (_parts == null)
            {
                Parts = new GlobalSparesScrollCollection(NavigationContext, _vesselId, _partName, _makerRefNo);
            }
        }
        public override void Cleanup()
        {
            if (_parts != null)
            {
                _parts.Cleanup();
                _parts = null;
            }
            base.Cleanup();
        }
    }
}

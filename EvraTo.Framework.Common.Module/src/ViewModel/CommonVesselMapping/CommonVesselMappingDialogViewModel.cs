/*
 * Backs a dialog where the user picks vessels to map to a source record. ExtractParameter stores
 * the navigation settings. MapVesselCommand is enabled once any vessel in VesselMapper is
 * selected. When run, it either saves the mapping through the mapper or hands the selected vessel
 * entities to the caller's callback, and then closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonVesselMapping
{
    public partial class CommonVesselMappingDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        private Action<object> _onVesselMapAction;
        private CommonViewNavigationParameter _param;
        private bool _isFinalsave;
        private MarineVesselMapping _sourcetype;
        private string _sourceId;
        private List<string> _selectedVesselIds;
        private CommonVesselTypeMapper _vesselMapper;
        private bool _isViewMode;
        private int _selectedVesselsCount;
        private RelayCommand _mapVesselCommand;

        #endregion

        #region Commands

        /// <summary>
        /// Created on first access and reused afterwards; its enabled state follows CanMapVessel.
        /// </summary>
        public RelayCommand MapVesselCommand => this._mapVesselCommand ?? (this._mapVesselCommand = new RelayCommand(this.MapVessels, this.CanMapVessel));
       
        #endregion

        #region Methods

        /// <summary>
        /// Any other parameter type, or null, fails the type test and leaves every field unchanged.
        /// </summary>
        protected override void ExtractParameter(object parameter)
        {
            if (parameter != null && parameter is CommonViewNavigationParameter)
            {
                _param = parameter as CommonViewNavigationParameter;

                _onVesselMapAction = _param.OnDataSaveAction;
                _isFinalsave = _param.IsFinalSave;
                IsViewMode = _param.IsViewMode;
                _sourceId = _param.SourceId;
                _sourcetype = _param.SourceType;
                _selectedVesselIds = _param.ExistingIds;
            }                
        }

        /// <summary>
        /// Re-queries CanMapVessel so the command's enabled state follows selection changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this.MapVesselCommand != null)
                this.MapVesselCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// False while the mapper or its list is missing, or while no vessel is selected.
        /// </summary>
        private bool CanMapVessel()
        {
            return VesselMapper != null &&  VesselMapper.VesselList != null &&  VesselMapper.VesselList.Any(x => x.IsSelected == true);
        }

        /// <summary>
        /// The save path needs both IsFinalSave and a non-blank source id; otherwise the selection
        /// is returned to the caller through the callback.
        /// </summary>
        private async void MapVessels()
        {
            if (_isFinalsave && !string.IsNullOrWhiteSpace(_sourceId))
            {
                // The save is awaited, so the dialog closes below only after the save call has
                // returned; an exception propagates and the dialog stays open.
                await this.MapVesselsSave();
            }
            else
            {
                // Passes the underlying entities of the selected rows, not the row view models.
                var selectedVessels = this.VesselMapper.VesselList
                .Where(x => x.IsSelected == true)
                .Select(x => x.Entity)
                .ToList();

                if (_onVesselMapAction != null)
                    _onVesselMapAction.Invoke(selectedVessels);
            }
            this.CloseAfterSave();
        }

        /// <summary>
        /// The finally block removes the busy flag whether the save returns or throws.
        /// </summary>
        private async Task MapVesselsSave()
        {
            AddIsBusy();

            UpdateResponse<bool> response;

            try
            {
                response = await this.VesselMapper.ExecuteSave(_sourceId);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cleans the mapper and drops the callback so the dialog no longer references the caller.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselMapper != null)
            {
                VesselMapper.Cleanup();
                VesselMapper = null;
            }

            if (_onVesselMapAction != null)
                _onVesselMapAction = null;

            base.Cleanup();
        }

        #endregion


        public CommonVesselTypeMapper VesselMapper
        {
            get { return _vesselMapper; }
            set
            {
                _vesselMapper = value;
                RaisePropertyChanged(() => VesselMapper);
            }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }
    }
}

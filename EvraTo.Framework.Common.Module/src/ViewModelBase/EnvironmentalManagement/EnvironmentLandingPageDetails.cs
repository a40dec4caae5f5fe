/*
 * Backing fields for the tile, plus the command the view fires, which hands the tile itself to the
 * action its owner placed in EnvCommandData.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement
{
    public partial class EnvironmentLandingPageDetails : LandingPageDetails
    {
        private EnvironmentLogbookStatisticResponseViewModel _detailsObject;
        /// <summary>
        /// A plain field, so setting it raises no notification; it has to be assigned before
        /// EnvDataCommand is first read.
        /// </summary>
        public Action<EnvironmentLandingPageDetails> EnvCommandData;
        private bool _isVisible;
        private string _foreGroundColor;
        /// <summary>
        /// Null until the EnvDataCommand getter first runs.
        /// </summary>
        private RelayCommand<EnvironmentLandingPageDetails> _envdataCommand;

        public RelayCommand<EnvironmentLandingPageDetails> EnvDataCommand
        {
            // Created lazily from the EnvCommandData assigned at that time. A later reassignment
            // of EnvCommandData does not reach an already-created command.
            get { return _envdataCommand ?? (_envdataCommand = new RelayCommand<EnvironmentLandingPageDetails>(EnvCommandData)); }
        }
    }
}

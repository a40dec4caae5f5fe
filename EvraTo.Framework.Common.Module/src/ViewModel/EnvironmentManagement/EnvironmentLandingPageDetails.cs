/*
 * A landing-page tile that holds logbook statistic details, visibility and a foreground color
 * string as change-notifying properties, and exposes a command that passes a tile to the
 * EnvCommandData callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement
{
    public class EnvironmentLandingPageDetails : LandingPageDetails
    {
        public Action<EnvironmentLandingPageDetails> EnvCommandData;
        private EnvironmentLogbookStatisticResponseViewModel _detailsObject;
        public EnvironmentLogbookStatisticResponseViewModel DetailsObject
        {
            get => _detailsObject;
            set => Set(() => DetailsObject, ref _detailsObject, value);
        }

        private bool _isVisible;
        public bool IsVisible
        {
            get => _isVisible;
            set => Set(() => IsVisible, ref _isVisible, value);
        }

        private string _foreGroundColor;
        public string ForeGroundColor
        {
            get => _foreGroundColor;
            set => Set(() => ForeGroundColor, ref _foreGroundColor, value);
        }

        private RelayCommand<EnvironmentLandingPageDetails> _envdataCommand;

        /// <summary>
        /// The command is built on first read from whatever EnvCommandData holds then; assigning
        /// EnvCommandData afterwards does not change an already created command, so set it before
        /// the command is first bound.
        /// </summary>
        public RelayCommand<EnvironmentLandingPageDetails> EnvDataCommand
            => _envdataCommand ?? (_envdataCommand = new RelayCommand<EnvironmentLandingPageDetails>(EnvCommandData));
    }
}

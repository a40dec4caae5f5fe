using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Enums;
using EvraTo.Framework.Common.View.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.EnvironmentalManagement;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Data;
namespace EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement
{
    /// <summary>
    /// Landing-page tile holding logbook statistics plus the visibility, text colour and click
    /// action bound by the view.
    /// </summary>
    public class EnvironmentLandingPageDetails : LandingPageDetails
    {
        private EnvironmentLogbookStatisticResponseViewModel _detailsObject;
        private bool _isVisible;
        private string _foreGroundColor;
        private RelayCommand<EnvironmentLandingPageDetails> _envdataCommand;

        public Action<EnvironmentLandingPageDetails> EnvCommandData;
        public EnvironmentLogbookStatisticResponseViewModel DetailsObject
        {
            get { return _detailsObject; }
            set { Set(() => DetailsObject, ref _detailsObject, value); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }

        public string ForeGroundColor
        {
            get { return _foreGroundColor; }
            set { Set(() => ForeGroundColor, ref _foreGroundColor, value); }
        }
        /// <summary>
        /// Created on first read with the EnvCommandData delegate current at that moment.
        /// EnvCommandData must be assigned before then, because later reassignment does not change
        /// the command.
        /// </summary>
        public RelayCommand<EnvironmentLandingPageDetails> EnvDataCommand
        {
            get { return _envdataCommand ?? (_envdataCommand = new RelayCommand<EnvironmentLandingPageDetails>(EnvCommandData)); }
        }
    }
}

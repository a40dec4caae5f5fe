/*
 * Bindable state for one environment landing-page tile: the logbook statistics it shows, whether
 * it is visible and its text colour. Each setter passes through the Set helper with a field
 * declared in the other part of the class, so the view is told about the change.
 */
using System;
using System.Linq.Expressions;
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
    public partial class EnvironmentLandingPageDetails : LandingPageDetails
    {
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

        /// <summary>
        /// Plain text; nothing here checks its format.
        /// </summary>
        public string ForeGroundColor
        {
            get { return _foreGroundColor; }
            set { Set(() => ForeGroundColor, ref _foreGroundColor, value); }
        }
    }
}

using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using Telerik.Windows.Data;

namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    /// <summary>
    /// Landing view model for hazardous occurrences; builds the side list and detail panes and
    /// holds the date range the dashboard filters by.
    /// </summary>
    public class StartViewModel : ListDetailViewModel<HazOccPreviewResponseViewModel>
    {
        private HazOcsParameter _jsonParameter;

        private DateTime _fromDate;

        private DateTime _toDate;

        public DateTime FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        public DateTime ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }

        public StartViewModel()
           : base(
               "HazOcc",
               "Hazardous Occurrences Manager",
               new ResourceIcon("AlertGeometry"))
        {
            if (IsInDesignMode)
            {
                return;
            }
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new StartItemsViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            return new StartDetailViewModel(NavigationContext);
        }

        /// <summary>
        /// With a parameter, the date range comes from the transformed filter; without one, it
        /// defaults to the last twelve months ending at the close of today, e.g. run at noon on a
        /// given day gives one year earlier at noon to 23:59:59 that day, and the list starts on
        /// that range with no vessel until one is chosen.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // Awaited before the null check on parameter, so the transform runs even when
            // parameter is null.
            _jsonParameter = await ViewModelLocator.ParameterTransform.Transform(parameter);

            if (parameter != null)
            {
                if (_jsonParameter?.IncidentFilter != null)
                {
                    FromDate = _jsonParameter.IncidentFilter.StartDateTime;
                    ToDate = _jsonParameter.IncidentFilter.EndDateTime;
                }

                if (_jsonParameter != null)
                {
                    base.Refresh(_jsonParameter);
                }
                else
                {
                    base.Refresh(parameter);
                }
            }
            else
            {
                FromDate = DateTime.Now.AddMonths(-12);
                // Formatting then reparsing drops the current time of day and pins the end to the
                // last second of today.
                ToDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000"));
                base.Refresh(new HazOcsParameter { IncidentFilter = new IncidentFilter { StartDateTime = FromDate, EndDateTime = ToDate } });
            }
        }
    }
}

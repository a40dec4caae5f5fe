/*
 * Holds the crew cell name used to filter the side list. Search and clear update CrewPoolName
 * before handing off to the base filter logic, and RaiseFilterChange publishes the current name
 * through FilterChanged.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;


namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewPoolVesselConfiguration
{
    public class CrewPoolSideListFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Starts with an empty handler, so raising the event works even with no subscribers.
        /// </summary>
        public event System.EventHandler<EvraTo.Framework.Common.Events.EventArgs<string>> FilterChanged = (a, b) => { return; };
        private string _crewPoolName;
        public string CrewPoolName
        {
            get => _crewPoolName;
            set => Set(() => CrewPoolName, ref _crewPoolName, value);
        }

        public CrewPoolSideListFilterViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        protected override void RaiseFilterChange()
        {
            FilterChanged(this, new EvraTo.Framework.Common.Events.EventArgs<string>(CrewPoolName));
        }
        protected override void OnClearSearch()
        {
            // A name that is only whitespace is not reset to empty.
            if (!string.IsNullOrWhiteSpace(CrewPoolName))
            {
                CrewPoolName = string.Empty;
            }

            base.OnClearSearch();
        }
        protected override void OnSearch(string searchText)
        {
            // The name is stored before calling base, so any filter change raised from there
            // carries the new text.
            CrewPoolName = searchText;
            base.OnSearch(searchText);
        }
    }
}

/*
 * Shows the hazardous occurrence report types fetched from the vessel hazocc service as checkable
 * items and lets the user pick one. RefreshAsync must read the navigation parameter before
 * loading, because the medical-access flag decides whether the illness report type is added.
 * Checking an item disables all the others and unchecking it enables them again, so at most one
 * item is checked at a time. Next is enabled only while an item is checked. It then sends that
 * item through the default Messenger, using the parent id as the token, and closes the view.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using System.Collections.Generic;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.AddHazOcc
{
    /// <summary>
    /// Lets the user choose the type of hazardous occurrence report to create.
    /// </summary>
    public class AddHazOccViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Defaults to false, so the illness report type stays hidden unless a HazOcsParameter
        /// grants access.
        /// </summary>
        private bool _hasAccessToMedicalManager;
        /// <summary>
        /// Used as the Messenger token in Next, so only recipients registered under this id receive
        /// the chosen type.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Only items added by GetIncidentTypes get OnSelectedTypeChanged as their IsCheckedChanged
        /// callback; the design-time samples do not.
        /// </summary>
        private SpecialisedObservableCollection<HazOccReportViewModel> _incidentTypes;
        private RelayCommand<HazOccReportViewModel> _selectTypeCommand;
        private RelayCommand _nextCommand;

        /// <summary>
        /// Gets or sets the incident types.
        /// </summary>
        public SpecialisedObservableCollection<HazOccReportViewModel> IncidentTypes
        {
            get { return _incidentTypes; }
            set { Set(() => IncidentTypes, ref _incidentTypes, value); }
        }

        public RelayCommand<HazOccReportViewModel> SelectTypeCommand
        {
            get
            {
                // Created on first access; a null argument is ignored by SelectType.
                return _selectTypeCommand ?? (_selectTypeCommand = new RelayCommand<HazOccReportViewModel>(SelectType));
            }
        }

        public RelayCommand NextCommand
        {
            get
            {
                // CanNext is re-evaluated whenever RaiseCommandChanges calls
                // RaiseCanExecuteChanged.
                return _nextCommand ?? (_nextCommand = new RelayCommand(Next, CanNext));
            }
        }

        public AddHazOccViewModel() : base("Create HazOcc Report", "Creates a Report", new ResourceIcon("AlertGeometry"))
        {
            // At design time four sample report types share one design navigation context, and no
            // service call is made.
            if (IsInDesignMode)
            {
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                IncidentTypes = new SpecialisedObservableCollection<HazOccReportViewModel>(context);
                IncidentTypes.Add(new HazOccReportViewModel
                    (
                        new HazOccReport
                        {
                            LongDescription = "Accident occured",
                            Description = "ACCIDENT",
                            Hint = "Do you want to?"

                        },
                        context)
                );

                IncidentTypes.Add(new HazOccReportViewModel
                    (
                        new HazOccReport
                        {
                            LongDescription = "Incident occured",
                            Description = "INCIDENT",
                            Hint = "Do you want to?"

                        },
                        context)
                );

                IncidentTypes.Add(new HazOccReportViewModel
                   (
                       new HazOccReport
                       {
                           LongDescription = "Observation occured",
                           Description = "OBSERVATION",
                           Hint = "Do you want to?"

                       },
                       context)
               );

                IncidentTypes.Add(new HazOccReportViewModel
                    (
                        new HazOccReport
                        {
                            LongDescription = "Near miss occuredmiss occuredmiss occuredmiss occuredmiss occuredmiss occuredmiss occuredmiss occuredmiss occuredmiss occuredmiss occuredmiss occuredmiss occuredmiss occuredmiss occured",
                            Description = "NEAR MISS",
                            Hint = "Do you want to?"

                        },
                        context)
                );
            }
        }

        /// <summary>
        /// Manages the refresh of the data.
        /// </summary>
        /// <param name="parameter">The optional parameter used to navigate.</param>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            // Each refresh builds a new collection, so reloading does not append the fetched types
            // after the previous ones.
            IncidentTypes = new SpecialisedObservableCollection<HazOccReportViewModel>(NavigationContext);

            // GetIncidentTypes fills the collection created above; if that collection were null,
            // nothing would be added.
            await GetIncidentTypes();
        }

        public override void RaiseCommandChanges()
        {
            if (NextCommand != null)
            {
                NextCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }


        /// <summary>
        /// Keeps the selection single. For example, checking NEAR MISS disables the other items;
        /// unchecking it leaves nothing checked, so every item is enabled again.
        /// </summary>
        private void OnSelectedTypeChanged()
        {
            //Reset --> Enable all
            if (_incidentTypes != null && _incidentTypes.Any())
            {
                if (_incidentTypes.Any(type => type.IsChecked))
                    _incidentTypes.Where(type => !type.IsChecked).ToList().ForEach(type => type.IsEnabled = false);
                else
                {
                    _incidentTypes.ToList().ForEach(type => type.IsEnabled = true);
                }
            }

            // Next depends on whether any item is checked, so its CanExecute is refreshed after
            // every change.
            RaiseCommandChanges();
        }

        private void SelectType(HazOccReportViewModel type)
        {
            if (type != null)
            {
                type.IsChecked = !type.IsChecked;
            }
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the parent id and access flag as they were.
            if ((parameter is HazOcsParameter))
            {
                HazOcsParameter hazOcsParameter = parameter as HazOcsParameter;
                if (hazOcsParameter != null)
                {
                    _parentId = hazOcsParameter.ParentId;
                    _hasAccessToMedicalManager = hazOcsParameter.HasAccessToMedicalManager;
                }
            }
        }

        private async Task GetIncidentTypes()
        {

            AddIsBusy();
            // Releases the previous token before creating a new one, so a later refresh takes over
            // from any load still running.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            List<HazOccReport> incidentTypes = null;
            try
            {
                // If cancelled, incidentTypes stays null and nothing is added; other exceptions
                // propagate after the busy count is released.
                incidentTypes = await VMService.DataService.VesselHazoccService.GetHazoccReportTypes(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (incidentTypes != null && incidentTypes.Any())
            {
                foreach (HazOccReport type in incidentTypes)
                {
                    //If no access to medical then don't include Illness.
                    if (type.Identifier == HazOccReportType.IllnessReport.GetKeyValue() && !_hasAccessToMedicalManager)
                    {
                        continue;
                    }
                    else
                    {
                        if (_incidentTypes != null)
                        {
                            // Hooks each item to OnSelectedTypeChanged so that a check change
                            // updates the enabled state and the Next command.
                            _incidentTypes.Add(new HazOccReportViewModel(type, NavigationContext) { IsCheckedChanged = OnSelectedTypeChanged });
                        }
                    }

                }
            }
        }

        private bool CanNext()
        {
            return _incidentTypes != null && _incidentTypes.Any(type => type.IsChecked);
        }

        private void Next()
        {

            if (_incidentTypes != null && _incidentTypes.Any(type => type.IsChecked))
            {
                // OnSelectedTypeChanged keeps the selection to one item, so FirstOrDefault returns
                // the single checked type.
                Messenger.Default.Send(_incidentTypes.FirstOrDefault(type => type.IsChecked), _parentId);
            }

            // Closes the view even when no item is checked and nothing was sent.
            CloseAfterSave();
        }

        public override void Cleanup()
        {
            if (_incidentTypes != null)
            {
                _incidentTypes.Cleanup();
                // Nulling the field makes CanNext and Next treat the view model as having no
                // types.
                _incidentTypes = null;
            }

            _nextCommand = null;

            base.Cleanup();
        }
    }
}

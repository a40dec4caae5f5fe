using GalaSoft.MvvmLight.Command;
using System.Linq;
using System.Windows;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    /// <summary>
    /// The view model for the crew training needs tab.
    /// </summary>
    /// <seealso cref="TabItemViewModel{TabRefreshParameter}" />
    public class CrewTrainingNeedsTabViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        private TrainingNeedsTrackingCollectionViewModel _trainingNeedsList;
        private string _exportFileName;
        private bool _isInactive;
        private bool _isAdditionalDetailsCallOutBusy;
        private RelayCommand _viewAdditionalDetailsCommand;

        /// <summary>
        /// Gets or sets the training needs list.
        /// </summary>
        /// <value>
        /// The training needs list.
        /// </value>
        public TrainingNeedsTrackingCollectionViewModel TrainingNeedsList
        {
            get
            {
                return _trainingNeedsList;
            }
            set
            {
                Set(() => TrainingNeedsList, ref _trainingNeedsList, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the export file.
        /// </summary>
        /// <value>
        /// The name of the export file.
        /// </value>
        public string ExportFileName
        {
            get
            {
                return _exportFileName;
            }
            set
            {
                Set(() => ExportFileName, ref _exportFileName, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is inactive.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is inactive; otherwise, <c>false</c>.
        /// </value>
        public bool IsInactive
        {
            get
            {
                return _isInactive;
            }
            set
            {
                Set(() => IsInactive, ref _isInactive, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is additional details busy.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is additional details busy; otherwise, <c>false</c>.
        /// </value>
        public bool IsAdditionalDetailsCallOutBusy
        {
            get
            {
                return _isAdditionalDetailsCallOutBusy;
            }
            set
            {
                Set(() => IsAdditionalDetailsCallOutBusy, ref _isAdditionalDetailsCallOutBusy, value);
            }
        }

        /// <summary>
        /// Gets the view additional details command.
        /// </summary>
        /// <value>
        /// The view additional details command.
        /// </value>
        public RelayCommand ViewAdditionalDetailsCommand
        {
            get
            {
                return _viewAdditionalDetailsCommand ?? (_viewAdditionalDetailsCommand = new RelayCommand(ViewAdditionalDetails));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewTrainingNeedsTabViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public CrewTrainingNeedsTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "TRAINING NEEDS", false)
        {
        }

        /// <summary>
        /// Views the additional details.
        /// </summary>
        public void ViewAdditionalDetails()
        {
        }

        /// <summary>
        /// Initialises the training needs list.
        /// </summary>
        private void InitialiseTrainingNeedsList()
        {
            TrainingNeedsList = new TrainingNeedsTrackingCollectionViewModel(NavigationContext);
            // The handler is attached before any refresh can run, so the first load gets serial
            // numbers too; Cleanup drops the list without detaching it.
            TrainingNeedsList.OnRefreshComplete += OnTrainingNeedsListRefreshComplete;

            TrainingNeedsList.CreateTrainingNeedsTrackingActions();
        }

        /// <summary>
        /// Called when [training needs list refresh complete].
        /// </summary>
        private void OnTrainingNeedsListRefreshComplete()
        {
            // Numbering runs only after a refresh completes; an empty or missing list is left
            // alone.
            if (TrainingNeedsList != null && TrainingNeedsList.Any())
            {
                // Serial numbers are one-based and follow the list's current order, so three rows
                // get 1, 2 and 3.
                int index = 1;

                foreach (TrainingNeedSearchResponseViewModel trainingNeeds in TrainingNeedsList)
                {
                    trainingNeeds.SerialNumber = index++;
                }
            }
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        public override void Initialise()
        {
            InitialiseTrainingNeedsList();

            // The name is fixed once, at initialise time, to the millisecond, e.g.
            // "TrainingNeedsTracking_20240131154502123"; later refreshes keep the same name.
            ExportFileName = "TrainingNeedsTracking_" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff");

            // The list and the export name are set before the base initialise runs.
            base.Initialise();
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(MobilisationTabRefreshParameter parameter)
        {
            // Refresh can arrive before Initialise or after Cleanup, when the list is null.
            if (TrainingNeedsList != null)
            {
                TrainingNeedsList.Refresh();
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (TrainingNeedsList != null)
            {
                TrainingNeedsList.Cleanup();
                // Clearing the property raises a change notification, so bound views drop the old
                // list.
                TrainingNeedsList = null;
            }

            // Clearing the field lets the getter build a fresh command on next access.
            _viewAdditionalDetailsCommand = null;

            base.Cleanup();
        }
    }
}

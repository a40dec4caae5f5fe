/*
 * A navigation page for editing a job's parameters. RefreshAsync reads a PMSNavigationParameter,
 * builds the parameter collection, loads the data-type lookups, adds the job's existing
 * parameters, and then subscribes to the collection's ExternalChanges so edits re-evaluate
 * AddCommand. AddCommand sends the whole parameter list through the default Messenger, using the
 * parent id as the token, and closes the page.
 */
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageParameters
{
    public class ManageParametersViewModel : BaseNavigationViewModel
    {
        string _vesselId;
        string _jobId;
        string _parentId;
        List<RoundsJobParameter> _jobParameters;
        ManageParameterCollectionViewModel _parameters;
        bool _isInViewMode;

        RelayCommand _addCommand;

        public ManageParameterCollectionViewModel Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                Set(() => Parameters, ref _parameters, value);
            }
        }

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
        }

        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ??
                    (_addCommand = new RelayCommand(() => AddJobParameters(), () => CanAddJobParameters()));
            }
        }

        public ManageParametersViewModel() : base("Manage Parameters", "Manage Parameters", null)
        {
        }

        /// <summary>
        /// The steps run in order: fields are read, the lookups are awaited before the parameters
        /// are added, and the ExternalChanges handler is attached last. If the parameter is not a
        /// PMSNavigationParameter, the fields keep their earlier values, which are null on first
        /// use, and the collection is built from them.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            FetchNavigationParameters(parameter);
            Parameters = new ManageParameterCollectionViewModel(NavigationContext, _vesselId, _jobId);
            await Parameters.RefreshItems(CreateCurrentCancelationToken());
            Parameters.AddParameters(_jobParameters);
            Parameters.ExternalChanges += RaiseCommandChanges;
        }

        public override void RaiseCommandChanges()
        {
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// IsInViewMode has no setter, so its change is raised here by hand after the field is set.
        /// </summary>
        private void FetchNavigationParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter frameParameter)
            {
                _vesselId = frameParameter.VesselId;
                _jobId = frameParameter.JobId;
                _jobParameters = frameParameter.Parameters;
                _parentId = frameParameter.ParentId;
                _isInViewMode = frameParameter.IsInViewMode;
                RaisePropertyChanged(() => IsInViewMode);
            }
        }

        /// <summary>
        /// Enabled only when at least one item is new or dirty.
        /// </summary>
        private bool CanAddJobParameters()
        {
            return Parameters != null && Parameters.Any(parameter => parameter.IsNew || parameter.IsDirty);
        }

        /// <summary>
        /// Sends a copy of every item, including those flagged IsDeleted, so the receiver
        /// registered under _parentId can see removals. The page closes after the send.
        /// </summary>
        private void AddJobParameters()
        {
            Messenger.Default.Send(Parameters.Select(x => x).ToList(), _parentId);
            CloseAfterSave();
        }

        public override void Cleanup()
        {
            _addCommand = null;

            base.Cleanup();
        }
    }
}

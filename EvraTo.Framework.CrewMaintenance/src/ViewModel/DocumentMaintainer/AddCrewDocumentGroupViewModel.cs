/*
 * Holds a new crew document-type group while it is being added, and closes the screen after a
 * successful save. Refresh builds a fresh group from the navigation context and subscribes to its
 * property changes, which re-query whether the save command may run. Saving hooks the group's
 * SaveExecuted event and then awaits the group's own Save. Only a true result in that event closes
 * the screen. Cleanup cleans up the group and drops the cached command before the base cleanup
 * runs.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.DocumentMaintainer
{
    public class AddCrewDocumentGroupViewModel : BaseNavigationViewModel
    {
        private CrewDocumentTypeGroupViewModel _crewDocumentGroupDetails;
        private RelayCommand _saveDocumentGroupCommand;

        public CrewDocumentTypeGroupViewModel CrewDocumentGroupDetails
        {
            get => _crewDocumentGroupDetails;
            set => Set(() => CrewDocumentGroupDetails, ref _crewDocumentGroupDetails, value);
        }

        public RelayCommand SaveDocumentGroupCommand
        {
            get
            {
                // Created on first read and then cached, so RaiseCommandChanges and the binding
                // share one instance; CanSaveDocumentGroup decides whether it may execute.
                return _saveDocumentGroupCommand ?? (_saveDocumentGroupCommand = new RelayCommand(SaveDocumentGroup, CanSaveDocumentGroup));
            }
        }

        public AddCrewDocumentGroupViewModel() : base("Add Document Group", "Add Document Group", null)
        {
            // Sample values for the designer only; at run time the group stays null until Refresh
            // runs, so saving is disabled until then.
            if (IsInDesignMode)
            {
                CrewDocumentGroupDetails = new CrewDocumentTypeGroupViewModel(NavigationContext)
                {
                    IsCriticalQualification = true,
                    Description = "Group Name",
                    DocGroupSequenceNumber = 123
                };
            }
        }

        protected override void Refresh(object parameter)
        {
            base.Refresh(parameter);
            CrewDocumentGroupDetails = new CrewDocumentTypeGroupViewModel(NavigationContext);
            // Every property change on the new group re-evaluates CanSaveDocumentGroup, so the
            // save command follows the group's IsDirty flag.
            CrewDocumentGroupDetails.PropertyChanged += CrewDocumentTypeDetailsOnPropertyChanged;
        }

        public override void RaiseCommandChanges()
        {
            SaveDocumentGroupCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        
        public override bool CanClose()
        {
            // Closing is refused while there is no navigation context or while that context
            // reports it is busy.
            return NavigationContext != null && !NavigationContext.IsBusy;
        }

        private void CrewDocumentTypeDetailsOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaiseCommandChanges();
        }

        public async void SaveDocumentGroup()
        {
            // Removed before it is added, so repeated saves on the same group keep one handler;
            // closing happens only when the event data is true.
            CrewDocumentGroupDetails.SaveExecuted -= OnCrewDocumentGroupSaveExecuted;
            CrewDocumentGroupDetails.SaveExecuted += OnCrewDocumentGroupSaveExecuted;
            await CrewDocumentGroupDetails.Save();
        }

        private void OnCrewDocumentGroupSaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e.Data)
            {
                CloseAfterSave();
            }
        }

        public bool CanSaveDocumentGroup()
        {
            // The null check covers the time before Refresh creates the group; an unchanged group
            // cannot be saved.
            return CrewDocumentGroupDetails != null && CrewDocumentGroupDetails.IsDirty;
        }
        
        public override void Cleanup()
        {
            CrewDocumentGroupDetails?.Cleanup();

            if (_saveDocumentGroupCommand != null)
            {
                // Clearing the cache means a later read of SaveDocumentGroupCommand builds a new
                // command.
                _saveDocumentGroupCommand = null;
            }

            base.Cleanup();
        }
    }
}

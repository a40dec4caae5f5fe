/*
 * Dialog model for adding a third-party position to a task. Refresh takes the parent's id from a
 * PMSNavigationParameter, creates a new TaskMappedRanksViewModel whose ExternalChanges callback
 * re-evaluates the add command, and registers the Position validation rule. When the add command
 * runs, it validates, writes Position onto the entity, and sends that entity through the default
 * Messenger using the parent id as the token. It then closes the dialog, so only a recipient
 * registered with that same token receives the result.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.NonCBMJobs
{
    public class AddThirdPartyDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Messenger token for the result. It is set only when Refresh receives a
        /// PMSNavigationParameter, and otherwise keeps its previous value (null on first use).
        /// </summary>
        private string _parentId;
        private TaskMappedRanksViewModel _thirdPartyDetails;
        private string _position;
        #endregion

        #region Commands
        private RelayCommand _addThirdPartyCommand;
        #endregion

        #region Constructor
        public AddThirdPartyDetailsDialogViewModel() : base("Add Third Party List", "Add Third Party List", (BaseIconViewModel)null) { }
        #endregion

        #region Properties
        public TaskMappedRanksViewModel ThirdPartyDetails
        {
            get => _thirdPartyDetails;
            set => Set(() => ThirdPartyDetails, ref _thirdPartyDetails, value);
        }

        public string Position
        {
            get => _position;
            set
            {
                // Set returns true only when the value actually changes, so re-assigning the same
                // text neither marks the dialog dirty nor re-queries the command.
                if (Set(() => Position, ref _position, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        #endregion

        #region Refresh
        protected override void Refresh(object parameter)
        {
            if (parameter != null )
            {
                if (parameter is PMSNavigationParameter parent)
                {
                    _parentId = parent.ParentId;
                }
                
            }

            // A new details model is built on every Refresh, and its changes call
            // RaiseCommandChanges so the add button tracks edits made inside it.
            ThirdPartyDetails = new TaskMappedRanksViewModel(NavigationContext) { ExternalChanges = RaiseCommandChanges };
            CreateValidations();
            base.Refresh(parameter);
        }
        #endregion

        #region Commands
        public RelayCommand AddThirdPartyCommand
        {
            get
            {
                return _addThirdPartyCommand ?? (_addThirdPartyCommand = new RelayCommand(AddThirdParty, CanAddThirdParty));
            }
        }

        #endregion

        #region Methods
        public override bool Validate()
        {
            // If ThirdPartyDetails is null, the && short-circuits to false without calling either
            // Validate.
            return (ThirdPartyDetails != null && ThirdPartyDetails.Validate()) && base.Validate();
        }

        public override void RaiseCommandChanges()
        {
            if (AddThirdPartyCommand != null)
            {
                AddThirdPartyCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => Position, () => string.IsNullOrWhiteSpace(Position) ? "Position cannot be blank." : string.Empty);
        }

        private bool CanAddThirdParty()
        {
            // Enables the button when the details are dirty or Position has text. For example,
            // dirty details with a blank Position still enable it, but AddThirdParty checks
            // Validate before sending anything.
            return (ThirdPartyDetails != null && ThirdPartyDetails.IsDirty) || string.IsNullOrWhiteSpace(Position) == false;
        }


        private void AddThirdParty()
        {
            if (Validate())
            {
                if (ThirdPartyDetails != null && ThirdPartyDetails.Entity != null)
                {
                    // The backing field is written rather than the property, so this assignment
                    // raises no change notification of its own.
                    ThirdPartyDetails.Entity.ThirdPartyPosition = _position;
                    Messenger.Default.Send(ThirdPartyDetails.Entity, _parentId);
                    CloseAfterSave();
                }
            }
        }
        public override void Cleanup()
        {
            // Nulling the property goes through Set, so bound views see the details disappear
            // before the base cleanup runs.
            if (ThirdPartyDetails != null) { ThirdPartyDetails.Cleanup(); ThirdPartyDetails = null; }
            if (_addThirdPartyCommand != null) { _addThirdPartyCommand = null; }
            base.Cleanup();
        }

        #endregion
    }
}

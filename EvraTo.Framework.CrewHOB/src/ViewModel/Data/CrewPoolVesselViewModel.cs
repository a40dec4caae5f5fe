/*
 * Wraps a crew vessel detail for a crew pool screen, adding selection, drop and mobilisation cell
 * state on top of the base vessel view model. The constructor stores a callback that
 * IsVesselSelected invokes on each real change. It seeds an empty coordinator selection before
 * registering its validation rule, then derives cell availability from CellCount and IsActiveTo
 * from VesselEndDate. Picking a coordinator copies its team id into CrewCoordinatorPotId, and
 * turning on the default-cell flag over another cell's default goes through a Yes/No confirmation.
 * Cleanup drops the selection and the callback before the base cleanup.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.CrewHOB.ViewModel.Data
{
    public class CrewPoolVesselViewModel : CrewVesselDetailViewModel, IDragData
    {
        #region Private Backing Fields

        private bool _isSelectedCrewPoolUserRequired;
        private bool _isVesselSelected;
        private bool _canDropVessel;
        private bool _isMobilisationCellVesselDetailsAvailable;
        private bool _canDropMobilisationCellVessel;
        private VesselDefaultMobilisationCellViewModel _selectedCrewPoolUser;
        private bool _isDefaultMobilisationCell;
        private bool _isPlanningCell;
        private bool _isActiveTo;

        #endregion

        #region Properties

        /// <summary>
        /// Supplied by the constructor and set to null in Cleanup, so after Cleanup selection
        /// changes invoke nothing.
        /// </summary>
        private System.Action _selectedChangedAction;

        /// <summary>
        ///     Determines whether [is Crew Pool User required].
        /// </summary>
        public bool IsSelectedCrewPoolUserRequired
        {
            get { return _isSelectedCrewPoolUserRequired; }
            set { Set(() => IsSelectedCrewPoolUserRequired, ref _isSelectedCrewPoolUserRequired, value); }
        }

        public bool IsVesselSelected
        {
            get { return _isVesselSelected; }
            set
            {
                // The callback fires only when Set reports a change, so assigning the same value
                // again does not invoke it.
                if (Set(() => IsVesselSelected, ref _isVesselSelected, value))
                {
                    _selectedChangedAction?.Invoke();
                }
            }
        }
        public bool CanDropVessel
        {
            get { return _canDropVessel; }
            set { Set(() => CanDropVessel, ref _canDropVessel, value); }
        }

        public bool IsMobilisationCellVesselDetailsAvailable
        {
            get { return _isMobilisationCellVesselDetailsAvailable; }
            set
            {
                Set(() => IsMobilisationCellVesselDetailsAvailable, ref _isMobilisationCellVesselDetailsAvailable, value);
            }
        }

        public bool CanDropMobilisationCellVessel
        {
            get { return _canDropMobilisationCellVessel; }
            set { Set(() => CanDropMobilisationCellVessel, ref _canDropMobilisationCellVessel, value); }
        }

        public VesselDefaultMobilisationCellViewModel SelectedCrewPoolUser
        {
            get { return _selectedCrewPoolUser; }
            set
            {
                Set(() => SelectedCrewPoolUser, ref _selectedCrewPoolUser, value);
                // A null selection or a null team id leaves CrewCoordinatorPotId at its previous
                // value rather than clearing it.
                if(SelectedCrewPoolUser != null && SelectedCrewPoolUser.CrewPoolTeamId != null)
                {
                    CrewCoordinatorPotId = SelectedCrewPoolUser.CrewPoolTeamId;
                }
            }
        }

        public bool IsDefaultMobilisationCell
        {
            get { return IsDefault; }
            set
            {
                // With no default cell recorded, the flag is written directly with no
                // confirmation.
                if (string.IsNullOrWhiteSpace(DefaultCellId) )
                {
                    IsDefault = value;
                    RaisePropertyChanged(() => IsDefaultMobilisationCell);
                }
                else if(SelectedCrewPoolUser != null && SelectedCrewPoolUser.CrewPoolId != DefaultCellId && value)
                {
                    // Reached when a default cell exists, a coordinator is selected whose
                    // CrewPoolId differs from it, and the flag is being turned on; e.g.
                    // DefaultCellId "A", CrewPoolId "B", value true. The write is deferred to the
                    // dialog result.
                    var dialogParameters = new DialogParameters()
                    {
                        Content = "Selected vessel already has default mobilisation cell. \n Are you sure you want to change selected vessel's default mobilisation cell?",
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Closed = returnValue =>
                        {
                            // Only a Yes result writes IsDefault; the notification below is raised
                            // either way, so a bound control re-reads the unchanged value after
                            // No.
                            if (Equals(returnValue, true))
                            {
                                IsDefault = value;
                            }

                            RaisePropertyChanged(() => IsDefaultMobilisationCell);
                        }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    // Covers turning the flag off, or turning it on when no coordinator is
                    // selected or the selected coordinator's CrewPoolId already equals
                    // DefaultCellId.
                    IsDefault = value;
                    RaisePropertyChanged(() => IsDefaultMobilisationCell);
                }
            }
        }
        
        public bool IsPlanningCell
        {
            get { return _isPlanningCell; }
            set { Set(() => IsPlanningCell, ref _isPlanningCell, value); }
        }

        public bool IsActiveTo
        {
            get { return _isActiveTo; }
            set
            {
                Set(() => IsActiveTo, ref _isActiveTo, value);
                // Switching the flag off clears the end date, keeping the flag and VesselEndDate
                // consistent.
                if (!IsActiveTo)
                {
                    VesselEndDate = null;
                }
            }
        }
        #endregion
        
        #region Operation
        public CrewPoolVesselViewModel(CrewVesselDetail entity, INavigationContext navigationContext, Action selectedChangedAction,
           bool isDirty, VesselDefaultMobilisationCellViewModel selectedCrewpoolUser) : base(entity, navigationContext, isDirty)
        {
            _selectedChangedAction = selectedChangedAction;
            // An empty coordinator is assigned before the validation rule exists and is replaced
            // only when the caller passes a non-null one.
            SelectedCrewPoolUser = new VesselDefaultMobilisationCellViewModel();
            CreateValidationRules();
            if (selectedCrewpoolUser != null)
            {
                SelectedCrewPoolUser = selectedCrewpoolUser;
            }
            // Example: CellCount null or 0 gives false; 3 gives true.
            IsMobilisationCellVesselDetailsAvailable = CellCount != null && CellCount != 0;
            CanDropMobilisationCellVessel = true;
            // The setter clears VesselEndDate only when the flag is false, which here happens only
            // when the date is already empty.
            IsActiveTo = VesselEndDate.HasValue;
        }
        public CrewPoolVesselViewModel()
        {
        }

        #endregion
        #region IDragData Members

        public string DragTitle
        {
            get { return Entity.VesselName; }
        }

        #endregion

        #region Command Handlers

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => SelectedCrewPoolUser, () =>
            {
            var message = string.Empty;

            // An empty message means valid. The error appears only while
            // IsSelectedCrewPoolUserRequired is true and the coordinator is missing or has a blank
            // display name; with the flag false, any selection passes.
            if ((SelectedCrewPoolUser == null
            || string.IsNullOrWhiteSpace(SelectedCrewPoolUser.UserDisplayName))
            && IsSelectedCrewPoolUserRequired)
            {

                message = "Crew coordinator field can not be blank.";
            }

            return message;
            }
            );
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Going through the setter raises change notification for the cleared selection.
            if (SelectedCrewPoolUser != null)
            {
                SelectedCrewPoolUser = null;
            }
            _selectedChangedAction = null;
            base.Cleanup();
        }

        #endregion
    }
}

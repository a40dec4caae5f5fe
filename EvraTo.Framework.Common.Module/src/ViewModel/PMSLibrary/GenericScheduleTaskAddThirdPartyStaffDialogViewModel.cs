/*
 * Dialog view model that collects a third-party staff entry for a schedule task and hands it back
 * to whoever opened it. Refresh takes the opener's callback from the navigation parameter and
 * starts a fresh GenericScheduleTaskMappedRankViewModel. The user fills in those details and a
 * Position. AddThirdPartyCommand, enabled by CanAddThirdParty, then validates, writes Position
 * onto the details, passes the entity to the callback and closes the dialog. Cleanup releases the
 * details and the cached command.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSLibrary
{
    public class GenericScheduleTaskAddThirdPartyStaffDialogViewModel : BaseNavigationViewModel
    {
        #region Members and Properties

        /// <summary>
        /// Set in Refresh. It is null when the parameter is not this delegate type, and adding then
        /// still closes the dialog without reporting the entry.
        /// </summary>
        private Action<GenericScheduleTaskMappedRank> OnThirdPartyAdded;

        private GenericScheduleTaskMappedRankViewModel _thirdPartyDetails;
        public GenericScheduleTaskMappedRankViewModel ThirdPartyDetails
        {
            get { return _thirdPartyDetails; }
            set { Set(() => ThirdPartyDetails, ref _thirdPartyDetails, value); }
        }

        private string _position;
        public string Position
        {
            get { return _position; }
            set
            {
                // Set returns true only when the value changed, so re-entering the same text
                // neither marks the dialog dirty nor re-queries the command.
                if (Set(() => Position, ref _position, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        #endregion Members and Properties

        #region Commands

        private RelayCommand _addThirdPartyCommand;
        public RelayCommand AddThirdPartyCommand
        {
            get
            {
                // Created lazily and cached. Cleanup nulls it, so a later access builds a new
                // command.
                return _addThirdPartyCommand ?? (_addThirdPartyCommand = new RelayCommand(AddThirdParty, CanAddThirdParty));
            }
        }

        #endregion Commands

        #region Constructor

        [ExcludeFromCodeCoverage]
        public GenericScheduleTaskAddThirdPartyStaffDialogViewModel() : base("Add Third Party Staff", "Add Third Party Staff", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor
        #region Methods
        /// <summary>
        /// The schedule task opens the dialog with what takes the added third party; the details
        /// start as a new mapped rank.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // as yields null for any other parameter type rather than throwing.
            OnThirdPartyAdded = parameter as Action<GenericScheduleTaskMappedRank>;
            ThirdPartyDetails = new GenericScheduleTaskMappedRankViewModel(NavigationContext);
        }

        public override bool Validate()
        {
            // Short-circuits: missing details fail at once, and base validation runs only when the
            // details pass their own validation.
            return ThirdPartyDetails != null && ThirdPartyDetails.Validate() && base.Validate();

        }

        public override void RaiseCommandChanges()
        {
            if (AddThirdPartyCommand != null)
                AddThirdPartyCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => Position,
                () =>
                {
                    if (string.IsNullOrWhiteSpace(Position))
                    {
                        return "Position cannot be blank.";
                    }
                    return string.Empty;
                });
        }

        private bool CanAddThirdParty()
        {
            // Enabled when the details exist and are dirty, or when Position is not blank. For
            // example, clean details with Position "Fitter" still enable the command.
            return !(ThirdPartyDetails == null || !ThirdPartyDetails.IsDirty) || !string.IsNullOrWhiteSpace(Position);
        }

        private void AddThirdParty()
        {
            // If validation fails, the dialog stays open and nothing is passed on.
            if (Validate())
            {
                if (ThirdPartyDetails != null && ThirdPartyDetails.Entity != null)
                {
                    // Position is copied onto the details before the callback, so the entity
                    // handed over carries it.
                    ThirdPartyDetails.ThirdPartyPosition = Position;

                    if (OnThirdPartyAdded != null)
                    {
                        OnThirdPartyAdded(ThirdPartyDetails.Entity);
                    }
                    CloseAfterSave();
                }
            }
        }

        public override void Cleanup()
        {
            if (_thirdPartyDetails != null)
            {
                // The details are cleaned up before the reference is dropped, and the base cleanup
                // runs last.
                _thirdPartyDetails.Cleanup();
                _thirdPartyDetails = null;
            }

            _addThirdPartyCommand = null;

            base.Cleanup();
        }
        #endregion Methods
    }
}

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives

    using System;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    #endregion

    /// <summary>
    /// ViewModel that represents a check box button and its corresponding text within the ApprovedJobDetailsButtonsControl
    /// </summary>
    public partial class ApprovedJobDetailsButtonsViewModel : BaseViewModel
    {
        #region ON Click Action

        /// <summary>
        /// Action to keep track of when radio buttons are changed from UI
        /// </summary>
        public Action OnRadioButtonChanged;

        #endregion

        #region Public Properties

        private bool _isApproved;
        public bool IsApproved
        {
            get => _isApproved;
            set
            {
                // Set returns true only when the value actually changed, after raising
                // PropertyChanged for this property. As a result the handler below runs once per
                // real change.
                if (Set(() => IsApproved, ref _isApproved, value))
                {
                    OnIsApprovedChanged();
                }
            }
        }

        private bool _isRejected;
        public bool IsRejected
        {
            get => _isRejected;
            set
            {
                if (Set(() => IsRejected, ref _isRejected, value))
                {
                    OnIsRejectedChanged();
                }
            }
        }

        private bool _isNotApplicable;
        public bool IsNotApplicable
        {
            get => _isNotApplicable;
            set
            {
                if (Set(() => IsNotApplicable, ref _isNotApplicable, value))
                {
                    OnIsNotApplicableChanged();
                }
            }
        }

        public string Status => GetStatus();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for the view model of ApprovedJobDetailsButtonsControl
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="isApproved">Selected</param>
        /// <param name="isRejected">Rejected</param>
        /// <param name="isNotApplicable">Not Applicable</param>
        public ApprovedJobDetailsButtonsViewModel(INavigationContext context, bool isApproved, bool isRejected, bool isNotApplicable) : base(context)
        {
            // The constructor stores the flags as given, with no exclusivity applied.
            _isApproved = isApproved;
            _isRejected = isRejected;
            _isNotApplicable = isNotApplicable;
            RaisePropertyChanges();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// When IsApproved is changed, this method changes the other radio button accordingly
        /// </summary>
        private void OnIsApprovedChanged()
        {
            if (_isApproved)
            {
                // The other flags are cleared through their fields rather than their setters, so
                // their handlers do not run and the callback fires once. Setting a flag to false
                // leaves the others alone, so all three can be false.
                _isRejected = false;
                _isNotApplicable = false;
            }
            // The callback runs after the fields are updated, so a handler reading Status already
            // sees the new selection.
            RaiseOnRadioButtonChanged();
            RaisePropertyChanges();
        }

        /// <summary>
        /// When IsRejected is changed, this method changes the other radio button accordingly
        /// </summary>
        private void OnIsRejectedChanged()
        {
            if (_isRejected)
            {
                _isApproved = false;
                _isNotApplicable = false;
            }
            
            RaiseOnRadioButtonChanged();
            RaisePropertyChanges();
        }

        private void OnIsNotApplicableChanged()
        {
            if (_isNotApplicable)
            {
                _isRejected = false;
                _isApproved = false;
            }

            RaiseOnRadioButtonChanged();
            RaisePropertyChanges();
        }

        /// <summary>
        /// Raises the properties so that xaml can see them
        /// </summary>
        private void RaisePropertyChanges()
        {
            // All three are raised because the flags cleared directly through their fields raised
            // nothing themselves.
            RaisePropertyChanged(() => IsApproved);
            RaisePropertyChanged(() => IsRejected);
            RaisePropertyChanged(() => IsNotApplicable);
        }

        /// <summary>
        /// returns a PMSRequestStatus status from the toggle buttons
        /// </summary>
        private string GetStatus()
        {
            // Approved is checked before Rejected, so Approved wins if both are set. NotApplicable
            // and no selection both yield null.
            if (_isApproved)
            {
                return EnumsHelper.GetKeyValue(PMSRequestStatus.APPROVED);
            }

            if (_isRejected)
            {
                return EnumsHelper.GetKeyValue(PMSRequestStatus.REJECTED);
            }

            return null;
        }

        /// <summary>
        /// Invokes the OnRadioButtonChanged action
        /// </summary>
        private void RaiseOnRadioButtonChanged()
        {
            OnRadioButtonChanged?.Invoke();
        }

        public override void Cleanup()
        {
            // Dropping the delegate releases whatever the subscriber captured. The
            // null-conditional invoke tolerates a later change after cleanup.
            OnRadioButtonChanged = null;
            base.Cleanup();
        }
        #endregion
    }
}

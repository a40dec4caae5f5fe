/*
 * Represents one selectable order-confirmation status. It holds the status text and
 * PurchaseOrderStatus, the flags that gate confirmation, and an optional authorisation comment
 * with a validation rule. ConfirmCommand is enabled by CanConfirm. When executed, Confirm
 * validates where required and passes this row back through the callback given to the constructor.
 * That callback is the row's only link to its owner, and Cleanup drops it.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.OrderConfirmation
{
    public class OrderConfirmationResponse : BaseViewModel
    {
        #region Private Fields

        /// <summary>
        /// Callback from the constructor. Confirm passes this row to it so the owner learns which
        /// status was chosen.
        /// </summary>
        private Action<OrderConfirmationResponse> orderConfirmation;
        private string _statusName;
        private string _statusDescription;
        private PurchaseOrderStatus _orderStatus;
        private string _authorisationComment;
        private bool _canAddComment;
        private bool _isAuthoriseRequisition;
        private bool _hasAuthoriseRequisitionAccess;
        private bool _isTenderAwaitingReview;
        private RelayCommand _confirmCommand;

        #endregion


        #region Properties and Attributes 
        public string StatusName
        {
            get { return _statusName; }
            set { Set(() => StatusName, ref _statusName, value); }
        }

        public string StatusDescription
        {
            get { return _statusDescription; }
            set { Set(() => StatusDescription, ref _statusDescription, value); }
        }

        public PurchaseOrderStatus OrderStatus
        {
            get { return _orderStatus; }
            set { Set(() => OrderStatus, ref _orderStatus, value); }
        }

        public string AuthorisationComment
        {
            get
            {
                return _authorisationComment;
            }
            set
            {
                // Marks the row dirty only when Set reports that the value actually changed.
                if (Set(() => AuthorisationComment, ref _authorisationComment, value))
                    AddIsDirty();
            }
        }

        public bool CanAddComment
        {
            get
            {
                return _canAddComment;
            }
            set
            {
                // Besides marking the row dirty, CanAddComment switches on the comment rule added
                // in the constructor and the validation step in Confirm.
                if (Set(() => CanAddComment, ref _canAddComment, value))
                    AddIsDirty();
            }
        }

        public bool IsAuthoriseRequisition
        {
            get { return _isAuthoriseRequisition; }
            set { Set(() => IsAuthoriseRequisition, ref _isAuthoriseRequisition, value); }
        }

        /// <summary>
        /// True if the user has permission to review tenders.
        /// </summary>
        public bool HasAuthoriseRequisitionAccess
        {
            get { return _hasAuthoriseRequisitionAccess; }
            set { Set(() => HasAuthoriseRequisitionAccess, ref _hasAuthoriseRequisitionAccess, value); }
        }

        /// <summary>
        /// Flag set if the status is Tender Awaiting Review
        /// </summary>
        public bool IsTenderAwaitingReview
        {
            get { return _isTenderAwaitingReview; }
            set { Set(() => IsTenderAwaitingReview, ref _isTenderAwaitingReview, value); }
        }

        public RelayCommand ConfirmCommand
        {
            get
            {
                // Created on first read and reused afterwards. Until then RaiseCommandChange has
                // nothing to notify.
                return _confirmCommand ?? (_confirmCommand = new RelayCommand(Confirm, CanConfirm));
            }
        }

        #endregion

        #region Constructor and Overrides
        public OrderConfirmationResponse(INavigationContext navigationContext, Action<OrderConfirmationResponse> SendConfirmedType)
            : base(navigationContext)
        {
            orderConfirmation = SendConfirmedType;

            // The comment is required only while CanAddComment is true, and an empty string means
            // valid. For example, CanAddComment true with a comment of two spaces returns the
            // message, while CanAddComment false returns empty whatever the text.
            AddPropertyValidation(() => AuthorisationComment, () =>
            {
                if (CanAddComment && string.IsNullOrWhiteSpace(AuthorisationComment))
                    return "Please enter comments and reason for adjustment.";
                else
                    return string.Empty;
            });

            RaiseCommandChange();
        }

        /// <summary>
        /// Design-time constructor. It sets no callback, so Confirm invokes nothing on such a row.
        /// </summary>
        public OrderConfirmationResponse()
             : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Notifies the view only once the command exists.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_confirmCommand != null) _confirmCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Example: IsTenderAwaitingReview true with no access returns false, the same flag with
        /// access returns true, and with neither flag set it returns true whatever the access.
        /// </summary>
        private bool CanConfirm()
        {
            //If authorisation or tender review applies, only users with the access may confirm.
            bool isConfirmButtonVisible = true;

            if (IsAuthoriseRequisition || IsTenderAwaitingReview)
            {
                isConfirmButtonVisible = _hasAuthoriseRequisitionAccess;
            }

            return isConfirmButtonVisible;
        }

        /// <summary>
        /// Validation runs only for ApprovalRequired with CanAddComment set, so for any other
        /// status the comment rule never blocks confirmation. An invalid comment ends the method
        /// without calling back.
        /// </summary>
        private void Confirm()
        {
            bool valid = true;

            //If approval is required then the authorisation comments must be valid
            if (OrderStatus == PurchaseOrderStatus.ApprovalRequired && CanAddComment)
            {
                valid = Validate();
            }

            if (valid && orderConfirmation != null)
            {
                //Invoke the function back to the VM pass themselves.
                orderConfirmation.Invoke(this);
            }
        }

        /// <summary>
        /// Once the callback is nulled, a later Confirm has nothing to invoke and cannot reach the
        /// owner.
        /// </summary>
        public override void Cleanup()
        {
            _confirmCommand = null;
            orderConfirmation = null;

            base.Cleanup();
        }

        #endregion

    }
}

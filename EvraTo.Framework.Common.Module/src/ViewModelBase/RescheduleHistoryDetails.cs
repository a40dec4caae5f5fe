/*
 * Holds one reschedule history entry as bindable properties: a requester flag, a note, and a
 * nullable date with a name. Each property writes through the base class's Set.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class RescheduleHistoryDetails : BaseViewModel
    {
        private bool _isRequester;

        public bool IsRequester
        {
            get { return _isRequester; }
            // Each setter hands Set an expression naming the property and the backing field by
            // ref, so the base class performs the store.
            set { Set(() => IsRequester, ref _isRequester, value); }
        }

        private string _noteText;

        public string NoteText
        {
            get { return _noteText; }
            set { Set(() => NoteText, ref _noteText, value); }
        }

        private DateTime? _approveOrRequesteDate;

        /// <summary>
        /// Nullable, so an entry can carry no date.
        /// </summary>
        public DateTime? ApproveOrRequestedDate
        {
            get { return _approveOrRequesteDate; }
            set { Set(() => ApproveOrRequestedDate, ref _approveOrRequesteDate, value); }
        }

        private string _approveOrRequestedBy;

        public string ApproveOrRequestedBy
        {
            get { return _approveOrRequestedBy; }
            set { Set(() => ApproveOrRequestedBy, ref _approveOrRequestedBy, value); }
        }

        /// <summary>
        /// Adds no state of its own and passes the navigation context straight to the base class.
        /// </summary>
        public RescheduleHistoryDetails(INavigationContext context)
            : base(context)
        {
        }
    }
}

/*
 * A bindable record of one regime work transaction. It carries regime names and an id, a date
 * range, an extension flag, status code and description, a sequence number, the requester's and
 * approver's names and comments, and optional request and approval dates. Every property stores
 * its value through the base Set helper under its own name. There is no logic beyond storing
 * values, so anything that checks or changes them lives in the code that fills this object.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Data
{
    public class DummyEntityWorkTransaction : BaseViewModel
    {
        #region Fields

        private string _regimeName;
        private string _rgmid;
        private string _approveRegimeName;
        /// <summary>
        /// FromDate and ToDate are not nullable and hold default(DateTime) until set. Set stores
        /// them as given, and nothing here orders FromDate against ToDate.
        /// </summary>
        private DateTime _fromDate;
        private DateTime _toDate;
        private bool _isRegimeExtended;
        private string _regimetStatusShortCode;
        private string _regimetStatusDescription;
        private string _status;
        /// <summary>
        /// Starts at 0 until a sequence number is set.
        /// </summary>
        private int _sequenceNO;
        private string _requesterComment;
        private string _approversComment;
        private string _requesterName;
        private string _approversName;
        /// <summary>
        /// Request and approval dates are nullable, so a step that has not happened yet reads as
        /// null instead of a default date.
        /// </summary>
        private DateTime? _requestDate;
        private DateTime? _approveDate;
        #endregion

        #region Properties

        public string RegimeName
        {
            get => _regimeName;
            set => Set(() => RegimeName, ref _regimeName, value);
        }

        /// <summary>
        /// Backed by _rgmid; the property and field names differ in case only.
        /// </summary>
        public string RgmId
        {
            get => _rgmid;
            set => Set(() => RgmId, ref _rgmid, value);
        }

        public string ApproveRegimeName
        {
            get => _approveRegimeName;
            set => Set(() => ApproveRegimeName, ref _approveRegimeName, value);
        }

        public DateTime FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        public DateTime ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }

        public bool IsRegimeExtended
        {
            get => _isRegimeExtended;
            set => Set(() => IsRegimeExtended, ref _isRegimeExtended, value);
        }

        /// <summary>
        /// The backing fields for the status code and description are spelled _regimetStatus...;
        /// renaming one means changing both its getter and setter.
        /// </summary>
        public string RegimeStatusShortCode
        {
            get => _regimetStatusShortCode;
            set => Set(() => RegimeStatusShortCode, ref _regimetStatusShortCode, value);
        }

        public string RegimeStatusDescription
        {
            get => _regimetStatusDescription;
            set => Set(() => RegimeStatusDescription, ref _regimetStatusDescription, value);
        }

        public string Status
        {
            get => _status;
            set => Set(() => Status, ref _status, value);
        }

        public int SequenceNo
        {
            get => _sequenceNO;
            set => Set(() => SequenceNo, ref _sequenceNO, value);
        }

        public string RequesterComment
        {
            get => _requesterComment;
            set => Set(() => RequesterComment, ref _requesterComment, value);
        }

        public string ApproversComment
        {
            get => _approversComment;
            set => Set(() => ApproversComment, ref _approversComment, value);
        }

        public string RequesterName
        {
            get => _requesterName;
            set => Set(() => RequesterName, ref _requesterName, value);
        }

        public string ApproversName
        {
            get => _approversName;
            set => Set(() => ApproversName, ref _approversName, value);
        }

        /// <summary>
        /// Null means no request date has been recorded.
        /// </summary>
        public DateTime? RequestDate
        {
            get => _requestDate;
            set => Set(() => RequestDate, ref _requestDate, value);
        }

        /// <summary>
        /// Null means no approval date has been recorded.
        /// </summary>
        public DateTime? ApproveDate
        {
            get => _approveDate;
            set => Set(() => ApproveDate, ref _approveDate, value);
        }

        #endregion
    }
}

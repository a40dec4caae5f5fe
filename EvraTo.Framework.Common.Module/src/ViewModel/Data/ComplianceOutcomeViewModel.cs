/*
 * Holds one compliance outcome as bindable properties: document identity and dates, sign-on and
 * sign-off statuses, compliance matrix template details, status counts with their Kpi strings, and
 * validity flags. Every writable property is a plain field paired with a setter that goes through
 * the inherited Set helper, which receives a lambda naming the property and the field by
 * reference. The only derived value is ActualExpiryIsDifferent, worked out from two stored dates
 * on each read. Values start at their type defaults: null for strings, dates and bool? fields, 0
 * for counts and false for IsStatutory.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Create a ViewModel to replicate a <see cref="ComplianceOutcomeResponse"/>, so that validation framework can be incorporated into the object.
    /// A workaround since the entity data itself is being exposed.
    /// </summary>
    public class ComplianceOutcomeViewModel : BaseViewModel
    {
        /// <summary>
        /// Identity of the document as a string; nothing here checks it for null or format.
        /// </summary>
        private string _documentId;

        private string _documentDescription;

        private string _documentReference;

        private string _documentCountry;

        private string _documentNumber;

        private DateTime? _documentIssuedDate;

        private DateTime? _documentExpiredDate;

        /// <summary>
        /// Compared with _documentExpiredDate by ActualExpiryIsDifferent; either may be null.
        /// </summary>
        private DateTime? _actualExpiry;

        /// <summary>
        /// Uses lifted != on DateTime?: both null gives false, exactly one null gives true, and two
        /// values are compared to the tick, so two dates on the same day an hour apart count as
        /// different. No field backs it; the getter reads both properties each time.
        /// </summary>
        public bool ActualExpiryIsDifferent
        {
            get { return this.DocumentExpiredDate != this.ActualExpiry; }
        }

        private string _documentShortDescription;

        /// <summary>
        /// Defaults to 0 until assigned, which cannot be told apart from a real sequence of 0.
        /// </summary>
        private int _documentSequence;

        /// <summary>
        /// Nullable, so it carries three states; null is distinct from false.
        /// </summary>
        private bool? _documentIsMandatory;

        private string _documentIsMandatoryKpi;

        /// <summary>
        /// Sign-on and sign-off each have a status and a separate description string, set
        /// independently.
        /// </summary>
        private string _signOnStatus;

        private string _signOffStatus;

        private string _signOnStatusDescription;

        private string _signOffStatusDescription;

        /// <summary>
        /// Template and compliance ids and names from the matrix are kept as the given strings.
        /// </summary>
        private string _matrixHeaderTemplateId;

        private string _matrixHeaderTemplateName;

        private string _matrixComplianceId;

        private string _matrixComplianceDescription;

        /// <summary>
        /// Each status string has a Kpi companion string; both are set independently and nothing
        /// here keeps them consistent.
        /// </summary>
        private string _docCompliantStatus;

        private string _docCompliantStatusKpi;

        private string _matrixComplianceType;

        /// <summary>
        /// The three counts each default to 0 and each has a matching Kpi string beside it; nothing
        /// here ties a count to its string.
        /// </summary>
        private int _status1Cnt;

        private string _status1Kpi;

        private int _status2Cnt;

        private string _status2Kpi;

        private int _status3Cnt;

        private string _status3Kpi;

        /// <summary>
        /// Backs ValidAtSignOn despite the shorter name; _validASignOff likewise backs
        /// ValidAtSignOff.
        /// </summary>
        private bool? _validASignOn;

        private string _validASignOnKpi;

        private bool? _validASignOff;

        private string _validASignOffKpi;

        /// <summary>
        /// Free text; null until assigned.
        /// </summary>
        private string _note;

        /// <summary>
        /// A count stored as given; it is not derived from any collection in this class.
        /// </summary>
        private int _matrixHeaderTemplateChildCount;

        /// <summary>
        /// A whole number of weeks; no range check is made here, so negatives are accepted.
        /// </summary>
        private int _gracePeriodWeeks;

        private bool _isStatutory;

        /// <summary>
        /// Each property below follows this shape: the getter returns the field, and the setter
        /// hands Set a lambda naming the property plus the field by reference, so renaming a
        /// property updates the lambda rather than a string.
        /// </summary>
        public string DocumentId
        {
            get { return this._documentId; }
            set { this.Set(() => this.DocumentId, ref this._documentId, value); }
        }

        public string DocumentDescription
        {
            get { return this._documentDescription; }
            set { this.Set(() => this.DocumentDescription, ref this._documentDescription, value); }
        }

        public string DocumentReference
        {
            get { return this._documentReference; }
            set { this.Set(() => this.DocumentReference, ref this._documentReference, value); }
        }

        public string DocumentCountry
        {
            get { return this._documentCountry; }
            set { this.Set(() => this.DocumentCountry, ref this._documentCountry, value); }
        }

        public string DocumentNumber
        {
            get { return this._documentNumber; }
            set { this.Set(() => this.DocumentNumber, ref this._documentNumber, value); }
        }

        /// <summary>
        /// Dates are DateTime? throughout, so a missing date stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DocumentIssuedDate
        {
            get { return this._documentIssuedDate; }
            set { this.Set(() => this.DocumentIssuedDate, ref this._documentIssuedDate, value); }
        }

        /// <summary>
        /// Setting this or ActualExpiry changes what ActualExpiryIsDifferent returns on its next
        /// read.
        /// </summary>
        public DateTime? DocumentExpiredDate
        {
            get { return this._documentExpiredDate; }
            set { this.Set(() => this.DocumentExpiredDate, ref this._documentExpiredDate, value); }
        }

        public DateTime? ActualExpiry
        {
            get { return this._actualExpiry; }
            set { this.Set(() => this.ActualExpiry, ref this._actualExpiry, value); }
        }

        public string DocumentShortDescription
        {
            get { return this._documentShortDescription; }
            set { this.Set(() => this.DocumentShortDescription, ref this._documentShortDescription, value); }
        }

        public int DocumentSequence
        {
            get { return this._documentSequence; }
            set { this.Set(() => this.DocumentSequence, ref this._documentSequence, value); }
        }

        /// <summary>
        /// Bound consumers must handle null as well as true and false.
        /// </summary>
        public bool? DocumentIsMandatory
        {
            get { return this._documentIsMandatory; }
            set { this.Set(() => this.DocumentIsMandatory, ref this._documentIsMandatory, value); }
        }

        public string DocumentIsMandatoryKpi
        {
            get { return this._documentIsMandatoryKpi; }
            set { this.Set(() => this.DocumentIsMandatoryKpi, ref this._documentIsMandatoryKpi, value); }
        }

        public string SignOnStatus
        {
            get { return this._signOnStatus; }
            set { this.Set(() => this.SignOnStatus, ref this._signOnStatus, value); }
        }

        public string SignOffStatus
        {
            get { return this._signOffStatus; }
            set { this.Set(() => this.SignOffStatus, ref this._signOffStatus, value); }
        }

        public string SignOnStatusDescription
        {
            get { return this._signOnStatusDescription; }
            set { this.Set(() => this.SignOnStatusDescription, ref this._signOnStatusDescription, value); }
        }

        public string SignOffStatusDescription
        {
            get { return this._signOffStatusDescription; }
            set { this.Set(() => this.SignOffStatusDescription, ref this._signOffStatusDescription, value); }
        }

        public string MatrixHeaderTemplateId
        {
            get { return this._matrixHeaderTemplateId; }
            set { this.Set(() => this.MatrixHeaderTemplateId, ref this._matrixHeaderTemplateId, value); }
        }

        public string MatrixHeaderTemplateName
        {
            get { return this._matrixHeaderTemplateName; }
            set { this.Set(() => this.MatrixHeaderTemplateName, ref this._matrixHeaderTemplateName, value); }
        }

        public string MatrixComplianceId
        {
            get { return this._matrixComplianceId; }
            set { this.Set(() => this.MatrixComplianceId, ref this._matrixComplianceId, value); }
        }

        public string MatrixComplianceDescription
        {
            get { return this._matrixComplianceDescription; }
            set { this.Set(() => this.MatrixComplianceDescription, ref this._matrixComplianceDescription, value); }
        }

        public string DocCompliantStatus
        {
            get { return this._docCompliantStatus; }
            set { this.Set(() => this.DocCompliantStatus, ref this._docCompliantStatus, value); }
        }

        public string DocCompliantStatusKpi
        {
            get { return this._docCompliantStatusKpi; }
            set { this.Set(() => this.DocCompliantStatusKpi, ref this._docCompliantStatusKpi, value); }
        }

        public string MatrixComplianceType
        {
            get { return this._matrixComplianceType; }
            set { this.Set(() => this.MatrixComplianceType, ref this._matrixComplianceType, value); }
        }

        /// <summary>
        /// Paired with Status1Kpi; the same pairing holds for the second and third counts.
        /// </summary>
        public int Status1Cnt
        {
            get { return this._status1Cnt; }
            set { this.Set(() => this.Status1Cnt, ref this._status1Cnt, value); }
        }

        public string Status1Kpi
        {
            get { return this._status1Kpi; }
            set { this.Set(() => this.Status1Kpi, ref this._status1Kpi, value); }
        }

        public int Status2Cnt
        {
            get { return this._status2Cnt; }
            set { this.Set(() => this.Status2Cnt, ref this._status2Cnt, value); }
        }

        public string Status2Kpi
        {
            get { return this._status2Kpi; }
            set { this.Set(() => this.Status2Kpi, ref this._status2Kpi, value); }
        }

        public int Status3Cnt
        {
            get { return this._status3Cnt; }
            set { this.Set(() => this.Status3Cnt, ref this._status3Cnt, value); }
        }

        public string Status3Kpi
        {
            get { return this._status3Kpi; }
            set { this.Set(() => this.Status3Kpi, ref this._status3Kpi, value); }
        }

        /// <summary>
        /// The public name differs from its field (_validASignOn), so look for the field when
        /// tracing where the value is written.
        /// </summary>
        public bool? ValidAtSignOn
        {
            get { return this._validASignOn; }
            set { this.Set(() => this.ValidAtSignOn, ref this._validASignOn, value); }
        }

        public string ValidAtSignOnKpi
        {
            get { return this._validASignOnKpi; }
            set { this.Set(() => this.ValidAtSignOnKpi, ref this._validASignOnKpi, value); }
        }

        /// <summary>
        /// Likewise stored in _validASignOff.
        /// </summary>
        public bool? ValidAtSignOff
        {
            get { return this._validASignOff; }
            set { this.Set(() => this.ValidAtSignOff, ref this._validASignOff, value); }
        }

        public string ValidAtSignOffKpi
        {
            get { return this._validASignOffKpi; }
            set { this.Set(() => this.ValidAtSignOffKpi, ref this._validASignOffKpi, value); }
        }

        public string Note
        {
            get { return this._note; }
            set { this.Set(() => this.Note, ref this._note, value); }
        }

        public int MatrixHeaderTemplateChildCount
        {
            get { return this._matrixHeaderTemplateChildCount; }
            set { this.Set(() => this.MatrixHeaderTemplateChildCount, ref this._matrixHeaderTemplateChildCount, value); }
        }

        public int GracePeriodWeeks
        {
            get { return this._gracePeriodWeeks; }
            set { this.Set(() => this.GracePeriodWeeks, ref this._gracePeriodWeeks, value); }
        }

        /// <summary>
        /// A plain bool, so unlike the nullable flags above it is false until set.
        /// </summary>
        public bool IsStatutory
        {
            get { return this._isStatutory; }
            set { this.Set(() => this.IsStatutory, ref this._isStatutory, value); }
        }
    }
}

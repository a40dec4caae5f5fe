using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselCertificates
{
    /// <summary>
    /// Primary view model containing state and logic for Certificate Association details.
    /// </summary>
    public partial class CertificateAssociationDetailsViewModel : BaseEntityWrapper<CertificateAssociationDetails>
    {

        /// <summary>
        /// Field for property IsSire
        /// </summary>
        private Nullable<bool> _isSire;

        /// <summary>
        /// Field for property AssociationNumber
        /// </summary>
        private string _associationNumber;

        /// <summary>
        /// Field for property AssocNumber
        /// </summary>
        private int? _assocNumber;

        /// <summary>
        /// Field for property IsDuplicate
        /// </summary>
        private bool _isDuplicate;

        /// <summary>
        /// Gets or sets the IsSire.
        /// </summary>
        /// <value>
        /// The IsSire.
        /// </value>
        public Nullable<bool> IsSire
        {
            get
            {
                return _isSire;
            }
            set
            {
                Set(() => this.IsSire, ref _isSire, value);
            }
        }

        /// <summary>
        /// Gets or sets the AssociationNumber.
        /// </summary>
        /// <value>
        /// The AssociationNumber.
        /// </value>
        public string AssociationNumber
        {
            get
            {
                return _associationNumber;
            }
            set
            {
                if (Set(() => this.AssociationNumber, ref _associationNumber, value))
                {
                    this.CraNumber = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the AssocNumber.
        /// </summary>
        /// <value>
        /// The AssocNumber.
        /// </value>
        public int? AssocNumber
        {
            get
            {
                return _assocNumber;
            }
            set
            {
                if (Set(() => this.AssocNumber, ref _assocNumber, value))
                {
                    SetAssociationNumber();
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsDuplicate.
        /// </summary>
        /// <value>
        /// The IsDuplicate.
        /// </value>
        public bool IsDuplicate
        {
            get
            {
                return _isDuplicate;
            }
            set
            {
                Set(() => this.IsDuplicate, ref _isDuplicate, value);
            }
        }

        /// <summary>
        /// Gets the Cat id.
        /// </summary>
        /// <value>
        /// The Cat id.
        /// </value>
        public string CatId { get { return this.Entity != null ? this.Entity.CatId : null; } set { if (this.Entity != null) { this.OnCatIdChanging(ref value); if (!object.Equals(this.Entity.CatId, value)) { this.Entity.CatId = value; this.AddConditionalIsDirty(); this.OnCatIdChanged(); } this.RaisePropertyChanged(() => this.CatId); } } }

        /// <summary>
        /// Gets the Cra id.
        /// </summary>
        /// <value>
        /// The Cra id.
        /// </value>
        public string CraId { get { return this.Entity != null ? this.Entity.CraId : null; } set { if (this.Entity != null) { this.OnCraIdChanging(ref value); if (!object.Equals(this.Entity.CraId, value)) { this.Entity.CraId = value; this.AddConditionalIsDirty(); this.OnCraIdChanged(); } this.RaisePropertyChanged(() => this.CraId); } } }

        /// <summary>
        /// Gets the Crt id.
        /// </summary>
        /// <value>
        /// The Crt id.
        /// </value>
        public string CrtId { get { return this.Entity != null ? this.Entity.CrtId : null; } set { if (this.Entity != null) { this.OnCrtIdChanging(ref value); if (!object.Equals(this.Entity.CrtId, value)) { this.Entity.CrtId = value; this.AddConditionalIsDirty(); this.OnCrtIdChanged(); } this.RaisePropertyChanged(() => this.CrtId); } } }

        /// <summary>
        /// Gets the Cra number.
        /// </summary>
        /// <value>
        /// The Cra number.
        /// </value>
        public string CraNumber { get { return this.Entity != null ? this.Entity.CraNumber : null; } set { if (this.Entity != null) { this.OnCraNumberChanging(ref value); if (!object.Equals(this.Entity.CraNumber, value)) { this.Entity.CraNumber = value; this.AddConditionalIsDirty(); this.OnCraNumberChanged(); } this.RaisePropertyChanged(() => this.CraNumber); } } }

        /// <summary>
        /// Gets the Cra deleted.
        /// </summary>
        /// <value>
        /// The Cra deleted.
        /// </value>
        public bool? CraDeleted { get { return this.Entity != null ? this.Entity.CraDeleted : default(bool?); } set { if (this.Entity != null) { this.OnCraDeletedChanging(ref value); if (!object.Equals(this.Entity.CraDeleted, value)) { this.Entity.CraDeleted = value; this.AddConditionalIsDirty(); this.OnCraDeletedChanged(); } this.RaisePropertyChanged(() => this.CraDeleted); } } }

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateAssociationDetailsViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public CertificateAssociationDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CertificateAssociationDetails(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();

            OnInitialised();
        }

        /// <summary>
        /// Called when [initialised].
        /// </summary>
        private void OnInitialised()
        {
            // This writes the backing field directly so the AssociationNumber setter does not copy
            // the value back into CraNumber and mark the entity dirty while it loads.
            _associationNumber = this.CraNumber;

            if (!string.IsNullOrWhiteSpace(this.CatId))
            {
                // IsSire is three-state: null means no association type is chosen yet, and the
                // number is then neither parsed nor built.
                IsSire = this.CatId == EnumsHelper.GetKeyValue<CertificateAssociationTypes>(CertificateAssociationTypes.Sire);
            }
            else
            {
                IsSire = null;
            }

            if (IsSire != null && !string.IsNullOrWhiteSpace(this.CraNumber))
            {
                // Takes everything after the last dot, e.g. "2.1.7" gives "7". A non-numeric
                // tail throws from Convert.ToInt32.
                _assocNumber = Convert.ToInt32(this.CraNumber.Substring(this.CraNumber.LastIndexOf('.') + 1));
            }

            // The field was set without the setter, so bindings are told here, and
            // SetAssociationNumber is not run again on load.
            this.RaisePropertyChanged(() => this.AssocNumber);

            // Validations are added after the loaded values are in place so the first check sees
            // the real CatId and AssocNumber.
            CreateValidations();
        }

        /// <summary>
        /// Called when [cat id changed].
        /// </summary>
        private void OnCatIdChanged()
        {
            // The type change flips the code prefix, so the number is rebuilt straight away and
            // the stored CraNumber follows the new type.
            if (!string.IsNullOrWhiteSpace(this.CatId))
                IsSire = this.CatId == EnumsHelper.GetKeyValue<CertificateAssociationTypes>(CertificateAssociationTypes.Sire);
            else
                IsSire = null;

            SetAssociationNumber();
        }

        /// <summary>
        /// Set Association Number on IS sire
        /// </summary>
        private void SetAssociationNumber()
        {
            // The prefix comes from the type and the sequence follows it, e.g. Sire with
            // AssocNumber 3 gives "2.1.3" and any other type gives "1.1.3". A null AssocNumber
            // adds nothing, giving "2.1." or "1.1.".
            if (IsSire != null)
                AssociationNumber = (bool)IsSire ? "2.1." + AssocNumber : "1.1." + AssocNumber;
            else
                AssociationNumber = null;
        }

        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            // IsDuplicate is only read here. Whoever sets it must also get this rule checked again
            // for the message to appear.
            this.AddPropertyValidation(() => this.CatId, () => string.IsNullOrWhiteSpace(this.CatId) ? "Association type cannot be blank." : this.IsDuplicate ? "Association type already exist." : string.Empty);
            // Zero and negative numbers pass this rule; only a missing number is rejected.
            this.AddPropertyValidation(() => this.AssocNumber, () => this.AssocNumber == null ? "Association number cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Returns true when AssociationNumber is blank. Otherwise it needs at least three
        /// dot-separated parts, each a non-negative integer, and only on success does it write the
        /// trimmed parts back into CraNumber, e.g. " 1.1.4 " gives "1.1.4".
        /// </summary>
        private bool IsValidAssociationNumber()
        {
            if (!string.IsNullOrWhiteSpace(this.AssociationNumber))
            {
                var assoNumber = this.AssociationNumber;
                string craNumber = null;
                assoNumber = assoNumber.Trim();
                // A value with no dot gets ".0" appended, which still gives only two parts and so
                // fails the three-part check.
                if (assoNumber.IndexOf('.') == -1)
                {
                    assoNumber = assoNumber + "." + "0";
                }

                var splitValues = assoNumber.Split('.');

                // At least three parts are required
                if (splitValues.Count() >= 3)
                {
                    foreach (var s in splitValues)
                    {
                        // An empty part, as from "1..2" or a trailing dot, makes the whole value
                        // invalid.
                        if (!string.IsNullOrWhiteSpace(s))
                        {
                            int outValue = 0;
                            bool ok = int.TryParse(s, out outValue);
                            if (!ok)
                            {
                                return false;
                            }

                            // Negative values are not allowed
                            if (int.TryParse(s, out outValue) && (int.Parse(s) < 0))
                            {
                                return false;
                            }

                            // Parts are rejoined with single dots, so CraNumber keeps the text of
                            // each part as written, including any leading zeros.
                            if (!string.IsNullOrWhiteSpace(craNumber))
                            {
                                craNumber += ".";
                            }

                            craNumber += s;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                // CraNumber changes only after every part has passed; an early return leaves it as
                // it was.
                this.CraNumber = craNumber;
            }

            return true;
        }
        partial void OnCatIdChanging(ref string value);
        partial void OnCraIdChanging(ref string value);
        partial void OnCraIdChanged();
        partial void OnCrtIdChanging(ref string value);
        partial void OnCrtIdChanged();
        partial void OnCraNumberChanging(ref string value);
        partial void OnCraNumberChanged();
        partial void OnCraDeletedChanging(ref bool? value);
        partial void OnCraDeletedChanged();
    }
}

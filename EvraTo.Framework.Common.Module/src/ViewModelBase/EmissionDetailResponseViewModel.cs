/*
 * Wraps an EmissionDetailResponse for binding and exposes its fields as properties that read
 * through to the entity and write back to it. Each setter updates the entity only when one is
 * present and the value differs, then marks the wrapper dirty and raises change notification. When
 * the object is constructed, OnInitialised derives two display-only values, CharterNumber and
 * VoyageTypeDescription, which are kept in private fields and not written to the entity. None of
 * the entity-backed setters re-runs OnInitialised, so changing a charter part or VoyageType
 * afterwards leaves both derived values as they were computed at construction.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EmissionDetailResponseViewModel : BaseEntityWrapper<EmissionDetailResponse>
    {

        #region Properties



        /// <summary>
        /// Backing store for CharterNumber. It lives only on the view model, so assigning it never
        /// touches the entity or the dirty state.
        /// </summary>
        private string _charterNumber;

      


        /// <summary>
        /// Backing store for VoyageTypeDescription. It stays null unless VoyageType was non-blank
        /// when OnInitialised ran.
        /// </summary>
        private string _voyageTypeDescription;
       

        /// <summary>
        /// Gets and Sets the ChtCompany as string
        /// </summary>
        public string ChtCompany
        {
            get
            {
                // With no entity the getter yields null rather than throwing, so a binding simply
                // shows an empty value.
                return null == this.Entity ? null : this.Entity.ChtCompany;
            }
            set
            {
                // With no entity the assigned value is silently dropped and no change notification
                // is raised.
                if (null != this.Entity)
                {
                    // An unchanged value leaves the entity alone and skips the dirty mark, so
                    // re-entering the same text does not flag the record as edited.
                    if (!Equals(this.Entity.ChtCompany, value))
                    {
                        // Changing a charter part here does not rebuild CharterNumber, which keeps
                        // the text composed at construction.
                        this.Entity.ChtCompany = value;
                        // Reached only when the stored value actually changed, which keeps the
                        // dirty mark tied to real edits.
                        this.AddConditionalIsDirty();
                    }
                    // Notification fires on every assignment while an entity exists, even when the
                    // value was equal, so bound views refresh regardless.
                    this.RaisePropertyChanged(() => this.ChtCompany);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the ChtVessel as string
        /// </summary>
        public string ChtVessel
        {
            get
            {
                return null == this.Entity ? null : this.Entity.ChtVessel;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.ChtVessel, value))
                    {
                        this.Entity.ChtVessel = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChtVessel);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the ChtType as string
        /// </summary>
        public string ChtType
        {
            get
            {
                return null == this.Entity ? null : this.Entity.ChtType;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.ChtType, value))
                    {
                        this.Entity.ChtType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChtType);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the ChtVoyCode as string
        /// </summary>
        public string ChtVoyCode
        {
            get
            {
                return null == this.Entity ? null : this.Entity.ChtVoyCode;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.ChtVoyCode, value))
                    {
                        this.Entity.ChtVoyCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChtVoyCode);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the FromPort as string
        /// </summary>
        public string FromPort
        {
            get
            {
                return null == this.Entity ? null : this.Entity.FromPort;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.FromPort, value))
                    {
                        this.Entity.FromPort = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FromPort);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the ToPort as string
        /// </summary>
        public string ToPort
        {
            get
            {
                return null == this.Entity ? null : this.Entity.ToPort;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.ToPort, value))
                    {
                        this.Entity.ToPort = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ToPort);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the FromDate as nullable System.DateTime
        /// </summary>
        public System.DateTime? FromDate
        {
            get
            {
                // A null FromDate and no entity both read as null, so callers cannot tell them
                // apart from this property alone.
                return null == this.Entity ? null : this.Entity.FromDate;
            }
            set
            {
                if (null != this.Entity)
                {
                    // Nullable values are compared by Equals, so null against null counts as
                    // unchanged and null against any date counts as a change.
                    if (!Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FromDate);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the ToDate as nullable System.DateTime
        /// </summary>
        public System.DateTime? ToDate
        {
            get
            {
                return null == this.Entity ? null : this.Entity.ToDate;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ToDate);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the AtseaEmission as nullable float
        /// </summary>
        public float? AtseaEmission
        {
            get
            {
                // Float values are compared exactly, so 1.0f replaced by 1.0000001f is a change
                // and marks the record dirty.
                return null == this.Entity ? null : this.Entity.AtseaEmission;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.AtseaEmission, value))
                    {
                        this.Entity.AtseaEmission = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AtseaEmission);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the AtPortEmission as nullable float
        /// </summary>
        public float? AtPortEmission
        {
            get
            {
                return null == this.Entity ? null : this.Entity.AtPortEmission;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.AtPortEmission, value))
                    {
                        this.Entity.AtPortEmission = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AtPortEmission);
                }
            }
        }



        /// <summary>
        /// Gets and Sets the VoyageType as string
        /// </summary>
        public string VoyageType
        {
            get
            {
                return null == this.Entity ? null : this.Entity.VoyageType;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.VoyageType, value))
                    {
                        // Assigning a new VoyageType does not refresh VoyageTypeDescription, which
                        // was resolved once in OnInitialised.
                        this.Entity.VoyageType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoyageType);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the VoyageNumber as string
        /// </summary>
        public string VoyageNumber
        {
            get
            {
                return null == this.Entity ? null : this.Entity.VoyageNumber;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.VoyageNumber, value))
                    {
                        this.Entity.VoyageNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoyageNumber);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the PosId as string
        /// </summary>
        public string PosId
        {
            get
            {
                return null == this.Entity ? null : this.Entity.PosId;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.PosId, value))
                    {
                        this.Entity.PosId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PosId);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the ChtNumber as string
        /// </summary>
        public string ChtNumber
        {
            get
            {
                return null == this.Entity ? null : this.Entity.ChtNumber;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.ChtNumber, value))
                    {
                        this.Entity.ChtNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChtNumber);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the ChtVoyage as nullable int
        /// </summary>
        public int? ChtVoyage
        {
            get
            {
                // This value supplies the last segment of the composed CharterNumber when no
                // reference number is present.
                return null == this.Entity ? null : this.Entity.ChtVoyage;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.ChtVoyage, value))
                    {
                        this.Entity.ChtVoyage = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChtVoyage);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the CharterReferenceNumber as string
        /// </summary>
        public string CharterReferenceNumber
        {
            get
            {
                // A non-blank value here takes precedence over every Cht part when CharterNumber
                // is built.
                return null == this.Entity ? null : this.Entity.CharterReferenceNumber;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.CharterReferenceNumber, value))
                    {
                        this.Entity.CharterReferenceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterReferenceNumber);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the DerivedEmission as decimal
        /// </summary>
        public decimal DerivedEmission
        {
            get
            {
                // A non-nullable decimal falls back to 0 without an entity, which looks the same
                // as a genuine zero emission.
                return null == this.Entity ? default(decimal) : this.Entity.DerivedEmission;
            }
            set
            {
                if (null != this.Entity)
                {
                    // Decimal Equals compares by value, so replacing 1.0m with 1.00m counts as
                    // unchanged and does not mark the record dirty.
                    if (!Equals(this.Entity.DerivedEmission, value))
                    {
                        this.Entity.DerivedEmission = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DerivedEmission);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the DerivedEEOI as decimal
        /// </summary>
        public decimal DerivedEEOI
        {
            get
            {
                return null == this.Entity ? default(decimal) : this.Entity.DerivedEEOI;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.DerivedEEOI, value))
                    {
                        this.Entity.DerivedEEOI = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DerivedEEOI);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the Cargo as nullable float
        /// </summary>
        public float? Cargo
        {
            get
            {
                return null == this.Entity ? null : this.Entity.Cargo;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.Cargo, value))
                    {
                        this.Entity.Cargo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Cargo);
                }
            }
        }


        /// <summary>
        /// Gets and Sets the TotalDistance as nullable float
        /// </summary>
        public float? TotalDistance
        {
            get
            {
                return null == this.Entity ? null : this.Entity.TotalDistance;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.TotalDistance, value))
                    {
                        this.Entity.TotalDistance = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TotalDistance);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the Transportation as decimal
        /// </summary>
        public decimal Transportation
        {
            get
            {
                // As with the other decimal properties, a missing entity reads as 0 here.
                return null == this.Entity ? default(decimal) : this.Entity.Transportation;
            }
            set
            {
                if (null != this.Entity)
                {
                    if (!Equals(this.Entity.Transportation, value))
                    {
                        this.Entity.Transportation = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Transportation);
                }
            }
        }
       
        #endregion



        #region methods
        /// <summary>
        /// Runs once from the constructor. It reads every input through the entity-backed
        /// properties, so with no entity all parts are null and CharterNumber ends up as an empty
        /// string while VoyageTypeDescription stays null.
        /// </summary>
        private void OnInitialised()
        {
            // The reference number is used as is, even when the individual Cht parts are also
            // filled in.
            if (!string.IsNullOrWhiteSpace(this.CharterReferenceNumber))
            {
                this.CharterNumber = this.CharterReferenceNumber;
            }
            else
            {
                // The composition starts from the company, or from an empty string, so each
                // following step can test whether anything has been written yet.
                this.CharterNumber = (!(string.IsNullOrWhiteSpace(this.ChtCompany)) ? this.ChtCompany : "");
                // A slash is added only when both the text built so far and the next part are
                // non-blank, so a blank part adds no separator and there is never a leading slash.
                // For example, company blank and vessel "V1" gives "V1", and company "ABC" with
                // vessel null gives "ABC". The part is appended even when it is whitespace, and
                // then without a slash.
                this.CharterNumber = this.CharterNumber + ((!(string.IsNullOrWhiteSpace(this.CharterNumber) || string.IsNullOrWhiteSpace(this.ChtVessel))) ? "/" : "") + this.ChtVessel;
                // Same rule for the type. For example, "ABC" with a null vessel and type "TC"
                // gives "ABC/TC", with no doubled slash for the missing vessel.
                this.CharterNumber = this.CharterNumber + ((!(string.IsNullOrWhiteSpace(this.CharterNumber) || string.IsNullOrWhiteSpace(this.ChtType))) ? "/" : "") + this.ChtType;
                // Same rule for the charter number. With every part filled in, the result reads
                // company/vessel/type/number, for example "ABC/V1/TC/123".
                this.CharterNumber = this.CharterNumber + ((!(string.IsNullOrWhiteSpace(this.CharterNumber) || string.IsNullOrWhiteSpace(this.ChtNumber))) ? "/" : "") + this.ChtNumber;
                // A null ChtVoyage is boxed to null and converts to an empty string, so it adds
                // neither a slash nor text. A value of 7 turns "ABC/V1/TC/123" into
                // "ABC/V1/TC/123/7".
                this.CharterNumber = this.CharterNumber + ((!(string.IsNullOrWhiteSpace(this.CharterNumber) || String.IsNullOrWhiteSpace(Convert.ToString(this.ChtVoyage)))) ? "/" : "") + (this.ChtVoyage.HasValue ? this.ChtVoyage.Value.ToString() : "");
            }

            // A blank VoyageType skips the lookup entirely, so VoyageTypeDescription keeps its
            // default null.
            if (!string.IsNullOrWhiteSpace(this.VoyageType))
            {
                // The stored string id is mapped to a PosType value, and that value's description
                // becomes the display text for the voyage type.
                var enumType = EnumsHelper.GetEnumById<PosType>(this.VoyageType);
                this.VoyageTypeDescription = EnumsHelper.GetDescription<PosType>(enumType);
            }


        }


        #endregion

        /// <summary>
        /// Display-only and derived. Its setter has no equality check and no dirty mark, so every
        /// assignment raises notification without flagging an edit.
        /// </summary>
        public string CharterNumber
        {
            get { return _charterNumber; }
            set
            {
                _charterNumber = value;
                RaisePropertyChanged(() => CharterNumber);
            }
        }

        /// <summary>
        /// Display-only text for VoyageType. It is set only by OnInitialised in this class and is
        /// not written back to the entity.
        /// </summary>
        public string VoyageTypeDescription
        {
            get { return _voyageTypeDescription; }
            set
            {
                _voyageTypeDescription = value;
                RaisePropertyChanged(() => VoyageTypeDescription);
            }
        }

        /// <summary>
        /// The base constructor runs first with the entity and context, and OnInitialised then
        /// reads the entity through the wrapper's properties. The derived display values therefore
        /// reflect the entity exactly as it was passed in.
        /// </summary>
        public EmissionDetailResponseViewModel(EmissionDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // This is the only call to OnInitialised in this class, so the derived values are
            // computed once per instance.
            OnInitialised();
        }
    }


}

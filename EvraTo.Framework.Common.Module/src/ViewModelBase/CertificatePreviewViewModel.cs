/*
 * Wraps a certificate preview record for editing and binding. Nearly every property reads through
 * to the record and returns the type's default when none is attached. On a real change a setter
 * stores the value and calls AddConditionalIsDirty, and it raises PropertyChanged on every write.
 * DateFrom is the one property with a side effect: a real change runs OnDateFromChanged, which can
 * recompute DateTo from Validity and always resets SelectableStartDate. SelectableStartDate lives
 * in a private field rather than on the record. NavigateCertificates reads VesselId and
 * VesselCertificateId to build the start parameter for the vessel certificate list.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CertificatePreviewViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Common.CertificatePreview>
    {
        /// <summary>
        /// Builds its own empty CertificatePreview and passes true as the third base argument. The
        /// constructor that wraps a caller's record uses the two-argument base form instead.
        /// </summary>
        public CertificatePreviewViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new EvraTo.DataServices.Shared.Contracts.Common.CertificatePreview(), context, true)
        {
        }

        #region TableOfContents

        /// <summary>
        /// Opens the vessel certificate list for a port call. The filter is keyed by this vessel's
        /// VesselId with the Certificates menu type, and this certificate is passed as the one to
        /// preselect. portFromDate may be null, in which case the list opens with no start date.
        /// </summary>
        public void NavigateCertificates(DateTime? portFromDate)
        {
            // Filter is used on the next line without being created here, so this relies on
            // CertificatesStartParameter supplying a Filter instance itself.
            var parameter = new CertificatesStartParameter();
            // VesselId is read through this wrapper, so with no record attached the menu item
            // identifier is null.
            parameter.Filter.UserMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { Identifier = this.VesselId, UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Certificates };
            // Marks the navigation as coming from port planning, so the target reads
            // PortParameters for the preselected certificate and start date.
            parameter.IsFromPortPlanning = true;
            // SelectedCertificateId also comes through the wrapper and is null when no record is
            // attached. The start date is passed through unchanged, null included.
            parameter.PortParameters = new PortPlanningParamters
            {
                SelectedCertificateId = VesselCertificateId,
                StartDate = portFromDate,
            };
            // VMService comes from the base class. Navigation happens at once and nothing is
            // returned to the caller.
            this.VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(parameter);
        }

        
        #endregion

        #region Validity

        /// <summary>
        /// Validity is used only when DateFrom changes. Changing Validity alone leaves DateTo as it
        /// is until DateFrom is set again.
        /// </summary>
        public Int32? Validity
        {
            // With no entity the getter returns null, and the setter ignores the write without
            // raising a change notification.
            get { return Entity != null ? Entity.Validity : default(Int32?); }
            set
            {
                if (Entity == null)
                    return;
                // The record is marked dirty only on a real change, but the notification is raised
                // on every assignment.
                if (!Object.Equals(Entity.Validity, value))
                {
                    // Storing a new Validity does not call OnDateFromChanged, unlike the DateFrom
                    // setter.
                    Entity.Validity = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.Validity);
            }
        }

        #endregion

        #region DateFrom

        /// <summary>
        /// Setting DateFrom can also overwrite DateTo and SelectableStartDate through
        /// OnDateFromChanged.
        /// </summary>
        public DateTime? DateFrom
        {
            // With no record attached this returns null, and OnDateFromChanged then clears
            // SelectableStartDate.
            get { return Entity != null ? Entity.DateFrom : default(DateTime?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.DateFrom, value))
                {
                    // The value is written to the record before OnDateFromChanged runs, because
                    // that method reads it back through the DateFrom getter.
                    Entity.DateFrom = value;
                    AddConditionalIsDirty();
                    // This runs after Entity.DateFrom is stored, so the recalculation reads the
                    // new value. It does not run when the same value is assigned again, so DateTo
                    // is kept.
                    OnDateFromChanged();
                }
                // The DateTo and SelectableStartDate notifications raised inside OnDateFromChanged
                // fire before this DateFrom notification.
                this.RaisePropertyChanged(() => this.DateFrom);
            }
        }

        #endregion

        #region DateTo

        /// <summary>
        /// A later change to DateFrom can replace a value typed in here, when Validity is set.
        /// </summary>
        public DateTime? DateTo
        {
            get { return Entity != null ? Entity.DateTo : default(DateTime?); }
            set
            {
                if (Entity == null)
                    return;
                // OnDateFromChanged also writes through here. If the recomputed DateTo equals the
                // stored one, nothing is marked dirty, but the notification still fires.
                if (!Object.Equals(Entity.DateTo, value))
                {
                    Entity.DateTo = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.DateTo);
            }
        }

        #endregion

        #region RangeType

        /// <summary>
        /// RangeType is a nullable enum stored apart from the string property CertificateRangeType
        /// and from RangeTypeDescription. Nothing in this class keeps the three in step.
        /// </summary>
        public CertificateRangeType? RangeType
        {
            get { return Entity != null ? Entity.RangeType : default(CertificateRangeType?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.RangeType, value))
                {
                    Entity.RangeType = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.RangeType);
            }
        }

        #endregion

        #region UpdatedDate

        /// <summary>
        /// UpdatedDate and UpdatedDateUTC are stored independently. Neither setter converts or
        /// fills in the other.
        /// </summary>
        public DateTime? UpdatedDate
        {
            get { return Entity != null ? Entity.UpdatedDate : default(DateTime?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.UpdatedDate, value))
                {
                    Entity.UpdatedDate = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.UpdatedDate);
            }
        }

        #endregion

        #region UpdatedDateUTC

        public DateTime? UpdatedDateUTC
        {
            get { return Entity != null ? Entity.UpdatedDateUTC : default(DateTime?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.UpdatedDateUTC, value))
                {
                    Entity.UpdatedDateUTC = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.UpdatedDateUTC);
            }
        }

        #endregion

        #region CertificateSection1

        /// <summary>
        /// The three section values are separate nullable integers. No range or uniqueness check is
        /// made here.
        /// </summary>
        public Int32? CertificateSection1
        {
            get { return Entity != null ? Entity.CertificateSection1 : default(Int32?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.CertificateSection1, value))
                {
                    Entity.CertificateSection1 = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.CertificateSection1);
            }
        }

        #endregion

        #region CertificateSection2

        public Int32? CertificateSection2
        {
            get { return Entity != null ? Entity.CertificateSection2 : default(Int32?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.CertificateSection2, value))
                {
                    Entity.CertificateSection2 = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.CertificateSection2);
            }
        }

        #endregion

        #region CertificateSection3

        public Int32? CertificateSection3
        {
            get { return Entity != null ? Entity.CertificateSection3 : default(Int32?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.CertificateSection3, value))
                {
                    Entity.CertificateSection3 = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.CertificateSection3);
            }
        }

        #endregion

        #region WindowBeforeExpiry

        /// <summary>
        /// The window sizes are stored as given. Nothing in this class derives them from or checks
        /// them against the dates.
        /// </summary>
        public Int32? WindowBeforeExpiry
        {
            get { return Entity != null ? Entity.WindowBeforeExpiry : default(Int32?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.WindowBeforeExpiry, value))
                {
                    Entity.WindowBeforeExpiry = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.WindowBeforeExpiry);
            }
        }

        #endregion

        #region WindowAfterExpiry

        /// <summary>
        /// Stored as given, just like WindowBeforeExpiry. Changing it does not update
        /// EndOfWindowDate.
        /// </summary>
        public Int32? WindowAfterExpiry
        {
            get { return Entity != null ? Entity.WindowAfterExpiry : default(Int32?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.WindowAfterExpiry, value))
                {
                    Entity.WindowAfterExpiry = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.WindowAfterExpiry);
            }
        }

        #endregion

        #region IsDocumentAvailable

        /// <summary>
        /// IsDocumentAvailable and DocumentCount are written independently, so a count above zero
        /// with availability false is not prevented here.
        /// </summary>
        public Boolean? IsDocumentAvailable
        {
            get { return Entity != null ? Entity.IsDocumentAvailable : default(Boolean?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.IsDocumentAvailable, value))
                {
                    Entity.IsDocumentAvailable = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.IsDocumentAvailable);
            }
        }

        #endregion

        #region DocumentCount

        public Int32? DocumentCount
        {
            get { return Entity != null ? Entity.DocumentCount : default(Int32?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.DocumentCount, value))
                {
                    Entity.DocumentCount = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.DocumentCount);
            }
        }

        #endregion

        #region EndOfWindowDate

        /// <summary>
        /// EndOfWindowDate is only stored, not computed from the window sizes here.
        /// </summary>
        public DateTime? EndOfWindowDate
        {
            get { return Entity != null ? Entity.EndOfWindowDate : default(DateTime?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.EndOfWindowDate, value))
                {
                    Entity.EndOfWindowDate = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.EndOfWindowDate);
            }
        }

        #endregion

        #region IsActive

        /// <summary>
        /// Because the type is nullable, null, false and true are three distinct values. Clearing a
        /// stored false to null counts as a change and marks the record dirty.
        /// </summary>
        public Boolean? IsActive
        {
            get { return Entity != null ? Entity.IsActive : default(Boolean?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.IsActive, value))
                {
                    Entity.IsActive = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.IsActive);
            }
        }

        #endregion

        #region IsCertificateModified

        public Boolean? IsCertificateModified
        {
            get { return Entity != null ? Entity.IsCertificateModified : default(Boolean?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.IsCertificateModified, value))
                {
                    Entity.IsCertificateModified = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.IsCertificateModified);
            }
        }

        #endregion

        #region IsDeleted

        /// <summary>
        /// This nullable IsDeleted returns null rather than false when no record is attached.
        /// </summary>
        public Boolean? IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(Boolean?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.IsDeleted);
            }
        }

        #endregion

        #region CertExtendedNo

        public Int32? CertExtendedNo
        {
            get { return Entity != null ? Entity.CertExtendedNo : default(Int32?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.CertExtendedNo, value))
                {
                    Entity.CertExtendedNo = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.CertExtendedNo);
            }
        }

        #endregion

        #region RequireShipVisit

        public Boolean? RequireShipVisit
        {
            get { return Entity != null ? Entity.RequireShipVisit : default(Boolean?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.RequireShipVisit, value))
                {
                    Entity.RequireShipVisit = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.RequireShipVisit);
            }
        }

        #endregion

        #region PosStartDate

        /// <summary>
        /// PosStartDate and PosEndDate are stored independently, with no check that the start
        /// precedes the end.
        /// </summary>
        public DateTime? PosStartDate
        {
            get { return Entity != null ? Entity.PosStartDate : default(DateTime?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.PosStartDate, value))
                {
                    Entity.PosStartDate = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.PosStartDate);
            }
        }

        #endregion

        #region PosEndDate

        public DateTime? PosEndDate
        {
            get { return Entity != null ? Entity.PosEndDate : default(DateTime?); }
            set
            {
                if (Entity == null)
                    return;
                if (!Object.Equals(Entity.PosEndDate, value))
                {
                    Entity.PosEndDate = value;
                    AddConditionalIsDirty();
                }
                this.RaisePropertyChanged(() => this.PosEndDate);
            }
        }

        #endregion

        #region SelectableStartDate

        /// <summary>
        /// Held on the view model rather than on the record. It starts as null and is written only
        /// through the SelectableStartDate setter.
        /// </summary>
        private DateTime? _selectableStartDate;

        #endregion
        /// <summary>
        /// Keeps the dependent dates in step with DateFrom. When DateFrom is cleared, DateTo stays
        /// and only SelectableStartDate is reset.
        /// </summary>
        private void OnDateFromChanged()
        {
            // Worked example: with DateFrom on the 15th and Validity 12, AddMonths gives the 15th
            // of the same month a year later, so DateTo becomes the 14th. AddMonths clamps to the
            // last day of the target month, so a DateFrom on the 31st with Validity 1 and a 30-day
            // next month gives the 30th, and DateTo becomes the 29th. A negative Validity moves
            // DateTo back before DateFrom. A result outside DateTime's range makes AddMonths throw
            // ArgumentOutOfRangeException.
            if (this.DateFrom.HasValue)
            {
                // Without a Validity, DateTo is not touched.
                if (this.Validity.HasValue)
                    this.DateTo = this.DateFrom.Value.AddMonths(this.Validity.Value).AddDays(-1);

                // The earliest selectable date is the day after DateFrom.
                this.SelectableStartDate = this.DateFrom.Value.AddDays(1);
            }
            else
                this.SelectableStartDate = null;
        }

        /// <summary>
        /// NavigateCertificates passes this value as the certificate to preselect in the opened
        /// list.
        /// </summary>
        public string VesselCertificateId
        {
            get { return Entity != null ? Entity.VesselCertificateId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselCertificateId, value))
                    {
                        Entity.VesselCertificateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselCertificateId);
                }
            }
        }

        /// <summary>
        /// NavigateCertificates uses this value as the identifier of the Certificates menu item.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// This string is separate from the RangeType enum property, so setting one leaves the
        /// other as it was.
        /// </summary>
        public string CertificateRangeType
        {
            get { return Entity != null ? Entity.CertificateRangeType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertificateRangeType, value))
                    {
                        Entity.CertificateRangeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CertificateRangeType);
                }
            }
        }

        /// <summary>
        /// The backing field is the only place this value is kept. It does not depend on whether a
        /// record is attached.
        /// </summary>
        public DateTime? SelectableStartDate
        {
            get
            {
                return _selectableStartDate;
            }
            // Unlike the other setters, this one has no equality check, no record check and no
            // AddConditionalIsDirty call. Every write, even with no record attached, raises a
            // notification but never marks anything dirty.
            set
            {
                _selectableStartDate = value;
                RaisePropertyChanged(() => SelectableStartDate);
            }
        }

        /// <summary>
        /// Wraps the caller's record through the base class's two-argument constructor, unlike the
        /// constructor at the top, which creates its own record.
        /// </summary>
        public CertificatePreviewViewModel(EvraTo.DataServices.Shared.Contracts.Common.CertificatePreview entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Vessel and VesselId are stored separately, so changing the id does not update this text.
        /// </summary>
        public string Vessel
        {
            get { return Entity != null ? Entity.Vessel : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Vessel, value))
                    {
                        Entity.Vessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Vessel);
                }
            }
        }

        public string VesselCertificateLogId
        {
            get { return Entity != null ? Entity.VesselCertificateLogId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselCertificateLogId, value))
                    {
                        Entity.VesselCertificateLogId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselCertificateLogId);
                }
            }
        }

        public string PosId
        {
            get { return Entity != null ? Entity.PosId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosId);
                }
            }
        }

        public string CountryCode
        {
            get { return Entity != null ? Entity.CountryCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryCode);
                }
            }
        }

        public string PortName
        {
            get { return Entity != null ? Entity.PortName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        public string IssuedIn
        {
            get { return Entity != null ? Entity.IssuedIn : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IssuedIn, value))
                    {
                        Entity.IssuedIn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IssuedIn);
                }
            }
        }

        public string Annotation
        {
            get { return Entity != null ? Entity.Annotation : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Annotation, value))
                    {
                        Entity.Annotation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Annotation);
                }
            }
        }

        public string Name
        {
            get { return Entity != null ? Entity.Name : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Name);
                }
            }
        }

        public string CertificateType
        {
            get { return Entity != null ? Entity.CertificateType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertificateType, value))
                    {
                        Entity.CertificateType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CertificateType);
                }
            }
        }

        /// <summary>
        /// The parent link is stored as a plain string. Nothing here checks that it differs from
        /// VesselCertificateId.
        /// </summary>
        public string ParentVesselCertificateId
        {
            get { return Entity != null ? Entity.ParentVesselCertificateId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentVesselCertificateId, value))
                    {
                        Entity.ParentVesselCertificateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentVesselCertificateId);
                }
            }
        }

        /// <summary>
        /// Unlike most numbers here, this one is a non-nullable int, so with no record attached the
        /// getter returns 0 rather than null. Object.Equals boxes both values and compares them
        /// numerically.
        /// </summary>
        public int MappedOrderCount
        {
            get { return Entity != null ? Entity.MappedOrderCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedOrderCount, value))
                    {
                        Entity.MappedOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MappedOrderCount);
                }
            }
        }

        public string PpaId
        {
            get { return Entity != null ? Entity.PpaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PpaId, value))
                    {
                        Entity.PpaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PpaId);
                }
            }
        }

        public string VmaId
        {
            get { return Entity != null ? Entity.VmaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VmaId);
                }
            }
        }

        /// <summary>
        /// The status id and the status text in CrtPortActivityStatus are stored independently.
        /// Setting one does not look up or clear the other.
        /// </summary>
        public string CrtPortActivityStatusId
        {
            get { return Entity != null ? Entity.CrtPortActivityStatusId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrtPortActivityStatusId, value))
                    {
                        Entity.CrtPortActivityStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrtPortActivityStatusId);
                }
            }
        }

        public string CrtPortActivityStatus
        {
            get { return Entity != null ? Entity.CrtPortActivityStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrtPortActivityStatus, value))
                    {
                        Entity.CrtPortActivityStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrtPortActivityStatus);
                }
            }
        }

        public string CertificateNumber
        {
            get { return Entity != null ? Entity.CertificateNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertificateNumber, value))
                    {
                        Entity.CertificateNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CertificateNumber);
                }
            }
        }

        /// <summary>
        /// Stored as given. It is not derived from RangeType or CertificateRangeType.
        /// </summary>
        public string RangeTypeDescription
        {
            get { return Entity != null ? Entity.RangeTypeDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RangeTypeDescription, value))
                    {
                        Entity.RangeTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RangeTypeDescription);
                }
            }
        }

        /// <summary>
        /// Passes nothing to the base class. While no record is attached, every getter here returns
        /// its default and every setter except SelectableStartDate is ignored.
        /// </summary>
        public CertificatePreviewViewModel()
        {
        }
    }
}

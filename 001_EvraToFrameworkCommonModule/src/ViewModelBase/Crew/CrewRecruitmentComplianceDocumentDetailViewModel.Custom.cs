using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// ViewModel class representing CrewRecruitmentComplianceDocumentDetail.
    /// </summary>
    public partial class CrewRecruitmentComplianceDocumentDetailViewModel : BaseEntityWrapper<CrewRecruitmentComplianceDocumentDetail>
    {
        private string _documentStatus;

        /// <summary>
        /// Sets Status of  document.
        /// </summary>
        public void SetDocumentStatus(int? baselineDays)
        {
            // With a baseline of N days the reference date is today plus N+1; for example, N = 0
            // compares against tomorrow. Null uses today itself.
            var baselineDateSelected = baselineDays == null ? DateTime.Today : DateTime.Today
               .AddDays(baselineDays.Value + 1);
            // A missing warning window falls back to 90 days.
            var docWarningDaysNum = DocWarningDaysInNumbers ?? 90;
            // A null expiry date compares false against both dates, so a document with an id but
            // no expiry stays Valid.
            DocumentStatus = "Valid"; // Default Value
            // The checks run in order, so a document with no id is Missing whatever its expiry
            // says.
            if (String.IsNullOrWhiteSpace(CrewDocumentId))
            {
                DocumentStatus = "Missing";
            }
            else if (ExpiryDate < baselineDateSelected)
            {
                DocumentStatus = "Expired";
            }
            else if (ExpiryDate <= baselineDateSelected.AddDays(docWarningDaysNum))
            {
                DocumentStatus = "Expiring";  
            }
        }

        /// <summary>
        /// Issued Date.
        /// </summary>
        public System.Nullable<System.DateTime> IssuedDate
        {
            get
            {
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.IssuedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IssuedDate, value))
                    {
                        Entity.IssuedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssuedDate);
                }
            }
        }

        /// <summary>
        /// Expiry Date.
        /// </summary>
        public System.Nullable<System.DateTime> ExpiryDate
        {
            get
            {
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.ExpiryDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }

        /// <summary>
        /// Updated On.
        /// </summary>
        public System.Nullable<System.DateTime> UpdatedOn
        {
            get
            {
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.UpdatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        /// <summary>
        /// Document warning days in numbers.
        /// </summary>
        public int? DocWarningDaysInNumbers
        {
            get
            {
                return Entity == null ? default(int?) : Entity.DocWarningDaysInNumbers;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocWarningDaysInNumbers, value))
                    {
                        Entity.DocWarningDaysInNumbers = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocWarningDaysInNumbers);
                }
            }
        }

        /// <summary>
        /// Waiver Expiry Date.
        /// </summary>
        public System.Nullable<System.DateTime> WaiverExpiryDate
        {
            get
            {
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.WaiverExpiryDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WaiverExpiryDate, value))
                    {
                        Entity.WaiverExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WaiverExpiryDate);
                }
            }
        }

        private DateTime? _updatedOnDate;
        /// <summary>
        /// Updated on Date.
        /// </summary>
        public DateTime? UpdatedOnDate
        {
            get
            {
                return _updatedOnDate;
            }
            set
            {
                _updatedOnDate = value;
                RaisePropertyChanged(() => UpdatedOnDate);
            }
        }

        partial void OnInitialised()
        {
            // The date part is copied once at initialisation; later changes to UpdatedOn do not
            // refresh this field.
            UpdatedOnDate = UpdatedOn.HasValue ? UpdatedOn.Value.Date : default(DateTime?);
            // The initial status always uses today as the baseline; callers pass a day count to
            // re-evaluate against a later date.
            SetDocumentStatus(null);
        }
    }
}

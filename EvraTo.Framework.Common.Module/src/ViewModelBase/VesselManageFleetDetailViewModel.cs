/*
 * Wraps a fleet-detail entity so its valid-from and valid-to dates can be edited, validated and
 * checked against today. The date setters write through to the wrapped entity, mark it dirty only
 * on a real change, and raise change notification whenever an entity is present. A ToDate change
 * also calls OnToDateChanged. SetServiceDates stores management start and end bounds that the
 * validators compare against. CreateValidationRules ties each date to its validator, which returns
 * an empty string when the date is valid.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselManageFleetDetailViewModel : BaseEntityWrapper<VesselManageFleetDetail>
    {
        /// <summary>
        /// Callback invoked by RaiseOnFleetToDateChanged with the current ToDate; while it is null
        /// nobody is notified.
        /// </summary>
        public Action<DateTime?> OnFleetToDateChanged;
        bool _isToDateMandatory;
        /// <summary>
        /// Management bounds stored by SetServiceDates; a null bound skips the matching range
        /// check.
        /// </summary>
        DateTime? _serviceStartDate;
        DateTime? _serviceEndDate;
        bool _isCurrentFleet;
        /// <summary>
        /// Optional overrides; when null or whitespace the validators fall back to their built-in
        /// messages.
        /// </summary>
        string _startDateValidationMessage;
        string _endDateValidationMessage;
        bool _isStartDateEnabled;
        public DateTime? FromDate
        {
            get { return Entity?.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // Setting the same date again leaves the dirty state alone, but the
                    // notification below still fires.
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        public DateTime? ToDate
        {
            get { return Entity?.ToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        public void SetServiceDates(DateTime? serviceStartDate, DateTime? serviceEndDate)
        {
            _serviceStartDate = serviceStartDate;
            _serviceEndDate = serviceEndDate;
            RaisePropertyChanged(() => ServiceStartDate);
            RaisePropertyChanged(() => ServiceEndDate);
        }
        /// <summary>
        /// Passes ToDate as read through the entity, so it is null when no entity is wrapped.
        /// </summary>
        void RaiseOnFleetToDateChanged()
        {
            if (OnFleetToDateChanged != null)
            {
                OnFleetToDateChanged(ToDate);
            }
        }
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FromDate, () => ValidateValidFromDate());
            AddPropertyValidation(() => ToDate, () => ValidateValidToDate());
        }
        /// <summary>
        /// Only the first failing check is reported, in this order: blank, not before ToDate, not
        /// before ServiceStartDate. Equal from and to values fail, so a zero-length range is
        /// rejected.
        /// </summary>
        private string ValidateValidFromDate()
        {
            if (!FromDate.HasValue)
            {
                return "Valid from date cannot be blank.";
            }
            else if (ToDate.HasValue && FromDate.HasValue && FromDate >= ToDate)
            {
                return "Valid from date cannot be greater than or equal to valid to date.";
            }
            else if (ServiceStartDate.HasValue && FromDate.HasValue && FromDate < ServiceStartDate)
            {
                return !string.IsNullOrWhiteSpace(_startDateValidationMessage) ? _startDateValidationMessage : "Valid from date cannot be less than management start date.";
            }
            else
            {
                return string.Empty;
            }
        }
        private string ValidateValidToDate()
        {
            // A missing ToDate passes unless IsToDateMandatory is set.
            if (IsToDateMandatory && !ToDate.HasValue)
            {
                return "Valid To date cannot be blank.";
            }
            else if (ToDate.HasValue && FromDate.HasValue && ToDate <= FromDate)
            {
                return "Valid to date cannot be less than or equal to valid from date.";
            }
            else if (ServiceEndDate.HasValue && ToDate.HasValue && ServiceEndDate < ToDate)
            {
                return !string.IsNullOrWhiteSpace(_endDateValidationMessage) ? _endDateValidationMessage : "Valid to date cannot be greater than management end date.";
            }
            else
            {
                return string.Empty;
            }
        }
        private void UpdateIsCurrentFleet()
        {
            // Compares calendar dates only, so a range ending today still counts as current. With
            // no ToDate the range is open-ended. With no FromDate, IsCurrentFleet keeps its
            // previous value.
            if (FromDate.HasValue && ToDate.HasValue)
            {
                IsCurrentFleet = FromDate.Value.Date <= DateTime.Now.Date && ToDate.Value.Date >= DateTime.Now.Date;
            }
            else if (FromDate.HasValue && !ToDate.HasValue)
            {
                IsCurrentFleet = FromDate.Value.Date <= DateTime.Now.Date;
            }
        }
    }
}

/*
 * Holds the search form state for a port planning overview: a date range, a high-port-alert flag,
 * and the template the search was loaded from. It also holds three checkboxes (continue without
 * update, update template, create template) that behave as a radio group. Editing a date or the
 * alert flag marks IsParametersUpdated when a template is loaded, and UpdateCheckBoxVisibilities
 * then shows the extra checkboxes and preselects update. SetSearchRequest loads stored values by
 * writing fields directly, so loading does not count as an edit. The Changing hooks stop any
 * checkbox from being cleared through its setter; only selecting a sibling or
 * SetDefaultsVisibilities clears it.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class OverviewSearchRequestViewModel : BaseViewModel
    {
        private bool _isParametersUpdated;
        private bool _hasHighPortAlert;
        private string _templateId;
        private string _templateName;
        private bool _isCreateTemplate;
        private bool _isUpdateTemplate;
        private bool _isOtherCheckboxesVisible;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// Starts true so a fresh form has the continue-without-update option selected, matching
        /// what SetDefaultsVisibilities restores.
        /// </summary>
        private bool _isContinueWithoutUpdate = true;

        public OverviewSearchRequestViewModel(INavigationContext context) : base(context)
        {
            // SetDefaultDates writes fields only, so no change handler runs during construction
            // and IsParametersUpdated stays false.
            SetDefaultDates();

            CreateValidations();
        }

        public bool IsParametersUpdated
        {
            get { return _isParametersUpdated; }
            set { Set(() => IsParametersUpdated, ref _isParametersUpdated, value); }
        }

        public bool HasHighPortAlert
        {
            get { return _hasHighPortAlert; }
            set
            {
                // The handler runs only when Set reports a real change, so assigning the same
                // value does not mark parameters as updated.
                if (Set(() => HasHighPortAlert, ref _hasHighPortAlert, value))
                {
                    OnHasHighPortAlertChanged();
                }
            }
        }

        public string TemplateId
        {
            get { return _templateId; }
            set { Set(() => TemplateId, ref _templateId, value); }
        }

        public string TemplateName
        {
            get { return _templateName; }
            set { Set(() => TemplateName, ref _templateName, value); }
        }

        public bool IsCreateTemplate
        {
            get { return _isCreateTemplate; }
            set
            {
                // The hook may rewrite value before Set sees it: a false assignment is turned into
                // true, so this setter can only select the option, never clear it.
                OnIsCreateTemplateChanging(ref value);
                if (Set(() => IsCreateTemplate, ref _isCreateTemplate, value))
                {
                    OnIsCreateTemplateChanged();
                }

            }
        }

        public bool IsUpdateTemplate
        {
            get { return _isUpdateTemplate; }
            set
            {
                // Same coercion as IsCreateTemplate; this option is cleared only when
                // OnIsCreateTemplateChanged or OnIsContinueWithoutUpateChanged writes the field
                // directly.
                OnIsUpdateTemplateChanging(ref value);
                if (Set(() => IsUpdateTemplate, ref _isUpdateTemplate, value))
                {
                    OnIsUpdateTemplateChanged();
                }
            }
        }

        public bool IsContinueWithoutUpate
        {
            get { return _isContinueWithoutUpdate; }
            set
            {
                OnIsContinueWithoutUpateChanging(ref value);
                if (Set(() => IsContinueWithoutUpate, ref _isContinueWithoutUpdate, value))
                {
                    OnIsContinueWithoutUpateChanged();
                }
            }
        }

        public bool IsOtherCheckboxesVisible
        {
            get { return _isOtherCheckboxesVisible; }
            set { Set(() => IsOtherCheckboxesVisible, ref _isOtherCheckboxesVisible, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    OnFromDateChanged();
                }
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    OnToDateChanged();
                }
            }
        }

        private void CreateValidations()
        {
            // The error is returned only while creating a template; with update or continue
            // selected a blank name is accepted, and an empty string means valid.
            AddPropertyValidation(() => TemplateName, () => IsCreateTemplate && string.IsNullOrWhiteSpace(TemplateName) ? "Template name cannot be blank." : string.Empty);
        }

        public void UpdateCheckBoxVisibilities()
        {
            // Once the extra checkboxes are shown this does nothing, so a later call can neither
            // hide them nor override the user's choice; only SetDefaultsVisibilities resets the
            // field.
            if(!_isOtherCheckboxesVisible)
            {
                // Shown only when a template is loaded and its parameters were edited, for example
                // a non-blank TemplateId followed by a date change.
                IsOtherCheckboxesVisible = !string.IsNullOrWhiteSpace(_templateId) && _isParametersUpdated;
 
                if (_isOtherCheckboxesVisible && !_isCreateTemplate)
                {
                    // Preselects update unless create is already chosen; going through the setter
                    // fires OnIsUpdateTemplateChanged, which clears the other two options.
                    IsUpdateTemplate = true;
                }
      

            }
        }

        public void SetDefaultsVisibilities()
        {
            // Fields are written directly because the setters' Changing hooks would turn false
            // back into true; the notifications below then refresh the bindings.
            _isOtherCheckboxesVisible = false;
            _isUpdateTemplate = false;
            _isContinueWithoutUpdate = true;
            _isParametersUpdated = false;
            _isCreateTemplate = false;

            RaisePropertyChanged(() => IsOtherCheckboxesVisible);
            RaisePropertyChanged(() => IsUpdateTemplate);
            RaisePropertyChanged(() => IsContinueWithoutUpate);
            RaisePropertyChanged(() => IsCreateTemplate);
            RaisePropertyChanged(() => IsParametersUpdated);
        }

        private void OnHasHighPortAlertChanged()
        {
            // A change counts as a parameter update only when a template is loaded; with no
            // TemplateId the flag goes back to false.
            IsParametersUpdated = !string.IsNullOrWhiteSpace(_templateId);
 
            UpdateCheckBoxVisibilities();
        }

        private void OnFromDateChanged()
        {
            IsParametersUpdated = !string.IsNullOrWhiteSpace(_templateId);

            UpdateCheckBoxVisibilities();

            // Keeps the range ordered: if FromDate is moved three days past ToDate, ToDate is set
            // equal to FromDate. The field is written directly so OnToDateChanged does not run
            // again in response.
            if (_fromDate.HasValue &&
                ToDate.HasValue &&
                _fromDate.Value > ToDate.GetValueOrDefault())
            {
                _toDate = _fromDate;
                RaisePropertyChanged(() => ToDate);
            }
        }

        private void OnToDateChanged()
        {
            IsParametersUpdated = !string.IsNullOrWhiteSpace(_templateId);

            UpdateCheckBoxVisibilities();

            // Mirrors the FromDate rule: a ToDate earlier than FromDate pulls FromDate back to the
            // same value without re-entering OnFromDateChanged.
            if (_toDate.HasValue &&
                FromDate.HasValue &&
                _toDate.Value < FromDate.GetValueOrDefault())
            {
                _fromDate = _toDate;
                RaisePropertyChanged(() => FromDate);
            }
        }

        private void OnIsContinueWithoutUpateChanging(ref bool value)
        {
            if (!value)
            {
                //User is only allowed to check the checkbox to enable it
                //if the checbox is already checked, then the user will not be allowed to uncheck it
                //we can only uncheck it, by checking one of the other checkboxes
                value = true;
            }
        }

        private void OnIsUpdateTemplateChanging(ref bool value)
        {
            if(!value)
            {
                //User is only allowed to check the checkbox to enable it
                //if the checbox is already checked, then the user will not be allowed to uncheck it
                //we can only uncheck it, by checking one of the other checkboxes
                value = true;
            }
        }

        private void OnIsCreateTemplateChanging(ref bool value)
        {
            if (!value)
            {
                //User is only allowed to check the checkbox to enable it
                //if the checbox is already checked, then the user will not be allowed to uncheck it
                //we can only uncheck it, by checking one of the other checkboxes
                value = true;
            }
        }


        private void SetDefaultDates()
        {
            // The default window runs from seven days before today to 28 days after, 35 days in
            // all, counted from midnight of the local date.
            _fromDate = DateTime.Now.Date.AddDays(-7);
            _toDate = DateTime.Now.Date.AddDays(28);
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);
        }

        public void SetDefaults()
        {
            // With TemplateId now null, the UpdateCheckBoxVisibilities call below cannot make
            // hidden checkboxes visible. Setting IsContinueWithoutUpate clears the other two
            // options only if it was not already true.
            TemplateName = null;
            TemplateId = null;
            UpdateCheckBoxVisibilities();
            IsContinueWithoutUpate = true;
            SetDefaultDates();
        }

        public void SetSearchRequest(PortPlanningSearchParametersViewModel searchRequest)
        {
            if (searchRequest != null)
            {
                // Stored values are written to fields and announced by hand so loading a request
                // does not run the date and alert change handlers or mark parameters as updated; a
                // null HasHighPortAlerts counts as false.
                _fromDate = searchRequest.FromDate;
                _toDate = searchRequest.ToDate;
                _hasHighPortAlert = searchRequest.HasHighPortAlerts.HasValue ? searchRequest.HasHighPortAlerts.Value : false;
                RaisePropertyChanged(() => FromDate);
                RaisePropertyChanged(() => ToDate);
                RaisePropertyChanged(() => HasHighPortAlert);
                // The template fields go through setters, whose only side effect is change
                // notification.
                TemplateName = searchRequest.TemplateName;
                TemplateId = searchRequest.TemplateId;
            }
        }

        /// <summary>
        /// Reacts only to selection, since the setter never delivers false. Writing sibling fields
        /// directly avoids their coercion hooks and their own Changed handlers.
        /// </summary>
        private void OnIsUpdateTemplateChanged()
        {
            if (_isUpdateTemplate)
            {
                _isContinueWithoutUpdate = false;
                _isCreateTemplate = false;
                RaisePropertyChanged(() => IsContinueWithoutUpate);
                RaisePropertyChanged(() => IsCreateTemplate);
            }
        }

        private void OnIsCreateTemplateChanged()
        {
            if (_isCreateTemplate)
            {
                _isUpdateTemplate = false;
                _isContinueWithoutUpdate = false;
                RaisePropertyChanged(() => IsUpdateTemplate);
                RaisePropertyChanged(() => IsContinueWithoutUpate);
            }
        }

        private void OnIsContinueWithoutUpateChanged()
        {
            if (_isContinueWithoutUpdate)
            {
                _isUpdateTemplate = false;
                _isCreateTemplate = false;
                RaisePropertyChanged(() => IsUpdateTemplate);
                RaisePropertyChanged(() => IsCreateTemplate);
            }
        }
    }
}

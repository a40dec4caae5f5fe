/*
 * Drives the dialog for adding or editing a compliance rule. Refresh reads "RuleId" and
 * "OnSaveExecuted" from a parameter dictionary and loads the drop-down data: type codes from the
 * compliance API, plus lookups built from the PeriodUnit and StandardColor enums. It then fetches
 * the existing rule when the id is positive, or creates a new mandatory, active rule. Each
 * property change on the wrapped rule re-evaluates the save command, which is enabled only while
 * the navigation context is dirty. Saving validates the rule and checks template usage when an
 * existing rule has InActive set, then posts a request built from the wrapped entity; on success
 * the callback receives the saved rule and the dialog closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using  EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.ViewModel;
using  EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.RuleMaintainer
{
    public class NewAddEditComplianceRuleViewModel : BaseNavigationViewModel
    {
        #region Members.

        #region Private.

        /// <summary>
        /// Supplied by the caller through Refresh and invoked with the server's saved rule after a
        /// successful save; cleared in Cleanup.
        /// </summary>
        private Action<RuleMasterResponse> _onSaveExecuted;
        private int _ruleId;
        private RuleMasterResponseViewModel _complianceRule;
        private List<CodeOptionResponse> _eventTypes;
        private List<CodeOptionResponse> _validityTypes;
        private List<Lookup> _validityRange;
        private List<Lookup> _gracePeriodRange;
        private List<Lookup> _postSignOffValidityRange;
        private List<Lookup> _colorCodeList;
        private Lookup _colorCode;
        private RelayCommand _saveCommand;

        #endregion

        #region Public.

        public RuleMasterResponseViewModel ComplianceRule
        {
            get { return _complianceRule; }
            set { Set(() => ComplianceRule, ref _complianceRule, value); }
        }


        public List<CodeOptionResponse> EventTypes
        {
            get { return _eventTypes; }
            set { Set(() => EventTypes, ref _eventTypes, value); }
        }


        public List<CodeOptionResponse> ValidityTypes
        {
            get { return _validityTypes; }
            set { Set(() => ValidityTypes, ref _validityTypes, value); }
        }

        public List<Lookup> ValidityRange
        {
            get { return _validityRange; }
            set { Set(() => ValidityRange, ref _validityRange, value); }
        }

        public List<Lookup> GracePeriodRange
        {
            get { return _gracePeriodRange; }
            set { Set(() => GracePeriodRange, ref _gracePeriodRange, value); }
        }

        public List<Lookup> PostSignOffValidityRange
        {
            get { return _postSignOffValidityRange; }
            set { Set(() => PostSignOffValidityRange, ref _postSignOffValidityRange, value); }
        }

        public List<Lookup> ColorCodeList
        {
            get { return _colorCodeList; }
            set { Set(() => ColorCodeList, ref _colorCodeList, value); }
        }

        /// <summary>
        /// Selecting a colour copies the lookup's Identifier and Description into the rule's Color
        /// and ColorName, and a null selection clears both. While no rule is loaded, only the
        /// selection changes.
        /// </summary>
        public Lookup ColorCode
        {
            get { return _colorCode; }
            set
            {
                Set(() => ColorCode, ref _colorCode, value);
                if (ComplianceRule != null)
                {
                    ComplianceRule.Color = value?.Identifier;
                    ComplianceRule.ColorName = value?.Description;
                }
            }
        }

        /// <summary>
        /// Created on first access; its CanSave result is re-queried whenever RaiseCommandChanges
        /// runs.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #endregion

        #region Constructors.

        public NewAddEditComplianceRuleViewModel() : base("Add Compliance Rule", "Add Compliance Rule", null)
        {

        }

        #endregion

        #region Overrides.

        /// <summary>
        /// Drop-down data is awaited before the rule is loaded because GetActiveRulesAsync matches
        /// the rule's colour against ColorCodeList, which must already be filled.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var param = parameter as Dictionary<string, object>;
                // Both "RuleId" and "OnSaveExecuted" must be present in the dictionary, since the
                // indexer throws for a missing key. RuleId may be null.
                var ruleId = (int?)param["RuleId"];
                _onSaveExecuted = param["OnSaveExecuted"] as Action<RuleMasterResponse>;
                await SetDropDownData();
                // RuleId 42 switches the title to edit mode and fetches rule 42; a RuleId of null,
                // 0 or a negative value builds a fresh rule instead.
                if (ruleId.HasValue && ruleId.Value > 0)
                {
                    Title = "Edit Compliance Rule";
                    Description = "Edit Compliance Rule";
                    await GetActiveRulesAsync(ruleId);
                }
                else
                {
                    ComplianceRule = new RuleMasterResponseViewModel(new RuleMasterResponse() { IsMandatory = true, Active = true }, NavigationContext);
                }
                // If the fetch was cancelled or returned no rows, ComplianceRule keeps its earlier
                // value, which is null on the first load, and no handler is attached.
                if (ComplianceRule != null)
                {
                    ComplianceRule.PropertyChanged += ComplianceRule_PropertyChanged;
                }
            }
            // Runs even when no parameter was passed, so the base refresh always happens.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Called by the rule's property-change handler so the save button re-checks CanSave after
        /// every edit.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods.

        /// <summary>
        /// Each period list is built separately from the same enum. The three drop-downs therefore
        /// hold distinct Lookup instances rather than sharing one list.
        /// </summary>
        private async Task SetDropDownData()
        {
            await GetComplianceRulesTypeCodesAsync();
            ValidityRange = Enum.GetValues(typeof(PeriodUnit)).Cast<PeriodUnit>().Select(x => new Lookup
            {
                Identifier = x.GetKeyValue(),
                Description = x.GetDescription()
            }).ToList();
            GracePeriodRange = Enum.GetValues(typeof(PeriodUnit)).Cast<PeriodUnit>().Select(x => new Lookup
            {
                Identifier = x.GetKeyValue(),
                Description = x.GetDescription()
            }).ToList();
            PostSignOffValidityRange = Enum.GetValues(typeof(PeriodUnit)).Cast<PeriodUnit>().Select(x => new Lookup
            {
                Identifier = x.GetKeyValue(),
                Description = x.GetDescription()
            }).ToList();
            ColorCodeList = Enum.GetValues(typeof(StandardColor)).Cast<StandardColor>().Select(x => new Lookup
            {
                Identifier = x.GetKeyValue(),
                Description = x.GetDescription()
            }).ToList();
        }

        /// <summary>
        /// Requests the rule by id with the flag true and uses only the first row returned. A
        /// cancellation is swallowed, leaving response null so the current rule is not replaced.
        /// </summary>
        private async Task GetActiveRulesAsync(int? ruleId)
        {
            AddIsBusy();
            List<RuleMasterResponse> response = null;
            try
            {
                response = await VMService.DataService.ComplianceAPI.GetActiveRules(ruleId, true, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Count > 0)
            {
                var rule = response[0];
                ComplianceRule = new RuleMasterResponseViewModel(rule, NavigationContext);
                if (ComplianceRule != null && !String.IsNullOrWhiteSpace(ComplianceRule.Color))
                {
                    // Writes the backing field and raises the change by hand, bypassing the
                    // ColorCode setter, so the freshly loaded rule's Color and ColorName are not
                    // rewritten. If no lookup identifier matches, the selection becomes null.
                    _colorCode = ColorCodeList.FirstOrDefault(x => x.Identifier == ComplianceRule.Color);
                    RaisePropertyChanged(() => ColorCode);
                }
            }
        }

        /// <summary>
        /// Sits between Save and SaveRuleAsync. The usage query runs only for an existing rule (Id
        /// &gt; 0) with InActive set; otherwise response stays null and the save proceeds directly.
        /// For example, rule 7 being deactivated with TemplateCount 3 shows the alert, sets Active
        /// back to true and skips the save.
        /// </summary>
        private async Task GetRuleTemplateUsageAsync()
        {
            if (ComplianceRule == null) return;
            RuleTemplateUsageResponse response = null;
            if (ComplianceRule.Id > 0 && ComplianceRule.InActive)
            {
            AddIsBusy();
            try
            {
                response = await VMService.DataService.ComplianceAPI.GetRuleTemplateUsage(ComplianceRule.Id, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            }
            if (response != null && response.TemplateCount > 0)
            {
                VMService.DialogService.Alert(new DialogParameters
                {
                    Content = "This rule cannot be marked as Inactive because it is assigned to one or more templates.",
                    OkButtonContent = "OK",
                    Header = "Alert"
                });
                ComplianceRule.Active = true;
            }
            else
            {
                await SaveRuleAsync();
            }
        }

        #endregion

        #region Event Handlers.

        /// <summary>
        /// Any property change on the wrapped rule re-evaluates the commands, keeping the save
        /// button in step with the dirty state.
        /// </summary>
        private void ComplianceRule_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #endregion

        #region API Methods.

        /// <summary>
        /// gets the compliance Rules type codes
        /// </summary>
        private async Task GetComplianceRulesTypeCodesAsync()
        {
            // A cancelled request or a null response leaves both lists untouched. Each list is
            // also replaced only when the server returns a non-empty one, so an empty list keeps
            // the previous values, which are null on the first load.
            TypeCodesResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.ComplianceAPI.GetComplianceRulesTypeCodes(CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (response == null) return;

            if (response.EventTypes != null && response.EventTypes.Any())
            {
                EventTypes = response.EventTypes;
            }

            if (response.ValidityTypes != null && response.ValidityTypes.Any())
            {
                ValidityTypes = response.ValidityTypes;
            }
        }


        /// <summary>
        /// save
        /// </summary>
        private async Task SaveRuleAsync()
        {
            // With no rule loaded, nothing is sent.
            if (ComplianceRule == null) return;
            RuleMasterResponse response = null;
            AddIsBusy();
            try
            {
                // The request is built from the wrapped entity at the moment of the call. A
                // cancelled call leaves response null and is reported as a failure below.
                response = await VMService.DataService.ComplianceAPI.SaveRule(GetSetSaveRuleRequest(), CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (response == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save compliance rule.");
                return;
            }
            VMService.DialogService.AlertOnUI(MessageType.Information, "Compliance Rule has been saved successfully");
            // The caller's callback runs before the dialog closes, so it can refresh its own list
            // with the saved rule.
            _onSaveExecuted?.Invoke(response);
            CloseAfterSave();
        }

        /// <summary>
        /// Copies every field of the wrapped entity into the request. Active is forced to true for
        /// a new rule (Id 0 or less) and kept as edited for an existing one. For example, a new
        /// rule with Active false is still sent as active.
        /// </summary>
        private SaveRuleMasterRequest GetSetSaveRuleRequest()
        {
            var response = _complianceRule.Entity;
            return new SaveRuleMasterRequest
            {
                Id = response.Id,
                RuleShortCode = response.RuleShortCode,
                RuleDescription = response.RuleDescription,
                Active = response.Id > 0 ? response.Active : true,
                SortOrder = response.SortOrder,
                GracePeriod = response.GracePeriod,
                GracePeriodUnit = response.GracePeriodUnit,
                Validity = response.Validity,
                ValidityUnit = response.ValidityUnit,
                PostSignOffValidity = response.PostSignOffValidity,
                PostSignOffValidityUnit = response.PostSignOffValidityUnit,
                IsMandatory = response.IsMandatory,
                EventTypeCode = response.EventTypeCode,
                ValidityTypeCode = response.ValidityTypeCode,
                ValidAtSignOn = response.ValidAtSignOn,
                ValidThroughSignOff = response.ValidThroughSignOff,
                Color = response.Color,
                ColorName = response.ColorName
            };
        }

        #endregion

        #region Command Methods.

        private bool CanSave()
        {
            // Save is available only while the navigation context reports unsaved edits.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// If validation fails, the method returns before any server call, including the
        /// template-usage check.
        /// </summary>
        private async void Save()
        {
            if (ComplianceRule.Validate())
            {
                await GetRuleTemplateUsageAsync();
            }
        }

        #endregion

        #region Clean Up.

        /// <summary>
        /// Detaches the property-change handler before cleaning up the wrapper, so later changes on
        /// the rule no longer reach this view model.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            if (_complianceRule != null)
            {
                _complianceRule.PropertyChanged -= ComplianceRule_PropertyChanged;
                _complianceRule.Cleanup();
                _complianceRule = null;
            }
            if (_eventTypes != null)
            {
                _eventTypes.Clear();
                _eventTypes = null;
            }
            if (_validityTypes != null)
            {
                _validityTypes.Clear();
                _validityTypes = null;
            }
            if (_validityRange != null)
            {
                _validityRange.Clear();
                _validityRange = null;
            }
            if (_colorCodeList != null)
            {
                _colorCodeList.Clear();
                _colorCodeList = null;
            }
            if (_colorCode != null)
            {
                _colorCode = null;
            }
            if (_postSignOffValidityRange != null)
            {
                _postSignOffValidityRange.Clear();
                _postSignOffValidityRange = null;
            }
            if (_onSaveExecuted!= null)
            {
                _onSaveExecuted = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}

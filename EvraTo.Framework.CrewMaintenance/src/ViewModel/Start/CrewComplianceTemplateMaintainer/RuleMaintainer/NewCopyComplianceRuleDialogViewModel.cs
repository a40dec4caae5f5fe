/*
 * Drives the dialog that copies an existing compliance rule into a new one. Refresh reads the
 * optional keys "SelectedItem", "OnSaveExecuted" and "RuleName" from a parameter dictionary. It
 * keeps the source rule's short code for display, then clears the source's Id, code and
 * description and marks it active before wrapping it for editing. The copy command is enabled
 * while the navigation context is dirty. It validates the wrapper, rejects a short code already in
 * the supplied name list, and otherwise starts a save; on success the callback gets the saved rule
 * and the dialog closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.ViewModel;
using  EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.RuleMaintainer
{
    public class NewCopyComplianceRuleDialogViewModel : BaseNavigationViewModel
    {
        #region Members.

        #region Private.

        private Action<RuleMasterResponse> _onSaveExecuted;
        private List<string> _ruleNames;
        private RuleMasterResponseViewModel _copyComplianceRule;
        /// <summary>
        /// Holds the source rule's short code, captured before the copy's own code is cleared.
        /// </summary>
        private string _selectedRuleNameForCopy;
        private RelayCommand _copyCommand;


        #endregion

        #region Public.

        public RuleMasterResponseViewModel CopyComplianceRule
        {
            get { return _copyComplianceRule; }
            set { Set(() => CopyComplianceRule, ref _copyComplianceRule, value); }
        }

        public string SelectedRuleCodeForCopy
        {
            get { return _selectedRuleNameForCopy; }
            set { Set(() => SelectedRuleCodeForCopy, ref _selectedRuleNameForCopy, value); }
        }



        public RelayCommand CopyCommand => _copyCommand ?? (_copyCommand = new RelayCommand(Copy, CanCopy));
        #endregion

        #endregion

        #region Constructors.

        public NewCopyComplianceRuleDialogViewModel() : base("Copy Rule", "Copy Rule", null)
        {

        }

        #endregion

        #region Overrides.

        protected override void Refresh(object parameter)
        {

            // The parameter must be a Dictionary<string, object>. Each key is optional, and a
            // missing key yields null for that value.
            var param = parameter as Dictionary<string, object>;
            var selectedItem = param.ContainsKey("SelectedItem") ? param["SelectedItem"] as RuleMasterResponse : null;
            _onSaveExecuted = param.ContainsKey("OnSaveExecuted") ? param["OnSaveExecuted"] as Action<RuleMasterResponse> : null;
            _ruleNames = param.ContainsKey("RuleName") ? param["RuleName"] as List<string> : null;
            if (selectedItem != null)
            {
                // Read before the code is cleared below, so the dialog can still show which rule
                // is being copied.
                SelectedRuleCodeForCopy = selectedItem.RuleShortCode;

                // The caller's instance is modified in place, because the as-cast yields a
                // reference to the same object. The reset Id 0 makes the save create a new rule,
                // and the cleared code and description force the user to enter new ones.
                selectedItem.Id = 0;
                selectedItem.RuleShortCode = null;
                selectedItem.RuleDescription = null;
                selectedItem.Active = true;
                CopyComplianceRule = new RuleMasterResponseViewModel(selectedItem, NavigationContext);
                CopyComplianceRule.PropertyChanged += CopyComplianceRule_PropertyChanged;
            }
            base.Refresh(parameter);
        }


        public override void RaiseCommandChanges()
        {
            if (_copyCommand != null)
            {
                _copyCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion


        #region Event Handlers.

        private void CopyComplianceRule_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Command Methods.

        /// <summary>
        /// Copy is available only while the navigation context reports unsaved edits.
        /// </summary>
        private bool CanCopy()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Copy()
        {
            
            if (!CopyComplianceRule.Validate()) return;

            // The check is an exact, case-sensitive match against the trimmed code. With the list
            // {"MED"}, an entry of " MED " is rejected, but "med" passes. With no list supplied,
            // the check is skipped.
            if (_ruleNames != null && _ruleNames.Contains(CopyComplianceRule.RuleShortCode.Trim()))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "A rule with the same code already exists.");
            }
            else
            {
                // Started without awaiting; SaveRuleAsync reports its own success or failure, and
                // Copy returns at once.
                _ = SaveRuleAsync();
            }


        }

        #endregion

        #region API Methods.

        /// <summary>
        /// save
        /// </summary>
        private async Task SaveRuleAsync()
        {
            RuleMasterResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.ComplianceAPI.SaveRule(GetSetSaveRuleRequest(), CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception)
            {
                response = null;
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
            // The callback runs before the dialog closes, receiving the rule the server returned.
            _onSaveExecuted?.Invoke(response);
            CloseAfterSave();
        }

        /// <summary>
        /// Id is not set, so the request carries its default value, and Active is always true,
        /// whatever the copied entity holds.
        /// </summary>
        private SaveRuleMasterRequest GetSetSaveRuleRequest()
        {
            var response = _copyComplianceRule.Entity;
            return new SaveRuleMasterRequest
            {
                RuleShortCode = response.RuleShortCode,
                RuleDescription = response.RuleDescription,
                Active = true,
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

        #region

        /// <summary>
        /// Cleans up and clears the wrapper, name list and callback before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _copyCommand = null;
            if (_copyComplianceRule != null)
            {
                _copyComplianceRule.Cleanup();
                _copyComplianceRule = null;
            }
            if (_ruleNames != null)
            {
                _ruleNames.Clear();
                _ruleNames = null;
            }
            if (_onSaveExecuted != null)
            {
                _onSaveExecuted = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}

/*
 * Loads the global settings as one XML document from the shared data service, turns each element
 * into an editable name/value entry, and writes the whole set back as a rebuilt XML document.
 * RefreshItems fetches the text into _globalSetting. ParseXML then creates the entries and
 * subscribes to their PropertyChanged, whose handler calls RaiseCommandChanges so Save and Cancel
 * enable as soon as an entry turns dirty. Save runs SaveGlobalSettings in the background, which
 * serialises every current item through SetSave, sends it and reloads. Cleanup detaches the item
 * handlers before the collection is dropped.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel
{
    public class GlobalSettingCollectionViewModel : BaseEditableCollection<GlobalSettingEntityViewModel>
    {
        #region Fields

        /// <summary>
        /// Raw XML text from the last load. SetSave only checks that it is non-blank, so nothing is
        /// serialised until a load has returned text.
        /// </summary>
        private string _globalSetting;

        private RelayCommand _addCommand;

        private RelayCommand _saveCommand;

        private RelayCommand _cancelCommand;

        #endregion Fields

        #region Properties
        /// <summary>
        /// Commands are created on first read and the fields stay null until then, which is why
        /// RaiseCommandChanges and Cleanup test them.
        /// </summary>
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(this.Add));

        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(this.Save, this.CanSave));

        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(this.Cancel, this.CanCancel));

        #endregion Properties

        #region Constructors

        public GlobalSettingCollectionViewModel(INavigationContext context) : base(context)
        {
            // Only the designer gets sample rows; at run time the list stays empty until
            // RefreshItems runs.
            if (this.IsInDesignMode)
            {
                this._globalSetting =
                    "<GlobalSettings>" +
                    "  <GBL_PrchB2B_URL>https://quotes.supplier.example</GBL_PrchB2B_URL>" +
                    "  <GBL_PrchVesNotification>1</GBL_PrchVesNotification>" +
                    "  <GBL_PrchRFQAttachment>0</GBL_PrchRFQAttachment>" +
                    "  <GBL_PrchAuthLimit1>10000</GBL_PrchAuthLimit1>" +
                    "  <GBL_PrchAuthLimit2>20000</GBL_PrchAuthLimit2>" +
                    "  <GBL_PrchAuthLimit3>10000</GBL_PrchAuthLimit3>" +
                    "  <GBL_PrchAuthLimit4>40000</GBL_PrchAuthLimit4>" +
                    "  <GBL_PrchAuthLimit5>50000</GBL_PrchAuthLimit5>" +
                    "  <GBL_PrchFreightLimit>500</GBL_PrchFreightLimit>" +
                    "  <GBL_PrchComparatorLimit>20</GBL_PrchComparatorLimit>" +
                    "  <GBL_PrchComparatorAged>30</GBL_PrchComparatorAged>" +
                    "  <GBL_AccCurrApproval>1</GBL_AccCurrApproval>" +
                    "  <GBL_AccVesLedgerApproval>1</GBL_AccVesLedgerApproval>" +
                    "  <GBL_AccVesRecoveries>1</GBL_AccVesRecoveries>" +
                    "  <GBL_AccVesRecharges>1</GBL_AccVesRecharges>" +
                    "</GlobalSettings>";

                this.AddRange(ParseXML(this._globalSetting));
            }
        }

        #endregion Constructors

        #region Methods
        /// <summary>
        /// Refreshes the items.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        public override async Task RefreshItems(CancellationToken token)
        {
            // The busy flag is released in finally, so it clears even when the call is cancelled
            // or throws.
            base.AddIsBusy();
            try
            {
                this._globalSetting = await this.VMService.DataService.SSSharedAPI.GetGlobalSettingsValue(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }
            // A cancelled fetch leaves _globalSetting at its previous value, which is then parsed.
            // A blank result adds nothing.
            if (!string.IsNullOrWhiteSpace(this._globalSetting))
            {
                var globalSettingsList = this.ParseXML(this._globalSetting);
                this.AddRange(globalSettingsList);
            }
        }

        /// <summary>
        /// Re-evaluates CanSave and CanCancel before the base notification; the null checks skip
        /// commands the view has not read yet.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }
            if (this._cancelCommand != null)
            {
                this._cancelCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// A null item is invalid outright; otherwise the entry's own rules decide, and they reject
        /// a blank value.
        /// </summary>
        protected override bool ValidateItem(GlobalSettingEntityViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        /// <summary>
        /// Parses the XML.
        /// </summary>
        /// <param name="globalSettingXMl">The global setting x ml.</param>
        /// <returns></returns>
        private List<GlobalSettingEntityViewModel> ParseXML(string globalSettingXMl)
        {
            List<GlobalSettingEntityViewModel> globalSettingsList = null;
            if (!string.IsNullOrWhiteSpace(globalSettingXMl))
            {
                // XElement.Parse throws on malformed text, and nothing here catches it.
                // Descendants walks every element under the root at any depth, and each becomes
                // one entry keyed by its local name. For example,
                // <GlobalSettings><A>1</A></GlobalSettings> gives one entry A = 1.
                XElement globalSettings = XElement.Parse(globalSettingXMl);
                globalSettingsList = new List<GlobalSettingEntityViewModel>();

                foreach (XElement xElement in globalSettings.Descendants())
                {
                    GlobalSettingEntityViewModel globalSetting = new GlobalSettingEntityViewModel(this.NavigationContext);

                    // Setkey and SetValue assign without marking the entry dirty, so freshly
                    // loaded rows keep Save and Cancel disabled.
                    globalSetting.Setkey(Convert.ToString(xElement.Name.LocalName));
                    globalSetting.SetValue(xElement.Value);
                    // This subscription is what lets edits reach RaiseCommandChanges; Cleanup
                    // removes it.
                    globalSetting.PropertyChanged += XmlList_PropertyChanged;
                    globalSettingsList.Add(globalSetting);
                }
            }
            // Returns null, not an empty list, for blank input; both callers pass only non-blank
            // text.
            return globalSettingsList;
        }
        /// <summary>
        /// Adds this instance.
        /// </summary>
        private void Add()
        {
            // Uses the parameterless constructor, so the entry has no navigation context, and its
            // null KeyValue fails validation until filled in.
            this.Add(new GlobalSettingEntityViewModel());
        }
        /// <summary>
        /// Sets the save.
        /// </summary>
        /// <param name="globalSettinglist">The global setting list.</param>
        /// <param name="globalSettings">The global settings.</param>
        /// <returns></returns>
        private string SetSave(List<GlobalSettingEntityViewModel> globalSettinglist, string globalSettings)
        {
            string globlSettingXML = "";
            // The result is an empty string when no document was loaded or there are no items; the
            // previous XML serves only as this gate and is not merged.
            if (!String.IsNullOrWhiteSpace(globalSettings) && globalSettinglist != null && globalSettinglist.Any())
            {
                var updatedValue = new Dictionary<string, string>();
                // Each item becomes one child element named by AttributeName and holding its
                // trimmed KeyValue, in list order. For example, items A=" 5 " and B="x" give
                // <GlobalSettings><A>5</A><B>x</B></GlobalSettings>, with XElement's indented
                // formatting.
                XElement globalSettingXML = new XElement("GlobalSettings",
                 from kv in globalSettinglist
                 select new XElement(kv.AttributeName, (kv.KeyValue).Trim()));
                globlSettingXML = globalSettingXML.ToString();
            }
            return globlSettingXML;
        }
        /// <summary>
        /// Xmls the list property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void XmlList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            this.RaiseCommandChanges();
        }
        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can save; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSave()
        {
            // Enabled when at least one entry has a changed name or value; CanCancel uses the same
            // rule.
            return this.Items != null && this.Items.Any(x => x.IsDirty);
        }
        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void Save()
        {
            // Fire-and-forget; exceptions other than cancellation raised by the save go to the
            // error handler, which logs them and tells the user.
            this.SaveGlobalSettings().FireAndForgetSafeAsync(this.VMService.ErrorHandlingService);
        }
        /// <summary>
        /// Determines whether this instance can cancel.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can cancel; otherwise, <c>false</c>.
        /// </returns>
        private bool CanCancel()
        {
            return this.Items != null && this.Items.Any(x => x.IsDirty);
        }
        /// <summary>
        /// Cancels this instance.
        /// </summary>
        public void Cancel()
        {
            // Edits are discarded by reloading through Refresh rather than by restoring each
            // entry.
            this.Refresh();
        }
        /// <summary>
        /// Saves the global settings.
        /// </summary>
        /// <returns></returns>
        private async Task SaveGlobalSettings()
        {
            // Every current item is sent, not only dirty ones, so the request carries the full
            // settings document.
            var changedSettings = this.SetSave(this.Items.ToList(), this._globalSetting);
            UpdateResponse<bool> result = null;
            base.AddIsBusy();
            base.ReleaseCurrentCancelationToken();
            // A fresh token is created for this save. If the call is cancelled, result stays null
            // and the success alert is skipped.
            CancellationToken token = base.CreateCurrentCancelationToken();
            try
            {
                result = await this.VMService.DataService.SSSharedAPI.SaveGlobalSettingsValue(changedSettings, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            // The list reloads after the call whatever the outcome, and again after the success
            // alert when at least one record was affected.
            this.Refresh();
            if (result != null && result.RecordsAffected > 0)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Settings updated successfully.");
                this.Refresh();
            }
        }
        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Detaching the handler from each item stops the items from holding a reference back
            // to this collection through the event.
            if (this.Items != null && this.Items.Any())
            {
                foreach (GlobalSettingEntityViewModel globalSetting in this.Items)
                {
                    globalSetting.PropertyChanged -= this.XmlList_PropertyChanged;
                }
            }
            // Clearing the command fields means a later read of SaveCommand or CancelCommand
            // builds new commands.
            if (this._cancelCommand != null)
            {
                this._cancelCommand = null;
            }
            if (this._saveCommand != null)
            {
                this._saveCommand = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}

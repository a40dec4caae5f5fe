/*
 * Holds editable bank template rows and reports changes to its owner through the
 * raiseCommandChanges callback given at construction. Rows come only from Create, which marks the
 * collection dirty, subscribes to the new row's PropertyChanged so every later edit invokes the
 * callback again, and invokes the callback once right away. RefreshItems loads nothing, and a row
 * passes validation only when it is non-null and its own Validate returns true.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Messages.System;
using System.Threading;
using EvraTo.Contracts.Custom.GrossPayroll;
using System.ComponentModel;
using System;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class BankFileMappingCollectionViewModel: BaseEditableCollection<PayrollBankTemplateViewModel>
    {
        #region private variables
        /// <summary>
        /// Owner callback invoked on each Create and on each property change of a created row; once
        /// Cleanup sets it to null, neither path calls it.
        /// </summary>
        private Action propertyChanged;
        #endregion

        public BankFileMappingCollectionViewModel(INavigationContext navigationContext, Action raiseCommandChanges) : base(navigationContext)
        {
            propertyChanged = raiseCommandChanges;
        }
        #region public .....
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult(true);
        }

        public override object Create()
        {
            AddIsDirty();

            PayrollBankTemplateViewModel temp = new PayrollBankTemplateViewModel(NavigationContext);
            // The subscription is made before the callback runs, so the owner already sees a row
            // whose later edits will be reported.
            temp.PropertyChanged += Temp_PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged();
            }
            return temp;
        }
        #endregion

        #region Protected Validation
        protected override bool ValidateItem(PayrollBankTemplateViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        #endregion

        #region private methods
        private void Temp_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            if (propertyChanged != null)
            {
                propertyChanged();
            }
        }
        #endregion
        #region base methods
        public override void Cleanup()
        {
            if (propertyChanged != null)
            {
                propertyChanged = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

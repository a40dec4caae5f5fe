/*
 * Holds editable closure document type rows for an inspection. Rows arrive one at a time through
 * Create, which hooks each new row's PropertyChanged so an edit marks the collection dirty and
 * refreshes commands. Rows can also arrive in bulk through AddTypeList, which splits one
 * '§'-separated string. RefreshItems loads nothing, and each row validates itself.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class ClosureDocumentTypeEditableCollection : BaseEditableCollection<InspectionClosureDocumentTypeViewModel>
    {
        public ClosureDocumentTypeEditableCollection(Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        #region Public Fields

        public Action ExternalChanges;

        #endregion Public Fields

        #region Public Methods

        public override async Task RefreshItems(CancellationToken token)
        {
        }

        /// <summary>
        /// An edit to a row marks the list dirty and refreshes the commands.
        /// </summary>
        private void ItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        public override object Create()
        {
            var vm = new InspectionClosureDocumentTypeViewModel(NavigationContext);
            // Only rows made here are hooked to ItemPropertyChanged; rows added through
            // AddTypeList are not, so edits to those rows do not reach the handler.
            vm.PropertyChanged += ItemPropertyChanged;
            return vm;
        }
        protected override bool ValidateItem(InspectionClosureDocumentTypeViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                // A non-null row decides its own validity; only a null row falls back to the base
                // check.
                return item.Validate();
            }
            return base.ValidateItem(item, oldValues);
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges.Invoke();
            }
        }

        #endregion Public Methods

        public void AddTypeList(string closureDocuments)
        {
            if (!string.IsNullOrWhiteSpace(closureDocuments))
            {
                // Each chunk becomes one row, empty chunks included: 'A§§B' yields three rows, the
                // middle one built from an empty chunk. The rows are appended to those already
                // present.
                var chunks = closureDocuments.Split(new char[] { '§' });
                if (chunks != null)
                {
                    var closureDocumentTypes = new List<InspectionClosureDocumentTypeViewModel>();
                    foreach (var chunk in chunks)
                    {
                        closureDocumentTypes.Add(new InspectionClosureDocumentTypeViewModel(NavigationContext, chunk));
                    }
                    AddRange(closureDocumentTypes);
                }
            }
        }
    }
}

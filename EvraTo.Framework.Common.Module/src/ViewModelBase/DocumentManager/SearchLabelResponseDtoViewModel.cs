/*
 * Wraps a label search result with a selection flag. The selection hook forwards to
 * OnSelectionChanged, which Cleanup clears before the base cleanup.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager {
    public partial class SearchLabelResponseDtoViewModel : BaseEntityWrapper<SearchLabelResponseDto> {
        #region Fields
        public Action OnSelectionChanged;

        private bool _isSelected;
        #endregion

        #region Private Methods
        private void RaiseOnSelectionChanged() => OnSelectionChanged?.Invoke();

        /// <summary>
        /// Sets the field directly for changes made by code, so only the notification goes out and
        /// OnSelectionChanged does not fire.
        /// </summary>
        public void UpdateSelection(bool isSelected) {
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }

        public override void Cleanup() {
            if(OnSelectionChanged != null) {
                OnSelectionChanged = null;
            }

            base.Cleanup();
        }
        #endregion Private Methods
    }

}

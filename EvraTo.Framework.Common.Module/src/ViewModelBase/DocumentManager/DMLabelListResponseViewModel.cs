/*
 * Wraps a label-list response so a label can be removed by id through a command and a selection
 * flag can be set without side effects. Removals notify the owner through RaiseExternalChanges,
 * and Cleanup clears both action fields.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager {
    public partial class DMLabelListResponseViewModel : BaseEntityWrapper<DMLabelListResponse> {
        public Action OnLabelSelectionChanged;
        public Action RaiseExternalChanges;

        private SpecialisedObservableCollection<DmFIleLabel> _labelList;
        private bool _isSelected;

        private RelayCommand<int> _deleteLabelCommand;
        /// <summary>
        /// The command is created on first read and the same instance is reused afterwards.
        /// </summary>
        public RelayCommand<int> DeleteLabelCommand => _deleteLabelCommand ?? (_deleteLabelCommand = new RelayCommand<int>(DeleteLabelFromSource));

        /// <summary>
        /// Removes every label with the matching LabelId, not only the first one. A null list or no
        /// match marks nothing dirty and raises nothing.
        /// </summary>
        private void DeleteLabelFromSource(int labelId) {
            if (LabelList != null && LabelList.Any(x => x.LabelId == labelId)) {
                LabelList.RemoveAll(x => x.LabelId == labelId);
                AddConditionalIsDirty();
                RaiseExternalChanges?.Invoke();
            }
        }

        /// <summary>
        /// Writes the backing field directly, so no setter logic runs and only the change
        /// notification goes out.
        /// </summary>
        public void ChangeSelection(bool isSelected) {
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }

        public override void Cleanup() {
            if (LabelList != null) {
                LabelList = null;
            }

            OnLabelSelectionChanged = null;
            RaiseExternalChanges = null;
            base.Cleanup();
        }
    }
}

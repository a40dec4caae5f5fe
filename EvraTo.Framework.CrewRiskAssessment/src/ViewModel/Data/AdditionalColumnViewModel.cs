/*
 * Holds a label and a selection flag for one selectable column, raising property-change
 * notifications for both and calling the owner's callback whenever the selection really changes.
 */
using System;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.Data

{
    public class AdditionalColumnViewModel : ObservableObject
    {
        private Action<bool> _onSelectionChanged;
        private bool _isSelected;
        private string _label;

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Set returns true only when the new value differs from the stored one, so
                // assigning the same value again neither notifies nor calls back.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (this._onSelectionChanged != null)
                    {
                        _onSelectionChanged(value);
                    }
                }
            }
        }
        public string Label
        {
            get
            {
                return this._label;
            }
            set
            {
                Set(() => Label, ref this._label, value);
            }
        }

        /// <summary>
        /// A null callback is allowed; selection changes are then reported only through
        /// PropertyChanged.
        /// </summary>
        public AdditionalColumnViewModel(Action<bool> onSelectionChanged)
        {
            this._onSelectionChanged = onSelectionChanged;
        }
    }
}

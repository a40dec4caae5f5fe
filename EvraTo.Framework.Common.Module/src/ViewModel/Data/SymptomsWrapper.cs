/*
 * Wraps one symptom value of any type with selection and enabled flags for a selectable list.
 * Changing IsSelected through its setter runs the OnSelected callback. UnselectSymptom and
 * SetSelection write the flag and notify bindings without running it, so code can change
 * selections without triggering that callback.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class SymptomsWrapper<T>: BaseViewModel
    {
        public Action OnSelected;

        private T _symptom;
        /// <summary>
        /// Gets or sets the symptom.
        /// </summary>
        /// <value>
        /// The symptom.
        /// </value>
        public T Symptom
        {
            get { return _symptom; }
            set { Set(() => Symptom, ref _symptom, value); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // The callback fires only when the value actually changes, not when the same value
                // is set again.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnSelected?.Invoke();
                }
            }
        }

        private bool _isEnabled;

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                Set(() => IsEnabled, ref _isEnabled, value);
            }
        }

        public void UnselectSymptom()
        {
            this._isSelected = false;
            RaisePropertyChanged(() => IsSelected);
        }

        public void SetSelection(bool isSelected)
        {
            this._isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }
        /// <summary>
        /// Dropping the delegate means the wrapper no longer holds the callback or the object it
        /// points to.
        /// </summary>
        public override void Cleanup()
        {
            if(OnSelected != null)
            {
                OnSelected = null;
            }
            base.Cleanup();
        }
    }
}

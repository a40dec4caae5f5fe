/*
 * A named, selectable attribute with a bit value and description. Changes to IsSelected mark the
 * view model dirty only while marking is switched on, which the constructor or
 * SetStartMarkingDirty decides.
 */
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class PayscaleAttributeViewModel : BaseViewModel
    {
        #region private variables

        /// <summary>
        /// Gates whether selection changes call AddIsDirty.
        /// </summary>
        private bool _isStartMarkingDirty;

        #endregion
        #region public property

        private string _bitValue;

        public string BitValue
        {
            get { return _bitValue; }
            set { Set(() => BitValue, ref _bitValue, value); }
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Called only when Set reports a real change, so reassigning the same value
                    // never marks dirty.
                    AddConditionalDirty();
                    RaisePropertyChanged("IsSelected");
                }
            }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }

        private string _description;

        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

        #endregion

        #region Constructor

        public PayscaleAttributeViewModel(INavigationContext context, bool isStartMakingDirty)
            : base(context)
        {
            _isStartMarkingDirty = isStartMakingDirty;
        }

        #endregion

        #region private helper
        /// <summary>
        /// Selections made while this is false never mark dirty. Setting it back to false stops
        /// further marking but does not undo an earlier AddIsDirty.
        /// </summary>
        public void SetStartMarkingDirty(bool isStartMakingDirty)
        {
            _isStartMarkingDirty = isStartMakingDirty;
        }

        private void AddConditionalDirty()
        {
            if (_isStartMarkingDirty)
            {
                AddIsDirty();
            }
        }
        #endregion
    }
}

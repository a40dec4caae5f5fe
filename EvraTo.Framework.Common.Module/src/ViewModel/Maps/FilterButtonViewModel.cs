/*
 * Holds the state of one map filter button: its label, color, opacity, filter value, selection and
 * an optional distance. A click runs OnClickCommand, which passes the button given as the command
 * parameter to the FilterAction callback supplied by the owner. Opacity starts at 0.6.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.Maps
{
    public partial class FilterButtonViewModel : BaseViewModel
    {
        #region Variables

        private String _label;
        private Double _opacity;
        private String _filterValue;
        private String _color;
        private Boolean _isSelected;
        /// <summary>
        /// Public fields, unlike the properties here, raise no change notification when assigned.
        /// </summary>
        public bool IsForDistanceFromShoreItem = false;

        /// <summary>
        /// Set by the owner to react to clicks. It stays null until assigned, and a click does
        /// nothing while it is null.
        /// </summary>
        public Action<FilterButtonViewModel> FilterAction;
        #endregion
        #region Properties

        public String Label
        {
            get { return _label; }
            set { Set(() => Label, ref _label, value); }
        }
        public Double Opacity
        {
            get { return _opacity; }
            set { Set(() => Opacity, ref _opacity, value); }
        }
        public String FilterValue
        {
            get { return _filterValue; }
            set { Set(() => FilterValue, ref _filterValue, value); }
        }
        public String Color
        {
            get { return _color; }
            set { Set(() => Color, ref _color, value); }
        }
        public Boolean IsSelected
        {
            get { return _isSelected; }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }
        #endregion
        #region Commands

        private RelayCommand<FilterButtonViewModel> _onClickCommand;
        public RelayCommand<FilterButtonViewModel> OnClickCommand
        {
            // The command is created on first read and then cached. After Cleanup nulls it, the
            // next read creates a fresh one.
            get { return _onClickCommand ?? (_onClickCommand = new RelayCommand<FilterButtonViewModel>(ExecuteOnClick)); }
        }

        #endregion

        public FilterButtonViewModel()
        {
            Opacity = 0.6;
        }
        /// <summary>
        /// The click is ignored if the command parameter is null or no callback is set. The
        /// callback receives the parameter, not necessarily this instance.
        /// </summary>
        private void ExecuteOnClick(FilterButtonViewModel parameter)
        {
            if (parameter != null)
            {
                if (FilterAction != null)
                {
                    FilterAction(parameter);
                }
            }
        }

        /// <summary>
        /// Dropping the command and callback releases the owner's delegate held by this button.
        /// </summary>
        public override void Cleanup()
        {
            _onClickCommand = null;
            FilterAction = null;
            base.Cleanup();
        }

        private decimal? _distanceTo;
        public decimal? DistanceTo
        {
            get { return _distanceTo; }
            set { Set(() => DistanceTo, ref _distanceTo, value); }
        }

    }
}

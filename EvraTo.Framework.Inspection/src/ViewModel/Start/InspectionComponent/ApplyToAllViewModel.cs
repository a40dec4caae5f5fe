/*
 * Backs a dialog where the user enters one agreed standard scale and sends it to the view model
 * that opened the dialog. Refresh reads the parent id and optional minimum and maximum bounds from
 * a dictionary, and the bounds feed the validation rule registered in the constructor. Changing
 * the scale marks the dialog dirty, which enables the apply command. Applying validates the value,
 * sends it as a message under the parent id, then closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionComponent
{
    public class ApplyToAllViewModel : BaseNavigationViewModel
    {
        #region Fields

        private string _parentId;
        /// <summary>
        /// Optional bounds; the range check applies only when both are present.
        /// </summary>
        private decimal? _minimum;
        private decimal? _maximum;
        private decimal? _standardScale;
        private RelayCommand _applyToAllCommand;

        #endregion Fields

        #region Properties
        public decimal? StandardScale
        {
            get { return _standardScale; }
            set
            {
                if (Set(() => StandardScale, ref _standardScale, value))
                {
                    OnStandardScaleChanged();
                }
            }
        }

        #endregion Properties

        #region Commands

        public RelayCommand ApplyToAllCommand => _applyToAllCommand ?? (_applyToAllCommand = new RelayCommand(ApplyToAll, CanApplyToAll));

        #endregion Commands

        #region Constructor / Finaliser

        public ApplyToAllViewModel() : base("Apply Scale To All Sections", "Apply to all sections dialog")
        {
            // Sample value that is shown only in the designer.
            int agreedStdScaleValue = 5;
            CreateValidations();
            if (IsInDesignMode)
            {
                StandardScale = agreedStdScaleValue;
            }
        }

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        #endregion Constructor / Finaliser

        #region Methods

        public override void RaiseCommandChanges()
        {
            _applyToAllCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => StandardScale, () => ValidateStandardScale());
        }
        /// <summary>
        /// The checks run in order and the first failure wins; an empty string means valid. For
        /// example, with minimum 1 and maximum 10: null gives the blank message, -2 the negative
        /// message, 12 the range message, and 7 passes. Zero passes the second check because only
        /// values below zero are rejected there.
        /// </summary>
        private string ValidateStandardScale()
        {
            if (!StandardScale.HasValue)
            {
                return "Agreed standard scale cannot be blank.";
            }
            else if (StandardScale.HasValue && StandardScale.Value < 0)
            {
                return "Agreed standard scale should be greater than zero.";
            }
            else if (_minimum.HasValue && _maximum.HasValue && ((StandardScale.HasValue && StandardScale.Value < _minimum.Value) || (StandardScale.HasValue && StandardScale.Value > _maximum.Value)))
            {
                return "Agreed standard scale should be between " + _minimum.Value.ToString() + " and " + _maximum.Value.ToString() + ".";
            }
            else return string.Empty;
        }

        /// <summary>
        /// ParentId is required because the indexer throws if the key is absent. Minimum and
        /// Maximum are optional, and a missing or null entry leaves any earlier bound in place.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var dictionary = parameter as Dictionary<string, object>;
                if (dictionary != null)
                {
                    _parentId = Convert.ToString(dictionary["ParentId"]);
                    if (dictionary.ContainsKey("Minimum") && dictionary["Minimum"] != null)
                    {
                        _minimum = Convert.ToDecimal(dictionary["Minimum"]);
                    }
                    if (dictionary.ContainsKey("Maximum") && dictionary["Maximum"] != null)
                    {
                        _maximum = Convert.ToDecimal(dictionary["Maximum"]);
                    }
                }
            }
        }
        private void OnStandardScaleChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Enabled once the scale has been changed; validity is checked only when the command runs.
        /// </summary>
        private bool CanApplyToAll()
        {
            return IsDirty;
        }
        /// <summary>
        /// MVVM Light delivers the decimal? message only to recipients registered for that type
        /// under the same token, here _parentId.
        /// </summary>
        private void ApplyToAll()
        {
            if (Validate())
            {
                Messenger.Default.Send(_standardScale, _parentId);
                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            _applyToAllCommand = null;
            base.Cleanup();
        }

        #endregion Methods
    }
}

/*
 * Collects one fuel-oil parameter value from the user and hands it back to the screen that opened
 * this view. Refresh reads the opener's ParentId, builds a new CBMTaskParameterValueViewModel
 * flagged IsFuelOil, and subscribes to its PropertyChanged so every edit re-evaluates AddCommand.
 * When run, AddCommand validates the detail, sends it through the default Messenger with ParentId
 * as the token, and closes if allowed. Refresh must run before Add, because Add reads both
 * ParameterDetail and that token.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class AddFuelParameterNavigationViewModel : BaseNavigationViewModel
    {
        #region Variables        
        private string _parentId;
        private CBMTaskParameterValueViewModel _parameterDetail;
        private RelayCommand _addCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Property to get/set Parameter Detail View Model
        /// </summary>
        public CBMTaskParameterValueViewModel ParameterDetail
        {
            get { return _parameterDetail; }
            set { Set(() => ParameterDetail, ref _parameterDetail, value); }
        }

        /// <summary>
        /// Command to Add Parameter Detail
        /// </summary>
        public RelayCommand AddCommand
        {
            // Created on first read and cached; CanAdd is re-queried through RaiseCommandChanges
            // whenever the detail changes or the dirty state changes.
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor to initialize View
        /// </summary>
        public AddFuelParameterNavigationViewModel() : base("Add Fuel Parameter", "Add Fuel Parameter", null)
        {
            int minValue = 22;
            int maxValue = 100;

            // At design time the view gets this sample parameter for the preview; at run time
            // ParameterDetail stays null until Refresh.
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                ParameterDetail = new CBMTaskParameterValueViewModel(context);
                ParameterDetail.ParameterName = "Parameter1";
                ParameterDetail.ParameterUnit = "m2";
                ParameterDetail.MinimumRange = minValue;
                ParameterDetail.MaximumRange = maxValue;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method to send the Parameter Detail to the parent view
        /// </summary>
        private void Add()
        {
            if (ParameterDetail.Validate())
            {
                // Only recipients registered for this message type with a token equal to _parentId
                // receive it, and they get the same detail instance the user edited.
                Messenger.Default.Send(ParameterDetail, _parentId);
                // The detail is sent before the close check, so the opener has the value even if
                // the view stays open.
                if (CanClose())
                {
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Method to Check can Parameter Detail be added
        /// </summary>
        /// <returns>Can render Yes/No</returns>
        private bool CanAdd()
        {
            // Guards Add, which dereferences ParameterDetail, and requiring IsDirty keeps an
            // untouched parameter from being sent.
            return ParameterDetail != null && ParameterDetail.IsDirty;
        }

        private void Entity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to Raise Command Changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override void Refresh(object parameter)
        {
            // If the parameter is not a dictionary, _parentId keeps its earlier value; the
            // ParentId key must exist and hold a string, or the indexer or the cast throws.
            if (parameter is Dictionary<string, object> parameters)
            {
                _parentId = (string)parameters["ParentId"];
            }
            // Each Refresh builds its own detail, so a new visit does not reuse the previous one.
            ParameterDetail = new CBMTaskParameterValueViewModel(NavigationContext);
            ParameterDetail.IsFuelOil = true;

            ParameterDetail.PropertyChanged += Entity_PropertyChanged;
        }

        /// <summary>
        /// Override to clean-up memory
        /// </summary>
        public override void Cleanup()
        {
            if (_addCommand != null)
            {
                _addCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

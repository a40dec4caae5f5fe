/*
 * Wraps a single vessel position with UI flags for selection, label visibility and stacking on
 * top, and maps its hub flag to a KPI value. SelectCommand is created on first use and announces
 * this position on the default messenger. The announcement is tagged with the navigation context
 * ID so that receivers can tell which context it came from.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VesselPostionDetailViewModel : VesselPositionViewModel
    {
        #region Public properties

        private bool _isSelected;
        private bool _showLabel;
        private bool _isDisplayOnTop;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        public bool ShowLabel
        {
            get { return _showLabel; }
            set
            {
                Set(() => ShowLabel, ref _showLabel, value);
            }
        }
        public bool IsDisplayOnTop
        {
            get { return _isDisplayOnTop; }
            set
            {
                Set(() => IsDisplayOnTop, ref _isDisplayOnTop, value);
            }
        }

        /// <summary>
        /// Only a FromPortIsHub value equal to true yields hub_port; any other value yields
        /// not_hub_port.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI HubPort => FromPortIsHub == true ? EvraTo.Framework.Common.Model.KPI.hub_port : EvraTo.Framework.Common.Model.KPI.not_hub_port;
        #endregion

        #region Public method

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                // Created on first access and reused after that. Cleanup drops it, so a later
                // access would build a new command.
                return _selectCommand ?? (_selectCommand = new RelayCommand(Select));
            }
        }
        #endregion


        #region Constructors and Initialization

        /// <summary>
        /// The design-time constructor wraps an empty position in a design navigation context and
        /// starts with the item selected and displayed on top.
        /// </summary>
        public VesselPostionDetailViewModel() : base(new VesselPosition(), EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            IsDisplayOnTop = true;
            IsSelected = true;
        }

        public VesselPostionDetailViewModel(INavigationContext context, VesselPosition entity) : base(entity, context)
        {
        }

        /// <summary>
        /// Tells the position list of this context that this position is now the selected one.
        /// </summary>
        private void Select()
        {
            // With no navigation context, the message is sent with a null ID.
            Messenger.Default.Send(new SelectionMessage<VesselPostionDetailViewModel>(this, NavigationContext?.ID));
        }

        /// <summary>
        /// Drops the cached command before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if(_selectCommand != null)
            {
                _selectCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

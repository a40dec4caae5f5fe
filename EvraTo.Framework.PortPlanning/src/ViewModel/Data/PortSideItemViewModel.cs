/*
 * Represents one row of the port side list: a port's name, country, id, hub flag and vessel count,
 * held as change-notifying properties. PortFullName joins name and country for display.
 * SelectItemCommand reports the row's PortId through OnItemSelected, which the owning list
 * assigns.
 */
using System;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortSideItemViewModel : BaseViewModel
    {
        #region Public Properties
        /// <summary>
        /// Receives this row's PortId when the row is selected. The value may be null, for example
        /// for a row that was built without a PortId.
        /// </summary>
        public Action<string> OnItemSelected;
        #endregion
        #region Private Properties
        private string _portName;
        private string _countryId;
        private string _portId;
        private bool _hasHub;
        private int _noOfVessels;
        #endregion

        #region Commands
        private RelayCommand _selectItemCommand;
        #endregion
        #region Public Proprties

        /// <summary>
        /// Rebuilt from PortName and CountryId each time it is read.
        /// </summary>
        public string PortFullName => GetPortFullName();
        public string PortName
        {
            get => _portName;
            set => Set(() => PortName, ref _portName, value);
        }
        public string CountryId
        {
            get => _countryId;
            set => Set(() => CountryId, ref _countryId, value);
        }

        public string PortId
        {
            get => _portId;
            set => Set(() => PortId, ref _portId, value);
        }

        public bool HasHub
        {
            get => _hasHub;
            set => Set(() => HasHub, ref _hasHub, value);
        }

        public int NoOfVessels
        {
            get => _noOfVessels;
            set => Set(() => NoOfVessels, ref _noOfVessels, value);
        }


        #endregion

        /// <summary>
        /// Created on first read and then cached. CanSelectItem always returns true, so the command
        /// is always enabled.
        /// </summary>
        public RelayCommand SelectItemCommand => _selectItemCommand ?? (_selectItemCommand = new RelayCommand(SelectItem, CanSelectItem));

        #region Constructor

        public PortSideItemViewModel(INavigationContext context) : base(context)
        {
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Both parts are joined with a comma only when both are present. "Rotterdam" and "NL" give
        /// "Rotterdam, NL". Name alone gives "Rotterdam" and country alone gives "NL". When both
        /// are blank the result is empty, and whitespace-only values count as blank.
        /// </summary>
        private string GetPortFullName()
        {
            string fullName = string.Empty;
            if (!string.IsNullOrWhiteSpace(PortName))
            {
                fullName = PortName;
                if (!string.IsNullOrWhiteSpace(CountryId))
                {
                    fullName += ", ";
                }
            }

            if (!string.IsNullOrWhiteSpace(CountryId))
            {
                fullName += CountryId;
            }
            return fullName;
        }

        #endregion

        #region Commands And methods
        private bool CanSelectItem()
        {
            return true;
        }

        private void SelectItem()
        {
            RaiseOnItemSelected();
        }

        private void RaiseOnItemSelected()
        {
            if (OnItemSelected != null)
            {
                OnItemSelected(PortId);
            }
        }
        #endregion

        #region Basic method override

        /// <summary>
        /// Drops the cached command and the selection callback so the row no longer calls back into
        /// its list.
        /// </summary>
        public override void Cleanup()
        {
            _selectItemCommand = null;
            OnItemSelected = null;
            base.Cleanup();
        }

        #endregion
    }
}

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook
{
    using System;
    using System.Collections.Generic;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Model.Marine.EngineLogBook;
    using EvraTo.Framework.Common.Module.ViewModelBase.EngineLogBook;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>        
    /// Add Oily Water Separator Dialog View Model
    /// </summary>
    internal class AddOilyWaterSeparatorDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Latitude Direction List
        /// </summary>
        private List<string> _latitudeDirectionList;

        /// <summary>
        /// Longitude Direction List
        /// </summary>
        private List<string> _longitudeDirectionList;

        #endregion

        #region Public Properties

        /// <summary>
        /// Sets and gets Latitude Direction List. 
        /// </summary>
        public List<string> LatitudeDirectionList
        {
            get
            {
                return _latitudeDirectionList;
            }

            set
            {
                Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
            }
        }

        /// <summary>
        /// Sets and gets Longitude Direction List. 
        /// </summary>
        public List<string> LongitudeDirectionList
        {
            get
            {
                return _longitudeDirectionList;
            }

            set
            {
                Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initialize a new instance of <see cref="AddOilyWaterSeparatorDialogViewModel"/> class.        
        /// </summary>
        public AddOilyWaterSeparatorDialogViewModel() : base("Add Oily Water Separator", "Add Oily Water Separator", null)
        {
            // Latitude hemispheres offered in the separator position picker.
            LatitudeDirectionList = new List<string>() { "N", "S" };
            // Longitude hemispheres offered in the same picker.
            LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        #endregion

        #region IDisposable Member

        /// <summary>
        /// dispose the managed and unmanaged ressources
        /// </summary>
        public override void Cleanup()
        {
            if (_latitudeDirectionList != null)
            {
                // The lists are cleared and released before base cleanup, and the null checks
                // allow Cleanup to run more than once.
                _latitudeDirectionList.Clear();
                _latitudeDirectionList = null;
            }

            if (_longitudeDirectionList != null)
            {
                _longitudeDirectionList.Clear();
                _longitudeDirectionList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}

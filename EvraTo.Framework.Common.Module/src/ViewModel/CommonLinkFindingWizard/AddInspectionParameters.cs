/*
 * Holds the inputs for adding an inspection: the inspection, a callback that takes an Inspection,
 * and a vessel-mapping flag, each stored once by the constructor.
 */
using System;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard
{
    public partial class AddInspectionParameters
    {
        #region Properties

        #region Properties - Privates

        private Action<Inspection> _closeAction = null;

        private Inspection _inspection;

        private bool _vesselMappingEnabled;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the arguments as given; vesselMappingEnabled is false when the caller omits it.
        /// </summary>
        public AddInspectionParameters(Inspection inspection, Action<Inspection> closeAction, bool vesselMappingEnabled = false)
        {
            this._closeAction = closeAction;
            this._inspection = inspection;
            this._vesselMappingEnabled = vesselMappingEnabled;
        }

        #endregion
    }
}

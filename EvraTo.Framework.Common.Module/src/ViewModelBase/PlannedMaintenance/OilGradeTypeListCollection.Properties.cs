/*
 * Holds the search text and the list of oil grade specifications for a scrolling collection of oil
 * grade type detail view models. Both setters go through Set, so bound views hear of changes, and
 * a change of selected item does nothing extra here.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Core;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public partial class OilGradeTypeListCollection : BaseScrollCollection<OilGradeTypeDetailViewModel>
    {

        #region Private Members
        #endregion

        #region Public Properties
        public string SearchText
        {
            get { return _searchText; }
            // Set writes the backing field and raises the change notification under the name taken
            // from the SearchText expression.
            set { Set(() => SearchText, ref _searchText, value); }
        }       

        public List<OillGradeTypeSpecification> OilGradeSpecificValues
        {
            get { return _oilGradeSpecificValues; }
            // Editing the current list's contents never runs this setter, so no notification
            // follows. Assign a list to refresh bindings.
            set { Set(() => OilGradeSpecificValues, ref _oilGradeSpecificValues, value); }
        }

        #endregion
        #region Constructors
        #endregion

        #region Methods

        #endregion
        #region Event Methods

        /// <summary>
        /// The empty body overrides the base hook, so selection changes add no behaviour in this
        /// collection.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
        }

        #endregion
    }
}

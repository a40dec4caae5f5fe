namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    using System;

    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model.Marine.HazOcc;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Resources;
    using System.Linq;
    using EvraTo.Framework.Common.Model.Marine.Common;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModel.Marine.Causation;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

    /// <summary>
    /// Holds one direct cause for a defect and maps its lookup code to a sub standard name shown on
    /// the screen.
    /// </summary>
    public class DefectDirectCauseViewModel : MarineCausationDetailViewModel
    {

        #region Public Fields

        /// <summary>
        /// The on external changes.
        /// </summary>
        public Action ExternalChanges;

        #endregion Public Fields

        #region Private Fields

        private string _subStandardName;
        private string _longDescription;
        private string _lookupCode;
        private string _parentName;

        /// <summary>
        /// The substandard name will get the 
        /// mapped substandard name from the search 
        /// and showns on the model
        /// </summary>
        public string SubStandardName
        {
            get { return _subStandardName; }
            set { this.Set(() => SubStandardName, ref _subStandardName, value); }
        }

        /// <summary>
        /// The longdescription will holds defect details
        /// mapped from the search and hazocc response
        /// </summary>
        public string LongDescription
        {
            get { return _longDescription; }
            set { this.Set(() => LongDescription, ref _longDescription, value); }
        }

        /// <summary>
        /// The look up code will decide the main standard 
        /// and direct standard for the SMS
        /// </summary>
        public string LookupCode
        {
            get { 
                return _lookupCode; 
            }
            set {
                // SubStandardName follows LookupCode and is recomputed only when the code actually
                // changes; setting the same code again leaves it as is.
                if (this.Set(() => LookupCode, ref _lookupCode, value))
                    this.SubStandardName = SetSubStandardName();
            }
        }

        /// <summary>
        /// The parent name would be main standard name to which 
        /// the contributing cause was mapped in SMS
        /// </summary>
        public string ParentName
        {
            get { return this._parentName; }
            set { this.Set(() => ParentName, ref _parentName, value); }
        }
        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectDirectCauseViewModel" /> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="hazOccStatDetail">
        /// The haz occ stat detail.
        /// </param>
        /// <param name="isStartMarkingDirty">
        /// The is start marking dirty.
        /// </param>
        public DefectDirectCauseViewModel(INavigationContext context, HazOccStatDetailResponse hazOccStatDetail, bool isStartMarkingDirty) : base(context, isStartMarkingDirty)
        {
            if (hazOccStatDetail != null)
            {
                // A null detail leaves every field unset, so SubStandardName stays null rather
                // than empty.
                this.IadId = hazOccStatDetail.IadId;
                this.LongDescription = hazOccStatDetail.LongDescription;
                // LookupCode is set last so its setter fills SubStandardName from it.
                this.LookupCode = hazOccStatDetail.LookupCode;
            }
        }
        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// The set marine causation detail entity.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        public void SetMarineCausationDetailEntity(MarineCausationDetail entity)
        {
            this.Entity = entity;
        }

        /// <summary>
        /// Gets the sub standard name for the current lookup code.
        /// </summary>
        /// <returns>
        /// The sub standard name, or an empty string.
        /// </returns>
        private string SetSubStandardName()
        {
            // Only the two direct cause codes have a name; any other or blank code gives an empty
            // string.
            if (!string.IsNullOrWhiteSpace(this.LookupCode) && this.LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFCDIRLOC)))
            {
                return EnumsHelper.GetDescription(DefectCausationLookup.DEFCDIRLOC);
            }
            else if (!string.IsNullOrWhiteSpace(this.LookupCode) && this.LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFCDIRUNTSAFE)))
            {
                return EnumsHelper.GetDescription(DefectCausationLookup.DEFCDIRUNTSAFE);
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Passes bit value changes from the base class out to the owning screen through
        /// ExternalChanges.
        /// </summary>
        protected override void OnBitValueChanged()
        {
            if (this.ExternalChanges != null)
            {
                this.ExternalChanges.Invoke();
            }
        }
        /// <summary>
        /// The cleanup.
        /// </summary>
        public override void Cleanup()
        {
            this.ExternalChanges = null;
            base.Cleanup();
        }

        #endregion Public Methods
    }
}

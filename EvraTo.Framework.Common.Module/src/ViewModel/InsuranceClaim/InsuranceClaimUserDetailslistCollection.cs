/*
 * Keeps the survey rows of an insurance claim's damage report and routes every add or edit through
 * a separate screen whose result comes back to AddEditSurveys. Add and edit both build a row view
 * model whose PropertyChangedDelegate points at AddEditSurveys. That method either copies the
 * result onto the selected row or stamps the list's ids onto a new row and adds it. Delete flags
 * or removes the selected row. Every change ends in UpdateCount, which recounts live rows and,
 * when the change is dirty, raises the owner's notice. InitialiseVesselAttribute loads the survey
 * lookup and fills the description of each row already present, without marking the list dirty.
 */
using GalaSoft.MvvmLight.CommandWpf;
using CommonServiceLocator;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.InsuranceClaim;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using EvraTo.Framework.Resource;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.InsuranceClaim
{
    public partial class InsuranceClaimUserDetailslistCollection : BaseEntityCollection<InsuranceClaimUserDetailslistResponseViewModel>
    {
        #region Constructors

        /// <summary>
        /// raiseExternalChanges is the owner's change notice, called when a row change leaves the
        /// list dirty.
        /// </summary>
        public InsuranceClaimUserDetailslistCollection(INavigationContext navigationContext, Action raiseExternalChanges)
            : base(navigationContext)
        {
            RaiseExternalChanges = raiseExternalChanges;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Count of rows whose IsDeleted is false, so rows flagged for deletion but still in Items
        /// are left out.
        /// </summary>
        private int _surveyCount;
        private Action RaiseExternalChanges;
        private string _vesselId;
        private string _claimId;
        private string _damageReportId;
        private List<Lookup> _surveyList;

        #endregion

        #region Public Properties

        public int SurveyCount
        {
            get { return _surveyCount; }
        }

        public List<Lookup> SurveyList
        {
            get { return _surveyList; }
            set { _surveyList = value; }
        }

        #endregion

        #region overrides

        protected override bool CanAdd()
        {
            return base.CanAdd();
        }

        protected override void ExecuteAdd()
        {
            if (SelectedItem != null)
            {
                // Clearing the selection makes AddEditSurveys take its add branch when the screen
                // returns, as long as the selection is still null then.
                SelectedItem = null;
            }
            var model = new InsuranceClaimUserDetailslistResponseViewModel
            {
                PropertyChangedDelegate = AddEditSurveys
            };
            VMService.ModuleNavigationService.Insurance.NavigateAddEditSurveys(NavigationContext, model);
        }

        protected override bool CanDelete()
        {
            return base.CanDelete();
        }

        /// <summary>
        /// The row acted on is SelectedItem. If nothing is selected, no row changes, but the count
        /// is still refreshed and the owner notified.
        /// </summary>
        protected override Task ExecuteDelete(InsuranceClaimUserDetailslistResponseViewModel item)
        {
            if (SelectedItem != null)
            {
                // Rows with a DamageReportUserId stay in the list with IsDeleted set, so they drop
                // out of SurveyCount yet remain in Items. Rows without one are removed outright.
                if (!string.IsNullOrWhiteSpace(SelectedItem.DamageReportUserId))
                {
                    SelectedItem.IsDeleted = true;
                    RaisePropertyChanged(() => SelectedItem.IsDeleted);
                }
                else
                {
                    this.Remove(SelectedItem);
                }
            }
            UpdateCount(true);
            // Nothing is awaited, so the override returns an already completed task.
            return Task.FromResult<InsuranceClaimUserDetailslistResponseViewModel>(null);
        }

        protected override bool CanEdit()
        {
            return base.CanEdit();
        }

        protected override void ExecuteEdit(InsuranceClaimUserDetailslistResponseViewModel item)
        {
            // The screen edits a cloned entity, so the listed row only changes when AddEditSurveys
            // copies the fields back.
            var model = new InsuranceClaimUserDetailslistResponseViewModel(item.Entity.GetClone(), NavigationContext);
            model.PropertyChangedDelegate = AddEditSurveys;
            VMService.ModuleNavigationService.Insurance.NavigateAddEditSurveys(NavigationContext, model);
        }

        #endregion

        #region Methods

        private void UpdateCount(bool isDirty)
        {

            // With three rows, one of them flagged IsDeleted, the count becomes 2.
            _surveyCount = Items.Count(x => !x.IsDeleted);
            RaisePropertyChanged(() => SurveyCount);

            // Initialisation passes false, so loading the list neither marks it dirty nor calls
            // the owner.
            if (RaiseExternalChanges != null && isDirty)
            {
                AddIsDirty();

                RaiseExternalChanges.Invoke();
            }
        }

        public async Task InitialiseVesselAttribute()
        {
            await GetVesAttributeLookUp();
            UpdateCount(false);
        }

        private async Task GetVesAttributeLookUp()
        {
            AddIsBusy();

            // A new token is made for each lookup after the current one is released.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // If the call is cancelled, the exception is swallowed and SurveyList keeps its
                // earlier value. That value may be null, in which case the descriptions below
                // become null.
                SurveyList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.VesselAllAttributes, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (Items != null)
            {
                foreach (var item in Items)
                {
                    if (item.Attribute != null)
                    {
                        // Matches the row's Attribute to a lookup Identifier. With no match, the
                        // description is set to null.
                        item.SurveyIdentifierDescription = SurveyList?.FirstOrDefault(x => (x.Identifier == item.Attribute))?.Description;
                    }
                }
                this.RaisePropertyChanged(() => Items);
            }
        }

        void AddEditSurveys(InsuranceClaimUserDetailslistResponseViewModel model)
        {
            if (model != null)
            {
                // An edit returns a clone, so it differs from the selected row and its values are
                // copied across, including the Entity. A new row, or a model that is the selected
                // row itself, goes to the else branch.
                if (SelectedItem != null && SelectedItem != model)
                {
                    SelectedItem.SurveyIdentifierDescription = model.SurveyIdentifierDescription;
                    SelectedItem.UserName = model.UserName;
                    SelectedItem.CompanyName = model.CompanyName;
                    SelectedItem.ContactDetails = model.ContactDetails;
                    SelectedItem.Date = model.Date;
                    SelectedItem.Entity = model.Entity;
                }
                else
                {
                    // New rows take the ids held by this list and the Survey user type before
                    // being added.
                    model.VesselId = VesselId;
                    model.ClaimId = ClaimId;
                    model.DamageReportId = DamageReportId;
                    model.AttributeType = InsuranceClaimDamageRptUserType.Survey.GetKeyValue();
                    Add(model);
                }
                UpdateCount(true);
            }
        }

        public override void Cleanup()
        {
            // Dropping the owner's callback stops any later UpdateCount from notifying the owner
            // after cleanup.
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges = null;
            }
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Read by AddEditSurveys when stamping new rows, so it should be set before any row is
        /// added. The same holds for ClaimId and DamageReportId.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string ClaimId
        {
            get { return _claimId; }
            set
            {
                _claimId = value;
                RaisePropertyChanged(() => ClaimId);
            }
        }

        public string DamageReportId
        {
            get { return _damageReportId; }
            set
            {
                _damageReportId = value;
                RaisePropertyChanged(() => DamageReportId);
            }
        }
    }
}

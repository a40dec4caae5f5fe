/*
 * Wraps a vessel's CII correction setup entity for editing. It exposes the vessel id and details,
 * a collection of yearly required-CII row view models built from the entity when it is assigned,
 * and a calculation-factors view model, assigned from outside, that holds the default reference
 * CII. The recalculate command checks the default reference CII and the vessel's tonnage flags. It
 * then asks the marine maintainer service for every year's figures and merges them into the rows
 * by YdtId. DefaultCIIChanged is set from outside and blocks validation until a recalculation that
 * returns rows clears it; saving copies the row entities back into the entity before calling the
 * service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.CIIMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Microsoft.Practices.ObjectBuilder2;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.CIIMaintainer
{
    [Initialiser(nameof(OnInitiated), InitType.OnEntityAssignment)]
    public partial class CorrectionVesselSetupResponseViewModel : BaseEntityWrapper<CorrectionVesselSetupResponse>
    {
        /// <summary>
        /// Called whenever IsDirty changes, before the base handling runs, so an owner can react;
        /// Cleanup detaches it.
        /// </summary>
        public System.Action RaiseExternalChanges;

        /// <summary>
        /// Yearly rows; null until built from the entity or created by a recalculation that returns
        /// rows.
        /// </summary>
        private SpecialisedObservableCollection<VesselYearlyVesselReferenceCIIResponseViewModel> _vesselReferenceCIIResponseCollection = null;

        /// <summary>
        /// Holds DefaultReferenceCII, which gates recalculation and is sent as the request's
        /// reference CII; this class only reads it and never creates it.
        /// </summary>
        private CIICalculationFactorsResponseViewModel _CIICalculationFactorsResponseViewModel = null;
        private bool _isInViewMode = false;

        #region Wrapped Property

        /// <summary>
        /// The setter does nothing without an entity. OnVesselDetailChanging may replace the value
        /// through ref before the comparison; dirty marking and OnVesselDetailChanged happen only
        /// when the stored value really changes, while the change notice is raised every time.
        /// </summary>
        public CorrectionSetupVesselDetails VesselDetail
        {
            get { return Entity == null ? null : Entity.VesselDetail; }
            set
            {
                if (Entity != null)
                {
                    OnVesselDetailChanging(ref value);
                    if (!object.Equals(Entity.VesselDetail, value))
                    {
                        Entity.VesselDetail = value;
                        AddConditionalIsDirty();
                        OnVesselDetailChanged();
                    }
                    RaisePropertyChanged(() => this.VesselDetail);
                }
            }
        }

        /// <summary>
        /// Same setter pattern as VesselDetail; a blank id disables the recalculate command and
        /// also stops the calculation from running.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        #endregion

        #region Commands

        private GalaSoft.MvvmLight.Command.RelayCommand _recalculateYearCIICommand;

        /// <summary>
        /// Created on first read and reused. Its CanExecute only checks VesselId, while the
        /// remaining preconditions are checked inside RecalculateYearCII and reported with an
        /// alert.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand RecalculateYearCIICommand
        {
            get
            {
                return _recalculateYearCIICommand ?? (_recalculateYearCIICommand =
                    new GalaSoft.MvvmLight.Command.RelayCommand(RecalculateYearCII, CanRecalculateYearCII));
            }
        }
        #endregion

        /// <summary>
        /// Cleared only after a recalculation returns rows; while true and the factors validate,
        /// Validate fails with an alert.
        /// </summary>
        private bool _defaultCIIChanged = false;
        public CorrectionVesselSetupResponseViewModel(CorrectionVesselSetupResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // A setup opened without dirty marking is recorded as being in view mode.
            _isInViewMode = !isStartMarkingDirty;
            OnInitialised();
        }

        /// <summary>
        /// Builds a new, empty entity for a setup that is being created rather than loaded.
        /// </summary>
        public CorrectionVesselSetupResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CorrectionVesselSetupResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Rebuilds the row collection from AllYearRequiredCII, sorted by YearText as text.
        /// Four-digit years sort the same as numbers. If the entity or that list is null, the
        /// collection is left as it was.
        /// </summary>
        /// <summary>
        /// Runs each time the setup is given an entity (see the class's Initialiser): the yearly rows are built
        /// from it.
        /// </summary>
        private void OnInitiated()
        {
            InitialiseVesselReferenceCIIResponseCollection();
        }

        /// <summary>
        /// Each entity row is wrapped in its own view model sharing this navigation context; the
        /// new collection replaces any previous one, so earlier row view models and their edits are
        /// dropped.
        /// </summary>
        private void InitialiseVesselReferenceCIIResponseCollection()
        {
            if (this.Entity != null && this.Entity.AllYearRequiredCII != null)
            {
                VesselReferenceCIIResponseCollection = new SpecialisedObservableCollection<VesselYearlyVesselReferenceCIIResponseViewModel>(this.NavigationContext,
                    this.Entity.AllYearRequiredCII.OrderBy(y => y.YearText).
                    Select(ipn => new VesselYearlyVesselReferenceCIIResponseViewModel(ipn, NavigationContext)));
                RaisePropertyChanged(() => VesselReferenceCIIResponseCollection);
            }
        }

        #region Private Method

        private bool CanRecalculateYearCII()
        {
            return !string.IsNullOrWhiteSpace(VesselId);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure with an alert: a missing or
        /// non-positive default reference CII, then Summer Deadweight, then Gross Tonnage. A null
        /// VesselDetail passes both tonnage checks. For example, a DefaultReferenceCII of 0 shows
        /// the first alert even when both tonnage flags are false.
        /// </summary>
        private void RecalculateYearCII()
        {
            if (CIICalculationFactorsResponseViewModel == null || !CIICalculationFactorsResponseViewModel.DefaultReferenceCII.HasValue
                || CIICalculationFactorsResponseViewModel.DefaultReferenceCII.Value <= 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Please add default reference CII to recalculate.");
                return;
            }
            else if ((this.VesselDetail != null && this.VesselDetail.IsSumDwtAvailable == false))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Please add Summer Deadweight to recalculate.");
                return;
            }
            else if ((this.VesselDetail != null && VesselDetail.IsGrossTonnageAvailable == false))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Please add Gross Tonnage (International) to recalculate.");
                return;
            }
            else
            {
                // The task is started without awaiting, so the command returns while the service
                // call is still pending.
                var task = CalculateAllYearVesselRequiredCIIAsync();
            }
        }

        private async System.Threading.Tasks.Task CalculateAllYearVesselRequiredCIIAsync()
        {
            // Repeats the guard: the condition is true only when the factors exist, the default is
            // above zero and VesselId is not blank; otherwise nothing happens and no alert is
            // shown.
            if (this.CIICalculationFactorsResponseViewModel != null && this.CIICalculationFactorsResponseViewModel.DefaultReferenceCII.HasValue
                && this.CIICalculationFactorsResponseViewModel.DefaultReferenceCII > 0?
                 !string.IsNullOrWhiteSpace(VesselId) : false)
            {
                AddIsBusy();
                // Any earlier token is released before a new one is created, so each calculation
                // runs with its own token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var request =
                   new CalculateAllYearVesselRequiredCIIRequest()
                   {
                       VesselId = this.VesselId,
                       ReferenceCII = this.CIICalculationFactorsResponseViewModel.DefaultReferenceCII.Value
                   };

                List<VesselYearlyVesselReferenceCIIResponse> response = null;
                // On cancellation the exception is swallowed and response stays null, which leads
                // to the 'Unable to Fetch data' alert below; the finally block removes the busy
                // flag whether or not the call throws.
                try
                {
                    response = (await VMService.DataService.SSMarineMaintainerAPI.CalculateAllYearVesselRequiredCII(request, token));
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // An empty list is handled like a failure: no rows change and the alert is shown.
                if (response != null && response.Any())
                {
                    this.DefaultCIIChanged = false;
                    // Marked dirty whenever rows come back, even if the returned figures equal the
                    // current ones.
                    AddIsDirty();
                    if (VesselReferenceCIIResponseCollection == null)
                    {
                        VesselReferenceCIIResponseCollection = new SpecialisedObservableCollection<VesselYearlyVesselReferenceCIIResponseViewModel>(this.NavigationContext);
                    }
                    // Rows are matched on YdtId. A match has its rating, range, factor and CII
                    // fields overwritten in place and keeps its other fields; an unmatched result
                    // is appended as a new row. Rows absent from the response are left untouched.
                    response.ForEach(x =>
                    {
                        if (VesselReferenceCIIResponseCollection.Any(a => a.YdtId == x.YdtId))
                        {
                            var res = VesselReferenceCIIResponseCollection.FirstOrDefault(a => a.YdtId == x.YdtId);
                            res.VrcId = x.VrcId;
                            res.RRGId = x.RRGId;
                            res.RatingColor = x.RatingColor;
                            res.RatingGrade = x.RatingGrade;
                            res.IsRatingRangeSet = x.IsRatingRangeSet;
                            res.ReductionFactor = x.ReductionFactor;
                            res.CalculatedCII = x.CalculatedCII;
                            res.ReferenceCII = x.ReferenceCII;
                        }
                        else
                        {
                            this.VesselReferenceCIIResponseCollection.Add(new VesselYearlyVesselReferenceCIIResponseViewModel(x, NavigationContext));
                        }
                    });
                    this.VesselReferenceCIIResponseCollection.OrderBy(x => x.YearText);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Unable to Fetch data");
                }
            }
        }
        #endregion

        #region Wrapper Method

        /// <summary>
        /// Turns on dirty tracking for each row and for the factors view model; this wrapper's own
        /// marking is not changed here.
        /// </summary>
        public void StartMarkingDirty()
        {
            if (this.VesselReferenceCIIResponseCollection != null && VesselReferenceCIIResponseCollection.Any())
                VesselReferenceCIIResponseCollection.ForEach(item => item.SetStartMarkDirty());
            if (this.CIICalculationFactorsResponseViewModel != null)
                this.CIICalculationFactorsResponseViewModel.SetStartMarkDirty();
        }

        /// <summary>
        /// Clears this wrapper, the factors view model when it is dirty, and every row when at
        /// least one row is dirty.
        /// </summary>
        public void ClearAllIsDirty()
        {
            this.ClearIsDirty();
            if (this.CIICalculationFactorsResponseViewModel != null && this.CIICalculationFactorsResponseViewModel.IsDirty)
            {
                this.CIICalculationFactorsResponseViewModel.ClearIsDirty();
            }
            if (this.VesselReferenceCIIResponseCollection != null && this.VesselReferenceCIIResponseCollection.Any(item => item.IsDirty))
                this.VesselReferenceCIIResponseCollection.ForEach(item => item.ClearIsDirty());
        }

        protected override void OnIsDirtyChanged()
        {
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }
            base.OnIsDirtyChanged();
        }
        #endregion

        /// <summary>
        /// The entity's list is cleared and refilled so that it holds exactly the current rows'
        /// entities, in collection order, before the save call.
        /// </summary>
        protected override async Task<UpdateResponse<CorrectionVesselSetupResponse>> ExecuteSave(CorrectionVesselSetupResponse entity, CancellationToken token)
        {
            if (entity.VesselReferenceCIIResponses == null)
                entity.VesselReferenceCIIResponses = new List<VesselYearlyVesselReferenceCIIResponse>();
            entity.VesselReferenceCIIResponses.Clear();
            entity.VesselReferenceCIIResponses.AddRange(this.VesselReferenceCIIResponseCollection.Select(item => item.Entity));
            return await VMService.DataService.SSMarineMaintainerAPI.SaveCIIMaintainerFactorsByVesId(entity, token);
        }

        /// <summary>
        /// Every check runs before the result is returned, so several alerts can appear in one
        /// pass. The factors must validate before the DefaultCIIChanged check is made. A null row
        /// collection passes, while an empty one fails. Inside ForEach, &amp;&amp; stops calling
        /// Validate on later rows once one row has failed.
        /// </summary>
        public override bool Validate()
        {
            bool IsVesselDetailValid = true;
            if (CIICalculationFactorsResponseViewModel != null)
            {
                IsVesselDetailValid = IsVesselDetailValid && CIICalculationFactorsResponseViewModel.Validate();
                if (IsVesselDetailValid)
                {
                    if (DefaultCIIChanged == true)
                    {
                        IsVesselDetailValid = false;
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Please Recalculate data after changing Default Reference CII.");
                    }
                }
            }
            bool IsBoolVesselReferenceCIIResponses = true;
            if (VesselReferenceCIIResponseCollection != null)
            {
                if (VesselReferenceCIIResponseCollection.Any())
                    VesselReferenceCIIResponseCollection.ForEach(item => IsBoolVesselReferenceCIIResponses = IsBoolVesselReferenceCIIResponses && item.Validate());
                else
                {
                    IsBoolVesselReferenceCIIResponses = false;
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Please fill at least one Required CII.");
                }
            }

            return base.Validate() && IsVesselDetailValid && IsBoolVesselReferenceCIIResponses;
        }

        /// <summary>
        /// The callback is detached first, so cleaning up the children cannot call back into the
        /// owner. Rows are cleaned before their collection, and the fields are nulled directly,
        /// without change notices.
        /// </summary>
        public override void Cleanup()
        {
            RaiseExternalChanges = null;
            if (_vesselReferenceCIIResponseCollection != null)
            {
                _vesselReferenceCIIResponseCollection.CleanupItems();
                _vesselReferenceCIIResponseCollection.Cleanup();
                _vesselReferenceCIIResponseCollection = null;
            }
            if (_CIICalculationFactorsResponseViewModel != null)
            {
                _CIICalculationFactorsResponseViewModel.Cleanup();
                _CIICalculationFactorsResponseViewModel = null;
            }
            base.Cleanup();
        }
        partial void OnVesselDetailChanging(ref CorrectionSetupVesselDetails value);
        partial void OnVesselDetailChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();

        /// <summary>
        /// The setter raises a change notice without comparing, even when given the same instance.
        /// </summary>
        public SpecialisedObservableCollection<VesselYearlyVesselReferenceCIIResponseViewModel> VesselReferenceCIIResponseCollection
        {
            get { return _vesselReferenceCIIResponseCollection; }
            set
            {
                _vesselReferenceCIIResponseCollection = value;
                RaisePropertyChanged(() => VesselReferenceCIIResponseCollection);
            }
        }

        public CIICalculationFactorsResponseViewModel CIICalculationFactorsResponseViewModel
        {
            get { return _CIICalculationFactorsResponseViewModel; }
            set
            {
                _CIICalculationFactorsResponseViewModel = value;
                RaisePropertyChanged(() => CIICalculationFactorsResponseViewModel);
            }
        }

        public bool DefaultCIIChanged
        {
            get { return _defaultCIIChanged; }
            set
            {
                _defaultCIIChanged = value;
                RaisePropertyChanged(() => DefaultCIIChanged);
            }
        }
    }
}

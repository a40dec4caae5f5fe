/*
 * Loads inspection report rating rows for one vessel and inspection from the vessel service API,
 * and exposes them as a bindable collection of InspectionReportRatingDetailViewModel items.
 * Refresh reads IsOverviewList to choose between the overview call and the detailed list call.
 * Both calls build the same request from the vessel and inspection ids given to the constructor.
 * Each returned record is wrapped in a child view model that also receives the inspection id and
 * the InspectionIds list, and then the OnRefreshComplete callback fires. Callers should set
 * IsOverviewList and InspectionIds before a refresh runs, because Refresh reads both at that
 * moment. Two further methods fill the collection with fixed sample rows instead, and SelectDetail
 * picks an item by its code number.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    /// <summary>
    /// SelectedItem, AddRange, NavigationContext and the busy calls are inherited from the base
    /// collection. This class supplies the fetch, the request and the construction of each item.
    /// </summary>
    public class ReportRatingCollectionViewModel : BaseEntityCollection<InspectionReportRatingDetailViewModel>
    {
        /// <summary>
        /// A single callback invoked at the end of every Refresh that returns normally, including
        /// when nothing was loaded or the load was cancelled. Because it is a public field rather
        /// than an event, assigning it replaces any earlier handler. Cleanup sets it back to null.
        /// </summary>
        public Action OnRefreshComplete;

        /// <summary>
        /// Vessel id and inspection id are fixed at construction. Both must be non-blank, or
        /// GetRequest returns null and Refresh loads nothing. The inspection id is sent as the
        /// request's VstId and is also copied onto every item Refresh creates.
        /// </summary>
        private string _vesselId;
        private string _inspectionId;
        /// <summary>
        /// Defaults to false, so Refresh uses the detailed list call unless a caller sets the flag.
        /// </summary>
        private bool _isOverviewList = false;
        /// <summary>
        /// Handed to every item built in Refresh. It stays null until a caller assigns
        /// InspectionIds.
        /// </summary>
        private List<string> _inspectionIds;

        #region public

        /// <summary>
        /// Chooses which service call Refresh makes: true for the overview call, false for the
        /// detailed list call. The flag is read only when Refresh starts, so changing it afterwards
        /// leaves the loaded items as they are until the next Refresh.
        /// </summary>
        public bool IsOverviewList
        {
            get
            {
                return _isOverviewList;
            }
            set
            {
                Set(() => IsOverviewList, ref _isOverviewList, value);
            }
        }

        /// <summary>
        /// Refresh hands new items whatever value is held when it runs. The setter only stores the
        /// value, so items already in the collection are not updated by a later assignment.
        /// </summary>
        public List<string> InspectionIds
        { 
            get
            {
                return _inspectionIds;
            }
            set
            {
                Set(() => InspectionIds, ref _inspectionIds, value);
            }
        }

        #endregion
    
        #region constructor

        /// <summary>
        /// Only stores the ids; nothing is fetched until Refresh runs.
        /// </summary>
        public ReportRatingCollectionViewModel(INavigationContext context, string vesselId, string inspectionId)
            : base(context)
        {
            _vesselId = vesselId;
            _inspectionId = inspectionId;

        }


        #endregion

        #region command

        /// <summary>
        /// Fetches through one of two paths and wraps each record in a child view model with the
        /// inspection id and InspectionIds attached. It then appends the wrapped records with
        /// AddRange and raises OnRefreshComplete. Nothing in this method clears items already
        /// present. Cancellation is caught inside the fetch methods, so a cancelled token gives a
        /// null result here rather than an exception. Any other service exception propagates and
        /// skips the completion callback.
        /// </summary>
        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            List<InspectionReportRatingDetail> result;
            // The flag is read once here, so a change during the await does not switch paths
            // mid-refresh.
            if(this.IsOverviewList)
            {
                result = await GetOverviewList(token);
            }
            else
            {
                result = await GetDetailsList(token);
            }            

            // The result is null when an id was blank or the call was cancelled. Both that case
            // and an empty list add nothing.
            if ((result != null) && result.Any())
            {
                // Every item gets the same _inspectionId and the same InspectionIds list object.
                // The object initializer sets them right after the child's constructor has run.
                this.AddRange(result.Select(rating => new InspectionReportRatingDetailViewModel(rating, this.NavigationContext)
                {
                    InspectionId = _inspectionId,
                    InspectionIds = _inspectionIds
                }));

            }

            // Reached on every normal return, so listeners can stop waiting even when no rows
            // arrived.
            RaiseOnRefreshComplete();
        }



        #endregion

        #region method

        /// <summary>
        /// Loads the per-section overview rows. AddIsBusy and RemoveIsBusy bracket the call, and
        /// the removal sits in finally, so the busy count is restored whether the call succeeds, is
        /// cancelled or throws. A cancellation is swallowed and returns null. Any other exception
        /// leaves this method only after the busy count has been removed.
        /// </summary>
        private async Task<List<InspectionReportRatingDetail>> GetOverviewList(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<InspectionReportRatingDetail> result = null;
            // Null when either id is blank; in that case no service call is made and null is
            // returned.
            var request = GetRequest();
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetInspectionReportRatingOverview(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs even when the await throws, which keeps each AddIsBusy paired with one
                // RemoveIsBusy.
                RemoveIsBusy();
            }

            return result;
        }

        /// <summary>
        /// Same shape as GetOverviewList, but asks GetReportRatingList for the detailed per-area
        /// rows. Busy handling, cancellation and the null cases are identical.
        /// </summary>
        private async Task<List<InspectionReportRatingDetail>> GetDetailsList(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<InspectionReportRatingDetail> result = null;
            var request = GetRequest();
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetReportRatingList(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }


        /// <summary>
        /// Builds the request only when both ids have content. For example, vessel "V1" with
        /// inspection " " fails the IsNullOrWhiteSpace check and yields null. Two non-blank ids
        /// yield a request carrying VesselId and VstId.
        /// </summary>
        private InspectionReportRatingRequest GetRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_inspectionId))
            {
                InspectionReportRatingRequest request = new InspectionReportRatingRequest()
                {
                    VesselId = _vesselId,
                    VstId = _inspectionId
                };
                return request;
            }

            return null;
        }


        /// <summary>
        /// Appends eleven fixed detail rows grouped by code number: five A1, two A2, two A3, one A4
        /// and one A5, so several inspected areas share one code. It does not clear the collection,
        /// set InspectionId on the items or raise OnRefreshComplete. Some rows leave
        /// OperationalCurrentReportValue or the totals unset, so those fields keep the record's
        /// defaults.
        /// </summary>
        public void AddDummyData()
        {
            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A1",
                SectionName = "HULL EXTERIOR",
                InspectedAreaName = "Bow portside",
                GeneralStandardScaleValue = 9.00m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 8.00m,
                GeneralCurrentReportValue = 7.00m,
                OperationalCurrentReportValue = 7.00m,              
                TotalFindings = 10,
                TotalTechnicalDefects = 5

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A1",
                SectionName = "HULL EXTERIOR",
                InspectedAreaName = "Bow starboard side",
                GeneralStandardScaleValue = 7.00m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 8.00m,
                GeneralCurrentReportValue = 8.00m,               
                TotalFindings = 5,
                TotalTechnicalDefects = 5

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A1",
                SectionName = "HULL EXTERIOR",
                InspectedAreaName = "Stern portside",
                GeneralStandardScaleValue = 7.00m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 7.00m,              
                TotalFindings = 6,
                TotalTechnicalDefects = 15

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A1",
                SectionName = "HULL EXTERIOR",
                InspectedAreaName = "Stern starboard side",
                GeneralStandardScaleValue = 9.00m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,              
                TotalFindings = 1,
                TotalTechnicalDefects = 2

            }, this.NavigationContext));

            // This row sets no TotalFindings or TotalTechnicalDefects.
            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A1",
                SectionName = "HULL EXTERIOR",
                InspectedAreaName = "Topside port",
                GeneralStandardScaleValue = 7.50m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m               
            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A2",
                SectionName = "DECKS",
                InspectedAreaName = "Main Deck",
                GeneralStandardScaleValue = 7.50m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,              
                TotalFindings = 2,
                TotalTechnicalDefects = 5

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A2",
                SectionName = "DECKS",
                InspectedAreaName = "Navigation Bridge Deck",
                GeneralStandardScaleValue = 7.50m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,              
                TotalFindings = 3,
                TotalTechnicalDefects = 1
            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A3",
                SectionName = "CARGO TANKS",
                InspectedAreaName = "Pool Cargo Tank",
                GeneralStandardScaleValue = 7.50m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,               
                TotalFindings = 1,
                TotalTechnicalDefects = 6

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A3",
                SectionName = "CARGO TANKS",
                InspectedAreaName = "Hull tank",
                GeneralStandardScaleValue = 7.50m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,               
                TotalFindings = 7,
                TotalTechnicalDefects = 5

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A4",
                SectionName = "BALLAST TANKS - COATING",
                InspectedAreaName = "Coating",
                GeneralStandardScaleValue = 7.50m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,              
                TotalFindings = 14,
                TotalTechnicalDefects = 5

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A5",
                SectionName = "BALLAST TANKS - STEELWORK",
                InspectedAreaName = "Steel Work",
                GeneralStandardScaleValue = 7.50m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,            
                TotalFindings = 10,
                TotalTechnicalDefects = 2

            }, this.NavigationContext));
        }

        /// <summary>
        /// Appends twelve fixed overview rows, one for each code from A1 to A8 and B1 to B4, each
        /// with GeneralCurrentReportGrade text. Like AddDummyData, it keeps existing items and sets
        /// no inspection ids on the new ones.
        /// </summary>
        public void AddOverviewDummyData()
        {
            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A1",
                SectionName = "Hull Exterior",
                GeneralStandardScaleValue = 9.00m, 
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 8.00m,
                GeneralCurrentReportValue = 7.00m,
                OperationalCurrentReportValue = 7.00m,
                GeneralCurrentReportGrade = "Good",
                TotalFindings = 10,
                TotalTechnicalDefects = 5

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A2",
                SectionName = "Decks",
                GeneralStandardScaleValue = 7.00m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 8.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,
                GeneralCurrentReportGrade = "Good",
                TotalFindings = 1,
                TotalTechnicalDefects = 2


            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A3",
                SectionName = "Cargo Tanks",
                GeneralStandardScaleValue = 7.00m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 7.00m,
                GeneralCurrentReportGrade = "Good",
                TotalFindings = 1,
                TotalTechnicalDefects = 2

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A4",
                SectionName = "Ballast Tanks - Coating",
                GeneralStandardScaleValue = 9.00m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,
                GeneralCurrentReportGrade = "Good",
                TotalFindings = 7,
                TotalTechnicalDefects = 5

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A5",
                SectionName = "Ballast Tanks - Steelwork",
                GeneralStandardScaleValue = 7.50m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,
                GeneralCurrentReportGrade = "Very Good",
                TotalFindings = 11,
                TotalTechnicalDefects = 2

            }, this.NavigationContext));

            // Rows A6 to A8 set no totals, so those counts keep the record's defaults.
            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A6",
                SectionName = "Deck Cranes",
                GeneralStandardScaleValue = 9.00m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 8.00m,
                GeneralCurrentReportValue = 7.00m,
                OperationalCurrentReportValue = 7.00m,
                GeneralCurrentReportGrade = "Good"

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A7",
                SectionName = "Deck Machinery",
                GeneralStandardScaleValue = 7.00m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 8.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,
                GeneralCurrentReportGrade = "Good"

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "A8",
                SectionName = "Deck Fittings & Access Hatches",
                GeneralStandardScaleValue = 7.00m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 7.00m,
                GeneralCurrentReportGrade = "Good"

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "B1",
                SectionName = "Cargo Pump Room",
                GeneralStandardScaleValue = 9.00m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,
                GeneralCurrentReportGrade = "Good",
                TotalFindings = 3,
                TotalTechnicalDefects = 1
            }, this.NavigationContext));

            // Unlike the other overview rows, this one also carries an InspectedAreaName.
            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "B2",
                SectionName = "Cargo Monitoring & Control",
                InspectedAreaName = "Topside port",
                GeneralStandardScaleValue = 7.50m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,
                GeneralCurrentReportGrade = "Very Good",
                TotalFindings = 5,
                TotalTechnicalDefects = 5

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "B3",
                SectionName = "Cargo Deck Equipment",
                GeneralStandardScaleValue = 9.00m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,
                GeneralCurrentReportGrade = "Good",
                TotalFindings = 3,
                TotalTechnicalDefects = 9

            }, this.NavigationContext));

            this.Add(new InspectionReportRatingDetailViewModel(new InspectionReportRatingDetail()
            {
                CodeNo = "B4",
                SectionName = "Inert Gas Plant",
                GeneralStandardScaleValue = 7.50m,
                GeneralFirstAverageValue = 7.00m,
                GeneralSecondAverageValue = 7.00m,
                GeneralCurrentReportValue = 8.00m,
                OperationalCurrentReportValue = 8.00m,
                GeneralCurrentReportGrade = "Very Good",
                TotalFindings = 10,
                TotalTechnicalDefects = 7

            }, this.NavigationContext));
        }

        /// <summary>
        /// Selects the first item whose CodeNo equals codeNo exactly, using case-sensitive ordinal
        /// string equality. Several detail rows can share a code, so after AddDummyData on an empty
        /// collection, "A1" selects the Bow portside row. A blank codeNo leaves the selection as it
        /// was.
        /// </summary>
        public void SelectDetail(string codeNo)
        {
            if(!string.IsNullOrWhiteSpace(codeNo))
            {
                // FirstOrDefault walks items in collection order and gives null when no code
                // matches, which clears the selection.
                this.SelectedItem = this.FirstOrDefault(item => item.CodeNo == codeNo);
            }
        }


        /// <summary>
        /// The null-conditional invoke means nothing happens when no handler is set or after
        /// Cleanup.
        /// </summary>
        private void RaiseOnRefreshComplete()
        {
            OnRefreshComplete?.Invoke();
        }

        /// <summary>
        /// Drops the callback before the base cleanup, so its handler is no longer referenced from
        /// here. A Refresh that completes afterwards then invokes nothing.
        /// </summary>
        public override void Cleanup()
        {
            OnRefreshComplete = null;
            base.Cleanup();
        }

        #endregion

    }
}

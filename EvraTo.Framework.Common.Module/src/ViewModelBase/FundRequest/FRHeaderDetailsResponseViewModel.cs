/*
 * Wraps a fund request header entity so views can bind to and edit it. Each editable property
 * reads through to the wrapped entity and returns null when there is none. A setter writes the
 * entity and marks the wrapper dirty only when the value really changes. A command loads the
 * vessels linked to the request's FrdId from the finance API and replaces VesselDetailList with
 * wrapped results.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.ViewModel;
    public partial class FRHeaderDetailsResponseViewModel : BaseEntityWrapper<FRHeaderDetailsResponse>
    {
        private List<FRVesselsByFrdIdResponseViewModel> _vesselDetailList;
        private RelayCommand<bool> _getAllVesselCommand;

        public DateTime? StartPeriod
        {
            get
            {
                return this.Entity?.StartPeriod;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so assigning null over null, or the
                    // same value again, skips the write and the dirty flag.
                    if (!System.Object.Equals(this.Entity.StartPeriod, value))
                    {
                        this.Entity.StartPeriod = value;
                        this.AddConditionalIsDirty();
                    }

                    // The notification is still raised when the value did not change, but not when
                    // Entity is null.
                    RaisePropertyChanged<DateTime?>(() => this.StartPeriod);
                }
            }
        }

        public DateTime? EndPeriod
        {
            get
            {
                return this.Entity?.EndPeriod;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.EndPeriod, value))
                    {
                        this.Entity.EndPeriod = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<DateTime?>(() => this.EndPeriod);
                }
            }
        }

        /// <summary>
        /// VesselCount, ExcludedVesCount and TotalFundReq follow the same compare, write,
        /// mark-dirty and notify steps as the period dates.
        /// </summary>
        public int? VesselCount
        {
            get
            {
                return this.Entity?.VesselCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.VesselCount, value))
                    {
                        this.Entity.VesselCount = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<int?>(() => this.VesselCount);
                }
            }
        }

        public int? ExcludedVesCount
        {
            get
            {
                return this.Entity?.ExcludedVesCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.ExcludedVesCount, value))
                    {
                        this.Entity.ExcludedVesCount = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<int?>(() => this.ExcludedVesCount);
                }
            }
        }

        public decimal? TotalFundReq
        {
            get
            {
                return this.Entity?.TotalFundReq;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.TotalFundReq, value))
                    {
                        this.Entity.TotalFundReq = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<decimal?>(() => this.TotalFundReq);
                }
            }
        }

        public string CrAccIdDesc
        {
            get
            {
                // Both parts must be present: CrAccId "1200" with CrAccDesc "Cash" gives "1200 -
                // Cash", while a missing description gives null rather than a half-filled label.
                if(this.Entity != null && Entity.CrAccId != null && Entity.CrAccDesc != null)
                {
                    return Entity.CrAccId + " - " + Entity.CrAccDesc;
                }
                else
                {
                    return null;
                }
            }
        }

        #region Command

        public RelayCommand<bool> GetAllVesselCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned after
                // that; its bool parameter becomes isExcluded.
                return _getAllVesselCommand ?? (_getAllVesselCommand = new RelayCommand<bool>(GetAllVessels));
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Gets the List of vessel associated with fund request
        /// </summary>
        /// <param name="isExcluded">true for getting all excluded  vessels</param>
        private async void GetAllVessels(bool isExcluded)
        {    
            // A null or empty FrdId makes the call do nothing, so the current list stays as it is.
            if (!string.IsNullOrEmpty(FrdId))
            {
                // The current token is released before a new one is created, so each load runs
                // with its own token; a load ended by cancellation is caught below and leaves
                // result null.
                this.ReleaseCurrentCancelationToken();

                var token = this.CreateCurrentCancelationToken();
                List<FRVesselsByFrdIdResponse> result = null;
                this.AddIsBusy();
                try
                {
                    result = await this.VMService.DataService.SSFinanceAPI.GetFRVesselsByFrdId(new GetFRVesselsByFrdIdRequest
                    {
                        FrdId = this.FrdId,
                        IsExcluded = isExcluded
                    }, token);

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Runs on success, cancellation or error, so every AddIsBusy above is matched
                    // by exactly one RemoveIsBusy.
                    this.RemoveIsBusy();
                }

            // A null reply keeps the previous list; an empty reply clears it.
            if (result != null)
                {
                    // Each reply item is wrapped with this view model's NavigationContext, and the
                    // new list replaces the old one instead of adding to it.
                    this.VesselDetailList = result.Select(x => new FRVesselsByFrdIdResponseViewModel(x, this.NavigationContext)).ToList();
                }
            }
        }
        #endregion
    }
}

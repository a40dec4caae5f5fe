/*
 * Extends a fund request period view model with a menu action list, a settable funding total, and
 * three computed properties. Two of them turn the status id and the fund request type id into KPI
 * values, and one gives a type label. Each getter compares the id against EnumsHelper.GetKeyValue
 * of enum members in order, returns on the first match, and falls back to a default when nothing
 * matches. The values are recomputed on every get.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.FundRequest;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class FundReqPeriodDetailsWrapperViewModel : FundReqPeriodDetailsViewModel
    {
        #region Fields
        private SpecialisedObservableCollection<MenuItem> _actions;
        private decimal _totalFundingRequest;
        #endregion

        #region Properties

        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get
            {
                // The getter replaces a null field with a new empty collection, so bindings never
                // receive null, even after Actions has been set to null.
                return _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>());
            }
            set { Set(() => Actions, ref _actions, value); }
        }

        public decimal TotalFundingRequest
        {
            get { return _totalFundingRequest; }
            set { Set(() => TotalFundingRequest, ref _totalFundingRequest, value); }
        }


        /// <summary>
        /// Based on the Period Status, will return the Master Maintainer Report KPI, refer to KPI class
        /// </summary>
        public KPI PeriodStatus
        {
            get
            {

                // Approved and any unrecognised status both map to KPI.X. For example, a StausId
                // equal to the Rejected key returns KPI.M.
                if (StausId == EnumsHelper.GetKeyValue(Enumerations.PeriodStatusEnum.Draft))
                    return KPI.G;
                else if (StausId == EnumsHelper.GetKeyValue(Enumerations.PeriodStatusEnum.AwaitingApproval))
                    return KPI.L;
                else if (StausId == EnumsHelper.GetKeyValue(Enumerations.PeriodStatusEnum.Approved))
                    return KPI.X;
                else if (StausId == EnumsHelper.GetKeyValue(Enumerations.PeriodStatusEnum.SubmittedToClient))
                    return KPI.I;
                else if (StausId == EnumsHelper.GetKeyValue(Enumerations.PeriodStatusEnum.Rejected))
                    return KPI.M;
                else if (StausId == EnumsHelper.GetKeyValue(Enumerations.PeriodStatusEnum.Closed))
                    return KPI.N;
                else return KPI.X;
            }
        }

        /// <summary>
        /// Based on FundReq Type ID, this property will return a string representing the type
        /// </summary>
        public string FundReqType
        {
            get
            {
                // Only NOI and Budget are recognised, and any other FRTypeID, including unknown
                // ids, is labelled "Standard".
                if (Entity.FRTypeID == EnumsHelper.GetKeyValue(Enumerations.FundRequestTypes.NOI))
                    return "NOI";
                else if (Entity.FRTypeID == EnumsHelper.GetKeyValue(Enumerations.FundRequestTypes.Budget))
                    return "Budget";
                else return "Standard";
            }
        }

        /// <summary>
        /// Returns the Req Type Status for the KPI
        /// </summary>
        public KPI FundReqTypeStatus
        {
            get
            {
                // Follows the same type checks as FundReqType: NOI gives KPI.L, Budget gives
                // KPI.G, and every other id gives KPI.X.
                if (Entity.FRTypeID == EnumsHelper.GetKeyValue(Enumerations.FundRequestTypes.NOI))
                    return KPI.L;
                else if (Entity.FRTypeID == EnumsHelper.GetKeyValue(Enumerations.FundRequestTypes.Budget))
                    return KPI.G;
                else return KPI.X;
            }
        }
        #endregion
    }
}

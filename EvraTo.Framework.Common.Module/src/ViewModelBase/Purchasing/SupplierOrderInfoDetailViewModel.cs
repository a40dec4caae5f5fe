/*
 * Exposes one supplier order/quote record of type SupplierOrderInfoDetail to bindings, and almost
 * every property reads from and writes to the wrapped Entity rather than to fields of its own.
 * Each such setter ignores writes while Entity is null, and flags the wrapper dirty through
 * AddConditionalIsDirty only when the stored value actually changes. It then raises a change
 * notification. A group of read-only flags (selected, complete quote, submitted, passed validity,
 * rating band) is recomputed on every read from the entity's Rsp values and from AverageRating.
 * One command fills Company from the maintainer service, with the busy counter and a fresh
 * cancellation token around the call. Another fetches star counts and reduces them to
 * AverageRating, which RatingWarningTypeColor maps to a KPI band.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.String;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class SupplierOrderInfoDetailViewModel : BaseEntityWrapper<SupplierOrderInfoDetail>
    {
        #region Variables

        private bool _selected;

        private bool? _isPreferredSupplier;
        private bool _isBelvito;
        private bool? _isContract;
        private string _supplierOrderId;

        /// <summary>
        /// Holds the last breakdown fetched by GetRatingsBreakdown; it lives only in this wrapper
        /// and is never written into Entity, so changing it does not mark the record dirty.
        /// </summary>
        private SupplierRatingBreakdown _ratingsBreakdown;
        /// <summary>
        /// Starts at 0 and is changed only by GetRatingsBreakdown; RatingWarningTypeColor reads it
        /// through AverageRating on every access.
        /// </summary>
        private double _averageRating;

        private Action RaiseParentCommandChanges;

        /// <summary>
        /// All entity-backed properties below follow this shape: the getter yields null, or the
        /// type's default for non-nullable ones, when no entity is wrapped, and the setter does
        /// nothing in that case, so no value is stored and no notification is raised before an
        /// entity exists.
        /// </summary>
        public DateTime? RspAckNotesDate
        {
            get
            {
                return Entity?.RspAckNotesDate;
            }

            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) treats two nulls as equal, so clearing an
                    // already-empty date does not mark the wrapper dirty.
                    if (!Equals(Entity.RspAckNotesDate, value))
                    {
                        Entity.RspAckNotesDate = value;
                        AddConditionalIsDirty();
                    }

                    // Sits outside the change check, so writing the same value again still
                    // refreshes bound views without touching the dirty state.
                    RaisePropertyChanged(() => RspAckNotesDate);
                }
            }
        }

        public DateTime? RspDateEnqReceived
        {
            get
            {
                return Entity?.RspDateEnqReceived;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspDateEnqReceived, value))
                    {
                        Entity.RspDateEnqReceived = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspDateEnqReceived);
                }
            }
        }

        /// <summary>
        /// This response date also feeds IsQuoteSubmitted, which treats both null and
        /// DateTime.MinValue as having no response date.
        /// </summary>
        public DateTime? RspDateEnqResp
        {
            get
            {
                return Entity?.RspDateEnqResp;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspDateEnqResp, value))
                    {
                        Entity.RspDateEnqResp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspDateEnqResp);
                }
            }
        }

        public DateTime? RspDateEnqSent
        {
            get
            {
                return Entity?.RspDateEnqSent;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspDateEnqSent, value))
                    {
                        Entity.RspDateEnqSent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspDateEnqSent);
                }
            }
        }

        public DateTime? RspDateEnquiryChased
        {
            get
            {
                return Entity?.RspDateEnquiryChased;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspDateEnquiryChased, value))
                    {
                        Entity.RspDateEnquiryChased = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspDateEnquiryChased);
                }
            }
        }

        public DateTime? RspDateFreightChased
        {
            get
            {
                return Entity?.RspDateFreightChased;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspDateFreightChased, value))
                    {
                        Entity.RspDateFreightChased = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspDateFreightChased);
                }
            }
        }

        public DateTime? RspDateInvoiceChased
        {
            get
            {
                return Entity?.RspDateInvoiceChased;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspDateInvoiceChased, value))
                    {
                        Entity.RspDateInvoiceChased = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspDateInvoiceChased);
                }
            }
        }

        public DateTime? RspDateOrderChased
        {
            get
            {
                return Entity?.RspDateOrderChased;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspDateOrderChased, value))
                    {
                        Entity.RspDateOrderChased = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspDateOrderChased);
                }
            }
        }

        public DateTime? RspDateOrdered
        {
            get
            {
                return Entity?.RspDateOrdered;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspDateOrdered, value))
                    {
                        Entity.RspDateOrdered = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspDateOrdered);
                }
            }
        }

        public decimal? RspDiscount
        {
            get
            {
                return Entity?.RspDiscount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspDiscount, value))
                    {
                        Entity.RspDiscount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspDiscount);
                }
            }
        }

        public int? RspExpired
        {
            get
            {
                return Entity?.RspExpired;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspExpired, value))
                    {
                        Entity.RspExpired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspExpired);
                }
            }
        }

        public int? RspExWorks
        {
            get
            {
                return Entity?.RspExWorks;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspExWorks, value))
                    {
                        Entity.RspExWorks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspExWorks);
                }
            }
        }

        public decimal? RspFreightCost
        {
            get
            {
                return Entity?.RspFreightCost;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspFreightCost, value))
                    {
                        Entity.RspFreightCost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspFreightCost);
                }
            }
        }

        /// <summary>
        /// IsCompleteQuote counts a quote as complete only when this holds exactly 1; null, 0 or
        /// any other number reads as incomplete.
        /// </summary>
        public int? RspFull
        {
            get
            {
                return Entity?.RspFull;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspFull, value))
                    {
                        Entity.RspFull = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspFull);
                }
            }
        }

        public bool? RspHazard
        {
            get
            {
                return Entity?.RspHazard;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspHazard, value))
                    {
                        Entity.RspHazard = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspHazard);
                }
            }
        }

        public byte? RspIsLinked
        {
            get
            {
                return Entity?.RspIsLinked;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspIsLinked, value))
                    {
                        Entity.RspIsLinked = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspIsLinked);
                }
            }
        }

        /// <summary>
        /// Two flags below decode this byte. A value of 1 makes IsPreferredSupplier true, and 2
        /// makes IsContract true. Null or any other value leaves both false, so at most one of them
        /// is true at a time.
        /// </summary>
        public byte? RspIsPreferred
        {
            get
            {
                return Entity?.RspIsPreferred;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspIsPreferred, value))
                    {
                        Entity.RspIsPreferred = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspIsPreferred);
                }
            }
        }

        public bool? RspIsProformaRequested
        {
            get
            {
                return Entity?.RspIsProformaRequested;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspIsProformaRequested, value))
                    {
                        Entity.RspIsProformaRequested = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspIsProformaRequested);
                }
            }
        }

        public bool? RspMarketPlace
        {
            get
            {
                return Entity?.RspMarketPlace;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspMarketPlace, value))
                    {
                        Entity.RspMarketPlace = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspMarketPlace);
                }
            }
        }

        public int? RspOrderDeleted
        {
            get
            {
                return Entity?.RspOrderDeleted;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspOrderDeleted, value))
                    {
                        Entity.RspOrderDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspOrderDeleted);
                }
            }
        }

        /// <summary>
        /// IsSelectedSupplier reads exactly 1 here as selected; null and every other value read as
        /// not selected.
        /// </summary>
        public int? RspOrdered
        {
            get
            {
                return Entity?.RspOrdered;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspOrdered, value))
                    {
                        Entity.RspOrdered = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspOrdered);
                }
            }
        }

        /// <summary>
        /// ValidDateUntilColor compares only the date part of this value with today's local date.
        /// </summary>
        public DateTime? RspOrderValidTill
        {
            get
            {
                return Entity?.RspOrderValidTill;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspOrderValidTill, value))
                    {
                        Entity.RspOrderValidTill = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspOrderValidTill);
                }
            }
        }

        public decimal? RspPackagingCost
        {
            get
            {
                return Entity?.RspPackagingCost;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspPackagingCost, value))
                    {
                        Entity.RspPackagingCost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspPackagingCost);
                }
            }
        }

        public byte? RspSendMail
        {
            get
            {
                return Entity?.RspSendMail;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspSendMail, value))
                    {
                        Entity.RspSendMail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspSendMail);
                }
            }
        }

        public int? RspSolcount
        {
            get
            {
                return Entity?.RspSolcount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspSolcount, value))
                    {
                        Entity.RspSolcount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspSolcount);
                }
            }
        }

        /// <summary>
        /// IsQuoteSubmitted needs this status set and different from PurchaseOrderStatus.NoUpdate,
        /// in addition to a real response date.
        /// </summary>
        public PurchaseOrderStatus? RspStatus
        {
            get
            {
                return Entity?.RspStatus;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspStatus, value))
                    {
                        Entity.RspStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspStatus);
                }
            }
        }

        public decimal? RspTotalCost
        {
            get
            {
                return Entity?.RspTotalCost;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspTotalCost, value))
                    {
                        Entity.RspTotalCost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspTotalCost);
                }
            }
        }

        /// <summary>
        /// Unlike the Rsp properties above, this one is not nullable. With no entity the getter
        /// returns default(DateTime), which is DateTime.MinValue, and the setter still ignores
        /// writes.
        /// </summary>
        public DateTime RspUpdatedOn
        {
            get
            {
                return Entity?.RspUpdatedOn ?? default(DateTime);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RspUpdatedOn, value))
                    {
                        Entity.RspUpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RspUpdatedOn);
                }
            }
        }


        /// <summary>
        /// The amounts from here down are non-nullable decimals that read as 0m when no entity is
        /// wrapped. Decimal equality compares numeric value, so writing 10.00m over a stored 10.0m
        /// counts as unchanged and leaves the dirty state alone.
        /// </summary>
        public decimal BaseAmount
        {
            get
            {
                return Entity?.BaseAmount ?? 0m;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BaseAmount, value))
                    {
                        Entity.BaseAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BaseAmount);
                }
            }
        }

        public decimal LocalFreight
        {
            get
            {
                return Entity?.LocalFreight ?? 0m;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocalFreight, value))
                    {
                        Entity.LocalFreight = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocalFreight);
                }
            }
        }

        public decimal LocalTotal
        {
            get
            {
                return Entity?.LocalTotal ?? 0m;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocalTotal, value))
                    {
                        Entity.LocalTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocalTotal);
                }
            }
        }

        public decimal LocalTotalWithDiscount
        {
            get
            {
                return Entity?.LocalTotalWithDiscount ?? 0m;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocalTotalWithDiscount, value))
                    {
                        Entity.LocalTotalWithDiscount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocalTotalWithDiscount);
                }
            }
        }

        public decimal ConvertedTotalWithDiscount
        {
            get
            {
                return Entity?.ConvertedTotalWithDiscount ?? 0m;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConvertedTotalWithDiscount, value))
                    {
                        Entity.ConvertedTotalWithDiscount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConvertedTotalWithDiscount);
                }
            }
        }

        public decimal ConvertedFreight
        {
            get
            {
                return Entity?.ConvertedFreight ?? 0m;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConvertedFreight, value))
                    {
                        Entity.ConvertedFreight = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConvertedFreight);
                }
            }
        }

        public decimal ConvertedPackaging
        {
            get
            {
                return Entity?.ConvertedPackaging ?? 0m;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConvertedPackaging, value))
                    {
                        Entity.ConvertedPackaging = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConvertedPackaging);
                }
            }
        }

        /// <summary>
        /// The getter never consults _isPreferredSupplier; it reports true only when the entity's
        /// RspIsPreferred is 1. The setter only updates that field and raises a notification
        /// through Set. Example: RspIsPreferred 1 gives true here and false for IsContract.
        /// </summary>
        public bool? IsPreferredSupplier
        {
            get
            {
                return Entity.RspIsPreferred == null ? false : Entity.RspIsPreferred == 1 ? (bool?)true : false;
            }
            set
            {
                Set(() => IsPreferredSupplier, ref _isPreferredSupplier, value);
            }
        }

        /// <summary>
        /// Decodes the same RspIsPreferred byte as IsPreferredSupplier, but looks for 2. Example:
        /// RspIsPreferred 2 gives true here and false for IsPreferredSupplier, and null gives false
        /// for both.
        /// </summary>
        public bool? IsContract
        {
            get
            {
                return Entity.RspIsPreferred == null ? false : Entity.RspIsPreferred == 2 ? (bool?)true : false;
            }
            set
            {
                Set(() => IsContract, ref _isContract, value);
            }
        }

        /// <summary>
        /// Read-only and computed on each access, so it reflects RspOrdered immediately; with no
        /// entity it is false.
        /// </summary>
        public bool IsSelectedSupplier
        {
            get
            {
                return Entity != null ? (Entity.RspOrdered == 1) : false;
            }
        }

        /// <summary>
        /// The nested conditional returns false both when no entity is wrapped and when RspFull is
        /// null, and true only for RspFull equal to 1.
        /// </summary>
        public bool IsCompleteQuote
        {
            get
            {
                return Entity != null ? Entity.RspFull != null ? Entity.RspFull == 1 : false : false;
            }
        }

        /// <summary>
        /// All four conditions must hold: a response date that is neither null nor
        /// DateTime.MinValue, and a status that is neither null nor NoUpdate. Example: a response
        /// date set while status is still NoUpdate gives false.
        /// </summary>
        public bool IsQuoteSubmitted
        {
            get
            {
                return Entity.RspDateEnqResp != null && Entity.RspDateEnqResp != DateTime.MinValue && Entity.RspStatus != null && Entity.RspStatus != PurchaseOrderStatus.NoUpdate ? true : false;
            }
        }

        /// <summary>
        /// True once the validity date lies strictly before today, comparing dates only. Example:
        /// valid till yesterday at 23:59 gives true, valid till today at 00:00 gives false, and no
        /// date gives false.
        /// </summary>
        public bool ValidDateUntilColor
        {
            get
            {
                return (RspOrderValidTill.HasValue && Convert.ToDateTime(RspOrderValidTill).Date < DateTime.Now.Date) ? true : false;
            }
        }

        /// <summary>
        /// Bands are checked in order on AverageRating: 0 to 1 inclusive, above 1 up to 2.5, and
        /// above 2.5 up to 5. Anything outside 0 to 5 gives Norating. Example: 1.0 gives Verygood,
        /// 1.3 gives Veryworst, 2.6 gives Contract. Before any breakdown loads, and when it holds
        /// no responses, the average is 0, which lands in the first band.
        /// </summary>
        public KPI RatingWarningTypeColor
        {
            get
            {
                if (AverageRating >= 0 && AverageRating <= 1)
                    return KPI.Verygood;
                else if (AverageRating > 1 && AverageRating <= 2.5)
                    return KPI.Veryworst;
                else if (AverageRating > 2.5 && AverageRating <= 5)
                    return KPI.Contract;
                else
                    return KPI.Norating;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Created on first access and cached, so every binding receives the same command instance.
        /// </summary>
        RelayCommand _getRatingsBreakdownCommand;
        public RelayCommand GetRatingsBreakdownCommand
        {
            get { return _getRatingsBreakdownCommand ?? (_getRatingsBreakdownCommand = new RelayCommand(GetRatingsBreakdown)); }
        }

        /// <summary>
        /// The command parameter is the company id string, passed straight to GetCompanyDetail.
        /// </summary>
        RelayCommand<string> _getCompanyDetailCommand;
        public RelayCommand<string> GetCompanyDetailCommand
        {
            get { return _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail)); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts loading the company's details; a blank id loads nothing.
        /// </summary>
        /// <param name="companyId">The company identifier.</param>
        private void GetCompanyDetail(string companyId)
        {
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                // The task is kept in a local and not awaited, so this method returns at once
                // while the load continues; busy and cancellation handling happen inside
                // GetCompanyDetailId.
                var task = GetCompanyDetailId(companyId);
            }
        }

        /// <summary>
        /// Loads a company by id, copies it field by field into a new CompanyInfoDetail, stores it
        /// through the Company property, and then copies the country, service and payment children
        /// onto that same object.
        /// </summary>
        async Task GetCompanyDetailId(string companyId)
        {
            // Raised before the try block so that the RemoveIsBusy in finally always pairs with
            // exactly this increment.
            AddIsBusy();

            try
            {
                 // The current token is released before a new one is created and handed to the
                 // service call. A cancellation arrives as OperationCanceledException, which the
                 // catch below swallows, leaving Company as it was.
                 ReleaseCurrentCancelationToken();
 var cancelToken = CreateCurrentCancelationToken();

                var _company = await VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
                // A null result leaves Company untouched, and no message is raised.
                if (_company != null)
                {                    
                    // Assigning through the Company property stores the object in Entity.Company,
                    // marks the wrapper dirty when Equals reports a difference, and notifies. Only
                    // scalar values are copied here; Country and the two lists are filled in
                    // afterwards.
                    Company = new CompanyInfoDetail()
                    {
                        CmpId = _company.CmpId,
                        CmpAddr = _company.CmpAddr,
                        CmpName = _company.CmpName,
                        CmpCoyId = _company.CmpCoyId,
                        CmpNote = _company.CmpNote,
                        CmpTown = _company.CmpTown,
                        CmpState = _company.CmpState,
                        CmpPostCode = _company.CmpPostCode,
                        CmpFax = _company.CmpFax,
                        CmpMobile = _company.CmpMobile,
                        CmpTelephone = _company.CmpTelephone,
                        CmpTelex = _company.CmpTelex,
                        CmpEmail = _company.CmpEmail,
                        CmpWww = _company.CmpWww,
                        CmpAlternateCode = _company.CmpAlternateCode,
                        CmpAuxcode = _company.CmpAuxcode,
                        CmpAuxiliaryCode = _company.CmpAuxiliaryCode,
                        CmpBlocked = _company.CmpBlocked,
                        CmpCurrent = _company.CmpCurrent,
                        CmpDateActive = _company.CmpDateActive,
                        CmpDateExpiry = _company.CmpDateExpiry,
                        CmpDeleted = _company.CmpDeleted,
                        CmpEcommerceId = _company.CmpEcommerceId,
                        CmpFacebookId = _company.CmpFacebookId,
                        CmpHeadOffice = _company.CmpHeadOffice,
                        CmpHoldingAccId = _company.CmpHoldingAccId,
                        CmpHoldingCoy = _company.CmpHoldingCoy,
                        CmpImonumber = _company.CmpImonumber,
                        CmpInvTravelType = _company.CmpInvTravelType,
                        CmpIso9000 = _company.CmpIso9000,
                        CmpLegalEntity = _company.CmpLegalEntity,
                        CmpLocaloffice = _company.CmpLocaloffice,
                        CmpLocCode = _company.CmpLocCode,
                        CmpLogo = _company.CmpLogo,
                        CmpLogoName = _company.CmpLogoName,
                        CmpBelvito = _company.CmpBelvito,
                        CmpBelvitoTier = _company.CmpBelvitoTier,
                        CmpMgmtType = _company.CmpMgmtType,
                        CmpParentId = _company.CmpParentId,
                        CmpPreferredCom = _company.CmpPreferredCom,
                        CmpRatingId = _company.CmpRatingId,
                        CmpRegno = _company.CmpRegno,
                        CmpShortname = _company.CmpShortname,
                        CmpSkypeId = _company.CmpSkypeId,
                        CmpSuptype = _company.CmpSuptype,
                        CmpTaxnumber = _company.CmpTaxnumber,
                        CmpTaxRegistered = _company.CmpTaxRegistered,
                        CmpTitle = _company.CmpTitle,
                        CmpUpdatedBy = _company.CmpUpdatedBy,
                        CmpUpdatedOn = _company.CmpUpdatedOn,
                        CmpVesselCostCentre = _company.CmpVesselCostCentre,
                        CntId = _company.CntId,
                        NonMarine = _company.NonMarine,
                        DefaultCurrency = _company.DefaultCurrency,
                        IsCompanyCertified = _company.IsCompanyCertified,
                        IsGroupCompany = _company.IsGroupCompany,
                        IsLogoAvailable = _company.IsLogoAvailable,
                        IsSDocCompliance = _company.IsSDocCompliance,
                        IsSupplierAuditCompleted = _company.IsSupplierAuditCompleted,
                        ProcurementType = _company.ProcurementType,
                        SDocComplianceDocumentId = _company.SDocComplianceDocumentId,
                        SupplierAuditEndDate = _company.SupplierAuditEndDate,
                        SupplierAuditStartDate = _company.SupplierAuditStartDate
                    };

                    // Company reads back Entity.Company. When no entity is wrapped, the setter
                    // above stored nothing and Company is null, so this check skips the child
                    // copies in that case.
                    if(Company != null && _company !=null)
                    {
                        // The country is rebuilt with only its id and description, or set to null
                        // when the source has no country.
                        Company.Country = _company.Country == null ? null : new CountryDetails { CntId = _company.Country.CntId, CntDesc = _company.Country.CntDesc };

                        // The service list is replaced only when the source has at least one
                        // entry; a null or empty source leaves the list the new CompanyInfoDetail
                        // started with. These additions change the object in place and raise no
                        // notification for Company.
                        if (_company.Compservs != null && _company.Compservs.Any())
                        {
                            Company.Compservs = new List<CompservDetails>();
                            _company.Compservs.ToList().ForEach(x => { Company.Compservs.Add(new CompservDetails { CmpId = x.CmpId, CmsBlocked = x.CmsBlocked, CmsDeleted = x.CmsDeleted, CmsId = x.CmsId, CmtId = x.CmtId }); });
                        }
                        if (_company.CompanyPayments != null && _company.CompanyPayments.Any())
                        {
                            // One payment detail is built per source row. PurchAttributeLookup is
                            // always created, with an empty description when the source row has no
                            // lookup.
                            Company.CompanyPayments = new List<EvraTo.Framework.Common.Model.Accounts.CompanyPaymentDetail>();
                            _company.CompanyPayments.ToList().ForEach(x => { Company.CompanyPayments.Add(new EvraTo.Framework.Common.Model.Accounts.CompanyPaymentDetail { CmpId = x.CmpId, CopCreditDays = x.CopCreditDays, CopCreditLimit = x.CopCreditLimit, CopId = x.CopId, CopIsOnHold = x.CopIsOnHold, CopLocCode = x.CopLocCode, CopPayAddress = x.CopPayAddress, CopPayCntId = x.CopPayCntId, CopPayEmail = x.CopPayEmail, CopPayFax = x.CopPayFax, CopPayName = x.CopPayName, CopPayPostCode = x.CopPayPostCode, CopPayTown = x.CopPayTown, CopPreferredComm = x.CopPreferredComm, CopStartDate = x.CopStartDate, CopState = x.CopState, PatIdHoldReason = x.PatIdHoldReason, PurchAttributeLookup = new EvraTo.Framework.Common.Model.Accounts.PurchattributeLookupEntityDetails { PatDescription = x.PurchAttributeLookup != null ? x.PurchAttributeLookup.PatDescription : string.Empty } }); });
                        }
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on success, cancellation and failure, so the busy counter is always
                // released.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Run by GetRatingsBreakdownCommand. It fetches the star counts for the entity's CmpId,
        /// stores them in RatingsBreakdown, and reduces them to a one-decimal weighted average in
        /// AverageRating.
        /// </summary>
        public async void GetRatingsBreakdown()
        {
            // The RatingsBreakdown setter raises its notification even when the service returns
            // null.
            RatingsBreakdown = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(Entity.CmpId);

            // On a null result AverageRating keeps its previous value, which is 0 if no breakdown
            // has loaded before.
            if (RatingsBreakdown == null) return;

            // Weighted sum with each star count multiplied by its star value. Example: OneStar 2,
            // TwoStar 1, ThreeStar 0, FourStar 0 gives 2 + 2 = 4.
            double scoretotal = RatingsBreakdown.OneStar + ((RatingsBreakdown.TwoStar) * 2) + (RatingsBreakdown.ThreeStar * 3) + (RatingsBreakdown.FourStar * 4);
            // Number of responses across the four star levels; with the same example this is 3.
            double responsetotal = RatingsBreakdown.OneStar + RatingsBreakdown.TwoStar + RatingsBreakdown.ThreeStar + RatingsBreakdown.FourStar;
            // Zero responses give 0 instead of dividing by zero. Otherwise the ratio is rounded to
            // one decimal; with the example, 4 / 3 is 1.333…, which becomes 1.3 and falls in the
            // Veryworst band of RatingWarningTypeColor.
            AverageRating = responsetotal > 0 ? System.Math.Round((scoretotal / responsetotal), 1) : 0;
        }

        #endregion Methods

        /// <summary>
        /// Plain backing-field property: no equality check, so every assignment notifies. It is not
        /// stored in Entity and never marks the record dirty.
        /// </summary>
        public SupplierRatingBreakdown RatingsBreakdown
        {
            get { return _ratingsBreakdown; }
            set
            {
                _ratingsBreakdown = value;
                RaisePropertyChanged(() => RatingsBreakdown);
            }
        }

        /// <summary>
        /// Same pattern as RatingsBreakdown. Bindings to RatingWarningTypeColor depend on this
        /// value, but only AverageRating itself is announced here.
        /// </summary>
        public double AverageRating
        {
            get { return _averageRating; }
            set
            {
                _averageRating = value;
                RaisePropertyChanged(() => AverageRating);
            }
        }

        /// <summary>
        /// Entity-backed like the Rsp properties, and the target that GetCompanyDetailId assigns
        /// to.
        /// </summary>
        public CompanyInfoDetail Company
        {
            // Returns null rather than throwing when no entity is wrapped; the check in
            // GetCompanyDetailId relies on this.
            get { return Entity == null ? default(CompanyInfoDetail) : Entity.Company; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Company, value))
                    {
                        // Replaces the entity's company by reference, so later changes to this
                        // object's children show up directly in Entity.Company.
                        Entity.Company = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Company);
                }
            }
        }
    }
}

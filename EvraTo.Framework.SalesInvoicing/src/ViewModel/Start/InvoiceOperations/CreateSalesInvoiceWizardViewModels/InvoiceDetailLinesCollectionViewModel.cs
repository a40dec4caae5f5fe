/*
 * Loads every line of one sales invoice, for a scrolling collection, as line view models. The
 * first page of lines and the invoice's applicable account auxiliaries are requested together. If
 * the server reports more than one page, all remaining pages are fetched at once and merged into
 * the first, so the collection receives one page holding all records. Each line is then copied
 * into a temporary entity whose auxiliary settings combine the line's own flags with the vessel
 * and group values loaded for the invoice.
 */
using System;
using EvraTo.Framework.Common.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels
{
    public class InvoiceDetailLinesCollectionViewModel : BaseScrollCollection<InvoiceDetailTemporaryMainViewModel>
    {
        private string _invoiceId;
        /// <summary>
        /// AutoPage is set here, before any load is requested; the invoice id is fixed for the life
        /// of the collection.
        /// </summary>
        public InvoiceDetailLinesCollectionViewModel(INavigationContext context, string invoiceId) : base(context, false)
        {
            AutoPage = true;
            _invoiceId = invoiceId;
        }
        /// <summary>
        /// A blank or whitespace invoice id skips all service calls and yields an empty result.
        /// </summary>
        protected override async Task<ScrollResult<List<InvoiceDetailTemporaryMainViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<EvraTo.Contracts.Custom.Accounts.EntitySalesInvoiceLineDetail>> data = null;
            ApplicableAccountAuxiliaries applicableAccountAuxiliaries = null;
            if (!string.IsNullOrWhiteSpace(_invoiceId))
            {
                Task<PagedResponse<List<EvraTo.Contracts.Custom.Accounts.EntitySalesInvoiceLineDetail>>> taskData = null;
                Task<ApplicableAccountAuxiliaries> taskApplicableAccountAuxiliaries = null;
                try
                {
                    // Both calls start before the await, so the page request and the auxiliaries
                    // request run at the same time.
                    var loadTasks = new Task[]
                    {
                        taskData = LoadPage(request, token),
                        taskApplicableAccountAuxiliaries = GetApplicableAuxiliaries(token)
                    };
                    await Task.WhenAll(loadTasks).WithCatchCancellation();
                }
                catch (OperationCanceledException) { }// this is how cancellation is implemented in this method
                // A canceled request leaves its value null, so later steps go on with whatever was
                // loaded: no lines means an empty result, no auxiliaries means no vessel or group
                // values on the lines.
                if (taskData != null && !taskData.IsCanceled) { data = taskData.Result; }
                if (taskApplicableAccountAuxiliaries != null && !taskApplicableAccountAuxiliaries.IsCanceled) { applicableAccountAuxiliaries = taskApplicableAccountAuxiliaries.Result; }
                // Example: 120 records with a page size of 50 give 3 pages; page 1 is already
                // loaded, so requests for pages 2 and 3 are built below.
                if (data != null && data.Result != null && data.TotalPages > 1)
                {
                    // load other pages async
                    var otherPageList = new List<PagedRequest>();
                    // Each extra request reuses the caller's filter and sorts but takes its page
                    // size from the first response, so page boundaries match the page already
                    // loaded.
                    for (int page = 2; page <= data.TotalPages; page++) // loop through pages
                    {
                        otherPageList.Add(new PagedRequest()
                        {
                            FieldValueFilter = request.FieldValueFilter,
                            PageNumber = page,
                            PageSize = data.PageSize,
                            SortClauses = request.SortClauses,
                            Sorts = request.Sorts,
                            TotalRecords = data.TotalRecords
                        });
                    }
                    var otherPageTask = new List<Task<PagedResponse<List<EvraTo.Contracts.Custom.Accounts.EntitySalesInvoiceLineDetail>>>>();
                    // All remaining pages are requested at once rather than one after another.
                    otherPageTask.AddRange(otherPageList.Select(x => LoadPage(x, token)).ToList());
                    if (otherPageTask.Any())
                    {
                        try
                        {
                            await Task.WhenAll(otherPageTask.ToArray()).WithCatchCancellation();
                        }
                        catch (OperationCanceledException) { } // this is how cancellation is implemented in this method
                        // Results are appended in the order of the request list, not the order in
                        // which responses arrive, so lines stay in page order; canceled or empty
                        // pages are skipped.
                        foreach (var task in otherPageTask)
                        {
                            if (!task.IsCanceled && task.Result != null && task.Result.Result != null)
                            {
                                data.Result.AddRange(task.Result.Result); // add other pages to data
                            }
                        }
                        // The merged data is reported as a single page sized to the total record
                        // count, so in the 120-record example the collection sees 1 page of size
                        // 120.
                        data.TotalPages = 1;
                        data.PageSize = data.TotalRecords;
                    }
                }
                if (data != null && data.Result != null && data.Result.Any())
                {
                    var result = data.Result.Select(x =>
                    {
                        // Rowguid is read with .Value, so a line arriving without a row guid
                        // throws InvalidOperationException here.
                        var itemResult = new InvoiceDetailTemporaryMain()
                        {
                            AccountId = x.AccountId,
                            Amount = x.Amount,
                            AmountInEuro = x.AmountInEuro,
                            AmountInUsd = x.AmountInUsd,
                            Attribute = x.Attribute,
                            BaseAmount = x.BaseAmount,
                            CurrencyId = x.CurrencyId,
                            Date = x.Date,
                            DiscountAmount = x.DiscountAmount,
                            DiscountPercentage = x.DiscountPercentage,
                            GoodsOrServicesIndicator = x.GoodsOrServicesIndicator,
                            HeaderCurrencyAmount = x.HeaderCurrencyAmount,
                            InvoiceId = x.InvoiceId,
                            ItemDescription = x.ItemDescription,
                            ItemReference = x.ItemReference,
                            LineNumber = x.LineNumber,
                            MultipliedBy = x.MultipliedBy,
                            Quantity = x.Quantity,
                            Rate = x.Rate,
                            Rowguid = x.Rowguid.Value,
                            TaxAmount = x.TaxAmount,
                            TaxCode = x.TaxCode,
                            UnitOfMeasure = x.UnitOfMeasure,
                            AuxiliaryGeneral1 = x.General1,
                            AuxiliaryGeneral2 = x.General2,
                            AuxiliaryGeneral3 = x.General3,
                            AuxiliaryNationality = x.Nationality,
                            AuxiliaryRank = x.Rank,
                            AuxiliarySeasonal = x.Seasonal,
                            AuxiliaryShortCode = x.ShortCode,
                            AuxiliaryVatable = x.Vatable,
                            AuxiliaryVessel = x.Vessel,
                            AuxiliaryVesselAux = x.VesselAux,
                            AuxiliaryHfmc1 = x.Hfmc1Aux,
                            AuxiliaryHfmc3 = x.Hfmc3Aux,
                            IsVessel = x.IsVessel,
                            IsDepartment = x.IsDepartment,
                            IsEmployee = x.IsEmployee,
                            IsProject = x.IsProject,
                            IsGroup = x.IsGroup,
                            IsExpense = x.IsExpense,
                            IsAux7 = x.IsAux7,
                            IsAux8 = x.IsAux8,
                            IsAux9 = x.IsAux9,
                            IsAuxHfmc1 = x.IsAuxHfmc1,
                            IsAuxHfmc3 = x.IsAuxHfmc3
                        };
                        // The per-line auxiliaries copy the line's own flags, set every
                        // Aux-prefixed flag to false and use the line's account as the account
                        // code. Vessel and group id and description come from the invoice-level
                        // auxiliaries only when the line has that flag and those auxiliaries were
                        // loaded; otherwise they are null.
                        itemResult.ApplicableAccountAuxiliaries = new ApplicableAccountAuxiliaries()
                        {
                            Aux7 = x.IsAux7,
                            Aux8 = x.IsAux8,
                            Aux9 = x.IsAux9,
                            Vessel = x.IsVessel,
                            Department = x.IsDepartment,
                            Employee = x.IsEmployee,
                            Project = x.IsProject,
                            Group = x.IsGroup,
                            Expense = x.IsExpense,
                            Hfmc1 = x.IsAuxHfmc1,
                            Hfmc3 = x.IsAuxHfmc3,
                            AuxClaims = false,
                            AuxSeasonal = false,
                            AuxNationality = false,
                            AuxRank = false,
                            AuxVessel = false,
                            AuxGeneral1 = false,
                            AuxGeneral3 = false,
                            AccountCode = x.AccountId,
                            VesselId = x.IsVessel && applicableAccountAuxiliaries != null ? applicableAccountAuxiliaries.VesselId : null,
                            VesselDescription = x.IsVessel && applicableAccountAuxiliaries != null ? applicableAccountAuxiliaries.VesselDescription : null,
                            AuxGroupId = x.IsGroup && applicableAccountAuxiliaries != null ? applicableAccountAuxiliaries.AuxGroupId : null,
                            AuxGroupDescription = x.IsGroup && applicableAccountAuxiliaries != null ? applicableAccountAuxiliaries.AuxGroupDescription : null
                        };
                        // Tax-line status, chart currency and currency type go on the view model,
                        // not on the underlying entity.
                        return new InvoiceDetailTemporaryMainViewModel(itemResult, NavigationContext)
                        {
                            IsTaxLine = x.IsTaxLine,
                            ChartCurrrencyId = x.ChartCurId,
                            CurrType = x.CurrType
                        };
                    }).ToList();
                    // Paging values come from the response, so after a merge the collection is
                    // told there is one page.
                    return new ScrollResult<List<InvoiceDetailTemporaryMainViewModel>>(result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            // Reached for a blank invoice id and for a load that produced no lines, including one
            // where the first page was canceled.
            return ScrollResult<List<InvoiceDetailTemporaryMainViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Every page request is filtered to the invoice id held by this collection, whatever
        /// filter the caller's request carries.
        /// </summary>
        private async Task<PagedResponse<List<EvraTo.Contracts.Custom.Accounts.EntitySalesInvoiceLineDetail>>> LoadPage(PagedRequest request, CancellationToken token)
        {
            var data = await VMService.DataService.AccountsServiceCoreAPI.GetEntitySalesInvoiceLinesPaged(
                                    new CorePagedRequest<GetEntitySalesInvoiceLinesRequest>(request,
                                    new GetEntitySalesInvoiceLinesRequest() { InvoiceId = _invoiceId }), token);
            return data;

        }

        /// <summary>
        /// Auxiliaries are requested once per load, for the whole invoice rather than per line, and
        /// are shared by all lines built from that load.
        /// </summary>
        private async Task<ApplicableAccountAuxiliaries> GetApplicableAuxiliaries(CancellationToken token)
        {
            var applicableAccountAuxiliaries = await VMService.DataService.AccountsServiceCoreAPI.GetApplicableAuxiliaries(_invoiceId, token);
            return applicableAccountAuxiliaries;
        }
    }
}

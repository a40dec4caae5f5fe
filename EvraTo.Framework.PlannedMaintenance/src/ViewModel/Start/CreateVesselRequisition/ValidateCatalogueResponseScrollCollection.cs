/*
 * Loads catalogue-validation results into a scrolling list of view models, one page at a time. A
 * constructor stores the validation request, and GetItems sends it with each page request to the
 * purchasing data service, then wraps the returned responses as view models. A second constructor
 * also adds responses the caller already has, and the parameterless constructor fills the list
 * with fixed sample rows for design time. The stored request is the only state the methods share:
 * constructors set it, GetItems reads it, and Cleanup clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using GalaSoft.MvvmLight.CommandWpf;
using Telerik.Windows.Controls.Data.DataFilter;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Custom.Catalogue;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// collection of validate catalogue response
    /// </summary>
    public class ValidateCatalogueResponseScrollCollection : BaseScrollCollection<ValidateCatalogueResponseViewModel>
    {

        #region fields


        /// <summary>
        /// The request
        /// </summary>
        private ValidateCatalogueRequest _request = null;

        #endregion
        #region instance

        /// <summary>
        /// Stores the request without loading anything, so rows only appear once the base class
        /// asks GetItems for a page.
        /// </summary>
        public ValidateCatalogueResponseScrollCollection(INavigationContext context, ValidateCatalogueRequest request
            ) : base(context, false)
        {
            // The same request object is sent with every page fetch, so any change to it affects
            // later pages.
            this._request = request;
        }

        public ValidateCatalogueResponseScrollCollection(INavigationContext context, ValidateCatalogueRequest request,
            List<ValidateCatalogueResponse> parts
            ) : base(context, false)
        {
            this._request = request;

            // Each response is wrapped with false as its last argument, the same as in GetItems,
            // while the design-time rows pass true. Select throws ArgumentNullException if parts
            // is null, so callers must pass a list, even an empty one.
            this.AddRange(parts.Select(x => new ValidateCatalogueResponseViewModel(x, NavigationContext, false)));
        }

        /// <summary>
        /// Uses the design navigation context and stores no request, so _request stays null for
        /// this instance.
        /// </summary>
        public ValidateCatalogueResponseScrollCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {

            // Sample rows pass true as the last argument and then set QuantityRequired in an
            // object initializer, which runs after the constructor; this first row ends up with
            // QuantityRequired 20.
            this.Add(new ValidateCatalogueResponseViewModel(new ValidateCatalogueResponse()
            {
                CatalogueItemName = "3/2 WAY SOLENOID  VALVE",
                CatalogueMakerReference = "84,86,88,90",
                CatalogueMeasurementUnitId = "pcs",
                ComponentName = "ME EMERGENCY CONSOLE",
                DrawingPosition = "3724362220",
                MakerReference = "",
                MeasurementUnitId = "pcs",
                VivId = "APHO00000609",
                VivName = "3/2 WAY SOLENOID V/V POS NO 127"
            }, NavigationContext, true)
            {
                QuantityRequired = 20
            });
            this.Add(new ValidateCatalogueResponseViewModel(new ValidateCatalogueResponse()
            {
                CatalogueItemName = "3/2 WAY SOLENOID  VALVE",
                CatalogueMakerReference = "84,86,88,90",
                CatalogueMeasurementUnitId = "pcs",
                ComponentName = "ME EMERGENCY CONSOLE",
                DrawingPosition = "3723522220",
                MakerReference = "",
                MeasurementUnitId = "pcs",
                VivId = "APHO00000610",
                VivName = "3/2 WAY SOLENOID  VALVE POS NO 84,86,88,90"
            }, NavigationContext, true)
            {
                QuantityRequired = 25
            });
            this.Add(new ValidateCatalogueResponseViewModel(new ValidateCatalogueResponse()
            {
                CatalogueItemName = "3/2 WAY SOLENOID  VALVE",
                CatalogueMakerReference = "84,86,88,90",
                CatalogueMeasurementUnitId = "pcs",
                ComponentName = "ME EMERGENCY CONSOLE",
                DrawingPosition = "3723532220",
                MakerReference = "",
                MeasurementUnitId = "pcs",
                VivId = "APHO00000611",
                VivName = "3/2 WAY SOLENOID VALVE POS NO 40"
            }, NavigationContext, true)
            {
                QuantityRequired = 21
            });
            this.Add(new ValidateCatalogueResponseViewModel(new ValidateCatalogueResponse()
            {
                CatalogueItemName = "Bolt & Hydraulic Nut for Crankpin Bearing",
                CatalogueMakerReference = "A13-156172-4",
                CatalogueMeasurementUnitId = "set",
                ComponentName = "ME CRANKPIN BEARING NO.1",
                DrawingPosition = "90401-0161-475/463",
                MakerReference = "Bolt: A19-214194-2(A13-156172-4); Nut: 263CG276000",
                MeasurementUnitId = "set",
                VivId = "APHO00000693",
                VivName = "Bolt & Hydraulic Nut for Crankpin Bearing"
            }, NavigationContext, true)
            {
                QuantityRequired = 28
            });
            this.Add(new ValidateCatalogueResponseViewModel(new ValidateCatalogueResponse()
            {
                CatalogueItemName = "Bushing for Roller of Fuel Pump",
                CatalogueMakerReference = "90805-0108-064",
                CatalogueMeasurementUnitId = "pcs",
                ComponentName = "Air Conditioning System Air Quality Test",
                DrawingPosition = "6S-8233-001",
                MakerReference = "Pos.11N-1,  Part No 2132-087",
                MeasurementUnitId = "pcs",
                VivId = "APHO00005869",
                VivName = "bushing for Dog Clutch-Nulon"
            }, NavigationContext, true)
            {
                QuantityRequired = 10
            });


            this.Add(new ValidateCatalogueResponseViewModel(new ValidateCatalogueResponse()
            {
                CatalogueItemName = "Bushing for Roller of Fuel Pump",
                CatalogueMakerReference = "90805-0108-064",
                CatalogueMeasurementUnitId = "pcs",
                ComponentName = "ME EXHAUST VALVE GEAR NO.1",
                DrawingPosition = "90805-0108-088",
                MakerReference = "",
                MeasurementUnitId = "pcs",
                VivId = "APHO00000630",
                VivName = "Bushing for Roller of Exhaust Valve Gear"
            }, NavigationContext, true)
            {
                QuantityRequired = 12
            });



            this.Add(new ValidateCatalogueResponseViewModel(new ValidateCatalogueResponse()
            {
                CatalogueItemName = "Circlip for Roller of Exhaust Valve...",
                CatalogueMakerReference = "90902-126-085",
                CatalogueMeasurementUnitId = "pcs",
                ComponentName = "ME FUEL INJECTION PUMP UNITS NO.1",
                DrawingPosition = "Plate 90901-0158",
                MakerReference = "Item 831,Plate 90901-0158",
                MeasurementUnitId = "pcs",
                VivId = "APHO00002939",
                VivName = "Circlip"
            }, NavigationContext, true)
            {
                QuantityRequired = 23
            });


            // Lists its properties in a different order from the other rows, which has no effect
            // in an object initializer, and uses "pc" rather than "pcs" for both unit fields.
            this.Add(new ValidateCatalogueResponseViewModel(new ValidateCatalogueResponse()
            {
                VivName = "Circlip",
                MakerReference = "80100669",
                DrawingPosition = "8 MAIN SPARE-PARTS LIST",
                MeasurementUnitId = "pc",
                ComponentName = "HIGH PRESSURE WATER BLASTER Master Mariner 500 (7250psi)",
                VivId = "APHO00006195",
                CatalogueItemName = "Circlip for Roller of Exhaust Valve...",
                CatalogueMakerReference = "90902-126-085",
                CatalogueMeasurementUnitId = "pc",
            }, NavigationContext, true)
            {
                QuantityRequired = 23
            });



            this.Add(new ValidateCatalogueResponseViewModel(new ValidateCatalogueResponse()
            {
                CatalogueItemName = "Circlip for Roller of Exhaust Valve...",
                CatalogueMakerReference = "90902-126-085",
                CatalogueMeasurementUnitId = "pcs",
                ComponentName = "ME FUEL INJECTION PUMP UNITS NO.1",
                DrawingPosition = "Plate 90901-0158 / 831",
                MakerReference = "Item 831",
                MeasurementUnitId = "pcs",
                VivId = "APHO00007547",
                VivName = "Circlip"
            }, NavigationContext, true)
            {
                QuantityRequired = 14
            });

            this.Add(new ValidateCatalogueResponseViewModel(new ValidateCatalogueResponse()
            {
                CatalogueItemName = "Circlip for Roller of Exhaust Valve...",
                CatalogueMakerReference = "90902-126-085",
                CatalogueMeasurementUnitId = "pcs",
                ComponentName = "ME FUEL INJECTION PUMP UNITS NO.1",
                DrawingPosition = "Plate 90901-0158 / 831",
                MakerReference = "Item 831",
                MeasurementUnitId = "pcs",
                VivId = "APHO00006211",
                VivName = "Circlip"
            }, NavigationContext, true)
            {
                QuantityRequired = 22
            });


        }
        #endregion
        #region Method
        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        /// <returns>
        /// List of item source
        /// </returns>
        protected async override Task<ScrollResult<List<ValidateCatalogueResponseViewModel>>>
            GetItems(PagedRequest request, CancellationToken token)
        {
            // Starts as null so that a cancelled call leaves nothing to map, and control falls
            // through to the empty result below.
            PagedResponse<List<ValidateCatalogueResponse>> result = null;
            try
            {
                // Combines the base paging request with the stored validation request in one
                // CorePagedRequest and passes the token along. Cancellation raises
                // OperationCanceledException, which the catch below ignores; any other exception
                // from the call is not caught and reaches the caller.
                result = await this.VMService.DataService.PurchasingDataserviceAPI.ValidateCatalogue(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<ValidateCatalogueRequest>(request, this._request), token);
            }
            catch (OperationCanceledException) { }
            // Both the response and its Result list must be non-null before mapping; a response
            // with a null Result is treated the same as a cancelled call.
            if (result != null && result.Result != null)
            {
                // Keeps the server's order of items and builds a new view model for each response
                // on this page.
                var data = result.Result.Select(x => new ValidateCatalogueResponseViewModel(x, NavigationContext, false)).ToList();
                // Paging figures come straight from the server and are not recomputed; for
                // example, a response with three items, PageNumber 2 and TotalRecords 45 gives a
                // result holding those three view models with page 2 and 45 records.
                return new ScrollResult<List<ValidateCatalogueResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            else
            {
                // Returns an empty page instead of throwing, so the list shows nothing more after
                // a cancellation or a missing result.
                return ScrollResult<List<ValidateCatalogueResponseViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// Drops the reference to the stored request before handing off to the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The check only skips a needless assignment; clearing a null field would have the
            // same effect.
            if (_request != null)
            {
                _request = null;
            }
            // Runs after the field is cleared, so base cleanup happens whether or not a request
            // was ever stored.
            base.Cleanup();
        }

        #endregion
    }
}

/*
 * Backs the consumed-and-duplicates tab of seafarer recoveries. It builds a search request with a
 * default date window, passes it to a collection view model that loads the rows, and exports the
 * grid to an Excel workbook. Refresh seeds the request, runs Search and then clears the column
 * filters on the grid registered through the DataGrid attached property. Seven optional columns
 * sit in a wrapper collection, and the column command copies each toggle into a matching boolean
 * property exposed for binding. Cleanup releases the child view models, the column list, most
 * commands and the stored grid reference.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using static EvraTo.Framework.Invoicing.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Language;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Finance;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    /// <summary>
    /// Tab view model whose Parameter carries an EntityCompanyFilterItem; the Identifier of its
    /// Entity is used as the company id for the search, the export file name and the sheet header.
    /// </summary>
    public class SeafarerRecoveriesConsumedTabViewModel : TabItemViewModel<EntityCompanyFilterItem>
    {
        // Private variables
        private SeafarerRecoveriesCollectionViewModel _seafarerRecoveriesDetailsList;
        /// <summary>
        /// Holds the seven wrappers built in the constructor; SetSelectedColumnsNumber reads their
        /// IsSelected values to update SelectedItemCount and the boolean column flags below.
        /// </summary>
        private SpecialisedObservableCollection<SeafarerRecoveriesAdditionalWrapperColumns> _additionalColumnsWrapper;

        /// <summary>
        /// This flag and the other column flags start false, matching the unselected wrappers, and
        /// change only through SetSelectedColumnsNumber.
        /// </summary>
        private bool _isCrewIdChecked;
        private bool _isInvoiceLineIdChecked;

        /// <summary>
        /// Created on the first Refresh that has a parameter and reused after that; Refresh writes
        /// its default dates and Search reads and updates it.
        /// </summary>
        private SeafarerRecoveriesSearchRequestViewModel _seafarerRecoveriesSearchRequest;

        private bool _isProcessingErrorChecked;
        private bool _isOriginalVesselDataChecked;
        private bool _isProcessingStatusChecked;

        /// <summary>
        /// SignOn and SignOff are column flags like the others, only named without the Is prefix.
        /// </summary>
        private bool _signOn;
        private bool _signOff;

        // Public Properties
        public SeafarerRecoveriesCollectionViewModel SeafarerRecoveriesDetailsList
        {
            get
            {
                return _seafarerRecoveriesDetailsList;
            }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when the new
                // value differs from the current one; every property in this class uses it the
                // same way.
                Set(() => SeafarerRecoveriesDetailsList, ref _seafarerRecoveriesDetailsList, value);
            }
        }

        public SpecialisedObservableCollection<SeafarerRecoveriesAdditionalWrapperColumns> AdditionalColumnsWrapper
        {
            get
            {
                return _additionalColumnsWrapper;
            }
            set
            {
                Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        public bool IsCrewIdChecked
        {
            get
            {
                return _isCrewIdChecked;
            }
            set
            {
                Set(() => IsCrewIdChecked, ref _isCrewIdChecked, value);
            }
        }

        public bool IsInvoiceLineIdChecked
        {
            get
            {
                return _isInvoiceLineIdChecked;
            }
            set
            {
                Set(() => IsInvoiceLineIdChecked, ref _isInvoiceLineIdChecked, value);
            }
        }

        public SeafarerRecoveriesSearchRequestViewModel SeafarerRecoveriesSearchRequest
        {
            get
            {
                return _seafarerRecoveriesSearchRequest;
            }
            set
            {
                Set(() => SeafarerRecoveriesSearchRequest, ref _seafarerRecoveriesSearchRequest, value);
            }
        }

        /// <summary>
        /// Being static, this field is shared by every instance of the class and holds whichever
        /// grid was attached last; Refresh clears filters on it.
        /// </summary>
        private static EvraTo.Framework.Resource.Controls.VGridView _dataGrid = null;
        /// <summary>
        /// Attached property named DataGrid; setting it in the view fires OnDataGridChanged, which
        /// is the only place _dataGrid is assigned apart from Cleanup.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached(
          "DataGrid",
          typeof(EvraTo.Framework.Resource.Controls.VGridView),
          typeof(SeafarerRecoveriesConsumedTabViewModel),
          new FrameworkPropertyMetadata(OnDataGridChanged)
          );

        public static void SetDataGrid(DependencyObject element, EvraTo.Framework.Resource.Controls.VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }
        public static EvraTo.Framework.Resource.Controls.VGridView GetDataGrid(DependencyObject element)
        {
            return (EvraTo.Framework.Resource.Controls.VGridView)element.GetValue(VGridViewProperty);
        }

        public bool IsProcessingErrorChecked
        {
            get
            {
                return _isProcessingErrorChecked;
            }
            set
            {
                Set(() => IsProcessingErrorChecked, ref _isProcessingErrorChecked, value);
            }
        }

        public bool IsOriginalVesselDataChecked
        {
            get
            {
                return _isOriginalVesselDataChecked;
            }
            set
            {
                Set(() => IsOriginalVesselDataChecked, ref _isOriginalVesselDataChecked, value);
            }
        }

        public bool IsProcessingStatusChecked
        {
            get
            {
                return _isProcessingStatusChecked;
            }
            set
            {
                Set(() => IsProcessingStatusChecked, ref _isProcessingStatusChecked, value);
            }
        }

        public bool SignOn
        {
            get
            {
                return _signOn;
            }
            set
            {
                Set(() => SignOn, ref _signOn, value);
            }
        }

        public bool SignOff
        {
            get
            {
                return _signOff;
            }
            set
            {
                Set(() => SignOff, ref _signOff, value);
            }
        }

        // Private RelayCommands
        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand _searchCommand;
        private RelayCommand<VGridView> _exportCommand;

        // Public RelayCommands
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                // Each command is created on first access and then cached in its field, so the
                // view always binds to the same instance.
                return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(
                     SetSelectedColumnsNumber));
            }
        }

        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                // The grid to clear comes in as the command parameter, unlike Refresh, which
                // clears the grid stored in the static field.
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<EvraTo.Framework.Resource.Controls.VGridView>(
                    ClearFilters));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                // No CanExecute is given, so the command is always enabled; when validation fails,
                // Search only creates or resets the list.
                return _searchCommand ?? (_searchCommand = new RelayCommand(
                     Search));
            }
        }

        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<EvraTo.Framework.Resource.Controls.VGridView>(
                  Export));
            }
        }

        // Public function
        public SeafarerRecoveriesConsumedTabViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : base(context, "CONSUMED & DUPLICATES")
        {
            // The wrappers are added in this order and all start unselected, so SelectedItemCount
            // is zero until the user ticks one.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<SeafarerRecoveriesAdditionalWrapperColumns>(NavigationContext);
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns
            {
                IsSelected = false,
                AdditionalColumn = Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.CrewId
            });
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns
            {
                IsSelected = false,
                AdditionalColumn = Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.SignOn

            });
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns
            {
                IsSelected = false,
                AdditionalColumn = Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.SignOff
            });
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns
            {
                IsSelected = false,
                AdditionalColumn = Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.InvoiceLineId
            });
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns
            {
                IsSelected = false,
                AdditionalColumn = Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.ProcessingError
            });
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns
            {
                IsSelected = false,
                AdditionalColumn = Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.OriginalVesselData
            });
            AdditionalColumnsWrapper.Add(new SeafarerRecoveriesAdditionalWrapperColumns
            {
                IsSelected = false,
                AdditionalColumn = Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.ProcessingStatus
            });
        }

        /// <summary>
        /// With a null parameter no search runs, but filters are still cleared and the base refresh
        /// still happens.
        /// </summary>
        public override async void Refresh(EntityCompanyFilterItem parameter)
        {
            if (parameter != null)
            {
                if (SeafarerRecoveriesSearchRequest == null)
                {
                    // A new request wraps an empty SeafarerRecoveriesSearchRequest; later
                    // refreshes keep the same instance.
                    SeafarerRecoveriesSearchRequest = new SeafarerRecoveriesSearchRequestViewModel(new SeafarerRecoveriesSearchRequest(), NavigationContext);
                }
                if (SeafarerRecoveriesSearchRequest != null && SeafarerRecoveriesSearchRequest.Entity != null)
                {
                    // The window starts on the first day of the month three months back: any day
                    // in month 6 gives the 1st of month 3, and a day in month 1 gives the 1st of
                    // month 10 of the previous year. This overwrites dates the user picked before
                    // the refresh.
                    SeafarerRecoveriesSearchRequest.Entity.FromDate = DateTime.SpecifyKind(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-3), DateTimeKind.Unspecified);
                    // ToDate is today at midnight; SpecifyKind keeps the clock value but drops the
                    // Local marker that DateTime.Now carries.
                    SeafarerRecoveriesSearchRequest.Entity.ToDate = DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
                }
                // Search runs only when a parameter is given. Search reads Parameter.Entity, which
                // NavigateRefresh has already set to the new parameter before this call.
                Search();
            }
            // Runs whether or not a parameter was given, so the stored grid never keeps column
            // filters from before the refresh.
            ClearFilters(_dataGrid);
            base.Refresh(parameter);
        }

        // To Search
        private void Search()
        {
            // The first search creates the list; later searches reset the existing instance so the
            // view keeps its binding to the same object.
            if (_seafarerRecoveriesDetailsList == null)
            {
                SeafarerRecoveriesDetailsList = new SeafarerRecoveriesCollectionViewModel(NavigationContext);
            }
            else
            {
                SeafarerRecoveriesDetailsList.Reset();
            }

            // A failed Validate leaves the list reset and empty, and no command change is raised.
            if (SeafarerRecoveriesSearchRequest != null && SeafarerRecoveriesSearchRequest.Validate())
            {
                // A fresh list each time keeps a previous company's id from carrying over into
                // this search.
                SeafarerRecoveriesSearchRequest.Entity.CoyIds = new List<string>(); ;

                // A blank identifier leaves CoyIds empty rather than adding an empty entry.
                if (!string.IsNullOrWhiteSpace(Parameter.Entity.Identifier))
                {
                    SeafarerRecoveriesSearchRequest.Entity.CoyIds.Add(Parameter.Entity.Identifier);
                }

                if (SeafarerRecoveriesSearchRequest.FromDate.HasValue)
                {
                    // Same kind stripping as in Refresh, applied again because the user may have
                    // picked new dates since then.
                    SeafarerRecoveriesSearchRequest.FromDate = DateTime.SpecifyKind(SeafarerRecoveriesSearchRequest.FromDate.Value, DateTimeKind.Unspecified);
                }
                if (SeafarerRecoveriesSearchRequest.ToDate.HasValue)
                {
                    SeafarerRecoveriesSearchRequest.ToDate = DateTime.SpecifyKind(SeafarerRecoveriesSearchRequest.ToDate.Value, DateTimeKind.Unspecified);
                }
                // Set on the view model before its Entity is handed over, marking this request as
                // the consumed fetch for this tab.
                SeafarerRecoveriesSearchRequest.IsFetchConsumed = true;
                // The entity must be set before Refresh, which reloads the list from it.
                SeafarerRecoveriesDetailsList.SetSeafarerDetails(SeafarerRecoveriesSearchRequest.Entity);
                SeafarerRecoveriesDetailsList.Refresh();

                // Lets the clear-filter button re-check whether it can run now that data has
                // changed.
                RaiseCommandChanges();
            }
        }

        // To Set additional columns
        public void SetSelectedColumnsNumber(Object item)
        {
            // An argument that is null or not a wrapper leaves para null, and the method then
            // changes nothing.
            SeafarerRecoveriesAdditionalWrapperColumns para = null;
            if (item != null)
            {
                para = item as SeafarerRecoveriesAdditionalWrapperColumns;
            }

            // For setting the number of columns selected
            if (AdditionalColumnsWrapper != null && para != null)
            {
                // Counts across every wrapper, not just the toggled one: with CrewId and SignOff
                // ticked, the count is 2.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();

                // Only the toggled wrapper's flag is updated; a value that matches none of the
                // seven branches changes no flag but still refreshes the count above.
                if (para.AdditionalColumn as Enumerations.SeafarerRecoveriesAdditionalColumnsEnum? == Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.CrewId) // Fixed Column
                {
                    IsCrewIdChecked = para.IsSelected;
                }
                else if (para.AdditionalColumn as Enumerations.SeafarerRecoveriesAdditionalColumnsEnum? == Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.SignOn) // Fixed Column
                {
                    SignOn = para.IsSelected;
                }
                else if (para.AdditionalColumn as Enumerations.SeafarerRecoveriesAdditionalColumnsEnum? == Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.SignOff) // Fixed Column
                {
                    SignOff = para.IsSelected;
                }
                else if (para.AdditionalColumn as Enumerations.SeafarerRecoveriesAdditionalColumnsEnum? == Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.InvoiceLineId) // Fixed Column
                {
                    IsInvoiceLineIdChecked = para.IsSelected;
                }
                else if (para.AdditionalColumn as Enumerations.SeafarerRecoveriesAdditionalColumnsEnum? == Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.ProcessingError)
                {
                    IsProcessingErrorChecked = para.IsSelected;
                }
                else if (para.AdditionalColumn as Enumerations.SeafarerRecoveriesAdditionalColumnsEnum? == Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.OriginalVesselData)
                {
                    IsOriginalVesselDataChecked = para.IsSelected;
                }
                else if (para.AdditionalColumn as Enumerations.SeafarerRecoveriesAdditionalColumnsEnum? == Enumerations.SeafarerRecoveriesAdditionalColumnsEnum.ProcessingStatus)
                {
                    IsProcessingStatusChecked = para.IsSelected;
                }
            }
        }

        // To Clear the filters applied
        private void ClearFilters(EvraTo.Framework.Resource.Controls.VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Suspending notifications stops each column's ClearFilters from triggering its
                // own refilter; resuming afterwards applies all the removals together.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        private void RaiseCommandChanges()
        {
            // The command exists only after the view has read ClearFilterCommand; before that
            // there is nothing to notify.
            if (_clearFilterCommand != null)
            {
                _clearFilterCommand.RaiseCanExecuteChanged();
            }
        }

        private async void Export(VGridView gridView)
        {
            // Export is skipped while the list has no data yet or is still loading.
            if (SeafarerRecoveriesDetailsList != null && SeafarerRecoveriesDetailsList.IsBusy == false)
            {
                await ExportAsync(gridView);
            }
        }

        private async Task ExportAsync(VGridView gridView)
        {
            // The file name includes the company identifier and the local date and time, for
            // example "SeafarerDetails_X_01-02-2024 9-5-7". The short date string depends on the
            // culture, with '/' and '\' turned into '-'.
            string fileName = string.Format("SeafarerDetails_{0}_{1} {2}-{3}-{4}", Parameter.Entity.Identifier, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The header text is passed to ExportGridHelper.CreateWorkbook along with the grid.
            string header = string.Format("SEAFARER RECOVERIES ({0})\nCONSUMED & DUPLICATES", Parameter.Entity.Identifier);
            var provider = new XlsxFormatProvider();

            // The workbook is written fully into memory first and only then handed to the document
            // service as a byte stream.
            Stream output = new MemoryStream();
            Workbook workbook = ExportGridHelper.CreateWorkbook(gridView, header);
            provider.Export(workbook, output);
            // Rewinds the stream after writing, so the download service reads from the start
            // instead of from the end.
            output.Seek(0, SeekOrigin.Begin);

            var file = new ShipSureDocumentDownloadResponse();
            file.ByteStream = output;
            // The extension is the provider's first supported extension, appended to the
            // time-stamped name.
            file.Identifier = fileName + provider.SupportedExtensions.First();

            // Marks the view model busy only around the download; RemoveIsBusy sits in finally so
            // the flag is cleared on success, cancellation or error.
            AddIsBusy();
            String path = null;
            try
            {
                // Returns the saved file's path; the document is not hidden on the UI after
                // download.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(file, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException)
            {
                //Do not process
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled download leaves path null, so no message is shown and nothing is opened.
            if (!String.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully.");
                // Opens the saved workbook through Process.Start right after the success alert.
                Process.Start(path);
            }
        }

        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // obj is the element the property was set on, not the value, so the property must be
            // set on the VGridView itself; on any other element _dataGrid becomes null.
            _dataGrid = obj as EvraTo.Framework.Resource.Controls.VGridView;
        }

        public override void Cleanup()
        {
            // Each child is cleaned up before it is cleared and released, so it can drop its own
            // subscriptions while its items still exist.
            if (_seafarerRecoveriesDetailsList != null)
            {
                _seafarerRecoveriesDetailsList.Cleanup();
                _seafarerRecoveriesDetailsList.Clear();
                _seafarerRecoveriesDetailsList = null;
            }

            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Clear();
                _additionalColumnsWrapper = null;
            }

            if (_seafarerRecoveriesSearchRequest != null)
            {
                _seafarerRecoveriesSearchRequest.Cleanup();
                _seafarerRecoveriesSearchRequest = null;
            }
            _additionalColumnCheckUncheckedCommand = null;
            _clearFilterCommand = null;
            _exportCommand = null;
            // Because the field is static, this also drops the grid reference for any other
            // instance of this tab.
            _dataGrid = null;
            base.Cleanup();
        }
    }
}

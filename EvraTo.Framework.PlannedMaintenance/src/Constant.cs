using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance
{
    /// <summary>
    /// Constant Class
    /// </summary>
    public static class Constant
    {
        #region Public Fields

        /// <summary>
        /// The send request button width
        /// </summary>
        public const int SendRequestButtonWidth = 100;

        /// <summary>
        /// The save button width
        /// </summary>
        public const int SaveButtonWidth = 80;

        /// <summary>
        /// The zero decimal value
        /// </summary>
        public static readonly decimal ZeroDecimalValue = 0.00M;

        /// <summary>
        /// The departmental filter name
        /// </summary>
        public static string DepartmentFilterName = "Department";

        /// <summary>
        /// The selected vessel token
        /// </summary>
        public static string SelectedVesselToken = "SelectedVesselToken";

        /// <summary>
        /// The status filter name
        /// </summary>
        public static string StatusFilterName = "Status";

        /// <summary>
        /// A plain static field, not a const. Callers read the current value at run time, and any
        /// code can overwrite it.
        /// </summary>
        public static string PlanningStatusFilterName = "Planning Status";

        /// <summary>
        /// The filter caption is "Risk Factor", while the field name carries the COW prefix. Look
        /// it up by the field name, not by the caption.
        /// </summary>
        public static string COWRiskFactorFilterName = "Risk Factor";

        /// <summary>
        /// Holds the same text as StatusFilterName. The two are separate writable fields, so
        /// reassigning one at run time leaves the other unchanged.
        /// </summary>
        public static string HistoryPlanningStatusFilterName = "Status";

        /// <summary>
        /// The type filter name
        /// </summary>
        public static string TypeFilterName = "Type";

        /// <summary>
        /// The responsibility filter name
        /// </summary>
        public static string ResponsibilityFilterName = "Responsibility";

        /// <summary>
        /// Shares its text with the ResponsibilityFilterName and ResponsibilityColumn values only
        /// in part. This one is the plural form, so a match against "Responsibility" will not find
        /// it.
        /// </summary>
        public static string ResponsibilitiesMenuItem = "Responsibilities";

        /// <summary>
        /// The priority filter name
        /// </summary>
        public static string PriorityFilterName = "Priority";

        /// <summary>
        /// The reschedule filter name
        /// </summary>
        public static string RescheduleFilterName = "Reschedule";

        /// <summary>
        /// The scope name for calendar.
        /// </summary>
        public static string CalendarSharedScopeName = "Calendar";

        /// <summary>
        /// The refresh for reopen WO
        /// </summary>
        public static string ReopenWorkOrderRefreshToken = "ReopenWorkOrderRefreshToken";

        /// <summary>
        /// The work order d add document
        /// </summary>
        public static string WorkOrderdAddDocument = "AddDocument";

        /// <summary>
        /// The link jobs token
        /// </summary>
        public const string LinkJobsToken = "LinkJobsToken";

        /// <summary>
        /// The selected catergory component key
        /// </summary>
        public static string SelectedCatergoryComponentKey = "SelectedCatergoryComponentKey";

        /// <summary>
        /// The set top level component identifier token
        /// </summary>
        public static string SetTopLevelComponetIdToken = "SetTopLevelIdToken";

        /// <summary>
        /// The component parameter refresh token
        /// </summary>
        public static string ComponentParameterRefreshToken = "ComponentParameterRefreshToken";

        /// <summary>
        /// The edit job title
        /// </summary>
        public static string EditJobTitle = "Edit Job";

        /// <summary>
        /// The add job title
        /// </summary>
        public static string AddJobTitle = "Add Job";

        /// <summary>
        /// The view job title
        /// </summary>
        public static string ViewJobTitle = "View Job";

        /// <summary>
        /// The send request
        /// </summary>
        public const string SendRequest = "Send to Office";

        /// <summary>
        /// The save
        /// </summary>
        public const string Save = "Save";

        /// <summary>
        /// The complete
        /// </summary>
        public const string Complete = "Complete";

        /// <summary>
        /// The maximum stock
        /// </summary>
        public const int MaximumStock = 999999;

        /// <summary>
        /// The work basket file name
        /// </summary>
        public const string WorkBasketFileName = "WorkBasket_{0} {1}-{2}-{3}";

        /// <summary>
        /// The maintenance history file name
        /// </summary>
        public const string MaintenanceHistoryFileName = "MaintenanceHistory_{0} {1}-{2}-{3}";

        /// <summary>
        /// The orders excel file name
        /// </summary>
        public const string OrdersExcelFileName = "VesselOrders_{0} {1}-{2}-{3}";

        /// <summary>
        /// The local path of images
        /// </summary>
        public const string LocalPathOfImages =
            "pack://application:,,,/EvraTo.Framework.PlannedMaintenance;component/View/Start/Images/";

        /// <summary>
        /// The re open search button text
        /// </summary>
        public const string ReOpenSearchButtonText = "Reopen";

        /// <summary>
        /// The view process request title
        /// </summary>
        public static string ViewProcessRequestTitle = "View Process Request";

        /// <summary>
        /// The process request history title
        /// </summary>
        public static string ProcessRequestHistoryTitle = "Process Request History";

        /// <summary>
        /// The process request title
        /// </summary>
        public static string ProcessRequestTitle = "Process Request";

        /// <summary>
        /// The shared scope name for calendar and multiple counter.
        /// </summary>
        public static string CalendarAndMultipleCounterSharedScopeName = "CalendarAndmultipleCounter";

        /// <summary>
        /// The shared scope name for calendar with event description.
        /// </summary>
        public static string CalendarWithEventDescriptionSharedScopeName = "CalendarWithEventDescription";

        /// <summary>
        /// The add job system area token
        /// </summary>
        public static string AddJobSystemAreaToken = "AddJobSystemAreaToken";

        /// <summary>
        /// The update report forms list token
        /// </summary>
        public static string UpdateReportFormsListToken = "UpdateReportFormsListToken";

        /// <summary>
        /// The component mapped list token
        /// </summary>
        public static string ComponentMappedListToken = "ComponentMappedListToken";

        /// <summary>
        /// The finish title
        /// </summary>
        public const string FinishTitle = "Finish";

        /// <summary>
        /// The service notes format
        /// </summary>
        public const string ServiceNotesHeaderFormat = "\n\n {0} to be performed on-\n";

        /// <summary>
        /// The service component details format
        /// </summary>
        public const string ServiceComponentsDetailsFormat = "{0}\n -Position - {1}\n -Class Code - {2}\n -Model - {3}\n -Maker -{4}\n\n ";

        /// <summary>
        /// The service type id
        /// </summary>
        public const string ServiceTypeId = "serv";

        /// <summary>
        /// The form add service step token
        /// </summary>
        public const string FormAddServiceStepToken = "FormAddServiceStepToken";

        /// <summary>
        /// The confirm
        /// </summary>
        public const string Confirm = "Confirm";

        /// <summary>
        /// The refresh purchase basket count token
        /// </summary>
        public const string RefreshPurchaseBasketCountToken = "RefreshPurchaseBasketCountToken";

        /// <summary>
        /// The refresh manage location count token
        /// </summary>
        public const string RefreshManageLocationCountToken = "RefreshManageLocationCountToken";

        /// <summary>
        /// The refresh update certificate count token
        /// </summary>
        public const string RefreshUpdateCerificateCountToken = "RefreshUpdateCerificateCountToken";

        /// <summary>
        /// The refresh freight order count token
        /// </summary>
        public const string RefreshFreightOrderCountToken = "RefreshFreightOrderCountToken";

        /// <summary>
        /// The refresh expected count token
        /// </summary>
        public const string RefreshExpectedCountToken = "RefreshExpectedCountToken";

        /// <summary>
        /// The confirm popup no button text
        /// </summary>
        public const string ConfirmPopupNoButtonText = "No";

        /// <summary>
        /// The confirm popup yes button text
        /// </summary>
        public const string ConfirmPopupYesButtonText = "Yes";

        /// <summary>
        /// The white color hex value
        /// </summary>
        public const string WhiteColorHexValue = "#FFFFFF";

        /// <summary>
        /// The time stamp date format
        /// </summary>
        public const string TimeStampDateFormat = "yyyyMMddhhmmssfff";

        /// <summary>
        /// The png extension
        /// </summary>
        public const string PngExtension = ".png";

        /// <summary>
        /// The user defined
        /// </summary>
        public const string UserDefined = "User Defined";

        /// <summary>
        /// The MIN name
        /// </summary>
        public const string MinName = "MIN";

        /// <summary>
        /// The six month value
        /// </summary>
        public const int SixMonthValue = 6;

        /// <summary>
        /// The maximum calendar value
        /// </summary>
        public const int MaxCalendarValue = 240;

        /// <summary>
        /// The maximum week value
        /// </summary>
        public const int MaxWeekValue = 6;

        /// <summary>
        /// The maximum running hours value
        /// </summary>
        public const int MaxRunningHoursValue = 99999;

        /// <summary>
        /// The maximum revolution value
        /// </summary>
        public const int MaxRevolutionValue = 999999999;

        /// <summary>
        /// The maximum events
        /// </summary>
        public const int MaxEvents = 9999;

        /// <summary>
        /// The maximum async methods in count
        /// </summary>
        public const int MaxAsyncMethodsInCount = 4;

        /// <summary>
        /// The approximate weeks in six month value
        /// </summary>
        public const int ApproxWeeksInSixMonthValue = 25;

        /// <summary>
        /// The work basket days difference used for filter work basket grid.
        /// </summary>
        public static int WorkBasketDaysDiff = 60;

        /// <summary>
        /// The work basket days difference six months used for filter work basket grid.
        /// </summary>
        public static int WorkBasketDaysDiffSixMonths = 180;

        /// <summary>
        /// The all
        /// </summary>
        public static string All = "All";

        /// <summary>
        /// The currency USD identifier
        /// </summary>
        public static string CurrencyUSDId = "USD";

        /// <summary>
        /// The all types
        /// </summary>
        public static string AllTypes = "All Types";

        /// <summary>
        /// The hours unit
        /// </summary>
        public static string HoursUnit = "hours";

        /// <summary>
        /// The running hours unit
        /// </summary>
        public static string RunningHoursUnit = "running hours";

        /// <summary>
        /// The CBM job type
        /// </summary>
        public const string CBMJobType = "CMT";

        /// <summary>
        /// The MAX name
        /// </summary>
        public const string MaxName = "MAX";

        /// <summary>
        /// The re open popup title
        /// </summary>
        public const string ReOpenPopupTitle = "Reopen Work Order";

        /// <summary>
        /// The reschedule search button text
        /// </summary>
        public const string RescheduleSearchButtonText = "Reschedule";

        /// <summary>
        /// The reschedule popup title
        /// </summary>
        public const string ReschedulePopupTitle = "Reschedule Work Order";

        /// <summary>
        /// The report performance tab title
        /// </summary>
        public const string ReportPerformanceTabTitle = "Report Performance (Range WO)";

        /// <summary>
        /// The approve reschedule popup title
        /// </summary>
        public const string ApproveReschedulePopupTitle = "Approve Reschedule Request";

        /// <summary>
        /// The process reported performance tab title
        /// </summary>
        public const string ProcessReportedPerformanceTabTitle = "Process Performance (Range WO)";

        /// <summary>
        /// The acknowledge reschedule popup title
        /// </summary>
        public const string AcknowledgeReschedulePopupTitle = "Acknowledge Reschedule Request";

        /// <summary>
        /// The acknowledge report performance popup title
        /// </summary>
        public const string AcknowledgeReportPerformancePopupTitle = "Acknowledge Performance Report";

        /// <summary>
        /// The checklist title
        /// </summary>
        public const string ChecklistTitle = "Checklist";

        /// <summary>
        /// The accounting company id
        /// </summary>
        public const string AccountingCompanyId = "3486";

        /// <summary>
        /// THe cancel button text
        /// </summary>
        public const string CancelButtonText = "Cancel";

        /// <summary>
        /// The duplicate spare token
        /// </summary>
        public const string DuplicateSpareToken = "DuplicateSpareToken";

        /// <summary>
        /// The new spare token
        /// </summary>
        public const string NewSpareToken = "NewSpareToken";

        /// <summary>
        /// The close button text
        /// </summary>
        public const string CloseButtonText = "Close";

        /// <summary>
        /// The save button text
        /// </summary>
        public const string SaveButtonText = "Save";

        /// <summary>
        /// The send reschedule request button text
        /// </summary>
        public const string SendRescheduleRequestButtonText = "Send Request";

        /// <summary>
        /// The order id
        /// </summary>
        public const string OrderId = "00573";

        /// <summary>
        /// The orders icon
        /// </summary>
        public const string OrdersIcon = "OrdersGeometry";

        /// <summary>
        /// The pending components geometry
        /// </summary>
        public const string PendingComponentsGeometry = "PendingComponentsGeometry";

        /// <summary>
        /// The pending jobs geometry
        /// </summary>
        public const string PendingJobsGeometry = "PendingJobsGeometry";

        /// <summary>
        /// The quantity required
        /// </summary>
        public const string QuantityRequired = "Quantity Required";

        /// <summary>
        /// The image files filter
        /// </summary>        
        public const string ImageFilesFilter = "JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png|" + "All supported graphics (*.jpg;*.jpeg;*.png;*.gif)|*.jpg;*.jpeg;*.png;*.gif";

        /// <summary>
        /// The image token
        /// </summary>
        public const string ImageToken = "ImageToken";

        /// <summary>
        /// The image name token
        /// </summary>
        public const string ImageNameToken = "ImageNameToken";

        /// <summary>
        /// The maximum size of uploaded file
        /// </summary>
        public const long MaxFileSizeInBytes = 1024 * 50;

        /// <summary>
        /// The maximum size of image uploaded in component maintainer
        /// </summary>
        public const long MaxFileSizeInBytesForComponentMaintainerImage = 1024 * 2000;

        /// <summary>
        /// The clear component tab view token
        /// </summary>
        public const string ClearComponentTabViewToken = "ClearComponentTabViewToken";

        /// <summary>
        /// The refresh component tab view token
        /// </summary>
        public const string RefreshComponentTabViewToken = "RefreshComponentTabViewToken";

        /// <summary>
        /// The refresh manage location view token
        /// </summary>
        public const string RefreshManageLocationViewToken = "RefreshManageLocationViewToken";

        /// <summary>
        /// Symbol Character
        /// </summary>
        public const string FilledCircleChar = "● ";

        /// <summary>
        /// The view completed jobs title
        /// </summary>
        public const string ViewCompletedJobsTitle = "Job History";

        /// <summary>
        /// Add/Edit HSE Assessment TitleKey
        /// </summary>
        public const string AddEditHSEAssementTitlekey = "AddEditHSEAssementTitleKey";

        /// <summary>
        /// Job Count Used for Job history Pop-up
        /// </summary>
        public static int JobHistoryCount = 3;

        /// <summary>
        /// Add Parts to wizard token
        /// </summary>
        public const string AddPartsToken = "AddPartsToken";

        /// <summary>
        /// The jobs geometry icon
        /// </summary>
        public const string JobsGeometryIcon = "JobsGeometry";

        #endregion Public Fields

        /// <summary>
        /// The component mapping tab token
        /// </summary>
        public static string ComponentMappingTabToken = "ComponentMappingTabToken";

        /// <summary>
        /// The copy decription token
        /// </summary>
        public static string CopyDecriptionToken = "CopyDecriptionToken";

        /// <summary>
        /// The component system area token
        /// </summary>
        public static string ComponentSystemAreaToken = "ComponentSystemAreaToken";

        /// <summary>
        /// The new system area token
        /// </summary>
        public static string NewSystemAreaToken = "NewSystemAreaToken";

        /// <summary>
        /// The print counter reading identifier
        /// </summary>
        public static string PrintCounterReadingId = "GLAS00047340";

        /// <summary>
        /// The import geometry
        /// </summary>
        public static string ImportGeometry = "ImportGeometry";

        /// <summary>
        /// The spares token
        /// </summary>
        public static string SparesToken = "SparesToken";

        /// <summary>
        /// The find spares token
        /// </summary>
        public static string FindSparesToken = "FindSparesToken";

        /// <summary>
        /// The revolutions unit
        /// </summary>
        public static string RevolutionsUnit = "revolutions";

        /// <summary>
        /// The events unit
        /// </summary>
        public static string EventsUnit = "events";

        /// <summary>
        /// The class filter name
        /// </summary>
        public static string ClassFilterName = "Class";

        /// <summary>
        /// The entity description short name
        /// </summary>
        public static string EntityDescriptionShortName = "EttDesc";

        /// <summary>
        /// The unallocated spare parts
        /// </summary>
        public static string UnallocatedSpareParts = "Unallocated Spare Parts";

        /// <summary>
        /// The receipt of order geometry
        /// </summary>
        public static string ReceiptOfOrderGeometry = "ReceiptOfOrderGeometry";

        /// <summary>
        /// The manage location label
        /// </summary>
        public static string ManageLocationLabel = "Manage Location";

        /// <summary>
        /// The manage location geometry
        /// </summary>
        public static string ManageLocationGeometry = "ManageLocationGeometry";

        /// <summary>
        /// The map location label
        /// </summary>
        public static string MapLocationLabel = "Map Location";

        /// <summary>
        /// The icon link geometry
        /// </summary>
        public static string IconLinkGeometry = "MapGeometry";

        /// <summary>
        /// The dummy location
        /// </summary>
        public static string DummyLocation = "Dummy Location";

        /// <summary>
        /// The default location
        /// </summary>
        public static string DefaultLocation = "Default Location";

        /// <summary>
        /// The allocate location
        /// </summary>
        public static string AllocateLocation = "AllocateLocation";

        /// <summary>
        /// The component rotation icon
        /// </summary>
        public const string ComponentRotationIcon = "ComponentRotationGeometry";

        /// <summary>
        /// The report from icon
        /// </summary>
        public const string ReportFromGeometry = "ReportFromGeometry";

        /// <summary>
        /// The component counter icon
        /// </summary>
        public const string ComponentCounterIcon = "ComponentCounterGeometry";

        /// <summary>
        /// The component icon
        /// </summary>
        public const string ComponentIcon = "ComponentGeometry";

        /// <summary>
        /// The add component
        /// </summary>
        public const string AddComponent = "Add Component";

        /// <summary>
        /// The edit component
        /// </summary>
        public const string EditComponent = "Edit Component";

        /// <summary>
        /// The view component
        /// </summary>
        public const string ViewComponent = "View Component";

        /// <summary>
        /// The update job description token
        /// </summary>
        public const string UpdateJobDescriptionToken = "UpdateJobDescriptionToken";

        /// <summary>
        /// The adjust rob
        /// </summary>
        public const string AdjustROB = "AdjustROB";

        /// <summary>
        /// The office job description
        /// </summary>
        public const string OfficeJobDescription = "Office";

        /// <summary>
        /// The vessel job description
        /// </summary>
        public const string VesselJobDescription = "Vessel";

        /// <summary>
        /// The office job description title
        /// </summary>
        public const string OfficeJobDescriptionTitle = "Job Description Change Request";

        /// <summary>
        /// The report work done token
        /// </summary>
        public const string ReportWorkDoneToken = "ReportWorkDoneToken";

        /// <summary>
        /// The related job hse
        /// </summary>
        public const string RelatedJobHse = "RelatedJobHse";

        /// <summary>
        /// The show gantt chart
        /// </summary>
        public const string ShowGanttChart = "Show Gantt Chart";

        /// <summary>
        /// The hide gantt chart
        /// </summary>
        public const string HideGanttChart = "Hide Gantt Chart";

        /// <summary>
        /// The cloud document upload file filter token
        /// </summary>
        public const string CloudDocumentUploadFileFilter =
            "Text Files (.txt)|*.txt|" + "Pdf Files (*.pdf)|*.pdf|" + "bmp files (.bmp)|*.bmp|" + "png files (.png)|*.png|" + "CSV Files (.csv)|*.csv|" + "GIF Files (.gif)|*.gif|" + "JPEG Files (.jpeg)|*.jpeg|" + "JPG Files (.jpg)|*.jpg|" + "Excel Files (.xlsx)|*.xlsx|" + "Word Document Files (.docx)|*.docx|" + "Word Document Files (.doc)|*.doc|" + "Excel Files (.xls)|*.xls |" + "All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png";

        /// <summary>
        /// The reschedule work order token
        /// </summary>
        public const string RescheduleWorkOrderToken = "RescheduleWorkOrderToken";

        /// <summary>
        /// The seperator for note strings
        /// </summary>
        public const string ServiceOrderNotesSeparator = "¶¶¶¶";

        /// <summary>
        /// The maximum service description lengtht
        /// </summary>
        public const int MaxServiceDescriptionLengtht = 3000;

        /// <summary>
        /// The spare part type not applicable id
        /// </summary>
        public const string SparePartTypeNotApplicable = "GLAS00000005";

        /// <summary>
        /// The update document
        /// </summary>
        public const string UpdateDocument = "UpdateDocument";

        /// <summary>
        /// The adds the document
        /// </summary>
        public const string AddDocument = "AddDocument";

        /// <summary>
        /// The bulk import
        /// </summary>
        public const string BulkImport = "BulkImport";

        /// <summary>
        /// The adds the spares
        /// </summary>
        public const string AddSpares = "AddSpares";

        /// <summary>
        /// The related jobs token
        /// </summary>
        public const string RelatedJobsToken = "RelatedJobsToken";

        /// <summary>
        /// The select component title
        /// </summary>
        public const string SelectComponentTitle = "Select Component";

        /// <summary>
        /// The delete document
        /// </summary>
        public const string DeleteDocument = "DeleteDocument";

        /// <summary>
        /// The rovsd attachments token
        /// </summary>
        public const string RWDAttachmentsToken = "RWDAttachmentsToken";

        /// <summary>
        /// The edit attachments
        /// </summary>
        public const string EditAttachments = "EditAttachments";

        /// <summary>
        /// The authorise requisition
        /// </summary>
        public const string AuthoriseRequisition = "Authorise Requisition";

        /// <summary>
        /// The cancel order title
        /// </summary>
        public const string CancelOrderTitle = "Cancel Order";

        /// <summary>
        /// The add part
        /// </summary>
        public const string AddPart = "Add Part";

        /// <summary>
        /// The edit part
        /// </summary>
        public const string EditPart = "Edit Part";

        /// <summary>
        /// The view part
        /// </summary>
        public const string ViewPart = "View Part";

        /// <summary>
        /// The condition based monitoring job
        /// </summary>
        public const string ConditionBasedMonitoringJob = "ConditionBasedMonitoringJob";

        /// <summary>
        /// The fuel oil parameter selection
        /// </summary>
        public const string FuelOilParameterSelection = "FuelOilParameterSelection";

        /// <summary>
        /// The component identifier
        /// </summary>
        public const string ComponentId = "ComponentId";

        /// <summary>
        /// The vessel identifier
        /// </summary>
        public const string VesselId = "VesselId";

        /// <summary>
        /// The select component token
        /// </summary>
        public const string SelectComponentToken = "SelectComponentToken";

        /// <summary>
        /// The select system area title
        /// </summary>
        public const string SelectSystemAreaTitle = "Select System Area";

        /// <summary>
        /// The image folder name
        /// </summary>
        public const string ImageFolderName = "CBM_Images";

        /// <summary>
        /// The category identifier
        /// </summary>
        public const string CategoryId = "CategoryId";

        /// <summary>
        /// The unplanned work order token
        /// </summary>
        public const string UnplannedWorkOrderToken = "UnplannedWorkOrderToken";

        /// <summary>
        /// The minimum order line selction types
        /// </summary>
        public const string MinimumOrderLineSelctionTypes = "MinimumOrderLineSelctionTypes";

        /// <summary>
        /// The add recommended order lines
        /// </summary>
        public const string AddRecommendedOrderLines = "AddRecommendedOrderLines";

        /// <summary>
        /// The service details group header
        /// </summary>
        public const string ServiceDetails = "Service Details";

        /// <summary>
        /// The expected service details group header
        /// </summary>
        public const string ExpectedServiceDetails = "Expected Service Details";

        /// <summary>
        /// The order details
        /// </summary>
        public const string OrderDetails = "Order Details";

        /// <summary>
        /// The expected delivery details
        /// </summary>
        public const string ExpectedDeliveryDetails = "Expected Delivery Details";

        /// <summary>
        /// The selected component for services
        /// </summary>
        public const string SelectedComponentForServices = "Selected Component For Services";

        /// <summary>
        /// The create requisition
        /// </summary>
        public const string CreateRequisition = "Create Requisition";

        /// <summary>
        /// The add to purchase basket
        /// </summary>
        public const string AddToPurchaseBasket = "Add To Purchase Basket";

        /// <summary>
        /// The purchase basket
        /// </summary>
        public const string PurchaseBasket = "Purchase Basket";

        /// <summary>
        /// The validate in catalogue
        /// </summary>
        public const string ValidateInCatalogue = "Validate In Catalogue";

        /// <summary>
        /// The import from catalogue
        /// </summary>
        public const string ImportFromCatalogue = "Import From Catalogue";

        /// <summary>
        /// The validate in catalog geometry
        /// </summary>
        public const string ValidateInCatalogGeometry = "ValidateInCatalogGeometry";

        /// <summary>
        /// The import from catalog geometry
        /// </summary>
        public const string ImportFromCatalogGeometry = "ImportFromCatalogGeometry";

        /// <summary>
        /// The plus geometry
        /// </summary>
        public const string PlusGeometry = "PlusGeometry";

        /// <summary>
        /// The requisition geometry
        /// </summary>
        public const string RequisitionGeometry = "RequisitionGeometry";

        /// <summary>
        /// The purchase basket geometry
        /// </summary>
        public const string PurchaseBasketGeometry = "PurchaseBasketGeometry";

        /// <summary>
        /// The retrieve geometry
        /// </summary>
        public const string RetrieveGeometry = "RetrieveGeometry";

        /// <summary>
        /// The view
        /// </summary>
        public const string View = "View";

        /// <summary>
        /// The view geometry
        /// </summary>
        public const string ViewGeometry = "ViewGeometry";

        /// <summary>
        /// The edit
        /// </summary>
        public const string Edit = "Edit";

        /// <summary>
        /// The edit geometry
        /// </summary>
        public const string EditGeometry = "EditGeometry";

        /// <summary>
        /// The authorise
        /// </summary>
        public const string Authorise = "Authorise";

        /// <summary>
        /// The authorise order token
        /// </summary>
        public const string AuthoriseOrderToken = "AuthoriseOrderToken";

        /// <summary>
        /// The authorised geometry
        /// </summary>
        public const string AuthorisedGeometry = "AuthorisedGeometry";

        /// <summary>
        /// The close order
        /// </summary>
        public const string CloseOrder = "Close PD Order";

        /// <summary>
        /// The complete work order geometry
        /// </summary>
        public const string CompleteWorkOrderGeometry = "CompleteWorkOrderGeometry";

        /// <summary>
        /// The copy order
        /// </summary>
        public const string CopyOrder = "Copy Order";

        /// <summary>
        /// The copy geometry
        /// </summary>
        public const string CopyGeometry = "CopyGeometry";

        /// <summary>
        /// The locate order
        /// </summary>
        public const string LocateOrder = "Locate Order";

        /// <summary>
        /// The location geometry
        /// </summary>
        public const string LocationGeometry = "LocateOrderGeometry";

        /// <summary>
        /// The cancel order
        /// </summary>
        public const string CancelOrder = "Cancel Order";

        /// <summary>
        /// The close geometry
        /// </summary>
        public const string CloseGeometry = "CloseGeometry";

        /// <summary>
        /// The delete geometry
        /// </summary>
        public const string DeleteGeometry = "DeleteGeometry";

        /// <summary>
        /// The add notes
        /// </summary>
        public const string AddNotes = "AddNotes";

        /// <summary>
        /// The new requisition
        /// </summary>
        public const string NewRequisition = "New Requisition";

        /// <summary>
        /// The receipt of order
        /// </summary>
        public const string ReceiptOfOrder = "Receipt Of Order";

        /// <summary>
        /// The POS identifier
        /// </summary>
        public const string POS_ID = "@sPOS_ID";

        /// <summary>
        /// The order lines
        /// </summary>
        public const string OrderLines = "Order Lines";

        /// <summary>
        /// The edit requisition
        /// </summary>
        public const string EditRequisition = "Edit Requisition";

        /// <summary>
        /// The update opacity
        /// </summary>
        public const string UpdateOpacity = "UpdateOpacity";

        /// <summary>
        /// The eventspanel
        /// </summary>
        public const string EventsPanel = "EventsPanel";

        /// <summary>
        /// The vessel master
        /// </summary>
        public const string VesselMaster = "Vessel Master";

        /// <summary>
        /// The present
        /// </summary>
        public const string Present = "Present";

        /// <summary>
        /// The previous
        /// </summary>
        public const string Previous = "Previous";

        /// <summary>
        /// The previous readings for
        /// </summary>
        public const string PreviousReadingsFor = "Previous readings for";

        /// <summary>
        /// The most recent
        /// </summary>
        public const string MostRecent = "Most Recent";

        /// <summary>
        /// The vessel guidelines
        /// </summary>
        public const string VesselGuidelines = "VesselGuidelines";

        /// <summary>
        /// The freight company
        /// </summary>
        public const string FreightCompany = "Freight Company";

        /// <summary>
        /// The filter string for uploading thermographic images
        /// </summary>
        public const string ThermographicImagesUploadFilter = "png files (.png)|*.png";

        /// <summary>
        /// The rotation selected item
        /// </summary>
        public const string RotationSelectedItem = "RotationSelectedItem";

        /// <summary>
        /// The new rotation
        /// </summary>
        public const string NewRotation = "NewRotation";

        /// <summary>
        /// The edit report work done title
        /// </summary>
        public const string EditReportWorkDoneTitle = "Edit Issue Details";

        /// <summary>
        /// The view wo detail
        /// </summary>
        public const string ViewWODetail = "View WO Detail";

        /// <summary>
        /// The report work done
        /// </summary>
        public const string ReportWorkDone = "Report Work Done";

        /// <summary>
        /// The complete wo
        /// </summary>
        public const string CompleteWO = "Complete WO";

        /// <summary>
        /// The close wo
        /// </summary>
        public const string CloseWO = "Close WO";

        /// <summary>
        /// The reopen wo
        /// </summary>
        public const string ReopenWO = "Re-open WO";

        /// <summary>
        /// The reject rwd
        /// </summary>
        public const string RejectRWD = "Reject RWD";

        /// <summary>
        /// The reschedule wo
        /// </summary>
        public const string RescheduleWO = "Reschedule WO";

        /// <summary>
        /// The report performance range wo
        /// </summary>
        public const string ReportPerformanceRangeWO = "Report Performance (Range WO)";

        /// <summary>
        /// The reschedule wo token
        /// </summary>
        public const string RescheduleWOToken = "RescheduleWOToken";

        /// <summary>
        /// The reschedule running hours token
        /// </summary>
        public const string RescheduleRunningHoursToken = "RescheduleRunningHoursToken";

        /// <summary>
        /// The approve reschedule wo
        /// </summary>
        public const string ApproveRescheduleWO = "Process Reschedule WO";

        /// <summary>
        /// The process reported performance range wo
        /// </summary>
        public const string ProcessReportedPerformanceRangeWO = "Process Performance (Range WO)";

        /// <summary>
        /// The movetodrydock
        /// </summary>
        public const string MovetoDrydock = "Move to Drydock";

        /// <summary>
        /// The move part geometry
        /// </summary>
        public const string MovePartGeometry = "MovePartGeometry";

        /// <summary>
        /// The movetolayup
        /// </summary>
        public const string MovetoLayup = "Move to Layup";

        /// <summary>
        ///  The review work order
        /// </summary>
        public const string ReviewWorkOrder = "Review Work Order";

        /// <summary>
        ///  The min re order level
        /// </summary>
        public const string MinReorderLevel = "Min Reorder Level";

        /// <summary>
        ///  The max re order level
        /// </summary>
        public const string MaxReorderLevel = "Max Reorder Level";

        /// <summary>
        ///  The last purschase cost
        /// </summary>
        public const string LastPurschaseCost = "Last Purchase Cost ({0})";

        /// <summary>
        ///  The estimated cost
        /// </summary>
        public const string EstimatedCost = "Estimated Cost ({0})";

        /// <summary>
        ///  The view history
        /// </summary>
        public const string ViewHistory = "View History";

        /// <summary>
        ///  The remove
        /// </summary>
        public const string Remove = "Remove";

        /// <summary>
        ///  The remove geometry
        /// </summary>
        public const string RemoveGeometry = "RemoveGeometry";

        /// <summary>
        ///  The specifics
        /// </summary>
        public const string Specifics = "Specifics";

        /// <summary>
        ///  The plate sheet number
        /// </summary>
        public const string PlateSheetNumber = "Plate/Sheet No.";

        /// <summary>
        ///  The drawing position
        /// </summary>
        public const string DrawingPosition = "Drawing Position";

        /// <summary>
        ///  The add to working order line
        /// </summary>
        public const string AddToWorkingOrderLine = "AddToWorkingOrderLine";

        /// <summary>
        ///  The add new part
        /// </summary>
        public const string AddNewPart = "Add New Part";

        /// <summary>
        ///  The add orderline from validate spare view
        /// </summary>
        public const string AddOrderlineFromValidateSpareView = "AddOrderlineFromValidateSpareView";

        /// <summary>
        ///  The good threshold
        /// </summary>
        public const string GoodThreshold = "Good";

        /// <summary>
        ///  The satisfactory threshold
        /// </summary>
        public const string SatisfactoryThreshold = "Satisfactory";

        /// <summary>
        ///  The unsatisfactory threshold
        /// </summary>
        public const string UnsatisfactoryThreshold = "Unsatisfactory";

        /// <summary>
        ///  The unacceptable threshold
        /// </summary>
        public const string UnacceptableThreshold = "Unacceptable";

        /// <summary>
        ///  The add edit spare
        /// </summary>
        public const string AddEditSpare = "AddEditSpare";

        /// <summary>
        ///  The spare validated token
        /// </summary>
        public const string SpareValidatedToken = "SpareValidatedToken";

        /// <summary>
        ///  The spare part edited token
        /// </summary>
        public const string SparePartEditedToken = "SparePartEditedToken";

        /// <summary>
        ///  The packing quality
        /// </summary>
        public const string PackingQuality = "Packing quality";

        /// <summary>
        ///  The is recommended order line open
        /// </summary>
        public const string IsRecommendedOrderLineOpen = "Is Recommended Order Line Open";

        /// <summary>
        ///  The refresh missing details token
        /// </summary>
        public const string RefreshMissingDetailsToken = "RefreshMissingDetailsToken";

        /// <summary>
        ///  The accessory work notes
        /// </summary>
        public const string AccessoryWorkNotes = "\n\nAccessory Work for {0}\n";

        /// <summary>
        ///  The accessory work attribute definition
        /// </summary>
        public const string AccessoryWorkAttributeDef = "AccessoryWork";

        /// <summary>
        ///  The accessory work notes format
        /// </summary>
        public const string AccessoryWorkNotesFormat = "- {0}\n";

        /// <summary>
        ///  The navigate to wizard step
        /// </summary>
        public const string NavigateToWizardStep = "NavigateToWizardStep";

        /// <summary>
        ///  The change responsibility
        /// </summary>
        public const string ChangeResponsibility = "Change Responsibility";

        /// <summary>
        /// The planned for
        /// </summary>
        public const string PlannedFor = "Planned For";

        /// <summary>
        /// The postponement
        /// </summary>
        public const string Postponement = "Postponement";

        /// <summary>
        ///  The delete
        /// </summary>
        public const string DeleteWorkOrder = "Delete";

        /// <summary>
        ///  The allocate spares
        /// </summary>
        public const string AllocateSpares = "Allocate Spares";

        /// <summary>
        ///  The print wo detail
        /// </summary>
        public const string PrintWorkOrderDetail = "Print WO Detail";

        /// <summary>
        ///  The header cell style without borders
        /// </summary>
        public const string HeaderCellStyleWithoutBorders = "HeaderCellStyleWithoutBorders";

        /// <summary>
        ///  The grid view required header cell style without borders
        /// </summary>
        public const string GridViewRequiredHeaderCellStyleWithoutBorders = "GridViewRequiredHeaderCellStyleWithoutBorders";

        /// <summary>
        ///  The month string
        /// </summary>
        public const string MonthString = "MMM";

        /// <summary>
        ///  The reported in last n days
        /// </summary>
        public const int ReportedInLastNDays = 14;

        /// <summary>
        ///  The maximum days
        /// </summary>
        public const int MaxDays = 30;

        /// <summary>
        ///  The work order reported in last14days
        /// </summary>
        public const string WorkOrderReportedInLast14days = "Work Order Reported in Last 14 days ";

        /// <summary>
        /// The add command label
        /// </summary>
        public const string Add = "Add";

        /// <summary>
        /// The retrieve command label
        /// </summary>
        public const string Retrieve = "Retrieve";

        /// <summary>
        /// The retrieve component data title
        /// </summary>
        public const string RetrieveComponent = "Retrieve Component";

        /// <summary>
        /// Quantity Required default value (1)
        /// </summary>
        public const int QuantityRequiredOne = 1;

        /// <summary>
        ///  The refresh title
        /// </summary>
        public const string RefreshTitle = "Refresh";

        /// <summary>
        ///  The fix equipment code count
        /// </summary>
        public const string FixEquipmentCodeCount = "Fix Equipment Code & Count";

        /// <summary>
        ///  The pending components
        /// </summary>
        public const string PendingComponents = "Pending Components";

        /// <summary>
        ///  The pending jobs
        /// </summary>
        public const string PendingJobs = "Pending Requests";

        /// <summary>
        ///  The survey schedule
        /// </summary>
        public const string SurveySchedule = "Survey Schedule";

        /// <summary>
        ///  The go to control of work
        /// </summary>
        public const string GoToControlOfWork = "Go To Control Of Work";

        /// <summary>
        ///  The refresh geometry
        /// </summary>
        public const string RefreshGeometry = "RefreshGeometry";

        /// <summary>
        /// The regenerate request geomtery
        /// </summary>
        public const string RegenerateRequestGeomtery = "RegenerateRequestGeomtery";

        /// <summary>
        ///  The work basket geometry
        /// </summary>
        public const string WorkBasketGeometry = "WorkBasketGeometry";

        /// <summary>
        ///  The all pending reviews geometry
        /// </summary>
        public const string AllPendingReviewsGeometry = "AllPendingReviewsGeometry";

        /// <summary>
        ///  The authorisation pending geometry
        /// </summary>
        public const string AuthorisationPendingGeometry = "AuthorisationPendingGeometry";

        /// <summary>
        ///  The search component
        /// </summary>
        public const string SearchComponent = "Search Component";

        /// <summary>
        ///  The search consumable component
        /// </summary>
        public const string SearchConsumableComponent = "Search Consumable Component";

        /// <summary>
        ///  The check interval types
        /// </summary>
        public const string CheckIntervalTypes = "CheckIntervalTypes";

        /// <summary>
        ///  The add defect work order token
        /// </summary>
        public const string AddDefectWorkOrderToken = "AddDefectWorkOrderToken";

        /// <summary>
        ///  The add ship work order token
        /// </summary>
        public const string AddShipWorkOrderToken = "AddShipWorkOrderToken";

        /// <summary>
        ///  The edit ships work order title
        /// </summary>
        public const string EditShipsWorkOrderTitle = "Edit Ships Work Order";

        /// <summary>
        ///  The component details file name
        /// </summary>
        public const string ComponentDetailsFileName = "Component_{0} {1}-{2}-{3}";

        /// <summary>
        ///  The inventory update by location file name
        /// </summary>
        public const string InventoryUpdateByLocationFileName = "Inventory Update by Location_{0} {1}-{2}-{3}";

        /// <summary>
        ///  The inventory update by component file name
        /// </summary>
        public const string InventoryUpdateByComponentFileName = "Inventory Update by Component_{0} {1}-{2}-{3}";

        /// <summary>
        ///  The spare list file name
        /// </summary>
        public const string SpareListFileName = "SpareList_{0} {1}-{2}-{3}";

        /// <summary>
        ///  The point to pixel convertor value
        /// </summary>
        public const double PointToPixelConvertorValue = 0.75;

        /// <summary>
        ///  The excel file format
        /// </summary>
        public const string ExcelFileFormat = "{0} Excel Files|*{1}";

        /// <summary>
        ///  The export file name
        /// </summary>
        public const string ExportFileName = "Vessel_RoundJobs_ScheduleTasks_{0} {1}-{2}-{3}";

        /// <summary>
        /// The refresh work order token
        /// </summary>
        public const string WorkOrderRefreshToken = "WorkOrderRefreshToken";

        /// <summary>
        ///  The component list file name
        /// </summary>
        public const string ComponentListFileName = "Component Listing_{0} {1}-{2}-{3}";

        /// <summary>
        ///  The bulk import file name
        /// </summary>
        public const string BulkImportFileName = "Spare Bulk Import_{0} {1}-{2}-{3}-{4}";

        /// <summary>
        ///  The jobs import file name
        /// </summary>
        public const string JobsImportFileName = "Jobs Bulk Import_{0} {1}-{2}-{3}-{4}";

        /// <summary>
        /// Edit Jobs Details.
        /// </summary>
        /// <value>Edit Jobs Details.</value>
        public static string EditJobDetailsTitle = "Edit Job Details";

        /// <summary>
        /// View Jobs Details.
        /// </summary>
        /// <value>View Job Details.</value>
        public static string ViewJobDetailsTitle = "View Job Details";

        /// <summary>
        /// The view plan control of work title
        /// </summary>
        public static string ViewPlanCOW = "View Plan Control Of Work";

        /// <summary>
        /// The edit plan control of work title
        /// </summary>
        public static string EditPlanCOW = "Edit Plan Control of Work";

        /// <summary>
        /// The vessel order detail
        /// </summary>
        public const string VesselOrderDetail = "VesselOrderDetail";

        /// <summary>
        /// The remove all components token
        /// </summary>
        public const string RemoveAllComponentsToken = "RemoveAllComponentsToken";

        /// <summary>
        /// The update all components token
        /// </summary>
        public const string UpdateAllComponentsToken = "UpdateAllComponentsToken";

        /// <summary>
        /// The on CBM changed token
        /// </summary>
        public const string OnCbmChangedToken = "OnCbmChangedToken";

        /// <summary>
        /// The is all components calendar based token
        /// </summary>
        public const string IsAllComponentsCalendarBasedToken = "IsAllComponentsCalendarBasedToken";

        /// <summary>
        /// The work order responsibility token
        /// </summary>
        public const string WOResponsibilityToken = "WorkOrderResponseibility";

        /// <summary>
        /// The copy order message for deleted component
        /// </summary>
        public const string CopyOrderMessageForDeletedComponent = "The selected order cannot be copied as the main component has been marked as deleted.\nPlease create a new order.";

        /// <summary>
        /// The copy order message for in active component
        /// </summary>
        public const string CopyOrderMessageForInActiveComponent = "The selected order cannot be copied as the main component has been marked as inactive.\nPlease create a new order.";

        /// <summary>
        /// The engineering department
        /// </summary>
        public const string EngineeringDepartment = "ENGNRG";

        /// <summary>
        /// The chief engineer identifier
        /// </summary>
        public const string ChiefEngineerId = "VSHP00000068";

        /// <summary>
        /// The show critical component
        /// </summary>
        public const string ShowCriticalComponent = "CriticalComponent";

        /// <summary>
        /// The show spare
        /// </summary>
        public const string ShowSpare = "ShowSpare";

        /// <summary>
        /// The spares added to purchase basket token
        /// </summary>
        public const string SparesAddedToPurchaseBasketToken = "SparesAddedToPurchaseBasketToken";

        /// <summary>
        /// The critical filter from PMS landing page token
        /// </summary>
        public const string CriticalFilterFromPMSLandingPageToken = "CriticalFilterFromPMSLandingPageToken";

        /// <summary>
        /// A const string, so its text is copied into every assembly that references it at compile
        /// time. Renaming the value needs those assemblies rebuilt, or publisher and subscriber
        /// will hold different tokens.
        /// </summary>
        public const string RefreshReportFormToken = "RefreshReportFormToken";

        /// <summary>
        /// The defect report work done token
        /// </summary>
        public const string DefectReportWorkDoneToken = "DefectReportWorkDoneToken";

        /// <summary>
        ///  The Jsa Mapped To Token
        /// </summary>
        public const string JSAMappedToken = "JSAMappedToken";

        /// <summary>
        /// Defect Work Order Title
        /// </summary>
        public const string DefectWorkOrder = "Defect work order";

        /// <summary>
        /// Work Order Title
        /// </summary>
        public const string WorkOrder = "Work order";

        /// <summary>
        /// The refresh pending reviews
        /// </summary>
        public const string RefreshPendingReviews = "RefreshPendingReviews";

        /// <summary>
        /// The spare default supplier identifier
        /// </summary>
        public const string SpareDefaultSupplierId = "SpareDefaultSupplierId";

        /// <summary>
        /// The service default supplier identifier
        /// </summary>
        public const string ServiceDefaultSupplierId = "ServiceDefaultSupplierId";

        /// <summary>
        /// The spare default supplier text
        /// </summary>
        public const string SpareDefaultSupplierText = "Spare Default Supplier";

        /// <summary>
        /// The service default supplier text
        /// </summary>
        public const string ServiceDefaultSupplierText = "Service Default Supplier";

        /// <summary>
        /// The default supplier selected token
        /// </summary>
        public const string DefaultSupplierSelectedToken = "DefaultSupplierSelectedToken";

        /// <summary>
        /// The attach supplier token
        /// </summary>
        public const string AttachSupplierToken = "AttachSupplierToken";
        
        /// <summary>
        ///  The selected standard identifier changed token
        /// </summary>
        public const string SelectedStandardIdChangedToken = "SelectedStandardIdChangedToken";

        /// <summary>
        /// The pending order
        /// </summary>
        public const string PendingOrder = "Pending Order";

        /// <summary>
        /// The map spare from component
        /// </summary>
        public const string MapSpareFromComponent = "MapSpareFromComponent";

        /// <summary>
        /// The refresh pending count
        /// </summary>
        public const string RefreshPendingCount = "RefreshPendingCount";

        /// <summary>
        /// The remove order line
        /// </summary>
        public const string RemoveOrderLine = "ReemoveOrderLine";

        /// <summary>
        /// The add from inventory
        /// </summary>
        public const string AddFromInventory = "Add from Inventory";

        /// <summary>
        /// The mapped to inventory
        /// </summary>
        public const string MappedToInventory = "MappedToInventory";

        /// <summary>
        /// The supplier list
        /// </summary>
        public const string SupplierList = "SupplierList";

        /// <summary>
        /// The process request token
        /// </summary>
        public const string ProcessRequestToken = "ProcessRequestToken";

        /// <summary>
        /// The reschedule work order link JSA
        /// </summary>
        public const string RescheduleWorkOrderLinkJSA = "RescheduleWorkOrderLinkJSA";

        /// <summary>
        /// The requisition
        /// </summary>
        public const string Requisition = "Requisition";

        /// <summary>
        /// The maker
        /// </summary>
        public const string Maker = "Maker";

        /// <summary>
        /// The model
        /// </summary>
        public const string Model = "Model";

        /// <summary>
        /// The position
        /// </summary>
        public const string Position = "Position";

        /// <summary>
        /// The unique identifier
        /// </summary>
        public const string UniqueId = "UniqueId";
        /// <summary>
        /// A key name, not display text. It must match exactly, case included, whatever dictionary
        /// or parameter set reads it.
        /// </summary>
        public const string WorkOrderId = "WorkOrderId";
        /// <summary>
        /// Display caption only. The count it names is not derived from this text.
        /// </summary>
        public const string LastFiveLabel = "Last 5";
        /// <summary>
        /// Display caption only. The count it names is not derived from this text.
        /// </summary>
        public const string LastTenLabel = "Last 10";
        /// <summary>
        /// Display caption for the option that shows every entry.
        /// </summary>
        public const string ViewAllLabel = "View All";
        /// <summary>
        /// Holds the same text as ViewHistory. Both are const, so each is inlined at compile time
        /// independently.
        /// </summary>
        public const string ViewHistoryTitle = "View History";
        /// <summary>
        /// A longer caption for the same history view as ViewHistoryTitle.
        /// </summary>
        public const string ViewHistoryTitleDescription = "View History of Remarks & Findings";

        /// <summary>
        /// The calendar inner message
        /// </summary>
        public const string CalendarWOPlannedForImportantMessage = "Calendar based Work Orders can be postponed for a maximum of {0} days. A Work Order can be postponed only once. \n" +
                                                                   "Afterwards, it is required to do Report Work Done or use a Reschedule WO request option.";

        /// <summary>
        /// The  counter inner message
        /// </summary>              
        public const string CounterWOPlannedForImportantMessage = "Counter based Work Orders can be postponed for a maximum of {0} days. A Work Order can be postponed only once. \n" +
                                                                  "Afterwards, it is required to do Report Work Done or use a Reschedule WO request option.";        

        /// <summary>
        /// The posponed for days message
        /// </summary>
        public const string PostponedForDaysMessage = "The Planned for option allows the due date for Work Orders to be extended for a maximum of {0} days.";

        /// <summary>
        /// The work order can be post poned once
        /// </summary>
        public const string WorkOrderCanBePostPonedOnce = "This function can be used only once. If a further extension is required, the Reschedule WO option should be used.";

        /// <summary>
        /// The work order post poned non trading
        /// </summary>
        public const string WorkOrderPostponeExtension = "In case the non trading period is extended you can postpone the same again.";

        /// <summary>
        /// Selection from work order list
        /// </summary>
        public const string WorkOrderActivationList = "Select Reactivation checkbox, if you want to do this job for the commissioning of vessel for commercial service.";

        /// <summary>
        /// the generic parameter cell template
        /// </summary>
        public const string GenericParameterCellTemplate = "GenericParameterCellTemplate";

        /// <summary>
        /// the generic parameter text cell template
        /// </summary>
        public const string GenericParameterTextCellTemplate = "GenericParameterTextCellTemplate";

        /// <summary>
        /// the generic parameter numeric cell template
        /// </summary>
        public const string GenericParameterNumericCellTemplate = "GenericParameterNumericCellTemplate";

        /// <summary>
        /// the grid view cell padding zero style
        /// </summary>
        public const string GridViewCellZeroPaddingStyle = "GridViewCellZeroPaddingStyle";

        /// <summary>
        /// the grid view called readOnly style
        /// </summary>
        public const string GridViewCellReadOnlyStyle = "GridViewCellReadOnlyStyle";

        /// <summary>
        /// The header group text
        /// </summary>
        public const string HeaderGroupText = "PARAMETER DETAILS";

        /// <summary>
        /// The header group name
        /// </summary>
        public const string HeaderGroupName = "ParameterDetails";

        /// <summary>
        /// The header group template
        /// </summary>
        public const string HeaderGroupTemplate = "ParametersGroupHeaderTemplate";

        /// <summary>
        /// Class Survey
        /// </summary>
        public const string ClassSurvey = "Class Survey";

        /// <summary>
        /// The unassigned
        /// </summary>
        public const string Unassigned = "Unassigned";

        /// <summary>
        /// The leaving management
        /// </summary>
        public const string LeavingManagement = "Leaving Management";

        /// <summary>
        /// The step title in reschedule wizard
        /// </summary>
        public const string RescheduleRequestStepTitle = "Reschedule Request";

        /// <summary>
        /// The supporting jobs step title in reschedule wizard
        /// </summary>
        public const string SupportingJobsStepTitle = "Supporting Jobs";

        /// <summary>
        /// The risk assessment step title in reschedule wizard
        /// </summary>
        public const string RiskAssessmentStepTitle = "Risk Assessment";

        /// <summary>
        /// The attachment & checklist step title in reschedule wizard
        /// </summary>
        public const string AttachmentChecklistStepTitle = "Attachment & Checklist";

        /// <summary>
        /// The summary step title in reschedule wizard
        /// </summary>
        public const string RescheduleSummaryStepTitle = "Summary";

        /// <summary>
        /// The Reschedule work order geometry
        /// </summary>
        public const string RescheduleWorkOrderGeometry = "RescheduleWorkOrderGeometry";

        /// <summary>
        /// The component initial no items label
        /// </summary>
        public const string ComponentInitialNoItemsLabelMsg = "Select system area or enter search criteria to get component list.";

        /// <summary>
        /// The empty no items content label
        /// </summary>
        public const string DefaultNoItemsLabelMsg = "No items found.";

        /// <summary>
        /// The job list title
        /// </summary>
        public const string ExcludedAssociateJobsTitle = "Reschedule Processed Jobs";

        /// <summary>
        /// The job initial no items label
        /// </summary>
        public const string JobInitialNoItemsLabelMsg = "Select system area or enter search criteria to get job list.";

        /// <summary>
        /// The header of group box used for supporting work order in approve reschedule wizard
        /// </summary>

        public const string SupportingWorkOrderGroupBoxHeaderApproveWizard = "Supporting Work Order";

        /// <summary>
        /// The header of group box used for supporting work order in reschedule wizard
        /// </summary>

        public const string SupportingWorkOrderGroupBoxHeadeRescheduleWizard = "Create supporting work order";

        /// <summary>
        /// The report title
        /// </summary>
        public const string JobListReportTitle = "Job List Report";

        /// <summary>
        /// The export to PDF and excel format value.
        /// </summary>
        public const string ExportToPdfAndExcelFormat = "ExportToPdfAndExcelFormat";

        /// <summary>
        /// The spare forecast file name
        /// </summary>
        public const string SpareForecastFileName = "SpareForecast_{0} {1}-{2}-{3}";

        /// <summary>
        /// The refresh unique identifiers
        /// </summary>
        public const string RefreshUniqueIdentifiers = "RefreshUniqueIdentifiers";

        /// <summary>
        /// The on certificates recieved changed
        /// </summary>
        public const string OnCertificatesRecievedChanged = "OnCertificatesRecievedChanged";

        /// <summary>
        /// The add to landing basket
        /// </summary>
        public const string AddToLandingBasket = "Add To Landing Basket";

        /// <summary>
        /// The landing basket
        /// </summary>
        public const string LandingBasket = "Landing Basket";

        /// <summary>
        /// The status column
        /// </summary>
        public const string StatusColumn = "Status";

        /// <summary>
        /// The responsiblity column
        /// </summary>
        public const string ResponsibilityColumn = "Responsibility";

        /// <summary>
        /// The left hours column
        /// </summary>
        public const string LeftHoursColumn = "Left Hours";

        /// <summary>
        /// The navigate order line tab
        /// </summary>
        public const string NavigateOrderLineTab = "NavigateOrderLineTab";

        /// <summary>
        /// The vessel pending request header
        /// </summary>
        public const string VesselPendingRequestHeader = "Vessel Pending Request";

        /// <summary>
        /// The awaiting office approvals header
        /// </summary>
        public const string AwaitingOfficeApprovalsHeader = "Awaiting Office Approvals";
        /// <summary>
        /// A key name, not display text. It must match the reader's key exactly.
        /// </summary>
        public const string PwoId = "PwoId";

        /// <summary>
        /// The refresh child component fuel type token
        /// </summary>
        public const string RefreshChildComponentFuelTypesToken = "Refresh Child Component Fuel Types Token";

        /// <summary>
        /// The show critical wo
        /// </summary>
        public const string ShowCriticalWO = "ShowCriticalWO";

        /// <summary>
        /// The refresh counter tab fuel type readings token
        /// </summary>
        public const string RefreshCounterTabFuelTypeReadingsToken = "Refresh Counter Tab Fuel Type Readings Token";

        /// <summary>
        /// The reset history title
        /// </summary>
        public const string RejectedRWDTitle = "Reset WO History";

        /// <summary>
        /// The reset geometry
        /// </summary>
        public const string RejectedRWDGeometry = "RejectedRWDGeometry";

        /// <summary>
        /// The approve reschedule wizard step report performance step title
        /// </summary>
        public const string ReportPerformanceStepTitle = "Details";

        /// <summary>
        /// A resource key for an icon geometry. It must equal a resource key defined in the
        /// application's resources, or the lookup finds nothing.
        /// </summary>
        public const string PlannedForGeometry = "PlannedForGeometry";

        /// <summary>
        /// A resource key for an icon geometry. It must equal a resource key defined in the
        /// application's resources.
        /// </summary>
        public const string CalendarGeometry = "CalendarGeometry";

        /// <summary>
        /// The criticality
        /// </summary>
        public const string Criticality = "Criticality";

        /// <summary>
        /// The critical
        /// </summary>
        public const string Critical = "Critical";

        /// <summary>
        /// The row color less than is configured MIN or less than LLS
        /// </summary>
        public const string ROBLessThanMin = "ROBLessThanMin";

        /// <summary>
        /// View Adhoc Job Title
        /// </summary>
        public const string ViewAdhocJob = "View Adhoc Job";

        /// <summary>
        /// Copy Adhoc Job Title
        /// </summary>
        public const string CopyAdhocJob = "Copy Adhoc Job";

        /// <summary>
        /// Edit Adhoc Job Title
        /// </summary>
        public const string EditAdhocJob = "Edit Adhoc Job";

        /// <summary>
        /// Add Adhoc Job Title
        /// </summary>
        public const string AddAdhocJob = "Add Adhoc Job";

        /// <summary>
        /// The task details tab title
        /// </summary>
        public const string TaskDetailsTabTitle = "TASK DETAILS";

        /// <summary>
        /// Adhoc Jobs
        /// </summary>
        public const string AdhocJob = "Adhoc Job";

        /// <summary>
        /// The checklist tab title
        /// </summary>
        public const string ChecklistTabTitle = "CHECKLIST";

        /// <summary>
        /// The tasks breakdown tab title
        /// </summary>
        public const string TasksBreakdownTabTitle = "TASKS BREAKDOWN";

        /// <summary>
        /// The crew list tab title
        /// </summary>
        public const string CrewListTabTitle = "CREW/THIRD PARTY LIST";

        /// <summary>
        /// The links tab title
        /// </summary>
        public const string LinksTabTitle = "Links";

        /// <summary>
        /// The toolbox talk tab title
        /// </summary>
        public const string ToolboxTalkTabTitle = "TOOLBOX TALK";

        /// <summary>
        /// Unlike the const entries, this value is computed at run time, when the class is first
        /// used. Static field initializers run in source order during type initialization. If
        /// EnumsHelper.GetKeyValue throws here, every member of Constant fails with a
        /// TypeInitializationException, not just this field.
        /// </summary>
        public static string CompletedStatusId = EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed);

        /// <summary>
        /// Read from the WorkPlanningStatus enumeration, not typed as a literal, so it follows
        /// whatever key that enum member maps to. It is a plain static field, so any code can
        /// reassign it at run time.
        /// </summary>
        public static string PlannedStatusId = EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned);

        /// <summary>
        /// Same rule as the two status ids above: it is computed once during type initialization
        /// and stays writable afterwards.
        /// </summary>
        public static string ToolboxTalkStatusId = EnumsHelper.GetKeyValue(WorkPlanningStatus.ToolboxTalkPending);

        /// <summary>
        /// The tile height
        /// </summary>
        public const int TileHeight = 176;

        /// <summary>
        /// The tile height increament value
        /// </summary>
        public const int TileHeightIncreamentValue = 20;

        /// <summary>
        /// Acknowledge Crew Details title
        /// </summary>
        public const string AcknowledgeTitle = "Acknowledge Crew Details";

        /// <summary>
        /// Show Kanban View title
        /// </summary>
        public const string ShowKanbanView = "Show Kanban View";

        /// <summary>
        /// Show Grid View title
        /// </summary>
        public const string ShowGridView = "Show Grid View";

        /// <summary>
        /// The remove supplier token
        /// </summary>
        public const string RemoveSupplierToken = "RemoveSupplierToken";

        /// <summary>
        /// The Links Title
        /// </summary>
        public const string Links = "LINKS";

        /// <summary>
        /// The component model
        /// </summary>
        public const string ComponentModel = "Component Model";

        /// <summary>
        /// Map Authorities Title
        /// </summary>
        public const string MapAuthoritiesTitle = "Assign Authorities";

        /// <summary>
        /// The Map Geometry
        /// </summary>
        public const string MapGeometry = "MapGeometry";

        /// <summary>
        /// Display text. Any comparison against it is exact and case-sensitive.
        /// </summary>
        public const string AwaitingGroupTechnicalApproval = "Awaiting Group Technical Approval";

        /// <summary>
        /// The Fluid Analysis History tag
        /// </summary>
        public const string FluidAnalysisHistory = "FluidAnalysisHistory";

        /// <summary>
        /// The add e permit title
        /// </summary>
        public const string AddEPermitTitle = "Create E-Permit";

        /// <summary>
        /// The add e permit detail title
        /// </summary>
        public const string AddEPermitDetailTitle = "Fill {0} Permit Details";

        /// <summary>
        /// The edit e permit detail title
        /// </summary>
        public const string EditEPermitDetailTitle = "Edit {0} E-Permit Details";

        /// <summary>
        /// The get permit types failed
        /// </summary>
        public const string GetEPermitTypesFailed = "Cannot Fetch EPermit types";

        /// <summary>
        /// The start cow
        /// </summary>
        public const string StartAdhocJob = " Start";

        /// <summary>
        /// The complete cow
        /// </summary>
        public const string CompleteAdhocJob = "Complete";

        /// <summary>
        /// The stop cow
        /// </summary>
        public const string StopWork = "Stop Work";

        /// <summary>
        /// The cancel cow
        /// </summary>
        public const string Cancel = "Cancel COW";

        /// <summary>
        /// The submit for approval
        /// </summary>
        public const string SubmitForApproval = "Submit for Approval";

        /// <summary>
        /// The refresh vessel e permit
        /// </summary>
        public const string RefreshVesselEPermit = "RefreshVesselEPermit";

        /// <summary>
        /// low hse risk
        /// </summary>
        public const string LowHseRisk = "1. Low Risk";

        /// <summary>
        /// low medium hse risk
        /// </summary>
        public const string LowToMediumHseRisk = "2. Low to Medium";

        /// <summary>
        /// medium hse risk
        /// </summary>
        public const string MediumHseRisk = "3. Medium Risk";

        /// <summary>
        /// medium high hse risk
        /// </summary>
        public const string MediumToHighHseRisk = "4. Medium to High";

        /// <summary>
        /// high hse risk
        /// </summary>
        public const string HighHseRisk = "5. High Risk";

        /// <summary>
        /// The form data to object
        /// </summary>
        public const string formDataToObject = "formDataToObject(document.getElementById('profile'))";

        /// <summary>
        /// The remove old spare quantiy
        /// </summary>
        public const string RemoveOldSpareQuantiy = "RemoveOldSpareQuantiy";


        /// <summary>
        /// A key name, not display text.
        /// </summary>
        public const string SelectedService = "SelectedService";
        /// <summary>
        /// Display caption.
        /// </summary>
        public const string MapComponent = "Map Component";
        /// <summary>
        /// Display caption. The text differs from the field name, so look it up by the field name.
        /// </summary>
        public const string PartsSearch = "Global Parts Search";
        /// <summary>
        /// A resource key for an icon geometry.
        /// </summary>
        public const string SearchGeometry = "SearchGeometry";
        /// <summary>
        /// A key name, not display text.
        /// </summary>
        public const string AddThirdPartyDetails = "AddThirdPartyDetails";
        /// <summary>
        /// A short caption. Its text is also a common word, so a search by text will find unrelated
        /// matches.
        /// </summary>
        public const string Alert = "Alert";
        /// <summary>
        /// Display caption for the image view.
        /// </summary>
        public const string ComponentImageTitle = "Component Image";

        /// <summary>
        /// The refresh token to refresh the component detail image
        /// </summary>
        public const string RefreshComponentImageDetail = "RefreshComponentImageDetail";

        /// <summary>
        /// Component item detail
        /// </summary>
        public const string ComponentItemsDetail = "ComponentItemsDetail";

        /// <summary>
        /// The refresh work planning list
        /// </summary>
        public const string RefreshWorkPlanningList = "RefreshWorkPlanningList";

        /// <summary>
        /// The MAP E-Permit title
        /// </summary>        
        public const string MapEPermitTitle = "Map E-Permit Template";

        /// <summary>
        /// The all e permit constant
        /// </summary>
        public const string AllEPermitConstant = "All E-Permits";

        /// <summary>
        /// The no versions mapped to permit message
        /// </summary>
        public const string NoVersionsMappedToPermitMessage = "There are no Version mapped to the Selected E-permit.";

        /// <summary>
        /// The mod identifier status updated
        /// </summary>
        public const string ModIdStatusUpdated = "ModIdStatusUpdated";

        /// <summary>
        /// The review request
        /// </summary>
        public const string ReviewRequest = "Review Request";

        /// <summary>
        /// The attachment section header
        /// </summary>
        public const string AttachmentSectionHeader = "Attachments";

        /// <summary>
        /// The refresh work planning history list
        /// </summary>
        public const string RefreshWorkPlanningHistoryList = "RefreshWorkPlanningHistoryList";
        /// <summary>
        /// A const messaging token, inlined into referencing assemblies at compile time. Publisher
        /// and subscriber must be built against the same text.
        /// </summary>
        public const string ReportEformSaveToken = "ReportEformSaveToken";

        /// <summary>
        /// The edit unsave spare serial number token
        /// </summary>
        public const string EditUnsaveSpareSerialNumberToken = "EditUnsaveSpareSerialNumberToken";

        /// <summary>
        /// The add job
        /// </summary>
        public const string AddJob = "Add Job";

        /// <summary>
        /// The refresh LubeOil Consumption Dashboard Messenger token
        /// </summary>
        public const string RefreshLubeOilConsumptionDashboardMessengerToken = "RefreshLubeOilConsumptionDashboardMessengerToken";

        /// <summary>
        /// The default defect form name, used where the global settings name none.
        /// </summary>
        public static string Tec01 = "Technical Defect";
    }
}

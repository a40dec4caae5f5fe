#pragma warning disable 1591

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.ClientSetup {
    
    
    /// <summary>
    /// ClientSetupDetailsTabView
    /// </summary>
    public class ClientSetupDetailsTabView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 169, 649, 1591

        #line 66 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.Grid GridMain;

        #line default
        #line hidden


        #line 70 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VToolbar ToolbarMain;

        #line default
        #line hidden


        #line 76 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonEdit;

        #line default
        #line hidden


        #line 83 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.ScrollViewer ScrollViewerClientDetails;

        #line default
        #line hidden


        #line 85 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.Grid GridClientDetails;

        #line default
        #line hidden


        #line 87 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxBasicInformation;

        #line default
        #line hidden


        #line 88 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.Grid GridBasicInformation;

        #line default
        #line hidden


        #line 90 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockBasicInformationHeader;

        #line default
        #line hidden


        #line 91 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxEnableDirectCrewEmployment;

        #line default
        #line hidden


        #line 97 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelBasicInformation;

        #line default
        #line hidden


        #line 102 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlClientName;

        #line default
        #line hidden


        #line 105 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxClientName;

        #line default
        #line hidden


        #line 111 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlStartDate;

        #line default
        #line hidden


        #line 114 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxStartDate;

        #line default
        #line hidden


        #line 117 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlEndDate;

        #line default
        #line hidden


        #line 120 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxEndDate;

        #line default
        #line hidden


        #line 123 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlType;

        #line default
        #line hidden


        #line 126 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxVesselType;

        #line default
        #line hidden


        #line 129 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPayrollActive;

        #line default
        #line hidden


        #line 132 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckboxPayrollactive;

        #line default
        #line hidden


        #line 138 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxConfiguration;

        #line default
        #line hidden


        #line 139 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelConfiguration;

        #line default
        #line hidden


        #line 144 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlActivityscheduleTemplate;

        #line default
        #line hidden


        #line 160 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxActivityScheduleTemplate;

        #line default
        #line hidden


        #line 165 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VCallOut CallOutActivitySchedule;

        #line default
        #line hidden


        #line 168 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockActivityListHeader;

        #line default
        #line hidden


        #line 169 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewActivityList;

        #line default
        #line hidden


        #line 215 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnTemplateType;

        #line default
        #line hidden


        #line 218 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCount;

        #line default
        #line hidden


        #line 261 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Shapes.Path PathInformationGeometrySparePart;

        #line default
        #line hidden


        #line 266 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPortageTemplate;

        #line default
        #line hidden


        #line 272 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxPortageTemplate;

        #line default
        #line hidden


        #line 275 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCurrency;

        #line default
        #line hidden


        #line 278 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxCurrency;

        #line default
        #line hidden


        #line 283 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPeriodClosure;

        #line default
        #line hidden


        #line 286 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxPeriodClosure;

        #line default
        #line hidden


        #line 291 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPaySlipFormat;

        #line default
        #line hidden


        #line 294 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxPaySlipFormat;

        #line default
        #line hidden


        #line 299 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAllotmentFileOption;

        #line default
        #line hidden


        #line 302 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxAllotmentFileOption;

        #line default
        #line hidden


        #line 307 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMaxDays;

        #line default
        #line hidden


        #line 316 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxMaxTravelDays;

        #line default
        #line hidden


        #line 318 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlTravelPay;

        #line default
        #line hidden


        #line 323 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxTravelPay;

        #line default
        #line hidden


        #line 326 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlContractDaysDifference;

        #line default
        #line hidden


        #line 329 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxContractDaysDifference;

        #line default
        #line hidden


        #line 331 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMaxOverTimeHours;

        #line default
        #line hidden


        #line 336 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxMaxOverTimeHours;

        #line default
        #line hidden


        #line 338 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSendMailToMaster;

        #line default
        #line hidden


        #line 345 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxSendMailToMaster;

        #line default
        #line hidden


        #line 347 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSendMailToVesselMaster;

        #line default
        #line hidden


        #line 354 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxSendMailToVesselMaster;

        #line default
        #line hidden


        #line 356 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPaymentExcluded;

        #line default
        #line hidden


        #line 363 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxPaymentExcluded;

        #line default
        #line hidden


        #line 365 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAllowPreProcessEstimations;

        #line default
        #line hidden


        #line 372 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxAllowPreProcessEstimations;

        #line default
        #line hidden


        #line 374 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlExcludeTravelDays;

        #line default
        #line hidden


        #line 381 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxExcludedTravelDays;

        #line default
        #line hidden


        #line 383 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCheckPreviousMonthPosted;

        #line default
        #line hidden


        #line 390 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxCheckPreviousMonthPosted;

        #line default
        #line hidden


        #line 392 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlImportExpenses;

        #line default
        #line hidden


        #line 399 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxImportExpenses;

        #line default
        #line hidden


        #line 401 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlLeisure;

        #line default
        #line hidden


        #line 408 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckLeisure;

        #line default
        #line hidden


        #line 410 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCanSplitPortageByCategory;

        #line default
        #line hidden


        #line 417 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxCanSplitPortageByCategory;

        #line default
        #line hidden


        #line 419 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlLockContractDates;

        #line default
        #line hidden


        #line 426 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckboxLockContractDates;

        #line default
        #line hidden


        #line 428 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMultiVessel;

        #line default
        #line hidden


        #line 435 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxMultiVessel;

        #line default
        #line hidden


        #line 437 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlEnableSeniorityRate;

        #line default
        #line hidden


        #line 444 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxEnableSeniorityRate;

        #line default
        #line hidden


        #line 446 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlImportOTHoursTA;

        #line default
        #line hidden


        #line 453 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxImportOTHoursTA;

        #line default
        #line hidden


        #line 455 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlRestrictOverdueContracts;

        #line default
        #line hidden


        #line 462 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxRestrictOverdueContracts;

        #line default
        #line hidden


        #line 464 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlApplyCertificatePayments;

        #line default
        #line hidden


        #line 471 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxApplyCertificatePayments;

        #line default
        #line hidden


        #line 478 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxZennozaConfiguration;

        #line default
        #line hidden


        #line 479 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAdmocTemplateConfig;

        #line default
        #line hidden


        #line 482 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonTimeSheet;

        #line default
        #line hidden


        #line 483 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonEarningDeduction;

        #line default
        #line hidden


        #line 484 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockDueDate;

        #line default
        #line hidden


        #line 487 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSendDueDay;

        #line default
        #line hidden


        #line 489 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox NumericSendDueDay;

        #line default
        #line hidden


        #line 491 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlReceiveDueDay;

        #line default
        #line hidden


        #line 493 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox NumericReceiveDueDay;

        #line default
        #line hidden


        #line 495 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlApproveDueDay;

        #line default
        #line hidden


        #line 497 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox NumericApproveDueDay;

        #line default
        #line hidden


        #line 501 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelAllowPartDays;

        #line default
        #line hidden


        #line 507 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxAllowPartDays;

        #line default
        #line hidden


        #line 512 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxPermitAdjustments;

        #line default
        #line hidden


        #line 518 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockPermitList;

        #line default
        #line hidden


        #line 520 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VCallOut VCallOutPermitList;

        #line default
        #line hidden


        #line 521 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBlock TextblockInfoPermit;

        #line default
        #line hidden


        #line 535 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Shapes.Path PathAllowMultiple;

        #line default
        #line hidden


        #line 542 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelPermitAdjustments;

        #line default
        #line hidden


        #line 543 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewPermitAdjustments;

        #line default
        #line hidden


        #line 558 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnPayItem;

        #line default
        #line hidden


        #line 561 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnPayscaleType;

        #line default
        #line hidden


        #line 564 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnApprovalRequired;

        #line default
        #line hidden


        #line 567 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnOnBoardAllowed;

        #line default
        #line hidden


        #line 635 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxOnboardConfiguration;

        #line default
        #line hidden


        #line 636 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelOnboardConfiguration;

        #line default
        #line hidden


        #line 639 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCrewSubmission;

        #line default
        #line hidden


        #line 641 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxHOBDayOfMonth;

        #line default
        #line hidden


        #line 643 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOnBoard;

        #line default
        #line hidden


        #line 650 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckboxOnBoard;

        #line default
        #line hidden


        #line 653 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxConfigurableStatuses;

        #line default
        #line hidden


        #line 654 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.ItemsControl ItemsControlConfigurePayrollStatusList;

        #line default
        #line hidden


        #line 659 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlExtraCrewInPortage;

        #line default
        #line hidden


        #line 666 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxExtraCrewInPortage;

        #line default
        #line hidden


        #line 670 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlExtraCrewInSummary;

        #line default
        #line hidden


        #line 677 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxExtraCrewInSummary;

        #line default
        #line hidden


        #line 683 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxAccountInformation;

        #line default
        #line hidden


        #line 684 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockAccountInformationHeader;

        #line default
        #line hidden


        #line 685 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxIntegrateToAccount;

        #line default
        #line hidden


        #line 691 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelAccountInformation;

        #line default
        #line hidden


        #line 696 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCompany;

        #line default
        #line hidden


        #line 699 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxCompanyName;

        #line default
        #line hidden


        #line 705 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAccountingCompany;

        #line default
        #line hidden


        #line 708 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxAccountingCompanyName;

        #line default
        #line hidden


        #line 714 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlChartOfAccounts;

        #line default
        #line hidden


        #line 718 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxChartHeaderDescription;

        #line default
        #line hidden


        #line 723 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxAllMovementTypes;

        #line default
        #line hidden


        #line 727 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewAllMovementTypes;

        #line default
        #line hidden


        #line 729 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnDescription;

        #line default
        #line hidden


        #line 736 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnClmPayRatio;

        #line default
        #line hidden


        #line 746 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxAccumulators;

        #line default
        #line hidden


        #line 752 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
        internal System.Windows.Controls.ItemsControl ItemsSourceAccumulators;

        #line default
        #line hidden

        private bool _contentLoaded;

        public ClientSetupDetailsTabView() {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.GrossPayroll;component/view/start/maintainer/clientsetup/c" +
                    "lientsetupdetailstabview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupDetailsTabView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification="Generated code.")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.GridMain = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.ToolbarMain = ((EvraTo.Framework.Resource.Controls.VToolbar)(target));
            return;
            case 3:
            this.PathButtonEdit = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 4:
            this.ScrollViewerClientDetails = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 5:
            this.GridClientDetails = ((System.Windows.Controls.Grid)(target));
            return;
            case 6:
            this.GroupBoxBasicInformation = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 7:
            this.GridBasicInformation = ((System.Windows.Controls.Grid)(target));
            return;
            case 8:
            this.TextBlockBasicInformationHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 9:
            this.CheckBoxEnableDirectCrewEmployment = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 10:
            this.StackPanelBasicInformation = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 11:
            this.LabelControlClientName = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 12:
            this.TextBoxClientName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 13:
            this.LabelControlStartDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 14:
            this.TextBoxStartDate = ((System.Windows.Controls.TextBox)(target));
            return;
            case 15:
            this.LabelControlEndDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 16:
            this.TextBoxEndDate = ((System.Windows.Controls.TextBox)(target));
            return;
            case 17:
            this.LabelControlType = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 18:
            this.ComboBoxVesselType = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 19:
            this.LabelControlPayrollActive = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 20:
            this.CheckboxPayrollactive = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 21:
            this.GroupBoxConfiguration = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 22:
            this.StackPanelConfiguration = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 23:
            this.LabelControlActivityscheduleTemplate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 24:
            this.ComboBoxActivityScheduleTemplate = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 25:
            this.CallOutActivitySchedule = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 26:
            this.TextBlockActivityListHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 27:
            this.GridViewActivityList = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 28:
            this.GridViewDataColumnTemplateType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 29:
            this.GridViewDataColumnCount = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 30:
            this.PathInformationGeometrySparePart = ((System.Windows.Shapes.Path)(target));
            return;
            case 31:
            this.LabelControlPortageTemplate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 32:
            this.ComboBoxPortageTemplate = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 33:
            this.LabelControlCurrency = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 34:
            this.TextBoxCurrency = ((System.Windows.Controls.TextBox)(target));
            return;
            case 35:
            this.LabelControlPeriodClosure = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 36:
            this.ComboBoxPeriodClosure = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 37:
            this.LabelControlPaySlipFormat = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 38:
            this.ComboBoxPaySlipFormat = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 39:
            this.LabelControlAllotmentFileOption = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 40:
            this.ComboBoxAllotmentFileOption = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 41:
            this.LabelControlMaxDays = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 42:
            this.TextBoxMaxTravelDays = ((System.Windows.Controls.TextBox)(target));
            return;
            case 43:
            this.LabelControlTravelPay = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 44:
            this.ComboBoxTravelPay = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 45:
            this.LabelControlContractDaysDifference = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 46:
            this.TextBoxContractDaysDifference = ((System.Windows.Controls.TextBox)(target));
            return;
            case 47:
            this.LabelControlMaxOverTimeHours = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 48:
            this.TextBoxMaxOverTimeHours = ((System.Windows.Controls.TextBox)(target));
            return;
            case 49:
            this.LabelControlSendMailToMaster = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 50:
            this.CheckBoxSendMailToMaster = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 51:
            this.LabelControlSendMailToVesselMaster = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 52:
            this.CheckBoxSendMailToVesselMaster = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 53:
            this.LabelControlPaymentExcluded = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 54:
            this.CheckBoxPaymentExcluded = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 55:
            this.LabelControlAllowPreProcessEstimations = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 56:
            this.CheckBoxAllowPreProcessEstimations = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 57:
            this.LabelControlExcludeTravelDays = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 58:
            this.CheckBoxExcludedTravelDays = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 59:
            this.LabelControlCheckPreviousMonthPosted = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 60:
            this.CheckBoxCheckPreviousMonthPosted = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 61:
            this.LabelControlImportExpenses = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 62:
            this.CheckBoxImportExpenses = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 63:
            this.LabelControlLeisure = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 64:
            this.CheckLeisure = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 65:
            this.LabelControlCanSplitPortageByCategory = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 66:
            this.CheckBoxCanSplitPortageByCategory = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 67:
            this.LabelControlLockContractDates = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 68:
            this.CheckboxLockContractDates = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 69:
            this.LabelControlMultiVessel = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 70:
            this.CheckBoxMultiVessel = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 71:
            this.LabelControlEnableSeniorityRate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 72:
            this.CheckBoxEnableSeniorityRate = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 73:
            this.LabelControlImportOTHoursTA = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 74:
            this.CheckBoxImportOTHoursTA = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 75:
            this.LabelControlRestrictOverdueContracts = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 76:
            this.CheckBoxRestrictOverdueContracts = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 77:
            this.LabelControlApplyCertificatePayments = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 78:
            this.CheckBoxApplyCertificatePayments = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 79:
            this.GroupBoxZennozaConfiguration = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 80:
            this.LabelControlAdmocTemplateConfig = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 81:
            this.RadioButtonTimeSheet = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 82:
            this.RadioButtonEarningDeduction = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 83:
            this.TextBlockDueDate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 84:
            this.LabelControlSendDueDay = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 85:
            this.NumericSendDueDay = ((System.Windows.Controls.TextBox)(target));
            return;
            case 86:
            this.LabelControlReceiveDueDay = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 87:
            this.NumericReceiveDueDay = ((System.Windows.Controls.TextBox)(target));
            return;
            case 88:
            this.LabelControlApproveDueDay = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 89:
            this.NumericApproveDueDay = ((System.Windows.Controls.TextBox)(target));
            return;
            case 90:
            this.LabelAllowPartDays = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 91:
            this.CheckBoxAllowPartDays = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 92:
            this.GroupBoxPermitAdjustments = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 93:
            this.TextBlockPermitList = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 94:
            this.VCallOutPermitList = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 95:
            this.TextblockInfoPermit = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 96:
            this.PathAllowMultiple = ((System.Windows.Shapes.Path)(target));
            return;
            case 97:
            this.StackPanelPermitAdjustments = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 98:
            this.GridViewPermitAdjustments = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 99:
            this.GridViewDataColumnPayItem = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 100:
            this.GridViewDataColumnPayscaleType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 101:
            this.GridViewDataColumnApprovalRequired = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 102:
            this.GridViewDataColumnOnBoardAllowed = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 103:
            this.GroupBoxOnboardConfiguration = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 104:
            this.StackPanelOnboardConfiguration = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 105:
            this.LabelControlCrewSubmission = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 106:
            this.TextBoxHOBDayOfMonth = ((System.Windows.Controls.TextBox)(target));
            return;
            case 107:
            this.LabelControlOnBoard = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 108:
            this.CheckboxOnBoard = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 109:
            this.GroupBoxConfigurableStatuses = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 110:
            this.ItemsControlConfigurePayrollStatusList = ((System.Windows.Controls.ItemsControl)(target));
            return;
            case 111:
            this.LabelControlExtraCrewInPortage = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 112:
            this.CheckBoxExtraCrewInPortage = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 113:
            this.LabelControlExtraCrewInSummary = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 114:
            this.CheckBoxExtraCrewInSummary = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 115:
            this.GroupBoxAccountInformation = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 116:
            this.TextBlockAccountInformationHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 117:
            this.CheckBoxIntegrateToAccount = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 118:
            this.StackPanelAccountInformation = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 119:
            this.LabelControlCompany = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 120:
            this.TextBoxCompanyName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 121:
            this.LabelControlAccountingCompany = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 122:
            this.TextBoxAccountingCompanyName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 123:
            this.LabelControlChartOfAccounts = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 124:
            this.TextBoxChartHeaderDescription = ((System.Windows.Controls.TextBox)(target));
            return;
            case 125:
            this.GroupBoxAllMovementTypes = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 126:
            this.GridViewAllMovementTypes = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 127:
            this.GridViewDataColumnDescription = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 128:
            this.GridViewDataColumnClmPayRatio = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 129:
            this.GroupBoxAccumulators = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 130:
            this.ItemsSourceAccumulators = ((System.Windows.Controls.ItemsControl)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook {
    using System;
    
    
    /// <summary>
    /// TanksTabView
    /// </summary>
    public partial class TanksTabView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 18 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxTankLevelForOil;
        
        #line default
        #line hidden
        
        
        #line 40 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxOilyWaterSeparator;
        
        #line default
        #line hidden
        
        
        #line 47 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockOilyWaterSeparator;
        
        #line default
        #line hidden
        
        
        #line 62 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadButton RadButtonAddOilyWaterSeparator;
        
        #line default
        #line hidden
        
        
        #line 74 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadListBox RadListBoxOilyWaterSeparator;
        
        #line default
        #line hidden
        
        
        #line 140 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOilyWaterSeparatorStartDate;
        
        #line default
        #line hidden
        
        
        #line 159 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockOilyWaterSeparatorStartDate;
        
        #line default
        #line hidden
        
        
        #line 200 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOilyWaterSeparatorStartLatitude;
        
        #line default
        #line hidden
        
        
        #line 219 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockOilyWaterSeparatorStartLatitude;
        
        #line default
        #line hidden
        
        
        #line 269 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOilyWaterSeparatorStartLongitude;
        
        #line default
        #line hidden
        
        
        #line 288 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockOilyWaterSeparatorStartLongitude;
        
        #line default
        #line hidden
        
        
        #line 344 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOilyWaterSeparatorStopDate;
        
        #line default
        #line hidden
        
        
        #line 363 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockOilyWaterSeparatorStopDate;
        
        #line default
        #line hidden
        
        
        #line 405 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOilyWaterSeparatorStopLatitude;
        
        #line default
        #line hidden
        
        
        #line 424 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockOilyWaterSeparatorStopLatitude;
        
        #line default
        #line hidden
        
        
        #line 474 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOilyWaterSeparatorStopLongitude;
        
        #line default
        #line hidden
        
        
        #line 493 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockOilyWaterSeparatorStopLongitude;
        
        #line default
        #line hidden
        
        
        #line 537 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOilyWaterSeparatorQuantityDischarge;
        
        #line default
        #line hidden
        
        
        #line 556 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockOilyWaterSeparatorQuantityDischarge;
        
        #line default
        #line hidden
        
        
        #line 579 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.Grid GridWaterMarpopl;
        
        #line default
        #line hidden
        
        
        #line 584 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxTankLevelForWater;
        
        #line default
        #line hidden
        
        
        #line 594 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxTankLevelForMarpol;
        
        #line default
        #line hidden
        
        
        #line 602 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxIncinerator;
        
        #line default
        #line hidden
        
        
        #line 609 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockIncinerator;
        
        #line default
        #line hidden
        
        
        #line 624 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadButton RadButtonAddIncinerator;
        
        #line default
        #line hidden
        
        
        #line 637 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VListBox ListBoxIncinerator;
        
        #line default
        #line hidden
        
        
        #line 687 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlIncineratorStartDate;
        
        #line default
        #line hidden
        
        
        #line 706 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockIncineratorStartDate;
        
        #line default
        #line hidden
        
        
        #line 720 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlIncineratorStartLatitude;
        
        #line default
        #line hidden
        
        
        #line 739 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockIncineratorStartLatitude;
        
        #line default
        #line hidden
        
        
        #line 782 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlIncineratorStartLongitude;
        
        #line default
        #line hidden
        
        
        #line 801 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockIncineratorStartLongitude;
        
        #line default
        #line hidden
        
        
        #line 847 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlIncineratorStopDate;
        
        #line default
        #line hidden
        
        
        #line 866 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockIncineratorStopDate;
        
        #line default
        #line hidden
        
        
        #line 904 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlIncineratorStopLatitude;
        
        #line default
        #line hidden
        
        
        #line 923 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockIncineratorStopLatitude;
        
        #line default
        #line hidden
        
        
        #line 966 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlIncineratorStopLongitude;
        
        #line default
        #line hidden
        
        
        #line 985 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockIncineratorStopLongitude;
        
        #line default
        #line hidden
        
        
        #line 1060 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxSeca;
        
        #line default
        #line hidden
        
        
        #line 1071 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.Label LabelHeader;
        
        #line default
        #line hidden
        
        
        #line 1085 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlHSFOSulphur;
        
        #line default
        #line hidden
        
        
        #line 1103 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxHSFO;
        
        #line default
        #line hidden
        
        
        #line 1115 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.Label LabelHSFO;
        
        #line default
        #line hidden
        
        
        #line 1134 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlLSFOSulphur;
        
        #line default
        #line hidden
        
        
        #line 1152 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxLSFO;
        
        #line default
        #line hidden
        
        
        #line 1164 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.Label LabelLSFO;
        
        #line default
        #line hidden
        
        
        #line 1184 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonCalculate;
        
        #line default
        #line hidden
        
        
        #line 1204 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMainEngine;
        
        #line default
        #line hidden
        
        
        #line 1217 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxMainEngineHours;
        
        #line default
        #line hidden
        
        
        #line 1223 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.Label LabelMainEngine;
        
        #line default
        #line hidden
        
        
        #line 1235 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlGenerator;
        
        #line default
        #line hidden
        
        
        #line 1248 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxGeneratorHrs;
        
        #line default
        #line hidden
        
        
        #line 1254 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.Label LabelMainGenerator;
        
        #line default
        #line hidden
        
        
        #line 1266 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAUXBoiler;
        
        #line default
        #line hidden
        
        
        #line 1279 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxAUXBoilerHrs;
        
        #line default
        #line hidden
        
        
        #line 1285 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.Label LabelMainAuxBoiler;
        
        #line default
        #line hidden
        
        
        #line 1299 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxChangeOverMainEngine;
        
        #line default
        #line hidden
        
        
        #line 1313 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMainEngineStartDate;
        
        #line default
        #line hidden
        
        
        #line 1331 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadDatePicker RadDatePickerMainEngineStartDate;
        
        #line default
        #line hidden
        
        
        #line 1342 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadMaskedDateTimeInput RadMaskedDateTimeInputMainEngineStartTime;
        
        #line default
        #line hidden
        
        
        #line 1357 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMainEngineSecaStartLatitude;
        
        #line default
        #line hidden
        
        
        #line 1375 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownMainEngineSecaStartLatitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 1388 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMainEngineSecaStartStopDegree;
        
        #line default
        #line hidden
        
        
        #line 1406 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownMainEngineSecaStartLatitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 1419 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMainEngineSecaStartMinutes;
        
        #line default
        #line hidden
        
        
        #line 1430 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxMainEngineSecaStartLatitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 1446 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMainEngineSecaStartLongitude;
        
        #line default
        #line hidden
        
        
        #line 1464 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownMainEngineSecaStartLongitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 1477 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMainEngineSecaStartLongitutedDegree;
        
        #line default
        #line hidden
        
        
        #line 1495 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownMainEngineSecaStartLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 1508 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMainEngineSecaStartLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 1519 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxMainEngineSecaStartLongitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 1529 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxChangeOverGenerator;
        
        #line default
        #line hidden
        
        
        #line 1543 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlGeneratorStartDate;
        
        #line default
        #line hidden
        
        
        #line 1561 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadDatePicker DatePickerGeneratorStartDate;
        
        #line default
        #line hidden
        
        
        #line 1572 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadMaskedDateTimeInput MaskedDateTimeInputGeneratorStartTime;
        
        #line default
        #line hidden
        
        
        #line 1587 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlGeneratorSecaStartLatitude;
        
        #line default
        #line hidden
        
        
        #line 1605 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownGeneratorSecaStartLatitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 1618 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlGeneratorSecaStartStopDegree;
        
        #line default
        #line hidden
        
        
        #line 1636 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownGeneratorSecaStartLatitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 1649 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlGeneratorSecaStartMinutes;
        
        #line default
        #line hidden
        
        
        #line 1660 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxGeneratorSecaStartLatitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 1676 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlGeneratorSecaStartLongitude;
        
        #line default
        #line hidden
        
        
        #line 1694 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownGeneratorSecaStartLongitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 1707 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlGeneratorSecaStartLongitutedDegree;
        
        #line default
        #line hidden
        
        
        #line 1725 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownGeneratorSecaStartLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 1738 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlGeneratorSecaStartLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 1749 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxGeneratorSecaStartLongitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 1759 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxChangeOverAUXBolier;
        
        #line default
        #line hidden
        
        
        #line 1773 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAUXBolierStartDate;
        
        #line default
        #line hidden
        
        
        #line 1791 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadDatePicker DatePickerAUXBolierStartDate;
        
        #line default
        #line hidden
        
        
        #line 1802 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadMaskedDateTimeInput MaskedDateTimeInputAUXBolierStartTime;
        
        #line default
        #line hidden
        
        
        #line 1817 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAUXBolierSecaStartLatitude;
        
        #line default
        #line hidden
        
        
        #line 1835 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownAUXBolierSecaStartLatitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 1848 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAUXBolierSecaStartStopDegree;
        
        #line default
        #line hidden
        
        
        #line 1866 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownAUXBolierSecaStartLatitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 1879 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAUXBolierSecaStartMinutes;
        
        #line default
        #line hidden
        
        
        #line 1890 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxAUXBolierSecaStartLatitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 1906 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAUXBolierSecaStartLongitude;
        
        #line default
        #line hidden
        
        
        #line 1924 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownAUXBolierSecaStartLongitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 1937 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAUXBolierSecaStartLongitutedDegree;
        
        #line default
        #line hidden
        
        
        #line 1955 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownAUXBolierSecaStartLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 1968 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAUXBolierSecaStartLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 1979 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxAUXBolierSecaStartLongitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 1998 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxSecaEntry;
        
        #line default
        #line hidden
        
        
        #line 2008 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxEnteringSeca;
        
        #line default
        #line hidden
        
        
        #line 2022 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlStartDate;
        
        #line default
        #line hidden
        
        
        #line 2040 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadDatePicker DatePickerStartDate;
        
        #line default
        #line hidden
        
        
        #line 2051 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadMaskedDateTimeInput MaskedDateTimeInputStartTime;
        
        #line default
        #line hidden
        
        
        #line 2066 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSecaStartLatitude;
        
        #line default
        #line hidden
        
        
        #line 2084 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownSecaStartLatitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 2097 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSecaStartStopDegree;
        
        #line default
        #line hidden
        
        
        #line 2115 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownSecaStartLatitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 2128 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSecaStartMinutes;
        
        #line default
        #line hidden
        
        
        #line 2139 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxSecaStartLatitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 2155 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSecaStartLongitude;
        
        #line default
        #line hidden
        
        
        #line 2173 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownSecaStartLongitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 2186 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSecaStartLongitutedDegree;
        
        #line default
        #line hidden
        
        
        #line 2204 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownSecaStartLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 2217 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSecaStartLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 2228 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxSecaStartLongitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 2238 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxExitingSeca;
        
        #line default
        #line hidden
        
        
        #line 2252 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlStopDate;
        
        #line default
        #line hidden
        
        
        #line 2270 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadDatePicker DatePickerStopDate;
        
        #line default
        #line hidden
        
        
        #line 2281 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadMaskedDateTimeInput MaskedDateTimeInputStopTime;
        
        #line default
        #line hidden
        
        
        #line 2296 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSecaStopLatitude;
        
        #line default
        #line hidden
        
        
        #line 2314 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownSecaStopLatitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 2327 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSecaStopStopDegree;
        
        #line default
        #line hidden
        
        
        #line 2345 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownSecaStopLatitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 2358 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSecaStopMinutes;
        
        #line default
        #line hidden
        
        
        #line 2369 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxSecaStopLatitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 2385 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSecaStopLongitude;
        
        #line default
        #line hidden
        
        
        #line 2403 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownSecaStopLongitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 2416 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSecaStopLongitutedDegree;
        
        #line default
        #line hidden
        
        
        #line 2434 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownSecaStopLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 2447 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSecaStopLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 2458 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxSecaStopLongitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 2489 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxEROilyBilgeWater;
        
        #line default
        #line hidden
        
        
        #line 2499 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockEROilyBilgeWater;
        
        #line default
        #line hidden
        
        
        #line 2517 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VCallOut CallOutEROilyBilgeWater;
        
        #line default
        #line hidden
        
        
        #line 2524 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Shapes.Path PathInformationGeometryEROilyBilgeWater;
        
        #line default
        #line hidden
        
        
        #line 2537 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelEROilyBilgeWaterTypeCode;
        
        #line default
        #line hidden
        
        
        #line 2556 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockEROilyBilgeWaterTypeCode;
        
        #line default
        #line hidden
        
        
        #line 2602 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelEROilyBilgeWaterDisposalCode;
        
        #line default
        #line hidden
        
        
        #line 2621 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockEROilyBilgeWaterDisposalCode;
        
        #line default
        #line hidden
        
        
        #line 2654 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelEROilyBilgeWaterDescription;
        
        #line default
        #line hidden
        
        
        #line 2673 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockEROilyBilgeWaterDescription;
        
        #line default
        #line hidden
        
        
        #line 2687 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonAddEROilyBilgeWater;
        
        #line default
        #line hidden
        
        
        #line 2704 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonMapEROilyBilgeWater;
        
        #line default
        #line hidden
        
        
        #line 2731 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonUnmapEROilyBilgeWater;
        
        #line default
        #line hidden
        
        
        #line 2761 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelNoteEROilyBilgeWater;
        
        #line default
        #line hidden
        
        
        #line 2773 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.Label LabelControlNoteEROilyBilgeWater;
        
        #line default
        #line hidden
        
        
        #line 2787 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockNoteEROilyBilgeWater;
        
        #line default
        #line hidden
        
        
        #line 2808 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VListBox VListBoxEROilyBilgeWaterList;
        
        #line default
        #line hidden
        
        
        #line 2845 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxEROilResidue;
        
        #line default
        #line hidden
        
        
        #line 2855 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockEROilResidue;
        
        #line default
        #line hidden
        
        
        #line 2873 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VCallOut CallOutEROilResidue;
        
        #line default
        #line hidden
        
        
        #line 2880 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Shapes.Path PathInformationGeometryEROilResidue;
        
        #line default
        #line hidden
        
        
        #line 2893 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelEROilResidueTypeCode;
        
        #line default
        #line hidden
        
        
        #line 2912 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockEROilResidueTypeCode;
        
        #line default
        #line hidden
        
        
        #line 2958 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelEROilResidueDisposalCode;
        
        #line default
        #line hidden
        
        
        #line 2977 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockDisposalCode;
        
        #line default
        #line hidden
        
        
        #line 3010 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelEROilResidueDescription;
        
        #line default
        #line hidden
        
        
        #line 3029 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockEROilResidueDescription;
        
        #line default
        #line hidden
        
        
        #line 3043 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonAddEROilResidue;
        
        #line default
        #line hidden
        
        
        #line 3060 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonMapEROilResidue;
        
        #line default
        #line hidden
        
        
        #line 3087 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonUnmapEROilResidue;
        
        #line default
        #line hidden
        
        
        #line 3117 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelNoteEROilResidue;
        
        #line default
        #line hidden
        
        
        #line 3129 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.Label LabelControlNoteEROilResidue;
        
        #line default
        #line hidden
        
        
        #line 3143 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockNoteEROilResidue;
        
        #line default
        #line hidden
        
        
        #line 3164 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VListBox VListBoxEROilResidueList;
        
        #line default
        #line hidden
        
        
        #line 3203 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        #line default
        #line hidden
        
        
        #line 3214 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonCancel;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.EngineLogBook;component/view/start/enginelogbook/tankstabview.xaml" +
                    "", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\View\Start\EngineLogBook\EngineLogBook\TanksTabView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.GroupBoxTankLevelForOil = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.GroupBoxOilyWaterSeparator = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 3:
            this.TextBlockOilyWaterSeparator = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.RadButtonAddOilyWaterSeparator = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 5:
            this.RadListBoxOilyWaterSeparator = ((Telerik.Windows.Controls.RadListBox)(target));
            return;
            case 6:
            this.LabelControlOilyWaterSeparatorStartDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 7:
            this.TextBlockOilyWaterSeparatorStartDate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 8:
            this.LabelControlOilyWaterSeparatorStartLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 9:
            this.TextBlockOilyWaterSeparatorStartLatitude = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 10:
            this.LabelControlOilyWaterSeparatorStartLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 11:
            this.TextBlockOilyWaterSeparatorStartLongitude = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 12:
            this.LabelControlOilyWaterSeparatorStopDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 13:
            this.TextBlockOilyWaterSeparatorStopDate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 14:
            this.LabelControlOilyWaterSeparatorStopLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 15:
            this.TextBlockOilyWaterSeparatorStopLatitude = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 16:
            this.LabelControlOilyWaterSeparatorStopLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 17:
            this.TextBlockOilyWaterSeparatorStopLongitude = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 18:
            this.LabelControlOilyWaterSeparatorQuantityDischarge = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 19:
            this.TextBlockOilyWaterSeparatorQuantityDischarge = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 20:
            this.GridWaterMarpopl = ((System.Windows.Controls.Grid)(target));
            return;
            case 21:
            this.GroupBoxTankLevelForWater = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 22:
            this.GroupBoxTankLevelForMarpol = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 23:
            this.GroupBoxIncinerator = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 24:
            this.TextBlockIncinerator = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 25:
            this.RadButtonAddIncinerator = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 26:
            this.ListBoxIncinerator = ((EvraTo.Framework.Resource.Controls.VListBox)(target));
            return;
            case 27:
            this.LabelControlIncineratorStartDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 28:
            this.TextBlockIncineratorStartDate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 29:
            this.LabelControlIncineratorStartLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 30:
            this.TextBlockIncineratorStartLatitude = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 31:
            this.LabelControlIncineratorStartLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 32:
            this.TextBlockIncineratorStartLongitude = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 33:
            this.LabelControlIncineratorStopDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 34:
            this.TextBlockIncineratorStopDate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 35:
            this.LabelControlIncineratorStopLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 36:
            this.TextBlockIncineratorStopLatitude = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 37:
            this.LabelControlIncineratorStopLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 38:
            this.TextBlockIncineratorStopLongitude = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 39:
            this.GroupBoxSeca = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 40:
            this.LabelHeader = ((System.Windows.Controls.Label)(target));
            return;
            case 41:
            this.LabelControlHSFOSulphur = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 42:
            this.TextBoxHSFO = ((System.Windows.Controls.TextBox)(target));
            return;
            case 43:
            this.LabelHSFO = ((System.Windows.Controls.Label)(target));
            return;
            case 44:
            this.LabelControlLSFOSulphur = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 45:
            this.TextBoxLSFO = ((System.Windows.Controls.TextBox)(target));
            return;
            case 46:
            this.LabelLSFO = ((System.Windows.Controls.Label)(target));
            return;
            case 47:
            this.ButtonCalculate = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 48:
            this.LabelControlMainEngine = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 49:
            this.TextBoxMainEngineHours = ((System.Windows.Controls.TextBox)(target));
            return;
            case 50:
            this.LabelMainEngine = ((System.Windows.Controls.Label)(target));
            return;
            case 51:
            this.LabelControlGenerator = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 52:
            this.TextBoxGeneratorHrs = ((System.Windows.Controls.TextBox)(target));
            return;
            case 53:
            this.LabelMainGenerator = ((System.Windows.Controls.Label)(target));
            return;
            case 54:
            this.LabelControlAUXBoiler = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 55:
            this.TextBoxAUXBoilerHrs = ((System.Windows.Controls.TextBox)(target));
            return;
            case 56:
            this.LabelMainAuxBoiler = ((System.Windows.Controls.Label)(target));
            return;
            case 57:
            this.CheckBoxChangeOverMainEngine = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 58:
            this.LabelControlMainEngineStartDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 59:
            this.RadDatePickerMainEngineStartDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 60:
            this.RadMaskedDateTimeInputMainEngineStartTime = ((Telerik.Windows.Controls.RadMaskedDateTimeInput)(target));
            return;
            case 61:
            this.LabelControlMainEngineSecaStartLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 62:
            this.RadNumericUpDownMainEngineSecaStartLatitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 63:
            this.LabelControlMainEngineSecaStartStopDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 64:
            this.RadNumericUpDownMainEngineSecaStartLatitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 65:
            this.LabelControlMainEngineSecaStartMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 66:
            this.ComboBoxMainEngineSecaStartLatitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 67:
            this.LabelControlMainEngineSecaStartLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 68:
            this.RadNumericUpDownMainEngineSecaStartLongitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 69:
            this.LabelControlMainEngineSecaStartLongitutedDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 70:
            this.RadNumericUpDownMainEngineSecaStartLongitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 71:
            this.LabelControlMainEngineSecaStartLongitudeMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 72:
            this.ComboBoxMainEngineSecaStartLongitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 73:
            this.CheckBoxChangeOverGenerator = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 74:
            this.LabelControlGeneratorStartDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 75:
            this.DatePickerGeneratorStartDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 76:
            this.MaskedDateTimeInputGeneratorStartTime = ((Telerik.Windows.Controls.RadMaskedDateTimeInput)(target));
            return;
            case 77:
            this.LabelControlGeneratorSecaStartLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 78:
            this.RadNumericUpDownGeneratorSecaStartLatitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 79:
            this.LabelControlGeneratorSecaStartStopDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 80:
            this.RadNumericUpDownGeneratorSecaStartLatitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 81:
            this.LabelControlGeneratorSecaStartMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 82:
            this.ComboBoxGeneratorSecaStartLatitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 83:
            this.LabelControlGeneratorSecaStartLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 84:
            this.RadNumericUpDownGeneratorSecaStartLongitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 85:
            this.LabelControlGeneratorSecaStartLongitutedDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 86:
            this.RadNumericUpDownGeneratorSecaStartLongitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 87:
            this.LabelControlGeneratorSecaStartLongitudeMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 88:
            this.ComboBoxGeneratorSecaStartLongitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 89:
            this.CheckBoxChangeOverAUXBolier = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 90:
            this.LabelControlAUXBolierStartDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 91:
            this.DatePickerAUXBolierStartDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 92:
            this.MaskedDateTimeInputAUXBolierStartTime = ((Telerik.Windows.Controls.RadMaskedDateTimeInput)(target));
            return;
            case 93:
            this.LabelControlAUXBolierSecaStartLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 94:
            this.RadNumericUpDownAUXBolierSecaStartLatitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 95:
            this.LabelControlAUXBolierSecaStartStopDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 96:
            this.RadNumericUpDownAUXBolierSecaStartLatitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 97:
            this.LabelControlAUXBolierSecaStartMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 98:
            this.ComboBoxAUXBolierSecaStartLatitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 99:
            this.LabelControlAUXBolierSecaStartLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 100:
            this.RadNumericUpDownAUXBolierSecaStartLongitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 101:
            this.LabelControlAUXBolierSecaStartLongitutedDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 102:
            this.RadNumericUpDownAUXBolierSecaStartLongitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 103:
            this.LabelControlAUXBolierSecaStartLongitudeMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 104:
            this.ComboBoxAUXBolierSecaStartLongitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 105:
            this.GroupBoxSecaEntry = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 106:
            this.CheckBoxEnteringSeca = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 107:
            this.LabelControlStartDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 108:
            this.DatePickerStartDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 109:
            this.MaskedDateTimeInputStartTime = ((Telerik.Windows.Controls.RadMaskedDateTimeInput)(target));
            return;
            case 110:
            this.LabelControlSecaStartLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 111:
            this.RadNumericUpDownSecaStartLatitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 112:
            this.LabelControlSecaStartStopDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 113:
            this.RadNumericUpDownSecaStartLatitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 114:
            this.LabelControlSecaStartMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 115:
            this.ComboBoxSecaStartLatitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 116:
            this.LabelControlSecaStartLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 117:
            this.RadNumericUpDownSecaStartLongitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 118:
            this.LabelControlSecaStartLongitutedDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 119:
            this.RadNumericUpDownSecaStartLongitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 120:
            this.LabelControlSecaStartLongitudeMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 121:
            this.ComboBoxSecaStartLongitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 122:
            this.CheckBoxExitingSeca = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 123:
            this.LabelControlStopDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 124:
            this.DatePickerStopDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 125:
            this.MaskedDateTimeInputStopTime = ((Telerik.Windows.Controls.RadMaskedDateTimeInput)(target));
            return;
            case 126:
            this.LabelControlSecaStopLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 127:
            this.RadNumericUpDownSecaStopLatitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 128:
            this.LabelControlSecaStopStopDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 129:
            this.RadNumericUpDownSecaStopLatitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 130:
            this.LabelControlSecaStopMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 131:
            this.ComboBoxSecaStopLatitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 132:
            this.LabelControlSecaStopLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 133:
            this.RadNumericUpDownSecaStopLongitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 134:
            this.LabelControlSecaStopLongitutedDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 135:
            this.RadNumericUpDownSecaStopLongitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 136:
            this.LabelControlSecaStopLongitudeMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 137:
            this.ComboBoxSecaStopLongitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 138:
            this.GroupBoxEROilyBilgeWater = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 139:
            this.TextBlockEROilyBilgeWater = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 140:
            this.CallOutEROilyBilgeWater = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 141:
            this.PathInformationGeometryEROilyBilgeWater = ((System.Windows.Shapes.Path)(target));
            return;
            case 142:
            this.LabelEROilyBilgeWaterTypeCode = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 143:
            this.TextBlockEROilyBilgeWaterTypeCode = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 144:
            this.LabelEROilyBilgeWaterDisposalCode = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 145:
            this.TextBlockEROilyBilgeWaterDisposalCode = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 146:
            this.LabelEROilyBilgeWaterDescription = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 147:
            this.TextBlockEROilyBilgeWaterDescription = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 148:
            this.PathButtonAddEROilyBilgeWater = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 149:
            this.PathButtonMapEROilyBilgeWater = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 150:
            this.PathButtonUnmapEROilyBilgeWater = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 151:
            this.StackPanelNoteEROilyBilgeWater = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 152:
            this.LabelControlNoteEROilyBilgeWater = ((System.Windows.Controls.Label)(target));
            return;
            case 153:
            this.TextBlockNoteEROilyBilgeWater = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 154:
            this.VListBoxEROilyBilgeWaterList = ((EvraTo.Framework.Resource.Controls.VListBox)(target));
            return;
            case 155:
            this.GroupBoxEROilResidue = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 156:
            this.TextBlockEROilResidue = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 157:
            this.CallOutEROilResidue = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 158:
            this.PathInformationGeometryEROilResidue = ((System.Windows.Shapes.Path)(target));
            return;
            case 159:
            this.LabelEROilResidueTypeCode = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 160:
            this.TextBlockEROilResidueTypeCode = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 161:
            this.LabelEROilResidueDisposalCode = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 162:
            this.TextBlockDisposalCode = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 163:
            this.LabelEROilResidueDescription = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 164:
            this.TextBlockEROilResidueDescription = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 165:
            this.PathButtonAddEROilResidue = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 166:
            this.PathButtonMapEROilResidue = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 167:
            this.PathButtonUnmapEROilResidue = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 168:
            this.StackPanelNoteEROilResidue = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 169:
            this.LabelControlNoteEROilResidue = ((System.Windows.Controls.Label)(target));
            return;
            case 170:
            this.TextBlockNoteEROilResidue = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 171:
            this.VListBoxEROilResidueList = ((EvraTo.Framework.Resource.Controls.VListBox)(target));
            return;
            case 172:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 173:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

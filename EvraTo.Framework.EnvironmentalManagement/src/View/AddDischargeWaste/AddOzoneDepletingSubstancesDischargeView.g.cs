#pragma warning disable 1591

namespace EvraTo.Framework.EnvironmentalManagement.View.AddDischargeWaste {
    
    
    /// <summary>
    /// AddOzoneDepletingSubstancesDischargeView
    /// </summary>
    public class AddOzoneDepletingSubstancesDischargeView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #line 18 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxHeader;
        
        #line default
        #line hidden
        
        
        #line 22 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.ContentControl ContentControlVesselHeaderDetail;
        
        #line default
        #line hidden
        
        
        #line 25 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.ContentControl ContentControlVoyageNoAndCharterDetail;
        
        #line default
        #line hidden
        
        
        #line 30 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelImportant;
        
        #line default
        #line hidden
        
        
        #line 31 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.Label LabelControlImportant;
        
        #line default
        #line hidden
        
        
        #line 32 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockImportant;
        
        #line default
        #line hidden
        
        
        #line 39 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxDischargeDetails;
        
        #line default
        #line hidden
        
        
        #line 44 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonAtSea;
        
        #line default
        #line hidden
        
        
        #line 45 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonAtPort;
        
        #line default
        #line hidden
        
        
        #line 51 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromDate;
        
        #line default
        #line hidden
        
        
        #line 55 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadDateTimePicker DateTimePickerFromDate;
        
        #line default
        #line hidden
        
        
        #line 56 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadTimePicker RadTimePickerFromTime;
        
        #line default
        #line hidden
        
        
        #line 60 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlToDate;
        
        #line default
        #line hidden
        
        
        #line 64 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadDateTimePicker DateTimePickerToDate;
        
        #line default
        #line hidden
        
        
        #line 65 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadTimePicker RadTimePickerToTime;
        
        #line default
        #line hidden
        
        
        #line 69 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromLatitude;
        
        #line default
        #line hidden
        
        
        #line 71 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownFromLatitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 73 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromDegree;
        
        #line default
        #line hidden
        
        
        #line 74 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownFromLatitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 76 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromMinutes;
        
        #line default
        #line hidden
        
        
        #line 79 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxFromLatitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 82 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlToLatitude;
        
        #line default
        #line hidden
        
        
        #line 84 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownToLatitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 86 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlToDegree;
        
        #line default
        #line hidden
        
        
        #line 87 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownToLatitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 89 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlToMinutes;
        
        #line default
        #line hidden
        
        
        #line 92 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxToLatitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 94 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromLongitude;
        
        #line default
        #line hidden
        
        
        #line 96 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownFromLongitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 98 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromLongitutedDegree;
        
        #line default
        #line hidden
        
        
        #line 99 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownFromLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 101 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 104 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxFromLongitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 107 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlToLongitude;
        
        #line default
        #line hidden
        
        
        #line 109 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownToLongitudeDegree;
        
        #line default
        #line hidden
        
        
        #line 111 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlToLongitutedDegree;
        
        #line default
        #line hidden
        
        
        #line 112 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownToLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 114 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlToLongitudeMinutes;
        
        #line default
        #line hidden
        
        
        #line 117 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxToLongitudeDirection;
        
        #line default
        #line hidden
        
        
        #line 121 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPort;
        
        #line default
        #line hidden
        
        
        #line 124 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlLocation;
        
        #line default
        #line hidden
        
        
        #line 134 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnLookupCountry;
        
        #line default
        #line hidden
        
        
        #line 135 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnLookupPort;
        
        #line default
        #line hidden
        
        
        #line 145 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxODSRecharge;
        
        #line default
        #line hidden
        
        
        #line 150 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonFull;
        
        #line default
        #line hidden
        
        
        #line 151 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonPartial;
        
        #line default
        #line hidden
        
        
        #line 157 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlEquipmentListPort;
        
        #line default
        #line hidden
        
        
        #line 163 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxEquipmentListPort;
        
        #line default
        #line hidden
        
        
        #line 167 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlODSName;
        
        #line default
        #line hidden
        
        
        #line 173 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxODSName;
        
        #line default
        #line hidden
        
        
        #line 177 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCapacityAtPort;
        
        #line default
        #line hidden
        
        
        #line 183 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownCapacity;
        
        #line default
        #line hidden
        
        
        #line 186 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMass;
        
        #line default
        #line hidden
        
        
        #line 192 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownMass;
        
        #line default
        #line hidden
        
        
        #line 200 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxActivityAtPort;
        
        #line default
        #line hidden
        
        
        #line 205 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonDischargeOfODS;
        
        #line default
        #line hidden
        
        
        #line 206 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonReceivedODS;
        
        #line default
        #line hidden
        
        
        #line 208 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlReceivedDate;
        
        #line default
        #line hidden
        
        
        #line 211 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadDatePicker DatePickerReceivedDate;
        
        #line default
        #line hidden
        
        
        #line 214 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlODSNameReceived;
        
        #line default
        #line hidden
        
        
        #line 217 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxODSNameReceived;
        
        #line default
        #line hidden
        
        
        #line 220 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlReceivedMass;
        
        #line default
        #line hidden
        
        
        #line 223 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownReceivedMass;
        
        #line default
        #line hidden
        
        
        #line 227 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlReceivedDutyOfficer;
        
        #line default
        #line hidden
        
        
        #line 230 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlReceivedDutyOfficer;
        
        #line default
        #line hidden
        
        
        #line 240 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataAtPortColumnRank;
        
        #line default
        #line hidden
        
        
        #line 242 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnAtPortCrewName;
        
        #line default
        #line hidden
        
        
        #line 243 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnAtPortJoinDate;
        
        #line default
        #line hidden
        
        
        #line 248 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlReceptionFacilityName;
        
        #line default
        #line hidden
        
        
        #line 251 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.TextBox TextBoxReceptionFacilityName;
        
        #line default
        #line hidden
        
        
        #line 254 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlReceptionFacilityAddress;
        
        #line default
        #line hidden
        
        
        #line 259 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.TextBox TextBoxReceptionFacilityAddress;
        
        #line default
        #line hidden
        
        
        #line 262 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPortDutyOfficer;
        
        #line default
        #line hidden
        
        
        #line 265 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlPortDutyOfficer;
        
        #line default
        #line hidden
        
        
        #line 275 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataPortColumnRank;
        
        #line default
        #line hidden
        
        
        #line 277 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnPortCrewName;
        
        #line default
        #line hidden
        
        
        #line 278 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnPortJoinDate;
        
        #line default
        #line hidden
        
        
        #line 282 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMassAtPort;
        
        #line default
        #line hidden
        
        
        #line 285 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownMassAtPort;
        
        #line default
        #line hidden
        
        
        #line 292 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxODSDischargeAtSea;
        
        #line default
        #line hidden
        
        
        #line 300 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonNonDeliberate;
        
        #line default
        #line hidden
        
        
        #line 303 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonDeliberate;
        
        #line default
        #line hidden
        
        
        #line 307 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlODSNameDeliberate;
        
        #line default
        #line hidden
        
        
        #line 313 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxODSNameDeliberate;
        
        #line default
        #line hidden
        
        
        #line 317 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDischargeMass;
        
        #line default
        #line hidden
        
        
        #line 323 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown RadNumericUpDownDischargeMass;
        
        #line default
        #line hidden
        
        
        #line 326 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDutyOfficer;
        
        #line default
        #line hidden
        
        
        #line 329 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlDutyOfficer;
        
        #line default
        #line hidden
        
        
        #line 340 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnRank;
        
        #line default
        #line hidden
        
        
        #line 342 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCrewName;
        
        #line default
        #line hidden
        
        
        #line 343 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnJoinDate;
        
        #line default
        #line hidden
        
        
        #line 352 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxNotes;
        
        #line default
        #line hidden
        
        
        #line 355 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlNotes;
        
        #line default
        #line hidden
        
        
        #line 358 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.TextBox TextBoxNotes;
        
        #line default
        #line hidden
        
        
        #line 366 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxAttachments;
        
        #line default
        #line hidden
        
        
        #line 369 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockAttachmentsHeaders;
        
        #line default
        #line hidden
        
        
        #line 371 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonAddLink;
        
        #line default
        #line hidden
        
        
        #line 372 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonAddAttachments;
        
        #line default
        #line hidden
        
        
        #line 373 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonDeleteAttachments;
        
        #line default
        #line hidden
        
        
        #line 375 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewDocumenList;
        
        #line default
        #line hidden
        
        
        #line 389 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewColumn GridViewColumnViewDocument;
        
        #line default
        #line hidden
        
        
        #line 393 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCreatedDate;
        
        #line default
        #line hidden
        
        
        #line 396 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnTitle;
        
        #line default
        #line hidden
        
        
        #line 399 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnTransferToOffice;
        
        #line default
        #line hidden
        
        
        #line 402 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnDesc;
        
        #line default
        #line hidden
        
        
        #line 416 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelButtons;
        
        #line default
        #line hidden
        
        
        #line 419 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        #line default
        #line hidden
        
        
        #line 422 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonCancel;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        public AddOzoneDepletingSubstancesDischargeView() {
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.EnvironmentalManagement;component/view/add%20discharge%20wast" +
                    "e/addozonedepletingsubstancesdischargeview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\Add Discharge Waste\AddOzoneDepletingSubstancesDischargeView.xaml"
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
            this.GroupBoxHeader = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.ContentControlVesselHeaderDetail = ((System.Windows.Controls.ContentControl)(target));
            return;
            case 3:
            this.ContentControlVoyageNoAndCharterDetail = ((System.Windows.Controls.ContentControl)(target));
            return;
            case 4:
            this.StackPanelImportant = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 5:
            this.LabelControlImportant = ((System.Windows.Controls.Label)(target));
            return;
            case 6:
            this.TextBlockImportant = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 7:
            this.GroupBoxDischargeDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 8:
            this.RadioButtonAtSea = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 9:
            this.RadioButtonAtPort = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 10:
            this.LabelControlFromDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 11:
            this.DateTimePickerFromDate = ((Telerik.Windows.Controls.RadDateTimePicker)(target));
            return;
            case 12:
            this.RadTimePickerFromTime = ((Telerik.Windows.Controls.RadTimePicker)(target));
            return;
            case 13:
            this.LabelControlToDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 14:
            this.DateTimePickerToDate = ((Telerik.Windows.Controls.RadDateTimePicker)(target));
            return;
            case 15:
            this.RadTimePickerToTime = ((Telerik.Windows.Controls.RadTimePicker)(target));
            return;
            case 16:
            this.LabelControlFromLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 17:
            this.RadNumericUpDownFromLatitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 18:
            this.LabelControlFromDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 19:
            this.RadNumericUpDownFromLatitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 20:
            this.LabelControlFromMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 21:
            this.ComboBoxFromLatitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 22:
            this.LabelControlToLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 23:
            this.RadNumericUpDownToLatitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 24:
            this.LabelControlToDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 25:
            this.RadNumericUpDownToLatitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 26:
            this.LabelControlToMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 27:
            this.ComboBoxToLatitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 28:
            this.LabelControlFromLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 29:
            this.RadNumericUpDownFromLongitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 30:
            this.LabelControlFromLongitutedDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 31:
            this.RadNumericUpDownFromLongitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 32:
            this.LabelControlFromLongitudeMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 33:
            this.ComboBoxFromLongitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 34:
            this.LabelControlToLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 35:
            this.RadNumericUpDownToLongitudeDegree = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 36:
            this.LabelControlToLongitutedDegree = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 37:
            this.RadNumericUpDownToLongitudeMinutes = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 38:
            this.LabelControlToLongitudeMinutes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 39:
            this.ComboBoxToLongitudeDirection = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 40:
            this.LabelControlPort = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 41:
            this.LookupControlLocation = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 42:
            this.GridViewDataColumnLookupCountry = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 43:
            this.GridViewDataColumnLookupPort = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 44:
            this.GroupBoxODSRecharge = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 45:
            this.RadioButtonFull = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 46:
            this.RadioButtonPartial = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 47:
            this.LabelControlEquipmentListPort = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 48:
            this.ComboBoxEquipmentListPort = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 49:
            this.LabelControlODSName = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 50:
            this.ComboBoxODSName = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 51:
            this.LabelControlCapacityAtPort = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 52:
            this.RadNumericUpDownCapacity = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 53:
            this.LabelControlMass = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 54:
            this.RadNumericUpDownMass = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 55:
            this.GroupBoxActivityAtPort = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 56:
            this.RadioButtonDischargeOfODS = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 57:
            this.RadioButtonReceivedODS = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 58:
            this.LabelControlReceivedDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 59:
            this.DatePickerReceivedDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 60:
            this.LabelControlODSNameReceived = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 61:
            this.ComboBoxODSNameReceived = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 62:
            this.LabelControlReceivedMass = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 63:
            this.RadNumericUpDownReceivedMass = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 64:
            this.LabelControlReceivedDutyOfficer = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 65:
            this.LookupControlReceivedDutyOfficer = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 66:
            this.GridViewDataAtPortColumnRank = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 67:
            this.GridViewDataColumnAtPortCrewName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 68:
            this.GridViewDataColumnAtPortJoinDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 69:
            this.LabelControlReceptionFacilityName = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 70:
            this.TextBoxReceptionFacilityName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 71:
            this.LabelControlReceptionFacilityAddress = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 72:
            this.TextBoxReceptionFacilityAddress = ((System.Windows.Controls.TextBox)(target));
            return;
            case 73:
            this.LabelControlPortDutyOfficer = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 74:
            this.LookupControlPortDutyOfficer = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 75:
            this.GridViewDataPortColumnRank = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 76:
            this.GridViewDataColumnPortCrewName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 77:
            this.GridViewDataColumnPortJoinDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 78:
            this.LabelControlMassAtPort = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 79:
            this.RadNumericUpDownMassAtPort = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 80:
            this.GroupBoxODSDischargeAtSea = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 81:
            this.RadioButtonNonDeliberate = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 82:
            this.RadioButtonDeliberate = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 83:
            this.LabelControlODSNameDeliberate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 84:
            this.ComboBoxODSNameDeliberate = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 85:
            this.LabelControlDischargeMass = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 86:
            this.RadNumericUpDownDischargeMass = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 87:
            this.LabelControlDutyOfficer = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 88:
            this.LookupControlDutyOfficer = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 89:
            this.GridViewDataColumnRank = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 90:
            this.GridViewDataColumnCrewName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 91:
            this.GridViewDataColumnJoinDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 92:
            this.GroupBoxNotes = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 93:
            this.LabelControlNotes = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 94:
            this.TextBoxNotes = ((System.Windows.Controls.TextBox)(target));
            return;
            case 95:
            this.GroupBoxAttachments = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 96:
            this.TextBlockAttachmentsHeaders = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 97:
            this.PathButtonAddLink = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 98:
            this.PathButtonAddAttachments = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 99:
            this.PathButtonDeleteAttachments = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 100:
            this.GridViewDocumenList = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 101:
            this.GridViewColumnViewDocument = ((Telerik.Windows.Controls.GridViewColumn)(target));
            return;
            case 102:
            this.GridViewDataColumnCreatedDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 103:
            this.GridViewDataColumnTitle = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 104:
            this.GridViewDataColumnTransferToOffice = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 105:
            this.GridViewDataColumnDesc = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 106:
            this.StackPanelButtons = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 107:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 108:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591

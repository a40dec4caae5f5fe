#pragma warning disable 1591

namespace EvraTo.Framework.HazOcs.View.Personnel.CrewAccident {
    
    
    /// <summary>
    /// TreatmentSubTabView
    /// </summary>
    public partial class TreatmentSubTabView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 29 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VToolbar ToolbarHeader;
        
        #line default
        #line hidden
        
        
        #line 44 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonEditSummaryDetails;
        
        #line default
        #line hidden
        
        
        #line 126 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.Grid GridDetails;
        
        #line default
        #line hidden
        
        
        #line 150 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupboxTreatmentDetails;
        
        #line default
        #line hidden
        
        
        #line 158 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelTreatmentDetails;
        
        #line default
        #line hidden
        
        
        #line 160 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOffsignedAsAResult;
        
        #line default
        #line hidden
        
        
        #line 170 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.Grid GridOffsignsAsAResult;
        
        #line default
        #line hidden
        
        
        #line 185 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox RadComboBoxOffSigned;
        
        #line default
        #line hidden
        
        
        #line 204 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal Telerik.Windows.Controls.RadDatePicker DatePickerAsAresultDate;
        
        #line default
        #line hidden
        
        
        #line 226 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOffsignedPort;
        
        #line default
        #line hidden
        
        
        #line 236 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlOffsignedPort;
        
        #line default
        #line hidden
        
        
        #line 239 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnForOffsignedLookupCountry;
        
        #line default
        #line hidden
        
        
        #line 242 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnForOffsignedLookupPort;
        
        #line default
        #line hidden
        
        
        #line 254 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlTreatedAtShore;
        
        #line default
        #line hidden
        
        
        #line 264 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.Grid GridTreatedAshore;
        
        #line default
        #line hidden
        
        
        #line 278 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxShore;
        
        #line default
        #line hidden
        
        
        #line 297 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal Telerik.Windows.Controls.RadDatePicker RadDatePickerTreatedShore;
        
        #line default
        #line hidden
        
        
        #line 319 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlTreatedPort;
        
        #line default
        #line hidden
        
        
        #line 329 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlTreatedPort;
        
        #line default
        #line hidden
        
        
        #line 332 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnForTreatedLookupCountry;
        
        #line default
        #line hidden
        
        
        #line 335 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnForTreatedLookupPort;
        
        #line default
        #line hidden
        
        
        #line 347 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDrugAlcoholTest;
        
        #line default
        #line hidden
        
        
        #line 360 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonDrugsOrAlcoholTestedYes;
        
        #line default
        #line hidden
        
        
        #line 380 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonDrugsOrAlcoholTestedNo;
        
        #line default
        #line hidden
        
        
        #line 388 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlResultOfTheDrugTest;
        
        #line default
        #line hidden
        
        
        #line 401 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonResultDrugsOrAlcoholTestedYes;
        
        #line default
        #line hidden
        
        
        #line 421 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonResultDrugsOrAlcoholTestedNo;
        
        #line default
        #line hidden
        
        
        #line 429 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAbleToResume;
        
        #line default
        #line hidden
        
        
        #line 441 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonResumeWorkYes;
        
        #line default
        #line hidden
        
        
        #line 447 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonResumeWorkNo;
        
        #line default
        #line hidden
        
        
        #line 450 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlNumberOfDaysIncapacitated;
        
        #line default
        #line hidden
        
        
        #line 458 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown TextBoxDaysIncapacitated;
        
        #line default
        #line hidden
        
        
        #line 471 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDutyResumedOn;
        
        #line default
        #line hidden
        
        
        #line 478 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal Telerik.Windows.Controls.RadDatePicker DatePickerDutiesResumedOn;
        
        #line default
        #line hidden
        
        
        #line 482 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlComplainWithHours;
        
        #line default
        #line hidden
        
        
        #line 490 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelHoursComplaint;
        
        #line default
        #line hidden
        
        
        #line 494 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonComplainWithWorkHoursYes;
        
        #line default
        #line hidden
        
        
        #line 497 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonComplainWithWorkHoursNo;
        
        #line default
        #line hidden
        
        
        #line 502 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupboxDetailsOfInujury;
        
        #line default
        #line hidden
        
        
        #line 505 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockDetailsOfInjuryHeader;
        
        #line default
        #line hidden
        
        
        #line 506 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockDetailsOfInjuryAsterisk;
        
        #line default
        #line hidden
        
        
        #line 508 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxDetailsOfInjury;
        
        #line default
        #line hidden
        
        
        #line 511 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupboxDetailsOfTreatment;
        
        #line default
        #line hidden
        
        
        #line 514 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockDetailsOfTreatmentHeader;
        
        #line default
        #line hidden
        
        
        #line 515 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockDetailsOfTreatmentAsterisk;
        
        #line default
        #line hidden
        
        
        #line 517 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.Grid GridDetailsOfTreatment;
        
        #line default
        #line hidden
        
        
        #line 521 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFirstAid;
        
        #line default
        #line hidden
        
        
        #line 533 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.StackPanel SatckPanelFirstAid;
        
        #line default
        #line hidden
        
        
        #line 537 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonFirstAidYes;
        
        #line default
        #line hidden
        
        
        #line 543 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonFirstAidNo;
        
        #line default
        #line hidden
        
        
        #line 549 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxDetailsOfTreatment;
        
        #line default
        #line hidden
        
        
        #line 552 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupboxWhereAccidentInDeath;
        
        #line default
        #line hidden
        
        
        #line 554 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxWhereAccidentInDeath;
        
        #line default
        #line hidden
        
        
        #line 562 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupboxComments;
        
        #line default
        #line hidden
        
        
        #line 564 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxComments;
        
        #line default
        #line hidden
        
        
        #line 576 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelButtons;
        
        #line default
        #line hidden
        
        
        #line 578 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        #line default
        #line hidden
        
        
        #line 593 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.HazOcs;component/view/personnel/crewaccident/treatmentsubtabv" +
                    "iew.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\View\Personnel\CrewAccident\TreatmentSubTabView.xaml"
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
            this.ToolbarHeader = ((EvraTo.Framework.Resource.Controls.VToolbar)(target));
            return;
            case 2:
            this.PathButtonEditSummaryDetails = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 3:
            this.GridDetails = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.GroupboxTreatmentDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 5:
            this.StackPanelTreatmentDetails = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 6:
            this.LabelControlOffsignedAsAResult = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 7:
            this.GridOffsignsAsAResult = ((System.Windows.Controls.Grid)(target));
            return;
            case 8:
            this.RadComboBoxOffSigned = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 9:
            this.DatePickerAsAresultDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 10:
            this.LabelControlOffsignedPort = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 11:
            this.LookupControlOffsignedPort = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 12:
            this.GridViewDataColumnForOffsignedLookupCountry = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 13:
            this.GridViewDataColumnForOffsignedLookupPort = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 14:
            this.LabelControlTreatedAtShore = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 15:
            this.GridTreatedAshore = ((System.Windows.Controls.Grid)(target));
            return;
            case 16:
            this.ComboBoxShore = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 17:
            this.RadDatePickerTreatedShore = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 18:
            this.LabelControlTreatedPort = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 19:
            this.LookupControlTreatedPort = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 20:
            this.GridViewDataColumnForTreatedLookupCountry = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 21:
            this.GridViewDataColumnForTreatedLookupPort = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 22:
            this.LabelControlDrugAlcoholTest = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 23:
            this.RadioButtonDrugsOrAlcoholTestedYes = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 24:
            this.RadioButtonDrugsOrAlcoholTestedNo = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 25:
            this.LabelControlResultOfTheDrugTest = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 26:
            this.RadioButtonResultDrugsOrAlcoholTestedYes = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 27:
            this.RadioButtonResultDrugsOrAlcoholTestedNo = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 28:
            this.LabelControlAbleToResume = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 29:
            this.RadioButtonResumeWorkYes = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 30:
            this.RadioButtonResumeWorkNo = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 31:
            this.LabelControlNumberOfDaysIncapacitated = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 32:
            this.TextBoxDaysIncapacitated = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 33:
            this.LabelControlDutyResumedOn = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 34:
            this.DatePickerDutiesResumedOn = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 35:
            this.LabelControlComplainWithHours = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 36:
            this.StackPanelHoursComplaint = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 37:
            this.RadioButtonComplainWithWorkHoursYes = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 38:
            this.RadioButtonComplainWithWorkHoursNo = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 39:
            this.GroupboxDetailsOfInujury = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 40:
            this.TextBlockDetailsOfInjuryHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 41:
            this.TextBlockDetailsOfInjuryAsterisk = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 42:
            this.TextBoxDetailsOfInjury = ((System.Windows.Controls.TextBox)(target));
            return;
            case 43:
            this.GroupboxDetailsOfTreatment = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 44:
            this.TextBlockDetailsOfTreatmentHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 45:
            this.TextBlockDetailsOfTreatmentAsterisk = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 46:
            this.GridDetailsOfTreatment = ((System.Windows.Controls.Grid)(target));
            return;
            case 47:
            this.LabelControlFirstAid = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 48:
            this.SatckPanelFirstAid = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 49:
            this.RadioButtonFirstAidYes = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 50:
            this.RadioButtonFirstAidNo = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 51:
            this.TextBoxDetailsOfTreatment = ((System.Windows.Controls.TextBox)(target));
            return;
            case 52:
            this.GroupboxWhereAccidentInDeath = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 53:
            this.TextBoxWhereAccidentInDeath = ((System.Windows.Controls.TextBox)(target));
            return;
            case 54:
            this.GroupboxComments = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 55:
            this.TextBoxComments = ((System.Windows.Controls.TextBox)(target));
            return;
            case 56:
            this.StackPanelButtons = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 57:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 58:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591

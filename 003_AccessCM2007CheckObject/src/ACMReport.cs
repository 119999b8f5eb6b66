using System;
using Access = Microsoft.Office.Interop.Access;

namespace AccessCM2007
{
    /// <summary>A report's properties, as strings (each property names the Access property it reads).</summary>
    public class ACMReport
    {
        private readonly Access.Application application;

        internal ACMReport(ACMFile file, string name)
        {
            application = file.Application;
            Name = name;
        }

        public string Name { get; private set; }

        public string Caption { get { return Get("Caption"); } }
        public string DefaultView { get { return Get("DefaultView"); } }
        public string IsAllowFormView { get { return Get("AllowFormView"); } }
        public string IsAllowDatasheetView { get { return Get("AllowDatasheetView"); } }
        public string IsAllowPivotTableView { get { return Get("AllowPivotTableView"); } }
        public string IsAllowPivotChartView { get { return Get("AllowPivotChartView"); } }
        public string IsAllowLayoutView { get { return Get("AllowLayoutView"); } }
        public string PictureType { get { return Get("PictureType"); } }
        public string Picture { get { return Get("Picture"); } }
        public string IsPictureTiling { get { return Get("PictureTiling"); } }
        public string PictureAlign { get { return Get("PictureAlignment"); } }
        public string PictureSizeMode { get { return Get("PictureSizeMode"); } }
        public string Width { get { return Get("Width"); } }
        public string IsAutoCenter { get { return Get("AutoCenter"); } }
        public string IsAutoSize { get { return Get("AutoResize"); } }
        public string IsFitToScreen { get { return Get("FitToScreen"); } }
        public string BorderStyle { get { return Get("BorderStyle"); } }
        public string HasRecordSelector { get { return Get("RecordSelectors"); } }
        public string HasNavigationButtons { get { return Get("NavigationButtons"); } }
        public string NavigationCaption { get { return Get("NavigationCaption"); } }
        public string HasDividingLines { get { return Get("DividingLines"); } }
        public string ScrollBars { get { return Get("ScrollBars"); } }
        public string HasControlBox { get { return Get("ControlBox"); } }
        public string HasCloseButton { get { return Get("CloseButton"); } }
        public string MinMaxButton { get { return Get("MinMaxButtons"); } }
        public string IsMoveable { get { return Get("Moveable"); } }
        public string SplitFormSize { get { return Get("SplitFormSize"); } }
        public string SplitFormOrientation { get { return Get("SplitFormOrientation"); } }
        public string HasSplitFormSplitterBar { get { return Get("SplitFormSplitterBar"); } }
        public string SplitFormDatasheet { get { return Get("SplitFormDatasheet"); } }
        public string SplitFormPrinting { get { return Get("SplitFormPrinting"); } }
        public string IsSaveSplitterBarPosition { get { return Get("SaveSplitterBarPosition"); } }
        public string IsSubdatasheetExpanded { get { return Get("SubdatasheetExpanded"); } }
        public string SubdatasheetHeight { get { return Get("SubdatasheetHeight"); } }
        public string GridX { get { return Get("GridX"); } }
        public string GridY { get { return Get("GridY"); } }
        public string IsLayoutForPrint { get { return Get("LayoutForPrint"); } }
        public string Orientation { get { return Get("Orientation"); } }
        public string PaletteSource { get { return Get("PaletteSource"); } }
        public string RecordSource { get { return Get("RecordSource"); } }
        public string RecordsetType { get { return Get("RecordsetType"); } }
        public string IsFetchDefault { get { return Get("FetchDefaults"); } }
        public string Filter { get { return Get("Filter"); } }
        public string IsFilterOn { get { return Get("FilterOn"); } }
        public string IsFilterOnLoad { get { return Get("FilterOnLoad"); } }
        public string OrderBy { get { return Get("OrderBy"); } }
        public string IsOrderByOnLoad { get { return Get("OrderByOnLoad"); } }
        public string IsWaitForPostProcessing { get { return Get("WaitForPostProcessing"); } }
        public string CanDataEntry { get { return Get("DataEntry"); } }
        public string IsAllowAdditions { get { return Get("AllowAdditions"); } }
        public string IsAllowDeletions { get { return Get("AllowDeletions"); } }
        public string IsAllowEdits { get { return Get("AllowEdits"); } }
        public string IsAllowFilters { get { return Get("AllowFilters"); } }
        public string RecordLocks { get { return Get("RecordLocks"); } }
        public string IsPopUp { get { return Get("PopUp"); } }
        public string IsModal { get { return Get("Modal"); } }
        public string Cycle { get { return Get("Cycle"); } }
        public string RibbonName { get { return Get("RibbonName"); } }
        public string Toolbar { get { return Get("Toolbar"); } }
        public string IsShortcutMenu { get { return Get("ShortcutMenu"); } }
        public string MenuBar { get { return Get("MenuBar"); } }
        public string ShortcutMenuBar { get { return Get("ShortcutMenuBar"); } }
        public string HasModule { get { return Get("HasModule"); } }
        public string UseDefaultPaperSize { get { return Get("UseDefaultPaperSize"); } }
        public string IsFastLaserPrinting { get { return Get("FastLaserPrinting"); } }
        public string Tag { get { return Get("Tag"); } }

        /// <summary>Reads a property of the report, opened in design view while it is read.</summary>
        private string Get(string property)
        {
            bool loaded = application.CurrentProject.AllReports[Name].IsLoaded;
            if (!loaded)
                application.DoCmd.OpenReport(Name, Access.AcView.acViewDesign);
            try
            {
                return Convert.ToString(application.Reports[Name].Properties[property].Value);
            }
            finally
            {
                if (!loaded)
                    application.DoCmd.Close(Access.AcObjectType.acReport, Name);
            }
        }
    }
}

using System;
using System.Globalization;
using Check;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelCM2007
{
    /// <summary>The Excel check module: exams from directories and packages, scored in Excel.</summary>
    public class ExcelCM : CheckModule
    {
        private const int MinimumVersion = 12;       // Excel 2007
        private const int ServicePackBuild = 6425;   // Excel 2007 SP2: older builds of 12.0 need the service pack

        private readonly Excel.Application excel;

        public ExcelCM()
        {
            try
            {
                excel = new Excel.Application();
            }
            catch (Exception e)
            {
                throw new ProgramNotInstalledException(e);
            }
            double version = double.Parse(excel.Version, CultureInfo.InvariantCulture);
            if (version < MinimumVersion)
                throw new InvalidVersionException();
            HasWarning = (int)version == MinimumVersion && excel.Build < ServicePackBuild;
        }

        /// <summary>The version of the Excel found.</summary>
        public string Version
        {
            get { return excel.Version; }
        }

        /// <summary>The Excel found is too old a build for the module: its service pack is wanted.</summary>
        public bool HasWarning { get; private set; }

        /// <summary>Opens a workbook in Excel for the user.</summary>
        public void OpenFile(string filename)
        {
            excel.Visible = true;
            excel.Workbooks.Open(filename);
        }

        /// <summary>Opens the exam workbook exported from the source at index in Excel; returns its place among Excel's workbooks.</summary>
        public int OpenDocument(string filename, int index)
        {
            OpenFile(filename);
            return excel.Workbooks.Count;
        }

        protected override Exception InChecking(Exception inner)
        {
            return new InCheckingException(inner);
        }

        protected override CheckSession Open(string sourceFile, string targetFile)
        {
            Excel.Workbook source = excel.Workbooks.Open(sourceFile);
            try
            {
                return new ExcelSession(source, excel.Workbooks.Open(targetFile));
            }
            catch
            {
                source.Close(false);
                throw;
            }
        }

        private class ExcelSession : CheckSession
        {
            private readonly Excel.Workbook source, target;

            public ExcelSession(Excel.Workbook source, Excel.Workbook target)
            {
                this.source = source;
                this.target = target;
            }

            public override bool Run(string function, string[] args, out string comment)
            {
                return CreateCheckObject<CheckObject.ICheckObject>(function).Check(source, target, args, out comment);
            }

            public override void Dispose()
            {
                source.Close(false);
                target.Close(false);
            }
        }
    }
}

using Microsoft.Office.Interop.Excel;

namespace ExcelCM2007.CheckObject
{
    /// <summary>
    /// A check function of the Excel module, found by its name (&lt;Function&gt;Object). src is the model answer,
    /// dest the student's workbook. A fault of the check data or the model answer throws InvalidCheckDataException.
    /// </summary>
    interface ICheckObject
    {
        bool Check(Workbook src, Workbook dest, string[] args, out string comment);
    }
}

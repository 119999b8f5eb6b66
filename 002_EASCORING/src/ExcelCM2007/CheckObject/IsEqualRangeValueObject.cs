using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Check;
using Microsoft.Office.Interop.Excel;

namespace ExcelCM2007.CheckObject
{
    /// <summary>
    /// Compares the values of a range between the model answer and the student's workbook. args are the sheet's
    /// name and the range (A1 style). Every cell that differs is named in the comment with both values.
    /// </summary>
    class IsEqualRangeValueObject : ICheckObject
    {
        private const string EXCEPTION_MSG_NO_SOURCE_RANGE = "정답 파일에 '{0}' 시트의 {1} 범위가 없습니다. 시트 이름과 범위를 제대로 입력했는지 확인하기 바랍니다.";
        private const string EXCEPTION_MSG_NO_SHEET = "'{0}' 시트가 없습니다.";
        private const string EXCEPTION_MSG_VALUE_INVALID = "{0}!{1} 셀의 값({2})이 정답({3})과 다릅니다.";
        private const string EMPTY_CELL = "빈 셀";

        public bool Check(Workbook src, Workbook dest, string[] args, out string comment)
        {
            if (args.Length < 2)
                throw new InvalidCheckDataException("인자 개수가 부족합니다.");
            string sheet = args[0];
            string address = args[1];

            Range srcRange;
            try
            {
                srcRange = ((Worksheet)src.Worksheets[sheet]).get_Range(address);
            }
            catch (COMException)
            {
                throw new InvalidCheckDataException(string.Format(EXCEPTION_MSG_NO_SOURCE_RANGE, sheet, address));
            }

            Range destRange;
            try
            {
                destRange = ((Worksheet)dest.Worksheets[sheet]).get_Range(address);
            }
            catch (COMException)
            {
                comment = string.Format(EXCEPTION_MSG_NO_SHEET, sheet);
                return false;
            }

            Array model = AsArray(srcRange.Value2), answer = AsArray(destRange.Value2);
            var wrong = new List<string>();
            for (int r = model.GetLowerBound(0); r <= model.GetUpperBound(0); r++)
            {
                for (int c = model.GetLowerBound(1); c <= model.GetUpperBound(1); c++)
                {
                    object expected = model.GetValue(r, c), actual = answer.GetValue(r, c);
                    if (!IsEqual(expected, actual))
                    {
                        string cell = CellName(srcRange.Row + r - model.GetLowerBound(0), srcRange.Column + c - model.GetLowerBound(1));
                        wrong.Add(string.Format(EXCEPTION_MSG_VALUE_INVALID, sheet, cell, actual ?? EMPTY_CELL, expected ?? EMPTY_CELL));
                    }
                }
            }

            comment = string.Join("\r\n", wrong);
            return wrong.Count == 0;
        }

        /// <summary>Value2 of one cell is the value itself; of several, a [row, column] array.</summary>
        private static Array AsArray(object value2)
        {
            Array values = value2 as Array;
            if (values != null)
                return values;
            values = new object[1, 1];
            values.SetValue(value2, 0, 0);
            return values;
        }

        private static bool IsEqual(object expected, object actual)
        {
            if (expected is double && actual is double)
                return Math.Abs((double)expected - (double)actual) <= 1e-9 * Math.Max(1.0, Math.Abs((double)expected));
            return Equals(expected, actual);
        }

        private static string CellName(int row, int column)
        {
            string letters = string.Empty;
            for (; column > 0; column = (column - 1) / 26)
                letters = (char)('A' + (column - 1) % 26) + letters;
            return letters + row;
        }
    }
}

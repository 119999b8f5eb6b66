/*
 * Builds an XML report from a tree of CheckResultItem results and can save it to a file.
 * ToXMLString writes fixed header lines (report version, program type, user id, exam descriptor,
 * current time, root score). It then walks the root's children depth-first through
 * recu_GetReportXMLString, giving each node one flat item line with a hyphen-joined index path and
 * name path. GetExamParameter builds the exam line by matching the root's Name against a series of
 * patterns, and the root's Tag chooses between the check keys and the reset keys. ToXMLFile wraps
 * ToXMLString in a UTF-8 file write.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

using System.IO;
using System.Security;

namespace EASCORING
{
    using Check;

    /// <summary>
    /// Report 클래스 (XML 저장에 사용됨)
    /// </summary>
    public static class Report
    {
        // XML 파일 관련 상수
        #region - XML 파일 관련 상수 -
        private const string XML_REPORT_VERSION = "1.0";
        /// <summary>
        /// The declared UTF-8 encoding agrees with the Encoding.UTF8 writer used in ToXMLFile.
        /// </summary>
        private const string XML_LINE_01 = @"<?xml version=""1.0"" encoding=""UTF-8""?>";
        /// <summary>
        /// Opens the root element; XML_LINE_LAST closes it, and ToXMLString writes these two lines
        /// first and last around everything else.
        /// </summary>
        private const string XML_LINE_02 = @"<report version=""{0}"">";

        private const string XML_LINE_LAST = @"</report>";
        private const string XML_INFO_PROGRAM = @"	<program type=""{0}""/>";
        private const string XML_INFO_USER = @"	<user value=""{0}""/>";
        /// <summary>
        /// {0} takes a key constant from Program inserted as written, and {1} takes the attribute
        /// text from GetExamParameter, which starts with its own leading space.
        /// </summary>
        private const string XML_INFO_EXAM = @"	<exam {0}{1}/>";
        private const string XML_INFO_DATE = @"	<date value=""{0}""/>";
        private const string XML_INFO_SCORE = @"	<score value=""{0}""/>";

        private const string XML_INFO_DATA_HEADER = @"	<data>";
        private const string XML_INFO_DATA_TAIL = @"	</data>";
        /// <summary>
        /// Filled once per node; the value is the bool text of IsCorrect, so "True" or "False".
        /// </summary>
        private const string XML_INFO_DATA_PARTITION = @"		<item no=""{0}"" name=""{1}"" value=""{2}""/>";
        #endregion // XML 파일 관련 상수

        /// <summary>
        /// [Check.CheckResultItem 전용] XML에 기록할 시험 항목을 문자열로 반환합니다.
        /// </summary>
        /// <param name="_root">Check.CheckResultItem 객체</param>
        /// <returns>XML에 기록할 시험 항목 정보</returns>
        public static string GetExamParameter(CheckResultItem _root)
        {
            // Because of the "as" cast, a null or non-string Tag becomes null and selects the
            // reset keys, the same as any string other than "CHECK".
            string flag = _root.Tag as string;

            #region 문제 목록을 EAS로 보낼 때
            // Both groups are lazy. For "#12 :abc", group 1 becomes "12", and only group 1 is
            // written.
            Regex examNoPattern = new Regex(@"#(.+?) :(.+?)");
            if (examNoPattern.IsMatch(_root.Name))
            {
                Match match = examNoPattern.Match(_root.Name);

                string key = (flag == "CHECK") ? Program.XML_EXAM_KEY_1 : Program.XML_RESET_EXAM_KEY_1;
                string value = string.Format(" value=\"{0}\"", SecurityElement.Escape(match.Groups[1].Value));
                return string.Format(XML_INFO_EXAM, key, value);
            }
            #endregion // 문제 목록을 EAS로 보낼 때
            #region 문제 목록에서 받을 때
            // The pattern is not anchored, so "no=" or "번호=" can appear anywhere in the name. For
            // "no=A3 x", group 2 becomes "A3".
            Regex listNoPattern = new Regex(@"(no|번호)=(\S+)");
            if (listNoPattern.IsMatch(_root.Name))
            {
                Match match = listNoPattern.Match(_root.Name);

                string key = (flag == "CHECK") ? Program.XML_EXAM_KEY_2 : Program.XML_RESET_EXAM_KEY_2;
                string value = string.Format(" value=\"{0}\"", SecurityElement.Escape(match.Groups[2].Value));
                return string.Format(XML_INFO_EXAM, key, value);
            }
            #endregion // 문제 목록에서 받을 때
            #region 응시테스트 선택에서 받을 때
            // Only a single digit is captured as the step number. For "Step3 : Writing )", group 1
            // is "3", and group 2 becomes "Writing" after the trailing ")" is removed and the rest
            // trimmed.
            Regex stepPattern = new Regex(@"Step(\d) : (.+)");
            if (stepPattern.IsMatch(_root.Name))
            {
                Match match = stepPattern.Match(_root.Name);
                string key = (flag == "CHECK") ? Program.XML_EXAM_KEY_3 : Program.XML_RESET_EXAM_KEY_3;

                string examname = match.Groups[2].Value;
                if (examname.EndsWith(")"))
                {
                    examname = examname.Substring(0, examname.Length - 1).Trim();
                }

                // The step number is left unescaped because \d only admits digits.
                string value = string.Format(" value=\"{0}\" name=\"{1}\"", match.Groups[1].Value, SecurityElement.Escape(examname));
                return string.Format(XML_INFO_EXAM, key, value);
            }
            #endregion // 응시테스트 선택에서 받을 때
            #region 시험버전 수정에서 받을 때
            Regex versionStepPattern = new Regex(@"Step(\d) : (.+)");
            if (versionStepPattern.IsMatch(_root.Name))
            {
                Match match = versionStepPattern.Match(_root.Name);
                string key = (flag == "CHECK") ? Program.XML_EXAM_KEY_3 : Program.XML_RESET_EXAM_KEY_3;

                string examname = match.Groups[2].Value;
                if (examname.EndsWith(")"))
                {
                    examname = examname.Substring(0, examname.Length - 1).Trim();
                }

                string value = string.Format(" value=\"{0}\" name=\"{1}\"", match.Groups[1].Value, SecurityElement.Escape(examname));
                return string.Format(XML_INFO_EXAM, key, value);
            }
            #endregion // 시험버전 수정에서 받을 때
            #region 예외상황
            // Reached when no pattern matches. The exception propagates out of ToXMLString and
            // ToXMLFile.
            throw new InvalidDataException("문제 정보를 XML에 내보낼 수 없습니다!");
            #endregion // 예외상황
        }

        /// <summary>
        /// [Check.CheckResultItem 전용] Root로부터 XML 파일에 저장할 문자열을 가져옵니다.
        /// </summary>
        /// <param name="_root">Check.CheckResultItem 객체</param>
        /// <returns>XML 파일에 저장할 문자열</returns>
        public static string ToXMLString(CheckResultItem _root)
        {
            StringBuilder sb = new StringBuilder();

            // 리포트를 차례로 생성합니다.
            sb.AppendLine(XML_LINE_01);
            // Header lines are appended in a fixed order before the data block.
            sb.AppendLine(string.Format(XML_LINE_02, XML_REPORT_VERSION));
            sb.AppendLine(string.Format(XML_INFO_PROGRAM, Program.XML_NAME_PROGRAM_TYPE));
            sb.AppendLine(string.Format(XML_INFO_USER, Program.USER_ID));
            // If this throws, the lines already appended are discarded, because nothing is
            // returned.
            sb.AppendLine(GetExamParameter(_root));
            // DateTime.Now is formatted with the current culture's default pattern, so the date
            // text depends on the machine's locale.
            sb.AppendLine(string.Format(XML_INFO_DATE, DateTime.Now));
            sb.AppendLine(string.Format(XML_INFO_SCORE, _root.Score));
            sb.AppendLine(XML_INFO_DATA_HEADER);

            // 하위 항목의 결과 출력
            int idx = 1;
            // 하위 항목 반복
            foreach (var item in _root.Children)
            {
                // [CheckResultItem 전용] 항목별 XML 문자열 만들기
                recu_GetReportXMLString(sb, item, idx.ToString(), item.Name);

                // Top-level indexes start at 1, giving "1", "2", and so on.
                ++idx; // 하위 항목 인덱스 증가
            }

            sb.AppendLine(XML_INFO_DATA_TAIL);
            sb.AppendLine(XML_LINE_LAST);

            return sb.ToString();
        }

        public static void ToXMLFile(string _filename, CheckResultItem _root)
        {
            // FileMode.Create truncates an existing file before the report is built, so an
            // exception from ToXMLString leaves it empty (and closed). Encoding.UTF8 writes a byte order mark.
            using (StreamWriter sw = new StreamWriter(
                            new FileStream(
                                _filename,
                                FileMode.Create,
                                FileAccess.Write),
                            Encoding.UTF8))
            {
                // The whole report is built in memory before anything is written.
                sw.Write(ToXMLString(_root));
            }
        }
        
        /// <summary>
        /// [CheckResultItem 전용] 항목별 XML 문자열 만들기
        /// </summary>
        /// <param name="_sb">문자열 추가할 StringBuilder</param>
        /// <param name="_ritem">대상 체크결과 항목</param>
        /// <param name="_index">인덱스 문자열</param>
        /// <param name="_name">문제번호 문자열</param>
        private static void recu_GetReportXMLString(StringBuilder _sb, CheckResultItem _ritem,
                                                    string _index, string _name)
        {
            // The parent line is written before its children. For example, child "A" at index 1
            // with children "x" and "y" yields no="1" name="A", then no="1-1" name="A-x", then
            // no="1-2" name="A-y".
            _sb.AppendLine(string.Format(XML_INFO_DATA_PARTITION, _index, SecurityElement.Escape(_name), _ritem.IsCorrect.ToString()));

            // 하위 항목의 결과 출력
            int idx2 = 1;
            // 하위 항목 반복
            foreach (var item in _ritem.Children)
            {
                // [CheckResultItem 전용] 항목별 XML 문자열 만들기
                recu_GetReportXMLString(_sb, item, _index + "-" + idx2.ToString(), _name + "-" + item.Name);

                // Numbering restarts at 1 under each parent, and each level adds one "-n" segment
                // to the index.
                ++idx2; // 하위 항목 인덱스 증가
            }
        }
    }
}

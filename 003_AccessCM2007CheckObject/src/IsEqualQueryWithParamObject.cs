/*
 * Grades a parameter query by running the answer file's query and the submitted file's query of
 * the same name with the same parameter values, then comparing their results. Check substitutes
 * values given as 'name:value' pairs into each SQL text through TranslateQuery, runs both, and
 * parses each returned text into a grid with MakeResultToTable, whose first row is the header. The
 * grids are compared cell by cell when the answer SQL has an ORDER BY, and row by row in any order
 * otherwise. On a COM error it retries with parameters forced to 1, and as a last resort compares
 * the SQL texts, marking differences with Diff. Mismatching results go into the comment as HTML
 * tables from MakeResultToHTML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelvoVik;
using System.Text.RegularExpressions;

namespace AccessCM2007.CheckObject
{
    class IsEqualQueryWithParamObject : ICheckObject
    {
        private const string EXCEPTION_MSG_NO_SOURCE_QUERY = "{0} 쿼리가 정답 파일에 없습니다. 테이블 이름을 제대로 입력했는지 확인해보기 바랍니다.";
        private const string EXCEPTION_MSG_NO_QUERY = "'{0}' 쿼리가 없습니다.";
        private const string EXCEPTION_MSG_INVALID_QUERY = "{0} 쿼리('{1}')가 정답('{2}')과 다릅니다.";
        private const string EXCEPTION_MSG_INVALID_QUERY_RESULT = "{0} 쿼리 결과가 정답과 다릅니다.\r\n\r\n<b>사용자</b>\r\n{1}\r\n<b>정답</b>\r\n{2}";

        public bool Check(ACMFile src, ACMFile dest, string[] args, out string comment)
        {
            // The two arguments are the query name and the parameter list. This
            // InvalidCheckDataException, like every other one thrown in Check, is not caught here
            // and leaves the method without a result.
            if (args.Length < 2) // 인자 개수가 잘못되면
                throw new InvalidCheckDataException("인자 개수가 부족합니다.");
            string queryName = args[0]; // 쿼리 이름
            string paramInfo = args[1]; // 파라메터 정보 - 사용자 입력 파라메터는 '파라메터 이름1:값1,파라메터 이름2:값2,...' 등과 같은 형태로 입력 (모든 사용자 입력 파라메터는 값과 이름 쌍이 모두 지정되어 있다고 가정한다)

            try
            {
                // reload all queries
                src.Reload();
                dest.Reload();

                // 정답 테이블을 열어 지정된 쿼리를 찾는다.
                ACMQueryDef srcQuery = src.GetQueryDef(queryName);
                // A missing answer query is an authoring error and propagates out of Check. A
                // missing submitted query is a grading failure that the final catch returns as
                // false with the message.
                if (srcQuery == null) // 지정된 쿼리가 없으면
                    throw new InvalidCheckDataException(string.Format(EXCEPTION_MSG_NO_SOURCE_QUERY, queryName));
                // 채점 테이블을 연다.
                ACMQueryDef destQuery = dest.GetQueryDef(queryName);
                if (destQuery == null) // 지정된 쿼리가 없으면
                    throw new CheckException(string.Format(EXCEPTION_MSG_NO_QUERY, queryName));

                try
                {
                    // Both texts get the same substitutions. A malformed pair throws
                    // InvalidCheckDataException, which neither catch below takes.
                    string srcSql = TranslateQuery(srcQuery.SQL, paramInfo);
                    string destSql = TranslateQuery(destQuery.SQL, paramInfo);
                    // 두 개의 쿼리를 실행한다.
                    string srcExecuted = src.ExecuteSQL(srcSql, null);
                    string destExecuted = dest.ExecuteSQL(destSql, null);
                    string[,] srcResult = MakeResultToTable(srcExecuted);
                    string[,] destResult = MakeResultToTable(destExecuted);
                    // This stays null unless IsEqualTable finds equal dimensions. A null
                    // errorCheck makes MakeResultToHTML mark every cell of both tables.
                    bool[,] errorCheck = null;

                    // Only the answer SQL decides whether row order counts. If it contains 'order
                    // by' in any case, rows must line up exactly; otherwise any permutation of
                    // rows passes.
                    if (srcSql.IndexOf("order by", StringComparison.CurrentCultureIgnoreCase) != -1)
                    {
                        // The message puts the submitted table first and the answer second, both
                        // marked from the same errorCheck. That array fits both tables because
                        // IsEqualTable only fills it when their sizes agree.
                        if(IsEqualTable(srcResult, destResult, out errorCheck) == false)
                            throw new CheckException(string.Format(EXCEPTION_MSG_INVALID_QUERY_RESULT, queryName, MakeResultToHTML(destResult, ref errorCheck), MakeResultToHTML(srcResult, ref errorCheck)));    // 두 테이블이 다르면
                    }
                    // order by 문이 없으면 결론적으로 정렬이 무의미하니 무시한다.
                    else if(IsEqualTableNoOrder(srcResult, destResult) == false)
                        throw new CheckException(string.Format(EXCEPTION_MSG_INVALID_QUERY_RESULT, queryName, MakeResultToHTML(destResult, ref errorCheck), MakeResultToHTML(srcResult, ref errorCheck)));    // 두 테이블이 다르면
                }
                catch (System.Runtime.InteropServices.COMException ue)
                {
                    // 사용자 입력이 잘못 설정된 경우에는 결과 테이블에 오류가 생겨 양식이 다를 수 있음.
                    // 사용자 입력 파라메터를 '1'로 바꿔 쿼리를 만들어 결과를 비교한다.
                    if (ue.Message.Contains("매개 변수") == true)
                    {
                        // A COM error mentioning "매개 변수" is retried from the untranslated SQL,
                        // with each "=[...]" replaced by "=1", so "x=[a] AND y=[b]" becomes "x=1 AND y=1".
                        Regex rx = new Regex("=\\[.+?\\]", RegexOptions.Multiline);
                        // A CheckException thrown in this retry is not a COMException. It
                        // therefore leaves this catch and reaches the outer catch, so Check
                        // returns false with its message.
                        try
                        {
                            string srcSql = rx.Replace(srcQuery.SQL, "=1");
                            string destSql = rx.Replace(destQuery.SQL, "=1");
                            // 두 개의 쿼리를 실행한다.
                            string srcExecuted = src.ExecuteSQL(srcSql, null);
                            string destExecuted = dest.ExecuteSQL(destSql, null);
                            string[,] srcResult = MakeResultToTable(srcExecuted);
                            string[,] destResult = MakeResultToTable(destExecuted);
                            bool[,] errorCheck = null;

                            if (srcSql.IndexOf("order by", StringComparison.CurrentCultureIgnoreCase) != -1)
                            {
                                if (IsEqualTable(srcResult, destResult, out errorCheck) == false)
                                    throw new CheckException(string.Format(EXCEPTION_MSG_INVALID_QUERY_RESULT, queryName, MakeResultToHTML(destResult, ref errorCheck), MakeResultToHTML(srcResult, ref errorCheck)));    // 두 테이블이 다르면
                            }
                            // order by 문이 없으면 결론적으로 정렬이 무의미하니 무시한다.
                            else if (IsEqualTableNoOrder(srcResult, destResult) == false)
                                throw new CheckException(string.Format(EXCEPTION_MSG_INVALID_QUERY_RESULT, queryName, MakeResultToHTML(destResult, ref errorCheck), MakeResultToHTML(srcResult, ref errorCheck)));    // 두 테이블이 다르면
                        }
                        catch(System.Runtime.InteropServices.COMException)
                        {
                            // 그래도 쿼리 실행에 문제가 발생한 경우는 둘 쿼리가 다른 것으로 간주한다.
                            // 오류 메시지도 좀 더 보기 편한 값으로 수정한다.
                            if (srcQuery.SQL != destQuery.SQL)
                            {
                                // This is reached only when even the retry fails. If the two SQL
                                // texts are identical, no exception is thrown and Check returns
                                // true; otherwise the message shows the submitted SQL marked up by
                                // Diff beside the answer SQL.
                                string diff = Diff(srcQuery.SQL, destQuery.SQL);
                                throw new CheckException(string.Format(EXCEPTION_MSG_INVALID_QUERY, queryName, diff, srcQuery.SQL));
                            }
                        }
                    }
                    // 다른 오류면
                    else
                    {
                        // A COM error that does not mention the parameter text is logged and then
                        // judged by SQL text alone, under the same rule: equal text passes, and
                        // different text fails with a Diff.
                        Logger.WriteLine(ue.Message);
                        Logger.WriteLine(ue.StackTrace);

                        if (srcQuery.SQL != destQuery.SQL)
                        {
                            string diff = Diff(srcQuery.SQL, destQuery.SQL);
                            throw new CheckException(string.Format(EXCEPTION_MSG_INVALID_QUERY, queryName, diff, srcQuery.SQL));
                        }
                    }
                }

                // no error, no comments
                comment = string.Empty;

                return true;
            }
            catch (CheckException ce)
            {
                comment = ce.Message;

                return false;
            }
        }

        /// <summary>
        /// 정답 쿼리에 있는 사용자 입력 파라메터를 지정된 값으로 바꿔준다.
        /// '=' 다음에 오는 파라메터는 지정된 값 그대로, 그 밖의 위치에 있는 파라메터는 큰따옴표로 감싼 값으로 바꾼다.
        /// </summary>
        /// <param name="query">정답 쿼리</param>
        /// <param name="paramList">사용자 입력 파라메터 이름, 값 쌍. '1:20090501,2:3' 형태로 지정되며 사용자 파라메터 개수만큼 입력해주어야 한다.</param>
        /// <returns>변환된 쿼리</returns>
        private string TranslateQuery(string query, string paramList)
        {
            // Pairs are applied in list order. For example, with paramList "[a]:5" and query
            // "WHERE x = [a] AND y LIKE [a]", the regex turns "= [a]" into "=5" and the plain
            // Replace quotes the rest, giving WHERE x =5 AND y LIKE "5".
            string _query = query;

            // Because items are split on ',' and then ':', neither names nor values can contain
            // those characters. An empty paramList yields one empty item, which fails the two-part
            // test and throws.
            foreach (string paramItem in paramList.Split(','))
            {
                string[] paramPair = paramItem.Split(':');
                if (paramPair.Length != 2)
                    throw new InvalidCheckDataException(string.Format("정답 파일의 사용자 입력 파라메터 인자가 잘못됐습니다.\r\n{0}", paramItem));

                // 쿼리에 입력된 '='칸으로 시작하는 사용자 입력 파라메터(정답이라고 가정)에 대해 지정된 값의 매칭을 수행한다.
                Regex pattern = new Regex(string.Format("=\\s*{0}", Regex.Escape(paramPair[0])),
                    RegexOptions.Multiline | RegexOptions.ECMAScript);
                // The '=' replacement must run before the plain Replace below, or that Replace
                // would already have quoted the value after '='. The Replace matches plain
                // substrings, so the name is replaced wherever it occurs in the SQL text,
                // including inside longer names.
                _query = pattern.Replace(_query, "=" + paramPair[1]); // 지정된 값으로 변경한다.

                // 그 밖의 위치에 있는 사용자 입력 파라메터는 큰따옴표로 감싼 값으로 바꾼다.
                _query = _query.Replace(paramPair[0], string.Format("\"{0}\"", paramPair[1]));
            }

            return _query;
        }

        /// <summary>
        /// These separators define the format MakeResultToTable expects from ExecuteSQL: rows end
        /// with CRLF and fields are split at every comma.
        /// </summary>
        private static string[] lineSeparator = { "\r\n" };
        private static char[] fieldSeparator = { ',' };

        /// <summary>
        /// Rebuilds the submitted SQL from its tokens, with differing parts wrapped in &lt;span&gt;
        /// markup. Both texts are tokenized on spaces with the spaces kept as tokens, and patterns
        /// over dest indexes come from the edit script via Patternizer. The output is assembled by
        /// inserting at the front while dp walks down from the last dest token.
        /// </summary>
        private string Diff(string _src, string _dest)
        {
            string[] src, dest;
            uint count;
            src = Split(_src, false, " ");
            dest = Split(_dest, false, " ");

            MelvoVik.Difference.EditScript[] esp = MelvoVik.Difference.Diff(src, dest, out count, null);

            StringBuilder sb = new StringBuilder(dest.Length * 4);
            int dp = dest.Length - 1;

            IEnumerable<BasePattern> pat = Patternizer.Patternize(src, dest, esp);

            foreach (BasePattern p in pat)
            {
                // For a pattern with invalid tokens, the dest tokens above MaxIndex are copied
                // first. Then dp jumps below MinIndex, so tokens MinIndex through MaxIndex appear
                // only as the markup chosen by Type; PatternType.nothing adds none, so those
                // tokens are dropped.
                if (p.HasInvalid)
                {
                    for (int k = dp; k > p.MaxIndex; --k)
                    {
                        // This guard skips any index at or beyond dest.Length.
                        if (k < dest.Length)
                            sb.Insert(0, dest[k]);
                    }
                    dp = p.MinIndex - 1;

                    switch (p.Type)
                    {
                        case PatternType.seltaker:
                            {
                                sb.Insert(0, string.Format("<span>{0}</span>", p.RemoveValue) + "\r\n");
                            }
                            break;
                        case PatternType.write:
                            {
                                sb.Insert(0, "<span>" + p.RemoveValue + "</span>");
                            }
                            break;
                        case PatternType.nothing:
                            break;
                        case PatternType.active:
                            {
                                // Each space in the removed text is wrapped on its own, so
                                // whitespace differences stay visible.
                                sb.Insert(0, p.RemoveValue.Replace(" ", "<span> </span>"));
                            }
                            break;
                        case PatternType.remove:
                            {
                                sb.Insert(0, string.Format("<span>{0}</span>", p.RemoveValue));
                            }
                            break;
                        case PatternType.active2:
                            {
                                sb.Insert(0, string.Format("<span>{0}</span>", p.RemoveValue));
                            }
                            break;
                    }
                }
                else if (p.Type == PatternType.paraminmid)
                {
                    // A paraminmid pattern only flushes tokens above Position and then sets dp to
                    // Position. The token at Position is therefore kept and copied later.
                    for (int k = dp; k > p.Position; --k)
                    {
                        if (k < dest.Length)
                            sb.Insert(0, dest[k]);
                    }
                    dp = p.Position;
                }
            }

            // Tokens left from dp down to 0 belong to no pattern and are copied unchanged.
            for (int k = dp; k >= 0; --k)
            {
                sb.Insert(0, dest[k]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// With _isRemoveSep true this is String.Split without empty entries, so separators vanish.
        /// Otherwise each separator becomes its own entry and joining the result restores the
        /// input; for example, "a  b" split on " " gives a, space, space, b.
        /// </summary>
        public string[] Split(string _string, bool _isRemoveSep, params string[] _sep)
        {
            if (_isRemoveSep == true)
                return _string.Split(_sep, StringSplitOptions.RemoveEmptyEntries);
            else
            {
                List<string> result = new List<string>();

                int prev = 0;
                for (int i = 0; i < _string.Length; ++i)
                {
                    // When several separators match at i, the first one in _sep wins. i then moves
                    // to that separator's last character, so the loop's ++ resumes right after it.
                    foreach (string sep in _sep)
                    {
                        if ((i + sep.Length) <= _string.Length && _string.Substring(i, sep.Length) == sep)
                        {
                            // prev == i means no text lies between this separator and the previous
                            // one. Only the separator is added, which keeps consecutive separators
                            // as separate tokens.
                            if (prev == i)
                            {
                                result.Add(sep);
                                prev = i + sep.Length;
                                i += sep.Length - 1;
                                break;
                            }
                            else
                            {
                                result.Add(_string.Substring(prev, i - prev));
                                result.Add(sep);
                                prev = i + sep.Length;
                                i += sep.Length - 1;
                                break;
                            }
                        }
                    }
                }

                // This adds any text after the last separator.
                if (prev < _string.Length)
                    result.Add(_string.Substring(prev, _string.Length - prev));

                return result.ToArray();
            }
        }

        /// <summary>
        /// The first line fixes the column count. For example, "a,b\r\nx,y" becomes a 2x2 grid with
        /// row 0 holding a and b. Fields beyond that count in later lines are ignored, and an empty
        /// input yields a 1x1 grid holding an empty string.
        /// </summary>
        public string[,] MakeResultToTable(string _result)
        {
            string[] lines = _result.Split(lineSeparator, StringSplitOptions.None);
            int rows = lines.Length;

            string[] fields = lines[0].Split(fieldSeparator, StringSplitOptions.None);
            int cols = fields.Length;

            string[,] result = new string[rows, cols];

            for (int i = 0; i < rows; ++i)
            {
                string[] rowFields = lines[i].Split(fieldSeparator, StringSplitOptions.None);
                for (int k = 0; k < cols; ++k)
                    result[i, k] = rowFields[k];
            }

            return result;
        }

        /// <summary>
        /// Compares strictly, header row included. On a size mismatch it returns false with
        /// errorCheck null; otherwise every cell is checked and each differing one is flagged in
        /// errorCheck.
        /// </summary>
        public bool IsEqualTable(string[,] src, string[,] dest, out bool[,] errorCheck)
        {
            errorCheck = null;
            if (src.GetLength(0) != dest.GetLength(0) || src.GetLength(1) != dest.GetLength(1))
                return false;

            int rows = src.GetLength(0);
            int cols = src.GetLength(1);
            errorCheck = new bool[rows, cols];

            bool equal = true;
            for (int i = 0; i < rows; ++i)
            {
                for (int k = 0; k < cols; ++k)
                    if (src[i, k] != dest[i, k])
                    {
                        errorCheck[i, k] = true;
                        equal = false;
                    }
            }

            return equal;
        }

        /// <summary>
        /// Pairs each src row, header included, with a not-yet-used identical dest row. Rows may
        /// come in any order, but duplicates must occur equally often; for example, src rows h,1,2
        /// and dest rows h,2,1 pair as 0-0, 1-2 and 2-1 and pass. Taking the first free match is
        /// enough because rows match only when fully equal.
        /// </summary>
        public bool IsEqualTableNoOrder(string[,] src, string[,] dest)
        {
            if (src.GetLength(0) != dest.GetLength(0) || src.GetLength(1) != dest.GetLength(1))
                return false;

            int rows = src.GetLength(0);
            int cols = src.GetLength(1);
            SortedSet<int> destRowMatched = new SortedSet<int>();

            for (int i = 0; i < rows; ++i)
            {
                // matched stays true only when no free dest row equals src row i, and in that case
                // the check ends with false.
                bool matched = true;
                for (int k = 0; k < rows; ++k)
                {
                    // if destRowMatched contains current row loop, skip it and check another row.
                    if (destRowMatched.Contains(k) == true)
                        continue;

                    // assume match true
                    bool isRowItemMatched = true;

                    for(int l = 0; l < cols; ++l)
                    {
                        // if new table and original table have a not equal key(s)
                        // continue check another row
                        if (src[i, l] != dest[k, l])
                        {
                            isRowItemMatched = false;
                            // break current cols loop, and change to next rows loop
                            break;
                        }
                    }

                    // if past cols loop isn't break, means match operation success.
                    if(isRowItemMatched == true)
                    {
                        // so attach to matched rows index, and change to next src rows loop
                        destRowMatched.Add(k);
                        matched = false;
                        break;
                    }
                }

                // when unmatched row is found, break src rows loop and quit operation.
                if (matched == true)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Row 0 becomes &lt;th&gt; cells and the other rows &lt;td&gt; cells. Each flagged cell,
        /// or every cell when errorCheck is null, is wrapped in &lt;! and !&gt;. errorCheck is only
        /// read, and when it is not null its indexes must cover _result.
        /// </summary>
        public string MakeResultToHTML(string[,] _result, ref bool[,] errorCheck)
        {
            int rows = _result.GetLength(0);
            int cols = _result.GetLength(1);
            StringBuilder result = new StringBuilder();

            result.Append("<table>");

            result.Append("<tr>");
            for (int i = 0; i < cols; ++i)
            {
                bool isChanged = errorCheck == null || errorCheck[0, i] == true;
                result.Append(string.Format("<th>{0}</th>", isChanged ? "<!" + _result[0, i] + "!>" : _result[0,i]));
            }
            result.Append("</tr>");

            for (int i = 1; i < rows; ++i)
            {
                result.Append("<tr>");
                for (int k = 0; k < cols; ++k)
                {
                    bool isChanged = errorCheck == null || errorCheck[i, k] == true;
                    result.Append(string.Format("<td>{0}</td>", isChanged ? "<!" + _result[i, k] + "!>" : _result[i, k]));
                }
                result.Append("</tr>");
            }

            result.Append("</table>");

            return result.ToString();
        }
    }
}

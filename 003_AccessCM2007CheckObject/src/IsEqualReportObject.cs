using System;

namespace AccessCM2007.CheckObject
{
    /// <summary>
    /// Compares the selected properties of a report in the student file with the same report in the
    /// model file. The first property that differs fails the check.
    /// </summary>
    class IsEqualReportObject : ICheckObject
    {
        private const string EXCEPTION_MSG_NO_SOURCE_REPORT = "{0} 보고서가 정답 파일에 없습니다. 폼 이름을 제대로 입력했는지 확인해보기 바랍니다.";
        private const string EXCEPTION_MSG_NO_REPORT = "'{0}' 보고서가 없습니다.";
        private const string EXCEPTION_MSG_PROPERTY_VALUE_INVALID = "{0} 속성의 값({1})이 정답({2})과 다릅니다.";

        /// <summary>
        /// ItemNames[i] is the label for PropNames[i], and both are tied to the flag args[1 + i].
        /// The two arrays must keep the same length and order.
        /// </summary>
        private static string[] ItemNames = new string[] {
            "캡션",
            "기본 보기",
            "폼 보기",
            "데이터시트 보기",
            "피벗 테이블 보기",
            "피벗 차트 보기",
            "레이아웃 보기 허용",
            "그림 유형",
            "그림",
            "그림 바둑판식으로 배열",
            "그림 맞춤",
            "그림 크기 조정 모드",
            "너비",
            "자동 가운데 맞춤",
            "자동 크기 조정",
            "화면에 맞추기",
            "테두리 스타일",
            "레코드 선택기",
            "탐색 단추",
            "탐색 캡션",
            "구분 선",
            "스크롤 막대",
            "컨트롤 상자",
            "닫기 단추",
            "최소화/최대화 단추",
            "이동 가능",
            "분할 표시 폼 크기",
            "분할 표시 폼 방향",
            "분할 표시 폼 분할줄",
            "분할 표시 폼 데이터시트",
            "분할 표시 폼 인쇄",
            "분할줄 위치 저장",
            "하위 데이터시트 확장",
            "하위 데이터시트 높이",
            "눈금 X",
            "눈금 Y",
            "인쇄 형식",
            "방향",
            "색상표 원본",
            "레코드 원본",
            "레코드 집합 종류",
            "기본값 반입",
            "필터",
            "필터 ON",
            "로드할 때 필터링",
            "정렬 기준",
            "로드할 때 정렬",
            "이후 과정 대기 중",
            "데이터 입력",
            "추가 가능",
            "삭제 가능",
            "편집 가능",
            "필터 사용",
            "레코드 잠금",
            "팝업",
            "모달",
            "탭 키 전환",
            "리본 메뉴 이름",
            "도구 모음",
            "바로 가기 메뉴",
            "메뉴 모음",
            "바로 가기 메뉴 모음",
            "모듈 포함",
            "기본 용지 크기 사용",
            "고속 레이저 프린터 인쇄",
            "태그"
        };

        private static string[] PropNames = new string[] {
            "Caption",
            "DefaultView",
            "IsAllowFormView",
            "IsAllowDatasheetView",
            "IsAllowPivotTableView",
            "IsAllowPivotChartView",
            "IsAllowLayoutView",
            "PictureType",
            "Picture",
            "IsPictureTiling",
            "PictureAlign",
            "PictureSizeMode",
            "Width",
            "IsAutoCenter",
            "IsAutoSize",
            "IsFitToScreen",
            "BorderStyle",
            "HasRecordSelector",
            "HasNavigationButtons",
            "NavigationCaption",
            "HasDividingLines",
            "ScrollBars",
            "HasControlBox",
            "HasCloseButton",
            "MinMaxButton",
            "IsMoveable",
            "SplitFormSize",
            "SplitFormOrientation",
            "HasSplitFormSplitterBar",
            "SplitFormDatasheet",
            "SplitFormPrinting",
            "IsSaveSplitterBarPosition",
            "IsSubdatasheetExpanded",
            "SubdatasheetHeight",
            "GridX",
            "GridY",
            "IsLayoutForPrint",
            "Orientation",
            "PaletteSource",
            "RecordSource",
            "RecordsetType",
            "IsFetchDefault",
            "Filter",
            "IsFilterOn",
            "IsFilterOnLoad",
            "OrderBy",
            "IsOrderByOnLoad",
            "IsWaitForPostProcessing",
            "CanDataEntry",
            "IsAllowAdditions",
            "IsAllowDeletions",
            "IsAllowEdits",
            "IsAllowFilters",
            "RecordLocks",
            "IsPopUp",
            "IsModal",
            "Cycle",
            "RibbonName",
            "Toolbar",
            "IsShortcutMenu",
            "MenuBar",
            "ShortcutMenuBar",
            "HasModule",
            "UseDefaultPaperSize",
            "IsFastLaserPrinting",
            "Tag"
        };

        /// <summary>
        /// args[0] is the report name, followed by one flag per ItemNames entry; extra args are
        /// ignored. Convert.ToBoolean accepts only "True"/"False" text (any case) and throws
        /// FormatException on anything else.
        /// </summary>
        public bool Check(ACMFile src, ACMFile dest, string[] args, out string comment)
        {
            if (args.Length < ItemNames.Length + 1) // 인자 개수가 잘못되면
                throw new InvalidCheckDataException("인자 개수가 부족합니다.");
            string reportName = args[0];
            bool[] propValid = new bool[ItemNames.Length];
            for (int i = 0; i < propValid.Length; ++i)
                propValid[i] = Convert.ToBoolean(args[1 + i]);

            try
            {
                // 정답 테이블을 열어 지정된 폼을 찾는다.
                ACMReport srcReport = src.GetReport(reportName);
                if (srcReport == null) // 지정된 폼이 없으면
                    throw new InvalidCheckDataException(string.Format(EXCEPTION_MSG_NO_SOURCE_REPORT, reportName));
                // 채점 테이블을 연다.
                ACMReport destReport = dest.GetReport(reportName);
                if (destReport == null) // 지정된 폼이 없으면
                    throw new CheckException(string.Format(EXCEPTION_MSG_NO_REPORT, reportName));
                
                // 1, 채점 테이블에 지정된 폼이 없거나
                // 2. 정답 테이블의 속성값과 채점 테이블에 입력된 속성값이 다르면
                // 참고) 정답 테이블에 지정된 폼이 없으면 오류는 아니지만 주의를 요해야 함.
                //       이 때도 이 인자는 채점 체크리스트에 추가되어 생성된다.
                //       따라서 지정된 폼이 없는 경우 오류를 발생하도록 코드를 수정했다.
                //       다음과 같은 경우가 이에 해당한다.
                //       단원 평가 모듈에서는 comb 함수를 쓰는데 이 함수는 채점 체크리스트를 초기에 생성할 때 사용자 폼까지 검사하여 이 함수가 사용되었으면 관련 인자를 추가해주는 기능이 있다.
                //       그런 사용자 폼을 모듈 폴더에 추가해 generate_checklist를 수행하면 채점 체크리스트에 필요하지 않은 해당 함수 인자가 적용된다.
                //       채점 모듈은 이 필요 없는 인자가 생성된 SM2.edb 를 가지고 채점을 수행하게 되는데 정답 테이블에 이 폼이 없기 때문에 체크되지 않는 내용이 발생된다.
                //       따라서 generate_checklist 를 지대로 수행하기 위해서는 모듈 폴더에 이런 폼(대부분 테스트를 위해 만들어진..)이 없어야 한다.
                for (int i = 0; i < ItemNames.Length; ++i)
                {
                    if (propValid[i] == true) // 속성을 체크해야 하면
                    {
                        // Properties are read by name through reflection, so each PropNames entry
                        // must name a public property of ACMReport. "as string" gives null for any
                        // value that is not a string.
                        string srcValue = typeof(ACMReport).GetProperty(PropNames[i]).GetValue(srcReport, null) as string;
                        string destValue = typeof(ACMReport).GetProperty(PropNames[i]).GetValue(destReport, null) as string;

                        // The comparison is ordinal and case-sensitive. The message lists the
                        // student value first and the model value second.
                        if (srcValue != destValue)
                            throw new CheckException(string.Format(EXCEPTION_MSG_PROPERTY_VALUE_INVALID, ItemNames[i], destValue, srcValue));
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
    }
}

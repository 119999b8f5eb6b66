using System.Text.RegularExpressions;
using System.Threading;

namespace AccessCM2007.CheckObject
{
    /// <summary>
    /// Runs one control event, first in the model file and then in the student file. Model-side
    /// problems throw InvalidCheckDataException. Student-side problems throw CheckException, which
    /// becomes false with a comment.
    /// </summary>
    class ActionRunControlEventObject : ICheckObject
    {
        private const string EXCEPTION_MSG_NO_SOURCE_FORM = "정답 파일에 {0} 폼이 없습니다. 폼 이름을 제대로 입력했는지 확인하기 바랍니다.";
        private const string EXCEPTION_MSG_NO_SOURCE_CONTROL = "정답 파일에 {0} 폼에 {1} 컨트롤이 없습니다. 컨트롤 이름을 제대로 입력했는지 확인하기 바랍니다.";
        private const string EXCEPTION_MSG_NO_SOURCE_EVENT = "정답 파일에 {0} 폼의 {1} 컨트롤에 {2} 이벤트가 없습니다. 이벤트를 제대로 선택했는지 확인하기 바랍니다.";
        private const string EXCEPTION_MSG_NO_SOURCE_FORM_OPEN = "이 시나리오 액션은 폼이 열린 상태에서만 사용할 수 있습니다. 채점 내용을 수정해야 합니다.";
        private const string EXCEPTION_MSG_NO_FORM = "{0} 폼이 없습니다.";
        private const string EXCEPTION_MSG_NO_CONTROL = "{0} 폼에 {1} 컨트롤이 없습니다.";
        private const string EXCEPTION_MSG_NO_EVENT = "{0} 컨트롤의 {1} 이벤트가 작성되지 않았습니다.";
        private const string EXCEPTION_MSG_SOURCE_EVENT_ERROR = "정답 파일의 {0} 컨트롤의 {1} 이벤트를 실행하는 과정에서 오류가 발생했습니다.\r\n오류 내용: {2}";
        private const string EXCEPTION_MSG_EVENT_ERROR = "{0} 컨트롤의 {1} 이벤트를 실행하는 과정에서 오류가 발생했습니다.\r\n오류 내용: {2}";
        
        /// <summary>
        /// args are the form name, control name and event name. Except for OnGotFocus, the event
        /// name must also be a property of ACMControl, because its callee is read by reflection.
        /// </summary>
        public bool Check(ACMFile src, ACMFile dest, string[] args, out string comment)
        {
            if (args.Length < 3) // 인자 개수가 잘못되면
                throw new InvalidCheckDataException("인자 개수가 부족합니다.");
            string formName = args[0]; // 폼 이름
            string ctrlName = args[1]; // 컨트롤 이름
            string evntName = args[2]; // 이벤트 이름

            try
            {
                string err = string.Empty; // 오류 메시지
                string prefix = string.Empty; // 이벤트 접두어 - 이벤트 프로시저일 때는 이를 빼고 (0)을 붙이면 된다. 이렇게 하지 않으면 엑세스가 이벤트 프로시저를 실행하는 오류가 발생할 수 있다.
                // For BeforeUpdate, OnExit and OnDblClick, "(0)" is appended to the callee, so
                // callee "X" runs as "X(0)". Each side drops it for an expression of its own.
                switch (evntName)
                {
                    case "BeforeUpdate":
                    case "OnExit":
                    case "OnDblClick":
                        prefix = "(0)";
                        break;
                }

                // 정답 테이블을 열어 지정된 폼을 찾는다.
                ACMForm srcForm = src.GetForm(formName);
                if (srcForm == null) // 지정된 폼이 없으면
                    throw new InvalidCheckDataException(string.Format(EXCEPTION_MSG_NO_SOURCE_FORM, formName));
                // The model form must already be open; this action never opens it.
                if (srcForm.IsFormOpen == false)
                    throw new InvalidCheckDataException(EXCEPTION_MSG_NO_SOURCE_FORM_OPEN);
                // 지정된 폼을 찾은 다음 지정된 컨트롤을 찾는다.
                // 지정된 폼또는 Controls collection의 항목으로 지정된 이름의 컨트롤을 찾음. acdr 문서에 Controls

                ACMControl srcControl = srcForm.GetControl(ctrlName);
                if (srcControl == null)
                    throw new InvalidCheckDataException(string.Format(EXCEPTION_MSG_NO_SOURCE_CONTROL, formName, ctrlName));

                // gotfocus 같은 경우는 아래와 같이 처리해보았으나 오류는 난다. on_gotfocus_validation2 == true 인 경우만 처리한다.
                if (evntName == "OnGotFocus")
                {
                    // OnGotFocus is raised by giving the control focus instead of running a
                    // handler. A true result means an error, with its text in err.
                    if (AccessCM.RunBlockOnThread(src.Application, out err, () =>
                        {
                            srcControl.SetFocus();
                        }) == true)
                        throw new InvalidCheckDataException(string.Format(EXCEPTION_MSG_SOURCE_EVENT_ERROR, ctrlName, evntName, err));
                }
                else
                {
                    string calleeStr = typeof(ACMControl).GetProperty(evntName).GetValue(srcControl, null) as string;
                    if (string.IsNullOrEmpty(calleeStr) == true)
                        throw new InvalidCheckDataException(string.Format(EXCEPTION_MSG_NO_SOURCE_EVENT, ctrlName, evntName));
                    string srcPrefix = AccessCM.IsNotEventProcedure(calleeStr) == true ? string.Empty : prefix;

                    Microsoft.Office.Interop.Access.Module module = null;
                    try
                    {
                        // module stays null when reading it throws, and RunEvent then receives
                        // null.
                        module = srcForm.GetForm().Module;
                    }
                    catch
                    {
                        // DAO.Module은 폼에 모듈이 없으면 오류가 발생한다.
                        // 실험에 의하면 오류 발생 조건은 폼이 닫힌 상태일 때이다.
                        // 정답 파일의 모듈 DAO 개체를 생성해주어야 하는 이유는 모듈 컨트롤에 한해서 코드 수정 내용이 반영되지 않는 문제가 있기 때문이다.
                    }

                    // 대입 코드가 있더라도 이 부분을 절대 누락해서는 안 된다.
                    // 이 때문에 수식이 계산되지 않아 '개체에 '[Forms]![폼test2]![텍스트칸0] 자동화 개체가 없습니다.'와 같은 오류가 발생한다.
                    src.Application.DoCmd.SelectObject(Microsoft.Office.Interop.Access.AcObjectType.acForm, formName);

                    // RunEvent returns true on failure. Only the "object not found" error gets a
                    // second run with changed code: text matching '= name "' becomes `='" & name &
                    // "'"`. Example: "WHERE id=X" in a string becomes "WHERE id='" & X & "'", so
                    // X's value is concatenated in at run time.
                    if (AccessCM.RunEvent(src.Application, module, calleeStr + srcPrefix, out err) == true)
                    {
                        Regex reg = new Regex("개체에 \\'(.+)\\' 자동화 개체가 없습니다.");
                        Match m = reg.Match(err);
                        // Any other error text fails immediately without the code change.
                        if (m.Success == false)
                            throw new InvalidCheckDataException(string.Format(EXCEPTION_MSG_SOURCE_EVENT_ERROR, ctrlName, evntName, err));

                        string objName = m.Groups[1].Value;
                        // 이벤트 모듈 코드를 수정하여 컨트롤을 없는 변수에서 직접 값을 가져온다.
                        if (AccessCM.RunEventWithCodeChange(src.Application, module, calleeStr + srcPrefix,
                            new Regex(string.Format("=\\s*{0}\\s*\"", Regex.Escape(objName)), RegexOptions.IgnoreCase), // ""로 대체하는 것은 문제가 생기니 일단 무시.
                            string.Format("='\" & {0} & \"'\"", objName), out err) == true)
                            throw new InvalidCheckDataException(string.Format(EXCEPTION_MSG_SOURCE_EVENT_ERROR, ctrlName, evntName, err));
                    }
                }

                System.Threading.Thread.Sleep(100);

                // The student form is looked up only after the model event has run. Unlike the
                // model form, it is not required to be open.
                ACMForm destForm = dest.GetForm(formName);
                if (destForm == null)
                    throw new CheckException(string.Format(EXCEPTION_MSG_NO_FORM, formName));

                ACMControl destControl = destForm.GetControl(ctrlName);
                if (destControl == null)
                    throw new CheckException(string.Format(EXCEPTION_MSG_NO_CONTROL, formName, ctrlName));

                // gotfocus 같은 경우는 아래와 같이 처리해보았으나 오류는 난다. on_gotfocus_validation2 == true 인 경우만 처리한다.
                if (evntName == "OnGotFocus")
                {
                    if (AccessCM.RunBlockOnThread(dest.Application, out err, () =>
                        {
                            destControl.SetFocus();
                        }) == true)
                        throw new CheckException(string.Format(EXCEPTION_MSG_EVENT_ERROR, ctrlName, evntName, err));
                }
                else
                {
                    // 이 형식을 쓰면 이전 버전을 쓰지 않아도 된다.
                    string calleeStr = typeof(ACMControl).GetProperty(evntName).GetValue(destControl, null) as string;
                    if(string.IsNullOrEmpty(calleeStr) == true)
                        throw new CheckException(string.Format(EXCEPTION_MSG_NO_EVENT, ctrlName, evntName));
                    if (AccessCM.IsNotEventProcedure(calleeStr) == true)
                        prefix = string.Empty;

                    Microsoft.Office.Interop.Access.Module module = null;
                    try
                    {
                        module = destForm.GetForm().Module;
                    }
                    catch
                    {
                        // DAO.Module은 폼에 모듈이 없으면 오류가 발생한다.
                        // 실험에 의하면 오류 발생 조건은 폼이 닫힌 상태일 때이다.
                        // 정답 파일의 모듈 DAO 개체를 생성해주어야 하는 이유는 모듈 컨트롤에 한해서 코드 수정 내용이 반영되지 않는 문제가 있기 때문이다.
                    }

                    // 대입 코드가 있더라도 이 부분을 절대 누락해서는 안 된다.
                    // 이 때문에 수식이 계산되지 않아 '개체에 '[Forms]![폼test2]![텍스트칸0] 자동화 개체가 없습니다.'와 같은 오류가 발생한다.
                    dest.Application.DoCmd.SelectObject(Microsoft.Office.Interop.Access.AcObjectType.acForm, formName);

                    if (AccessCM.RunEvent(dest.Application, module, calleeStr + prefix, out err) == true)
                    {
                        Regex reg = new Regex("개체에 \\'(.+)\\' 자동화 개체가 없습니다.");
                        Match m = reg.Match(err);
                        if (m.Success == false)
                            throw new CheckException(string.Format(EXCEPTION_MSG_EVENT_ERROR, ctrlName, evntName, err));

                        string objName = m.Groups[1].Value;
                        // 이벤트 모듈 코드를 수정하여 컨트롤을 없는 변수에서 직접 값을 가져온다.
                        if (AccessCM.RunEventWithCodeChange(dest.Application, module, calleeStr + prefix,
                            new Regex(string.Format("=\\s*{0}\\s*\"", Regex.Escape(objName)), RegexOptions.IgnoreCase), // ""로 대체하는 것은 문제가 생기니 일단 무시.
                            string.Format("='\" & {0} & \"'\"", objName), out err) == true)
                            throw new CheckException(string.Format(EXCEPTION_MSG_EVENT_ERROR, ctrlName, evntName, err));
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

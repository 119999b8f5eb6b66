/*
 * Grades a list selection step by selecting the same item, by name, in the named control of the
 * named form in both the answer file and the submitted file. No values are compared. Check returns
 * false only when the submitted file lacks the form or control, or when a call throws a
 * CheckException, whose message becomes the comment.
 */
using System.Windows.Forms;

namespace AccessCM2007.CheckObject
{
    class ActionSelectListObject : ICheckObject
    {
        private const string EXCEPTION_MSG_NO_SOURCE_FORM = "{0} 폼이 정답 파일에 없습니다. 폼 이름을 제대로 입력했는지 확인해보시기 바랍니다.";
        private const string EXCEPTION_MSG_NO_SOURCE_CONTROL = "{0} 폼의 {1} 컨트롤이 정답 파일에 없습니다. 컨트롤의 이름을 제대로 입력했는지 확인해보시기 바랍니다.";
        private const string EXCEPTION_MSG_NO_FORM = "'{0}' 폼이 없습니다.";
        private const string EXCEPTION_MSG_NO_CONTROL = "'{0}' 폼에 '{1}' 컨트롤이 없습니다.";

        public bool Check(ACMFile src, ACMFile dest, string[] args, out string comment)
        {
            // Three arguments are required: form name, control name and item name. Too few throws
            // InvalidCheckDataException, which this method does not catch.
            if (args.Length < 3) // 인자 개수가 잘못되면
                throw new InvalidCheckDataException("인자 개수가 부족합니다.");
            string formName = args[0]; // 폼 이름
            string ctrlName = args[1]; // 컨트롤 이름
            string itemName = args[2]; // 항목 이름

            try
            {
                // 정답 테이블을 열어 지정된 폼을 찾는다.
                ACMForm srcForm = src.GetForm(formName);
                // A missing form or control in the answer file throws InvalidCheckDataException
                // out of Check. A missing one in the submitted file throws CheckException, which
                // is caught below and turned into false.
                if (srcForm == null) // 지정된 폼이 없으면
                    throw new InvalidCheckDataException(string.Format(EXCEPTION_MSG_NO_SOURCE_FORM, formName));
                // 채점 테이블을 연다.
                ACMForm destForm = dest.GetForm(formName);
                if (destForm == null) // 지정된 폼이 없으면
                    throw new CheckException(string.Format(EXCEPTION_MSG_NO_FORM, formName));

                ACMControl srcCtrl = srcForm.GetControl(ctrlName);
                if (srcCtrl == null)
                    throw new InvalidCheckDataException(string.Format(EXCEPTION_MSG_NO_SOURCE_CONTROL, formName, ctrlName));

                ACMControl destCtrl = destForm.GetControl(ctrlName);
                if (destCtrl == null)
                    throw new CheckException(string.Format(EXCEPTION_MSG_NO_CONTROL, formName, ctrlName));

                srcCtrl.SelectItem(itemName);
                destCtrl.SelectItem(itemName);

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

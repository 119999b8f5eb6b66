namespace AccessCM2007.CheckObject
{
    /// <summary>
    /// Opens the named form in both files with the same property list. Passes when both forms exist
    /// and neither OpenForm call throws a CheckException.
    /// </summary>
    class ActionFormOpenObject : ICheckObject
    {
        private const string EXCEPTION_MSG_NO_SOURCE_FORM = "{0} 폼이 정답 파일에 없습니다. 폼 이름을 제대로 입력했는지 확인해보기 바랍니다.";
        private const string EXCEPTION_MSG_NO_FORM = "'{0}' 폼이 없습니다.";
        private const string EXCEPTION_MSG_FORM_PROPERTY_INVALID = "{0} 폼의 속성이 제대로 설정되지 않아 채점을 진행할 수 없습니다.";

        public bool Check(ACMFile src, ACMFile dest, string[] args, out string comment)
        {
            if (args.Length < 2) // 인자 개수가 잘못되면
                throw new InvalidCheckDataException("인자 개수가 부족합니다.");
            string formName = args[0]; // 폼 이름
            string propList = args[1]; // 속성 리스트

            try
            {
                // 정답 테이블을 열어 지정된 폼을 찾는다.
                ACMForm srcForm = src.GetForm(formName);
                if (srcForm == null) // 지정된 폼이 없으면
                    throw new InvalidCheckDataException(string.Format(EXCEPTION_MSG_NO_SOURCE_FORM, formName));
                // 채점 테이블을 연다.
                ACMForm destForm = dest.GetForm(formName);
                if (destForm == null) // 지정된 폼이 없으면
                    throw new CheckException(string.Format(EXCEPTION_MSG_NO_FORM, formName));

                // 필요한 내용에 따라 init_procfolder 함수로 폼에 관한 속성을 이미 설정해주고 있는데 다른 항목까지 다 확인할 필요가 있을까 싶다.
                // 여기서는 일단 폼이 열림(Access Window에서 open form 한 상태 또는 DoCmd.OpenWindow 함수로 열려 있는 상태)이 제대로 수행되는지만 일단 확인하기로 함.

                srcForm.OpenForm(propList);
                // The model form is opened first. Only CheckException becomes a false result; any
                // other exception propagates out of Check.
                destForm.OpenForm(propList);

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

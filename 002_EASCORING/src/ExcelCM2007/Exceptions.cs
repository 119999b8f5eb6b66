using System;

namespace ExcelCM2007
{
    /// <summary>Excel can't be started.</summary>
    public class ProgramNotInstalledException : Exception
    {
        public ProgramNotInstalledException(Exception inner)
            : base("Excel이 설치되어 있지 않거나 실행할 수 없습니다.", inner)
        {
        }
    }

    /// <summary>The Excel found is older than Excel 2007.</summary>
    public class InvalidVersionException : Exception
    {
    }

    /// <summary>A check failed outside its conditions; the cause is the inner exception.</summary>
    public class InCheckingException : Exception
    {
        public InCheckingException(Exception inner)
            : base(inner.Message, inner)
        {
        }
    }

    public static class Logger
    {
        public static void WriteLine(string text)
        {
            System.Diagnostics.Trace.WriteLine(text, "ExcelCM2007");
        }
    }
}

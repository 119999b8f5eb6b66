using System;

namespace AccessCM2007
{
    /// <summary>Access can't be started.</summary>
    public class ProgramNotInstalledException : Exception
    {
        public ProgramNotInstalledException(Exception inner)
            : base("Access가 설치되어 있지 않거나 실행할 수 없습니다.", inner)
        {
        }
    }

    /// <summary>The Access found is older than Access 2007.</summary>
    public class InvalidVersionException : Exception
    {
    }

    /// <summary>The Access found can't open an .accdb database.</summary>
    public class NeedToInstallAccdbException : Exception
    {
        public NeedToInstallAccdbException(Exception inner)
            : base("accdb 파일을 열 수 없습니다.", inner)
        {
        }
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
            System.Diagnostics.Trace.WriteLine(text, "AccessCM2007");
        }
    }
}

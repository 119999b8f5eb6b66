using System;

namespace AccessCM2007.CheckObject
{
    /// <summary>
    /// A check function of the Access module, found by its name (&lt;Function&gt;Object). src is the model answer,
    /// dest the student's database.
    /// </summary>
    interface ICheckObject
    {
        bool Check(ACMFile src, ACMFile dest, string[] args, out string comment);
    }

    /// <summary>The student's database fails the check: the check object answers false with the message.</summary>
    public class CheckException : Exception
    {
        public CheckException(string message)
            : base(message)
        {
        }
    }

    /// <summary>The check data or the model answer is wrong.</summary>
    public class InvalidCheckDataException : Check.InvalidCheckDataException
    {
        public InvalidCheckDataException(string message)
            : base(message)
        {
        }
    }
}

using System;

namespace Check
{
    /// <summary>The check data or the model answer is wrong: the condition gives a warning, not a score.</summary>
    public class InvalidCheckDataException : Exception
    {
        public InvalidCheckDataException(string message)
            : base(message)
        {
        }
    }
}

using System;

namespace Check
{
    /// <summary>The model answer and the student's document of one check, open in a module's program.</summary>
    public abstract class CheckSession : IDisposable
    {
        /// <summary>Runs a check function; false with the reason in comment when the student's document fails it.</summary>
        public abstract bool Run(string function, string[] args, out string comment);

        public abstract void Dispose();

        /// <summary>The check object of a function: the class &lt;function&gt;Object in the namespace of T.</summary>
        protected static T CreateCheckObject<T>(string function) where T : class
        {
            Type type = typeof(T).Assembly.GetType(typeof(T).Namespace + "." + function + "Object");
            if (type == null || !typeof(T).IsAssignableFrom(type))
                throw new InvalidCheckDataException(string.Format("'{0}' 채점 함수가 없습니다.", function));
            return (T)Activator.CreateInstance(type, true);
        }
    }
}

using System;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Names a parameterless instance method of an entity wrapper that <see cref="BaseEntityWrapper{T}"/> runs at
    /// the time <see cref="InitType"/> gives, e.g. each time an entity is assigned.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class InitialiserAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute.
        /// </summary>
        /// <param name="methodName">The name of the method to run.</param>
        /// <param name="initType">When the method runs.</param>
        public InitialiserAttribute(string methodName, InitType initType)
        {
            MethodName = methodName;
            InitType = initType;
        }

        /// <summary>
        /// Gets the name of the method to run.
        /// </summary>
        public string MethodName { get; }

        /// <summary>
        /// Gets when the method runs.
        /// </summary>
        public InitType InitType { get; }
    }
}

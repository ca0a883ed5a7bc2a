using System;

namespace jalneLio.Service.Contracts.Exceptions
{
    /// <summary>
    /// Base for faults that carry two texts: ErrorMessage for logs and FrontMessage for the user.
    /// Base Exception.Message is never set from either, so read these properties, not Message.
    /// </summary>
    public abstract class CustomFaultException : Exception
    {
        /// <summary>
        ///     Описание ошибки для логов
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        ///     Описание ошибки для фронта
        /// </summary>
        public string FrontMessage { get; set; }

        protected CustomFaultException()
        {
        }
    }
}

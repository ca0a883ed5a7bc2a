/*
 * Exception with no data of its own, built only through its parameterless constructor.
 */
using System;

namespace jalneLio.Service.Contracts.Exceptions
{
    public class SmsProviderConfigurationInvalidException : Exception
    {
        public SmsProviderConfigurationInvalidException()
        {
        }
    }
}

/*
 * Plain result holder for a success flag, a date and error text, with no serialization attributes.
 */
using System;
namespace jalneLio.Service.Contracts.Data.AdminActions
{
    public class CalculateCheckinStatistics
    {
        public bool IsSuccess { get; set; }

        public DateTime Date { get; set; }

        public string ErrorText { get; set; }
    }
}

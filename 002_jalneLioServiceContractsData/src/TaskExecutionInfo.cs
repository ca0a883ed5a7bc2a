#region

using System;
using System.Runtime.Serialization;

#endregion

namespace jalneLio.Service.Contracts.Data
{
    /// <summary>
    ///     Описывает состояние процесса выполнения задачи
    /// </summary>
    [DataContract]
    public class TaskExecutionInfo
    {
        /// <summary>
        /// Used by serializers that build the object before filling its members. Not meant for
        /// direct use by code.
        /// </summary>
        protected TaskExecutionInfo()
        {
        }

        /// <summary>
        /// Progress snapshot of a running task. Success stays false and Completed is left at its
        /// default, so callers must set them once the task ends.
        /// </summary>
        public TaskExecutionInfo(DateTimeOffset finishAt, int batchSize, int progress, int total, string stepName)
        {
            Success = false;
            FinishAt = finishAt;
            BatchSize = batchSize;
            Progress = progress;
            Total = total;
            StepName = stepName;
        }

        /// <summary>
        /// Failure result. Only ErrorMessage is set, and the progress fields keep their defaults
        /// (zero, null, default date).
        /// </summary>
        public TaskExecutionInfo(string errorMessage)
        {
            Success = false;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        ///     Дата завершения выполнения задачи.
        /// </summary>
        [DataMember(Name = "startedAt")]
        public DateTimeOffset FinishAt { get; set; }

        /// <summary>
        ///     Размер пачки обработки.
        ///     Позволяет клиенту построить приблизительный прогресс в зависимости от времени.
        /// </summary>
        [DataMember(Name = "batchSize")]
        public int BatchSize { get; set; }

        /// <summary>
        ///     Признак успешного выполнения.
        /// </summary>
        [DataMember(Name = "success")]
        public bool Success { get; set; }

        /// <summary>
        ///     Признак успешного окончания
        /// </summary>
        [DataMember(Name = "completed")]
        public bool Completed { get; set; }

        /// <summary>
        ///     Признак, что предыдущий запуск задачи упал с критической ошибкой
        /// </summary>
        [DataMember(Name = "previousExecutionFailed")]
        public bool PreviousExecutionFailed { get; set; }

        /// <summary>
        ///     Обработанное количество объектов, либо другая величина. В зависимости от типа задачи.
        /// </summary>
        [DataMember(Name = "progress")]
        public int Progress { get; set; }

        /// <summary>
        ///     Всего объектов, либо другая величина. В зависимости от типа задачи.
        /// </summary>
        [DataMember(Name = "total")]
        public int Total { get; set; }

        /// <summary>
        ///     Наименование текущего шага
        /// </summary>
        [DataMember(Name = "stepName")]
        public string StepName { get; set; }

        /// <summary>
        ///     Текст ошибки, если завершилось неуспешно
        /// </summary>
        [DataMember(Name = "errorMessage")]
        public string ErrorMessage { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Data.Device.Tasks;
using Brarovo.Front.Api.Devices;

namespace Brarovo.Front.Api.Tests.Framework
{
    /// <summary>
    /// A fiscal register that records the tasks the Front gives it, so that tests can check them, and that can be told
    /// to fail: a failing register throws and records nothing.
    /// </summary>
    public sealed class SampleCashRegister : MarshalByRefObject, ICashRegister
    {
        private readonly object sync = new object();
        private readonly List<ChequeTask> cheques = new List<ChequeTask>();
        private readonly List<ChequeTask> prepays = new List<ChequeTask>();
        private readonly List<CorrectionTaskPair> corrections = new List<CorrectionTaskPair>();
        private readonly List<PrintTextTask> documents = new List<PrintTextTask>();
        private volatile bool throwWhileDoCheque;
        private volatile bool throwWhileDoFfdCorrection;

        public void DoCheque(ChequeTask task) => Register(throwWhileDoCheque, cheques, task);

        public void DoPrepay(ChequeTask task) => Register(throwWhileDoCheque, prepays, task);

        public void DoCorrection(Ffd11CorrectionTask task) => Register(throwWhileDoFfdCorrection, corrections, new CorrectionTaskPair(task.OrderNumber, task));

        public void PrintText(PrintTextTask task) => Register(false, documents, task);

        /// <summary>The last sale cheque of the order (printed at payment or before it), or null if there is none.</summary>
        public ChequeTask GetChequeTaskByOrderNumber(int orderNumber)
        {
            lock (sync)
                return cheques.LastOrDefault(t => t.OrderNumber == orderNumber && !t.IsRefund);
        }

        public List<ChequeTask> GetRefundChequeTasks(int orderNumber)
        {
            lock (sync)
                return cheques.Where(t => t.OrderNumber == orderNumber && t.IsRefund).ToList();
        }

        public List<ChequeTask> GetPrepayChequeTasks(int orderNumber)
        {
            lock (sync)
                return prepays.Where(t => t.OrderNumber == orderNumber).ToList();
        }

        /// <summary>The correction tasks of the order, in the order they were done.</summary>
        public List<CorrectionTaskPair> GetTasksByOrderNumber(int orderNumber)
        {
            lock (sync)
                return corrections.Where(p => p.OrderNumber == orderNumber).ToList();
        }

        public List<PrintTextTask> GetNonFiscalDocuments()
        {
            lock (sync)
                return documents.ToList();
        }

        public void ClearPrintedDocuments()
        {
            lock (sync)
                documents.Clear();
        }

        public void SetThrowExceptionWhileDoCheque(bool value) => throwWhileDoCheque = value;

        public void SetThrowExceptionWhileDoFfdCorrection(bool value) => throwWhileDoFfdCorrection = value;

        public override object InitializeLifetimeService() => null;

        private void Register<T>(bool fail, List<T> records, T task)
        {
            if (fail)
                throw new InvalidOperationException("The fiscal register failed to do the task.");
            lock (sync)
                records.Add(task);
        }
    }

    /// <summary>A correction task with the number of the order it corrects.</summary>
    public sealed class CorrectionTaskPair
    {
        public CorrectionTaskPair(int orderNumber, Ffd11CorrectionTask task)
        {
            OrderNumber = orderNumber;
            Task = task;
        }

        public int OrderNumber { get; }
        public Ffd11CorrectionTask Task { get; }
    }
}

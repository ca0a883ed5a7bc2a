// Stand-in for the data-access layer (jalneLio.Common.Hibernate, jalneLio.Common.Domain.DAL): an in-memory store of single rows with transactions.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace jalneLio.Common.Hibernate
{
    public interface ISessionManager
    {
        void RunTransacted(Action<Session> action);
    }

    /// <summary>A unit of work over the in-memory store: rows read are copies, rows saved are written on commit.</summary>
    public sealed class Session
    {
        private static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal Session(IDictionary<Type, object> rows)
        {
            Rows = rows;
        }

        internal IDictionary<Type, object> Rows { get; }

        internal T Load<T>() where T : class => Rows.TryGetValue(typeof(T), out var row) ? Copy((T)row) : null;

        internal void Save<T>(T entity) where T : class => Rows[typeof(T)] = Copy(entity);

        private static T Copy<T>(T entity) => (T)CloneMethod.Invoke(entity, null);
    }

    public sealed class InMemorySessionManager : ISessionManager
    {
        private readonly Dictionary<Type, object> rows = new Dictionary<Type, object>();

        /// <summary>Runs the action in a transaction: its saves are committed when it returns and dropped when it throws.</summary>
        public void RunTransacted(Action<Session> action)
        {
            lock (rows)
            {
                var session = new Session(new Dictionary<Type, object>(rows));
                action(session);
                foreach (var row in session.Rows)
                    rows[row.Key] = row.Value;
            }
        }
    }
}

namespace jalneLio.Common.Domain.DAL
{
    using jalneLio.Common.Hibernate;

    public static class SessionExtensions
    {
        /// <summary>The single row of the type; a new one is saved when there is none.</summary>
        public static T GetSingleton<T>(this Session session) where T : class, new()
        {
            var row = session.Load<T>();
            if (row != null)
                return row;
            row = new T();
            session.Save(row);
            return row;
        }
    }
}

/*
 * Keeps a set of consumers and hands each produced item to all of them in parallel. One lock
 * guards the set. AddConsumer and RemoveConsumer therefore wait while a Produce call is running,
 * and concurrent Produce calls run one after another.
 */
using Torritix.TrustedDevice.Common.Interfaces;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.ProducerConsumer
{
    public class Producer<T> : IProducer<T> where T : class
    {
        #region Public Properties

        public string Name { get; }

        #endregion

        #region Constructor

        protected Producer() : this(null)
        {
        }

        public Producer(string name)
        {
            Name = name ?? GetType().Name;
        }

        #endregion

        #region Public Methods

        public bool AddConsumer(IConsumer<T> consumer)
        {
            lock (_sync)
            {
                // HashSet semantics: adding the same consumer twice returns false, and it still
                // gets each item once.
                return _consumers.Add(consumer);
            }
        }

        public bool RemoveConsumer(IConsumer<T> consumer)
        {
            lock (_sync)
            {
                return _consumers.Remove(consumer);
            }
        }

        public virtual void Produce(T item)
        {
            lock (_sync)
            {
                // Parallel.ForEach returns only after every consumer has finished. The order
                // across consumers is not fixed, and the lock is held throughout.
                Parallel.ForEach(_consumers, (IConsumer<T> consumer) =>
                {
                    // Each consumer's exception is caught separately, so one failing consumer does
                    // not stop the others or reach the caller.
                    try
                    {
                        consumer.Consume(item);

                    }
                    catch (Exception)
                    {
                        // Nothing to do here.
                    }
                });
            }
        }

        #endregion

        #region Private Properties

        private readonly object _sync = new object();

        private readonly HashSet<IConsumer<T>> _consumers = new HashSet<IConsumer<T>>();

        #endregion

    }
}

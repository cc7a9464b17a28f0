/*
 * Passes each item to a delegate chosen at construction. When no delegate is given, it uses the
 * virtual HandleConsume, which does nothing unless a subclass overrides it. The protected
 * parameterless constructor lets subclasses rely on both fallbacks.
 */
using System;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.ProducerConsumer
{
    public class Consumer<T> : IConsumer<T> where T : class
    {

        #region Public Properties

        public string Name { get; }

        #endregion

        #region Constructor

        protected Consumer() : this(null, null)
        {
        }

        public Consumer(string name, ConsumeDelegate consumeDelegate)
        {
            // A null name falls back to the runtime type name, so a subclass reports its own class
            // name.
            Name = name ?? GetType().Name;

            // Binding the virtual method group here makes a subclass override the code that runs.
            _consumeDelegate = consumeDelegate ?? HandleConsume;
        }

        #endregion

        #region Public Methods

        public void Consume(T item)
        {
            _consumeDelegate(item);
        }

        #endregion


        #region Protected Methods

        protected virtual void HandleConsume(T item)
        {
        }

        #endregion

        #region Production Delegate

        public delegate void ConsumeDelegate(T item);



        #endregion

        #region Private Properties

        private readonly ConsumeDelegate _consumeDelegate;

        #endregion
    }
}

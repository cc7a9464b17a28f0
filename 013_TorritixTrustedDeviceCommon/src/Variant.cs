/*
 * Holds one value of type T or type U, picked by which constructor ran. Match branches on that
 * case. GetOrTransform returns the requested side directly or converts from the other side.
 */
using System;

namespace Torritix.TrustedDevice.Common
{
    public class Variant<T,U>
    {
        /// <summary>
        /// Set only by the T constructor. After the U constructor it stays false and ValT stays
        /// default.
        /// </summary>
        readonly bool firstTypeSet;

        public Variant(T t)
        {
            firstTypeSet = true;
            ValT = t;
        }

        public Variant(U u)
        {
            ValU = u;
        }

        public void Match(Action<T> actionT, Action<U> actionU)
        {
            if (firstTypeSet)
            {
                actionT(ValT);
                return ;
            }

            actionU(ValU);
        }

        public Ret Match<Ret>(Func<T, Ret> FuncT, Func<U, Ret> FuncU)
        {
            if (firstTypeSet)
            {
                return FuncT(ValT);
            }

            return FuncU(ValU);
        }

        public T GetOrTransform(Func<U, T> transform)
        {
            if (firstTypeSet)
            {
                return ValT;
            }

            return transform(ValU);
        }

        public U GetOrTransform(Func<T, U> transform)
        {
            if (!firstTypeSet)
            {
                return ValU;
            }

            return transform(ValT);
        }

        T ValT { get; }

        U ValU { get; }

        public override string ToString()
        {
            // Calls ToString on whichever value is held, so a null held value throws
            // NullReferenceException.
            return Match(x => x.ToString(), y => y.ToString());
        }
    }
}

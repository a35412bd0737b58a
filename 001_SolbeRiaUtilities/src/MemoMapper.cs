/*
 * Wraps a one-argument function so that each distinct argument is computed only once; the returned
 * delegate keeps its own dictionary of results, which is never cleared.
 */
using System.Collections.Generic;

namespace SolbeRia.Utilities
{
    public static class MemoMapper<S, T>
    {
        public delegate T MapFunction(S arg);

        public static MapFunction Memoize(MapFunction f)
        {
            Dictionary<S, T> map = new Dictionary<S, T>();

            return delegate(S arg)
            {
                T result;
                if (!map.TryGetValue(arg, out result))
                {
                    result = f(arg);
                    map[arg] = result;
                }
                return result;
            };
        }
    }
}

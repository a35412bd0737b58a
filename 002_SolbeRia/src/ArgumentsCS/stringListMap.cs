/*
 * Stores parsed command-line switches as a map from a one-character key string to every value
 * given for it, in the order the values arrived. ArgumentList fills it through insert, and callers
 * read it with find_list for all values or find_value for the first one. A missing key gives the
 * shared empty list or an empty string, never null.
 */
using System.Collections.Generic;

namespace ArgumentsCS
{
    public class stringListMap
    {
        // The collection of key-value pair objects, one for each argument in the command line.
        Dictionary<string, List<string>> _argMap = new Dictionary<string, List<string>>();

        // Static variable that represents an empty collection.
        private static List<string> _emptyList = new List<string>();

        public stringListMap()
        {
        }

        // returns the number of key - values pairs.
        public int size()
        {
            return _argMap.Count;
        }

        // inserts a new collection of key-values pairs into the command-line collection object. The key is the command preceded by a
        // '-', for example -s, while the value is an argument for that command. Several arguments can appear after a command such 
        // as -s.
        public void insert(string key, string value)
        {
            List<string> valueList;

            // does the key exist already?
            bool found = _argMap.TryGetValue(key, out valueList);

            // A repeated key appends its value, so "-s a -s b" gives key s the list [a, b].
            if(found)
            {
                valueList.Add(value);
                return;
            }

            // create a new vector containing the value for the key
            valueList = new List<string>();
            valueList.Add(value);

            // add the new vector
            _argMap.Add(key, valueList);
        }


        // searches for the command key and returns all arguments stored for it, or the empty list if the key is unknown.
        // Contrast find_list() with find_value() which returns only a single argument, namely list.at( 0 ).
        public List<string> find_list(string key)
        {
            List<string> valueList;

            // Does the key exist already?
            bool found = _argMap.TryGetValue(key, out valueList);

            if(found)
            {
                // The stored list itself is returned, not a copy, so a caller's changes to it show
                // up in the map.
                return valueList;
            }

            return end();
        }


        // search the key-value collection for a matching key, for example d. 
        // The argument vector is not returned to the client. Rather the first argument for the key is returned, namely, list.at( 0 ).
        // The purpose of this function is to shield the client from the
        // entanglement of vectors especially when a command key normally requires only one argument.
        public string find_value(string key)
        {
            List<string> valueList;

            // Does the key exist already?
            bool found = _argMap.TryGetValue(key, out valueList);

            if(found)
            {
                // Is there at least one argument associated with the key?
                if(valueList.Count > 0)
                {
                    return valueList[0];
                }
            }

            // Reached when the key is missing or its list is empty.
            return "";
        }


        public static List<string> end()
        {
            // The same static instance is returned on every call.
            return _emptyList;
        }
    }
}

/*
 * Turns command-line input into a stringListMap of one-letter switches and their values. A single
 * string is split at every '-' into pieces, while list or array input treats each element as one
 * piece. Each piece then goes through ParseArgument, which takes the character at index 1 as the
 * key and the trimmed rest as the value. Callers read the map through result or GetValue.
 */
using System;
using System.Collections.Generic;

namespace ArgumentsCS
{
    //
    // Keyword based command line argument processing.
    // 
    // The idea is to allow the .exe to accept any command line string and to convert it to a nested map<vector collection. A hash table lookup on 
    // a command key such as a and the collection object for a will return a non empty vector if the user has entered one or more 
    // vector arguments for the -a command. All further logic in the .exe may then fork.
    //
    public class ArgumentList
    {
        // Helper function to strip quotation marks. It is not used.
        private string RemoveQuotationMarks(string str)
        {
            str.Replace('"', ' ');
            return str;
        }


        // result contains a two element collection (pair) for each command requested. Each command is preceded by a '-'
        // because we are using keywords. Each command may require zero, one or several (vector) arguments. Hence the first 
        // element of the pair contains the command and the second points to a vector.
        //
        // we may search '_argMap' via the command character.
        //
        stringListMap _argMap = new stringListMap();


        // Parameterized constructor - convert 'args' to a key to argument list container.
        public ArgumentList(string args)
        {
            // remove any double quotes
            args.Replace('"', ' ');

            Parse(args);
        }

        public ArgumentList(List<string> args)
        {
            Parse(args);
        }

        public ArgumentList(string[] args)
        {
            Parse(args);
        }


        public stringListMap result()
        {
            // Returns the live map, not a copy.
            return _argMap;
        }

        public string GetValue(string key)
        {
            // Gives only the first value for the key, or an empty string if the switch was absent.
            return _argMap.find_value(key);
        }

        // the string received will contain several commands such as -d test -t d:\test\. The string must first
        // be broken down into pieces.
        //
        // initialize the pair of commands or a command with a vector of arguments. In all cases, we are expecting a command that is
        // preceeded by a '-'. The command may contain one or several arguments separated by blanks.
        void Parse(string args)
        {
            bool pastTheEnd = false;
            // the first occurances of -, stop at null, the last token, everything up from here and back to preceding -
            // constitute an argument. Get them and disect them into commands and arguments.
            int idx = 0;

            // Shorter input has no room for a dash, a key and one value character, as in "-dx".
            if (args.Length < 3)
            {
                return;
            }

            do
            {
                int start = args.IndexOf("-", idx);

                if (start < 0)
                {
                    return;
                }

                // Every later '-' starts a new piece, including a dash inside a value.
                int stop = args.IndexOf("-", idx + 1);

                idx = stop;

                if (stop < 0)
                {
                    pastTheEnd = true;
                    // The last piece runs through the final character of the input.
                    stop = args.Length - 1;
                }
                else
                {
                    // Step back so that the piece ends just before the next dash.
                    --stop;
                }

                // Example: for "-d test -t d:\x", the first pass has start 0 and stop 7, the blank
                // before the second dash, and gives "-d test ". The second pass finds no later
                // dash, runs to the end and gives "-t d:\x".
                string argument = args.Substring(start, stop - start + 1);

                ParseArgument(argument);
            } while (!pastTheEnd);
        }
        #region helper functions for the Parse function above
        /// <summary>
        /// Each element must carry its switch and its value together; for example, "-dreport.pdf"
        /// gives key d and value report.pdf.
        /// </summary>
        void Parse(List<string> args)
        {
            foreach (string s in args)
            {
                ParseArgument(s);
            }
        }

        void Parse(string[] args)
        {
            foreach (string s in args)
            {
                ParseArgument(s);
            }
        }

        void ParseArgument(string argument)
        {
            // remove any double quotes
            argument = argument.Replace('"', ' ');

            // the following variables will contain the command and argument strings, respectively.
            string val;
            char ch;
            int n = argument.Length;

            // Fewer than three characters leaves no room for a value.
            if (n < 3)
            {
                return;
            }

            //
            // disect the argument string into its command portion and its vector argument portion
            ch = argument[1];   // look for a command preceded by a '-'

            val = argument.Substring(2, n - 2);     // remainder is read into the vector container
            val = val.Trim();

            // A switch with no value, such as "-v ", is not stored at all, so find_list cannot
            // detect it.
            if (val.Length > 0)
            {
                string key = "";

                key += (char)ch;  // convert from a character to a string by placing in a string object

                _argMap.insert(key, val);        // create a _argMap.at( key ).push_back( val ) pair.
            }
        }
        #endregion
    }
}

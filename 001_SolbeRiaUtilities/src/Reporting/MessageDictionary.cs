using System;
using System.Windows.Forms;

namespace SolbeRia.Utilities.Reporting
{
    /// <summary>
    /// Serves for handling localized messages on UI components.
    /// </summary>
    public class MessageDictionary : System.Collections.Generic.Dictionary<System.String, System.Windows.Forms.DialogResult>
    {
        /// <summary>
        /// Default constructor, creates an empty message dictionary.
        /// </summary>
        public MessageDictionary() : base()
        {
            // Do nothing
        }

        /// <summary>
        /// Constructs a copy of the specified message dictionary within this instance of
        /// the message dictionary.
        /// </summary>
        /// <param name="src">Message dictionary to copy from.</param>
        public MessageDictionary(MessageDictionary src)
            : base(src)
        {
            // Do nothing
        }
    }
}

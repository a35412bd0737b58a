/*
 * Sends files by e-mail through Simple MAPI: MAPISendMail with the attachments and the body,
 * letting the mail client ask for the recipients.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace SolbeRia.PdfDt.SendFileTo
{
    public class MAPI
    {
        #region pinvoke

        /// <summary>
        /// MAPI_LOGON_UI lets Simple MAPI show a logon prompt when no session exists, and
        /// MAPI_DIALOG opens the send window so the user can enter the recipients.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;

        /// <summary>
        /// Field order and types follow the native Simple MAPI message layout, and the strings are
        /// marshalled as ANSI; a class is passed to MAPISendMail as a pointer to this layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        /// <summary>
        /// One of these is written for each attachment into a contiguous unmanaged array that
        /// message.files points to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }

        [DllImport("MAPI32.dll", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        #endregion

        /// <summary>
        /// Never cleared, so every call to SendMailPopup attaches all files added so far.
        /// </summary>
        private List<string> _attachments = new List<string>();

        public void AddAttachment(string fileName)
        {
            _attachments.Add(fileName);
        }

        /// <summary>
        /// Opens the mail client's window with the attachments; returns the MAPI code, 0 when sent.
        /// </summary>
        public int SendMailPopup(string subject, string body)
        {
            MapiMessage message = new MapiMessage();
            message.subject = subject;
            message.noteText = body;
            // The native size of one descriptor is the stride between entries, so entry i starts
            // at files + i * size.
            int size = Marshal.SizeOf(typeof(MapiFileDesc));
            message.fileCount = _attachments.Count;
            message.files = Marshal.AllocHGlobal(_attachments.Count * size);
            try
            {
                for (int i = 0; i < _attachments.Count; i++)
                {
                    MapiFileDesc file = new MapiFileDesc();
                    // A position of -1 tells the mail client not to place the attachment at a spot
                    // in the body text.
                    file.position = -1;
                    file.path = _attachments[i];
                    // Only the file name is shown in the message, so "C:\out\a.pdf" is shown as
                    // "a.pdf".
                    file.name = Path.GetFileName(_attachments[i]);
                    Marshal.StructureToPtr(file, (IntPtr)((long)message.files + i * size), false);
                }
                return MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
            }
            finally
            {
                for (int i = 0; i < _attachments.Count; i++)
                {
                    // This frees the native copies of path and name that StructureToPtr made for
                    // each entry; it must run before the block itself is freed.
                    Marshal.DestroyStructure((IntPtr)((long)message.files + i * size), typeof(MapiFileDesc));
                }
                Marshal.FreeHGlobal(message.files);
            }
        }
    }
}

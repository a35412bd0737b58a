/*
 * Uses raw window messages to get ListView features that the WinForms wrapper doesn't expose.
 * Prepare reads the control's extended style and adds the flag that lets sub-items show images.
 * SetIcon then fills an LV_ITEM structure with just an image index and sends it to set the icon of
 * one cell. Images in columns other than the first show only after Prepare has run on that
 * control. Reading lv.Handle creates the control's window if it does not exist yet.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SolbeRia.Utilities.UI
{
	public abstract class ListViewTweaker
	{
		// C#-Wrapper für LVITEM - verwendet von ListView_GetItem / ListView_SetItem

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct LV_ITEM
		{
			public uint mask;
			public int iItem;
			public int iSubItem;
			public uint state;
			public uint stateMask;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string pszText;
			public int cchTextMax;
			public int iImage;
			public IntPtr lParam;
		}

		// ListViewItem-Element
		private const int LVIF_TEXT = 1;
		private const int LVIF_IMAGE = 2;

		// ListView-Klasse
		private const int LVW_FIRST = 0x1000;
		private const int LVM_FIRST = 0x1000;

		// Hervorzuhebende Nachrichten
		private const int LVM_GETITEM = (LVM_FIRST + 5);
		private const int LVM_SETITEM = (LVM_FIRST + 6);
		private const int LVM_GETEXTENDEDLISTVIEWSTYLE = (LVM_FIRST + 55);
		private const int LVM_SETEXTENDEDLISTVIEWSTYLE = (LVM_FIRST + 54);

		private const int LVS_EX_GRIDLINES = 0x00000001;
		private const int LVS_EX_SUBITEMIMAGES = 0x00000002;
		private const int LVS_EX_CHECKBOXES = 0x00000004;
		private const int LVS_EX_TRACKSELECT = 0x00000008;
		private const int LVS_EX_HEADERDRAGDROP = 0x00000010;
		private const int LVS_EX_FULLROWSELECT = 0x00000020;
		private const int LVS_EX_ONECLICKACTIVATE = 0x00000040;

		/// <summary>
		/// Two overloads of the same export: one passes plain integers for the style messages, the
		/// other passes an item structure by reference.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		private static extern bool SendMessage(IntPtr hWnd, int msg, int wParam,	ref LV_ITEM lParam);

		/// <summary>
		/// The class is abstract and its constructor private, so it only serves as a holder for the
		/// static helpers.
		/// </summary>
		private ListViewTweaker()
		{
		}
	
		/// <summary>
		/// Prepares a ListView by enabling ListViewSubItemImages.
		/// </summary>
		/// <param name="lv"></param>
		public static void Prepare(ListView lv)
		{
			// Reads the current flags first, so the OR keeps every style already set.
			int LV_EXSTYLE = SendMessage(lv.Handle, LVM_GETEXTENDEDLISTVIEWSTYLE, IntPtr.Zero, IntPtr.Zero);
			LV_EXSTYLE |= LVS_EX_SUBITEMIMAGES;
			SendMessage(lv.Handle, LVM_SETEXTENDEDLISTVIEWSTYLE, IntPtr.Zero, new IntPtr(LV_EXSTYLE));
		}

		public static void SetIcon(ListView lv, ListViewItem lvi, int col, int image)
		{
			// The row is the item's position in lv.Items.
			SetIcon(lv, lv.Items.IndexOf(lvi), col, image);
		}

		public static void SetIcon(ListView lv, int row, int col, int image)
		{
            LV_ITEM lvi = new LV_ITEM();
			// Only the image member is marked as valid, so the cell's text and state are not
			// changed.
			lvi.mask = LVIF_IMAGE;
			lvi.iSubItem = col;
			lvi.iItem = row;
			lvi.iImage = image;
			SendMessage(lv.Handle, LVM_SETITEM, row, ref lvi);
		}
	}
}

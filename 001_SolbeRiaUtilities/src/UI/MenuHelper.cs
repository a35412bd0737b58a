using System;
using System.Reflection;
using System.Windows.Forms;

namespace SolbeRia.Utilities.UI
{
	/// <summary>
	/// <para>Class providing helper methods for manipulation of menus and
	/// toolbars.</para>
	/// </summary>
	/// <remarks>
	/// <para>Currently the class provides the functionality needed by the
	/// CreateMenuItemClone() method to provide usable clones of .NET 2.0
	/// <see cref="ToolStripMenuItem">ToolStripMenuItem</see> instances.</para>
	/// <para>The menu item implementation in the System.Windows.Forms namespace
	/// in .NET 2.0 differs from previous versions in two ways: The string
	/// passed to the constructor is set as the menu item <i>Text</i> property.
	/// The event handler passed to the constructor is <i>not</i> attached to
	/// the event <i>Click</i>, but to the event <i>Activated</i> instead.</para>
	/// <para>Due to this behaviour, the normal .NET cloning method will return
	/// a menu item with two problems: Its <i>Text</i> property will be empty.
	/// Furthermore the operator activates the clone menu item instead of the
	/// original, causing event handlers to be run twice.</para>
	/// </remarks>
	public abstract class MenuHelper
	{
		/// <summary>
		/// Performs a deep copy of the specified menu item and returns it.
		/// </summary>
		/// <param name="item">The menu item to clone.</param>
		/// <returns>The cloned menu item.</returns>
		public static ToolStripMenuItem CreateMenuItemClone(ToolStripMenuItem item)
		{
			// The following two calls will return the menu items' Click event handlers
			PropertyInfo property = typeof(System.ComponentModel.Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic);
			System.ComponentModel.EventHandlerList eventHandlers = (System.ComponentModel.EventHandlerList)property.GetValue(item, null);
			// The key is named EventClick in .NET Framework and ClickEvent in Mono.
			FieldInfo fieldInfo = typeof(ToolStripItem).GetField("EventClick", BindingFlags.Static | BindingFlags.NonPublic)
				?? typeof(ToolStripItem).GetField("ClickEvent", BindingFlags.Static | BindingFlags.NonPublic);
			object eventClick = fieldInfo.GetValue(null);

			ToolStripMenuItem clone = new ToolStripMenuItem(item.Text, item.Image, (EventHandler)eventHandlers[eventClick]);
			clone.Tag = item.Tag;

			// Clone all sub menu items
			foreach (ToolStripItem subItem in item.DropDownItems)
			{
				ToolStripMenuItem subMenuItem = subItem as ToolStripMenuItem;
				if (subMenuItem != null)
				{
					clone.DropDownItems.Add(CreateMenuItemClone(subMenuItem));
				}
				else
				{
					ToolStripSeparator subMenuSeparator = subItem as ToolStripSeparator;
					if (subMenuSeparator != null)
					{
						clone.DropDownItems.Add(CreateMenuItemClone(subMenuSeparator));
					}
				}
			}

			return clone;
		}

		/// <summary>
		/// Creates and returns a clone of the specified separator menu item.
		/// </summary>
		/// <param name="item">The menu item to clone.</param>
		/// <returns>The cloned menu item.</returns>
		public static ToolStripSeparator CreateMenuItemClone(ToolStripSeparator item)
		{
			return new ToolStripSeparator();
		}


		public static void HideUnneededSeparators(ToolStripItemCollection items)
		{
			bool hasVisibleItems = false;
			ToolStripSeparator lastSeparator = null;
			foreach (ToolStripItem item in items)
			{
				if (item is ToolStripSeparator)
				{
					if (hasVisibleItems)
					{
						// We are visiting a separator, make it visible and
						// investigate the items following it
						item.Available = true;
						hasVisibleItems = false;
						lastSeparator = (ToolStripSeparator)item;
					}
					else
					{
						// The separator is not enclosed by two available items, hide it
						item.Available = false;
					}
				}
				else if (item.Available)
				{
					hasVisibleItems = true;

					if (item is ToolStripDropDownItem)
					{
						HideUnneededSeparators(((ToolStripDropDownItem)item).DropDownItems);
					}
				}
			}
			if (!hasVisibleItems && lastSeparator != null)
			{
				// The last system item is a separator, hide it
				lastSeparator.Available = false;
			}
		}

		/// <summary>
		/// Depth first search for a <see cref="ToolStripMenuItem">MenuItem</see>
		/// with the specified <see cref="ToolStripMenuItem.Text">caption</see>.
		/// </summary>
		/// <param name="items">A <see cref="ToolStripMenuItem.DropDownItems">
		/// ToolStripMenuItem.DropDownItems</see> collection to start the search at.
		/// Should be MainMenu.MenuItems at the top level.</param>
		/// <param name="caption">The caption of the menu item we're looking for.</param>
		public static ToolStripMenuItem FindMenuItemWithCaption(ToolStripItemCollection items, string caption)
		{
			ToolStripMenuItem result = null;
			foreach (ToolStripItem item in items)
			{
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				if (menuItem != null)
				{
					if (item.Text.Equals(caption))
					{
						result = (ToolStripMenuItem)item;
						break;
					}

					result = FindMenuItemWithCaption(((ToolStripMenuItem)item).DropDownItems, caption);
					if (result != null)
					{
						break;
					}
				}
			}
			return result;
		}
	}
}

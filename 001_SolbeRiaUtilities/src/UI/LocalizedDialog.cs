/*
 * A base form that swaps captions for localized text through CaptionManager. A derived dialog
 * calls InitializeCaptions once its controls exist. That method replaces the form title directly
 * and walks the control tree recursively: it registers each non-empty control caption and each
 * list column header with CaptionManager under this form, and rebuilds combo box items from their
 * localized text. Dispose later removes what was registered for this form. The form also copies an
 * icon from its owner or parent form, if one is present at construction, and brings the owner
 * forward when the dialog hides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolbeRia.Utilities.UI
{
	/// <summary>
	/// Basisklasse für Dialoge mit einfacher Lokalisierung.
	/// </summary>
	public class LocalizedDialog : Form
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			// Captions are removed whether or not disposing is true, before the components are
			// released.
			CaptionManager.RemoveCaptions(this);
		
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows-Formularhandlung Komponenten-generierter Code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "LocalizedDialog";
		}
		#endregion

		#region Constructor

		public LocalizedDialog()
		{
			InitializeComponent();

			if (Owner != null)
			{
				Icon = Owner.Icon;
			}
			else if (ParentForm != null)
			{
				Icon = ParentForm.Icon;
			}
		}

		#endregion

		#region Localize captions

		/// <summary>
		/// Initializes the captions and sets the Caption field in CaptionManager.
		/// </summary>
		protected void InitializeCaptions()
		{
			// The form's own title is replaced right away, not registered.
			string ownCaption = CaptionManager.GetCaption(Text);
			if (!string.IsNullOrEmpty(ownCaption))
			{
				Text = ownCaption;
			}
			foreach (Control c in Controls)
			{
				InitializeItemCaption(c);
			}
		}

		/// <summary>
		/// Initializes the captions of a single item and its childs.
		/// </summary>
		/// <param name="item"></param>
		protected void InitializeItemCaption(Control item)
		{
			if (!string.IsNullOrEmpty(item.Text))
			{
				CaptionManager.AddCaption(this, item, item.Text);
			}

			// Combo items are swapped for their display text, localized where a translation
			// exists.
			ComboBox combo = item as ComboBox;
			if (combo != null)
			{
				List<string> list = new List<string>();
				foreach (object i in combo.Items)
				{
					list.Add(combo.GetItemText(i));
				}

				List<string> localizedItems = new List<string>();
				foreach (string str in list)
				{
					string localized = CaptionManager.GetCaption(str);
					if (!string.IsNullOrEmpty(localized))
					{
						localizedItems.Add(localized);
					}
					else
					{
						localizedItems.Add(str);
					}
				}
				// From here on the combo holds plain strings, not the original item objects, and
				// clearing the items also drops the current selection.
				combo.Items.Clear();
				combo.Items.AddRange(localizedItems.ToArray());
			}

			ListView listView = item as ListView;
			if (listView != null)
			{
				foreach (ColumnHeader header in listView.Columns)
				{
					// Headers are registered only; their text is not replaced here.
					CaptionManager.AddCaption(this, header, header.Text);
				}
			}

			if (item.Controls != null)
			{
				// Recurses so that controls nested in panels and group boxes are handled too.
				foreach (Control c1 in item.Controls)
				{
					InitializeItemCaption(c1);
				}
			}
		}

		#endregion

		protected override void OnVisibleChanged(EventArgs e)
		{
			// When the dialog is hidden, the owner is raised so focus returns to it.
			if (!Visible)
			{
				if (Owner != null)
				{
					Owner.BringToFront();
				}
			}
			base.OnVisibleChanged(e);
		}
	}
}

/*
 * Exercises the utility library: caption and enum localization, the boolean converter, the set and
 * list collections, memoization, undo operations, bitmap rotation, serializer keys, menu cloning
 * and the image list. `Lookup` is the one localization handler, and two tests assign it to static
 * properties on `CaptionManager` and `LocalizableEnumConverter`. Those properties keep their value
 * after the test, so every later test in the process sees it as well. The small types nested here
 * (`Quality`, `Alias`, `CaptionDialog`, `Journal`, `Counter`) exist only to give those tests
 * something to work on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SolbeRia.Utilities;
using SolbeRia.Utilities.Collections;
using SolbeRia.Utilities.ComponentModel;
using SolbeRia.Utilities.Imaging;
using SolbeRia.Utilities.UI;
using SolbeRia.Utilities.Undo;
using SolbeRia.Utilities.Xml;
using Xunit;

namespace SolbeRia.Tests
{
    public class UtilitiesTests
    {
        /// <summary>
        /// `Fast` carries an explicit resource key. `Normal` has none, so its own name is the key
        /// looked up. `Hidden` is marked not browsable.
        /// </summary>
        public enum Quality
        {
            [LocalizationKey("Q_FAST")] Fast,
            Normal,
            [Browsable(false)] Hidden
        }

        /// <summary>
        /// `One` and `Uno` share the value 1, so `Alias.Uno` is the same value as `One` and picks
        /// up the key attribute placed on `One`.
        /// </summary>
        public enum Alias { [LocalizationKey("Q_FAST")] One = 1, Uno = 1 }

        /// <summary>
        /// The constructor sets resource keys as the texts of the form, the button and the column
        /// before `InitializeCaptions` runs. The test then expects those keys to be replaced by the
        /// handler's texts.
        /// </summary>
        class CaptionDialog : LocalizedDialog
        {
            public Button Button = new Button { Text = "BTN_GO" };
            public ListView List = new ListView();

            public CaptionDialog()
            {
                Text = "DLG_TITLE";
                List.Columns.Add("COL_NAME");
                Controls.Add(Button);
                Controls.Add(List);
                // Runs last, after every control and column has been added, so that all of their
                // keys exist when captions are set up.
                InitializeCaptions();
            }
        }

        /// <summary>
        /// Maps the handful of keys the tests use to display texts. Any other key gives null.
        /// </summary>
        static string Lookup(string key)
        {
            switch (key)
            {
                case "DLG_TITLE": return "Title";
                case "BTN_GO": return "Go";
                case "COL_NAME": return "Name";
                case "Q_FAST": return "Quick";
                case "Normal": return "Medium";
                default: return null;
            }
        }

        [Fact]
        public void LocalizedDialogTakesItsCaptionsFromTheHandlerAndForgetsThemWhenDisposed()
        {
            // Sets a static handler that stays assigned for the rest of the test run.
            CaptionManager.LocalizationHandler = Lookup;
            CaptionDialog dialog = new CaptionDialog();
            Assert.Equal("Title", dialog.Text);
            CaptionManager.UpdateCaptions(dialog);
            Assert.Equal("Go", dialog.Button.Text);
            Assert.Equal("Name", dialog.List.Columns[0].Text);

            // The test expects the parameterless update to restore "Go" after the text was changed
            // by hand. That means the manager keeps each control's key rather than reading the
            // current text again.
            dialog.Button.Text = "changed";
            CaptionManager.UpdateCaptions();
            Assert.Equal("Go", dialog.Button.Text);

            // After disposal the dialog is no longer refreshed, so the hand-set text survives the
            // next global update.
            dialog.Dispose();
            dialog.Button.Text = "changed";
            CaptionManager.UpdateCaptions();
            Assert.Equal("changed", dialog.Button.Text);
            Assert.Null(CaptionManager.GetCaption("UNKNOWN"));
        }

        [Fact]
        public void EnumConverterShowsLocalizedNamesAndSkipsHiddenValues()
        {
            LocalizableEnumConverter.LocalizationHandler = Lookup;
            LocalizableEnumConverter converter = new LocalizableEnumConverter(typeof(Quality));
            Assert.Equal("Quick", converter.ConvertTo(null, null, Quality.Fast, typeof(string)));
            Assert.Equal("Medium", converter.ConvertTo(null, null, Quality.Normal, typeof(string)));
            // The surrounding spaces are expected to be ignored, so " Quick " still maps back to
            // `Fast`.
            Assert.Equal(Quality.Fast, converter.ConvertFrom(null, null, " Quick "));
            // `Lookup` has no entry for "Hidden", so the test expects the plain enum name as the
            // text.
            Assert.Equal("Hidden", converter.ConvertTo(null, null, Quality.Hidden, typeof(string)));
            Assert.Equal("Q_FAST", LocalizedNamedObject<Enum>.GetResourceKey(Quality.Fast));
            // Built with null as its second argument, the value is expected to show its raw name
            // instead of "Medium".
            Assert.Equal("Normal", new LocalizedNamedEnumVal(Quality.Normal, null).ToString());
            Assert.Equal("Quick", new LocalizableEnumConverter(typeof(Alias)).ConvertTo(null, null, Alias.Uno, typeof(string)));
        }

        [Fact]
        public void BooleanConverterUsesTheLibraryTexts()
        {
            // No handler is assigned here; the expected texts "True" and "False" come from the
            // library itself.
            LocalizableBooleanConverter converter = new LocalizableBooleanConverter();
            Assert.Equal("True", converter.ConvertTo(null, null, true, typeof(string)));
            Assert.Equal(false, converter.ConvertFrom(null, null, "False"));
            // Text that names neither value has to fail with a `FormatException`.
            Assert.Throws<FormatException>(() => converter.ConvertFrom(null, null, "maybe"));
        }

        [Fact]
        public void SetKeepsNoDuplicatesAndFindsIntersections()
        {
            // The second 2 is dropped, leaving the set {1, 2} with a count of 2.
            Set<int> small = new Set<int>(new[] { 1, 2, 2 });
            Set<int> large = new Set<int>(new[] { 5, 6, 7, 2 });
            Assert.Equal(2, small.Count);
            // Checked in both directions, so the answer must not depend on which set is larger.
            Assert.True(small.IntersectsWith(large));
            Assert.True(large.IntersectsWith(small));
            small.Remove(2);
            Assert.False(large.IntersectsWith(small));
        }

        [Fact]
        public void SinglyLinkedListKeepsOrder()
        {
            SinglyLinkedList<int> list = new SinglyLinkedList<int>(new[] { 1, 2, 3, 4 });
            Assert.Equal(new[] { 1, 2, 3, 4 }, list);
            // `Without` and `ButLast` leave `list` unchanged; the trace at the next assertion
            // starts again from 1, 2, 3, 4.
            Assert.Equal(new[] { 1, 2, 4 }, list.Without(3));
            Assert.Equal(new[] { 1, 2, 3 }, list.ButLast());
            Assert.Equal(new[] { 2, 4 }, list.Filter(x => x % 2 == 0));
            Assert.Equal(new[] { 10, 20, 30, 40 }, list.Map(x => x * 10));
            Assert.Equal(10, list.Fold(0, (acc, x) => acc + x));
            // Trace: `Insert(2, 9)` gives 1,2,9,3,4. `RemoveAt(0)` gives 2,9,3,4.
            // `DestructiveInsert(1, 8)` gives 2,8,9,3,4.
            list.Insert(2, 9);
            list.RemoveAt(0);
            list.DestructiveInsert(1, 8);
            Assert.Equal(new[] { 2, 8, 9, 3, 4 }, list);
            Assert.True(list.Equals(new SinglyLinkedList<int>(new[] { 2, 8, 9, 3, 4 })));
            Assert.False(list.Equals(new SinglyLinkedList<int>(new[] { 2, 8, 9 })));
            // The list has five items, so index 5 is one past the end.
            Assert.Throws<ArgumentOutOfRangeException>(() => list.RemoveAt(5));
            // Two lists holding a null element must hash alike, and computing the hash must not
            // throw.
            Assert.Equal(new SinglyLinkedList<string>(new[] { "a", null }).GetHashCode(), new SinglyLinkedList<string>(new[] { "a", null }).GetHashCode());
        }

        [Fact]
        public void MemoizeCallsTheFunctionOncePerArgument()
        {
            int calls = 0;
            // `calls` counts the real calls. Arguments 3, 3 and 4 give 2 calls, because the second
            // 3 is served from the cache.
            var square = MemoMapper<int, int>.Memoize(x => { calls++; return x * x; });
            Assert.Equal(9, square(3));
            Assert.Equal(9, square(3));
            Assert.Equal(16, square(4));
            Assert.Equal(2, calls);
        }

        class Journal : IUndoOperation
        {
            public List<string> Log;
            public string Name;
            public void Undo() { Log.Add("undo " + Name); }
            public void Redo() { Log.Add("redo " + Name); }
        }

        public class Counter
        {
            public List<int> Values = new List<int>();
            public void Push(int value) { Values.Add(value); }
            public void Pop() { Values.RemoveAt(Values.Count - 1); }
        }

        [Fact]
        public void UndoOperationsRunInTheirOrder()
        {
            var log = new List<string>();
            // The null entry is dropped, which is why `Count` is 2.
            var group = new GroupedUndoOperation(new IUndoOperation[] { new Journal { Log = log, Name = "a" }, null, new Journal { Log = log, Name = "b" } });
            Assert.Equal(2, group.Count);
            group.Undo();
            group.Redo();
            // Undo runs the members in array order, and Redo runs them in reverse.
            Assert.Equal(new[] { "undo a", "undo b", "redo b", "redo a" }, log);

            Counter counter = new Counter();
            // Each pair is an undo method with its arguments, then a redo method with its
            // arguments, all called on `counter`.
            var op = new UndoExtendedRedoOperation(counter, typeof(Counter).GetMethod("Pop"), new object[0], typeof(Counter).GetMethod("Push"), new object[] { 5 });
            op.AddOperation(typeof(Counter).GetMethod("Pop"), new object[0], typeof(Counter).GetMethod("Push"), new object[] { 6 });
            // The redo of the pair added later runs first, so 6 is pushed before 5.
            op.Redo();
            Assert.Equal(new[] { 6, 5 }, counter.Values);
            op.Undo();
            Assert.Empty(counter.Values);
            // `counter` is empty by now, so `Pop` fails. The test expects that failure to surface
            // as a plain `Exception` with this message.
            Exception e = Assert.Throws<Exception>(() => op.Undo());
            Assert.Equal("Unable to run undo operation.", e.Message);
        }

        [Fact]
        public void RotatedBitmapGrowsToHoldTheImage()
        {
            // A 40×20 image turned by 90 degrees must be at least 20×40. One spare pixel is
            // allowed on each side.
            using (Bitmap bitmap = new Bitmap(40, 20))
            {
                bitmap.SetResolution(96, 96);
                using (Bitmap rotated = BitmapManipulation.RotateBitmap(bitmap, 90))
                {
                    Assert.InRange(rotated.Width, 20, 21);
                    Assert.InRange(rotated.Height, 40, 41);
                    Assert.Equal(96, rotated.HorizontalResolution);
                }
            }
        }

        [Fact]
        public void SerializerArgsCompareTypesInOrder()
        {
            // Omitting the type array must equal passing an empty one.
            Assert.Equal(new SerializerArgs(typeof(int)), new SerializerArgs(typeof(int), new Type[0]));
            // The hash does not depend on the order of the extra types, but equality does. So
            // these two keys collide yet stay unequal.
            Assert.Equal(new SerializerArgs(typeof(int), new[] { typeof(string), typeof(long) }).GetHashCode(),
                new SerializerArgs(typeof(int), new[] { typeof(long), typeof(string) }).GetHashCode());
            Assert.NotEqual(new SerializerArgs(typeof(int), new[] { typeof(string), typeof(long) }),
                new SerializerArgs(typeof(int), new[] { typeof(long), typeof(string) }));
        }

        [Fact]
        public void MenuHelperClonesItemsWithTheirHandlersAndHidesLoneSeparators()
        {
            int clicks = 0;
            ToolStripMenuItem file = new ToolStripMenuItem("File");
            ToolStripMenuItem open = new ToolStripMenuItem("Open", null, (s, e) => clicks++);
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add(open);
            file.DropDownItems.Add(new ToolStripSeparator());

            // The clone keeps all three drop-down items, including both separators.
            ToolStripMenuItem clone = MenuHelper.CreateMenuItemClone(file);
            Assert.Equal(3, clone.DropDownItems.Count);
            ToolStripMenuItem clonedOpen = MenuHelper.FindMenuItemWithCaption(new ToolStrip(new ToolStripItem[] { clone }).Items, "Open");
            // Clicking the cloned item must run the handler attached to the original item.
            clonedOpen.PerformClick();
            Assert.Equal(1, clicks);

            // A separator with no item before it, or none after it, is made unavailable.
            MenuHelper.HideUnneededSeparators(file.DropDownItems);
            Assert.False(file.DropDownItems[0].Available);
            Assert.True(file.DropDownItems[1].Available);
            Assert.False(file.DropDownItems[2].Available);
        }

        [Fact]
        public void ImageListTakesTheNamedImagesAndAddsModifiedCopies()
        {
            // "missing" names no resource, so only two images are loaded.
            var list = new AutoInitializingImageList(new[] { "open", "missing", "PdfCompressorLogo" }, SolbeRia.Utilities.Properties.Resources.ResourceManager);
            Assert.Equal(2, list.List.Images.Count);
            Assert.Equal(new Size(16, 16), list.List.ImageSize);
            // Returns the number of copies added. Each copy is keyed with its original's key plus
            // the "_off" suffix and follows all the originals.
            Assert.Equal(2, list.ApplyImageModification(AutoInitializingImageList.ImageOperation.Bleach,
                AutoInitializingImageList.ImageOverlay.Error, AutoInitializingImageList.ImageOverlay.None,
                AutoInitializingImageList.ImageOverlay.None, AutoInitializingImageList.ImageOverlay.Key, "_off"));
            Assert.Equal(new[] { "open", "PdfCompressorLogo", "open_off", "PdfCompressorLogo_off" }, list.List.Images.Keys.Cast<string>());
        }
    }
}

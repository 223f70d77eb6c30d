/*
 * Exercises the Plastic toolbar controls and the gallery drop-down by calling their protected
 * event methods through reflection, the way Windows Forms would dispatch input. Raise finds a
 * non-public instance method by its name and by the exact runtime type of its argument. ClickAt
 * builds a left click from three such calls. Tests that need layout or screen positions host the
 * control in a shown Form; the others use bare controls. Each test builds its own controls, so no
 * state is shared between tests.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Plastic.Gallery;
using Xunit;

namespace Tests.SytarexControls.Plastic
{
    public class PlasticTests
    {
        /// <summary>Calls a protected event method (OnClick, OnMouseDown ...) as Windows Forms would.</summary>
        private static void Raise(Control Target, string Method, EventArgs Args)
        {
            // GetMethod matches on the argument's runtime type, so a MouseEventArgs picks the
            // MouseEventArgs overload. If no such method exists, GetMethod returns null and the
            // Invoke call throws, which fails the test.
            Target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { Args.GetType() }, null)
                .Invoke(Target, new object[] { Args });
        }

        private static void ClickAt(Control Target, int X, int Y)
        {
            // Both coordinates are in client space, so the drop-arrow rows below choose X to land
            // either on the body or near the right end of the button.
            Raise(Target, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, X, Y, 0));
            Raise(Target, "OnClick", EventArgs.Empty);
            Raise(Target, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, X, Y, 0));
        }

        /// <summary>
        /// Each row gives a button type and whether one click leaves Checked true. The Click
        /// handler records Checked at the moment it runs, so a true value in seen shows the flip
        /// happened before the handlers.
        /// </summary>
        [Theory]
        [InlineData(ToolButton.ToolButtonType.CheckButton, true)]
        [InlineData(ToolButton.ToolButtonType.Normal, false)]
        public void ToggleButtonFlipsCheckedBeforeClickHandlers(ToolButton.ToolButtonType Type, bool Flips)
        {
            ToolButton button = new ToolButton();
            button.ButtonType = Type;
            bool seen = false;
            button.Click += (s, e) => seen = button.Checked;

            ClickAt(button, 5, 5);
            Assert.Equal(Flips, button.Checked);
            Assert.Equal(Flips, seen);
            // A second click must leave Checked false in both rows: a check button toggles back,
            // and a normal one never becomes checked.
            ClickAt(button, 5, 5);
            Assert.False(button.Checked);
        }

        /// <summary>
        /// Each row gives the style, the drop behaviour, the click X, whether the menu opens and
        /// whether Click fires. On the 32-pixel-wide button, X = 5 hits the body and X = 28 the
        /// right end. With ShowOnArrowClick, the body click only raises Click and the end click
        /// only opens the menu. DropAsButton does both from the body.
        /// </summary>
        [Theory]
        [InlineData(ToolButton.ToolButtonStyle.ImageOnly, ToolButton.ToolButtonDropStyle.ShowOnArrowClick, 5, false, true)]
        [InlineData(ToolButton.ToolButtonStyle.ImageOnly, ToolButton.ToolButtonDropStyle.ShowOnArrowClick, 28, true, false)]
        [InlineData(ToolButton.ToolButtonStyle.ImageOnly, ToolButton.ToolButtonDropStyle.Normal, 5, true, false)]
        [InlineData(ToolButton.ToolButtonStyle.ImageOnly, ToolButton.ToolButtonDropStyle.DropAsButton, 5, true, true)]
        [InlineData(ToolButton.ToolButtonStyle.Dropdown, ToolButton.ToolButtonDropStyle.None, 5, true, false)]
        public void DropButtonOpensItsMenuUnderTheButton(ToolButton.ToolButtonStyle Style, ToolButton.ToolButtonDropStyle Drop, int X, bool Opens, bool Clicks)
        {
            using (Form form = new Form())
            {
                ToolButton button = new ToolButton();
                button.Size = new Size(32, 22);
                button.ButtonStyle = Style;
                button.DropArrowBehaviour = Drop;
                // ShowArrow is set on every row, so the Dropdown row with None also has an arrow.
                // That row expects the body click to open the menu without raising Click.
                button.ShowArrow = true;
                button.DropDownMenu = new ContextMenuStrip();
                button.DropDownMenu.Items.Add("Interactive Move");
                int clicks = 0;
                button.Click += (s, e) => clicks++;
                form.Controls.Add(button);
                form.Show();

                ClickAt(button, X, 10);
                // DoEvents lets the form process the messages queued by opening the menu before
                // its Visible and Top are read.
                Application.DoEvents();
                Assert.Equal(Opens, button.DropDownMenu.Visible);
                Assert.Equal(Clicks ? 1 : 0, clicks);
                // The menu's top must equal the screen Y of the button's bottom-left corner, that
                // is, directly under the button.
                if (Opens) Assert.Equal(button.PointToScreen(new Point(0, button.Height)).Y, button.DropDownMenu.Top);
                button.CloseDropDown();
            }
        }

        [Fact]
        public void GroupOptionButtonAndRename()
        {
            using (Form form = new Form())
            {
                ToolGroup group = new ToolGroup();
                group.Size = new Size(120, 73);
                group.Text = "Probe";
                group.ShowOptionButton = true;
                group.AllowRename = true;
                int options = 0, renamed = 0;
                group.OptionsClicked += (s, e) => options++;
                group.CaptionChanged += (s, e) => renamed++;
                form.Controls.Add(group);
                form.Show();

                // The option button sits at the right end of the caption band along the bottom.
                Raise(group, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 110, 65, 0));
                Assert.Equal(1, options);

                // A double click on the caption band away from the option button starts a rename.
                // Single asserts that exactly one TextBox was added to the group for it.
                Raise(group, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 30, 65, 0));
                TextBox box = group.Controls.OfType<TextBox>().Single();
                box.Text = "Probe 2";
                // Escape discards the typed text: the caption stays Probe, and the final count of
                // one shows CaptionChanged was not raised here.
                Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                Assert.Equal("Probe", group.Text);

                Raise(group, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 30, 65, 0));
                box = group.Controls.OfType<TextBox>().Single();
                box.Text = "Probe 2";
                // Enter commits the edit: the caption takes the typed text, CaptionChanged fires
                // once in total, and no TextBox is left in the group.
                Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal("Probe 2", group.Text);
                Assert.Equal(1, renamed);
                Assert.Empty(group.Controls.OfType<TextBox>());
            }
        }

        [Fact]
        public void GalleryPickRaisesItemSelectedWithTheItem()
        {
            // The first item is added with the last argument false and the second with true.
            // Picking the second must hand that same GalleryItem object to ItemSelected, with its
            // Code equal to the first AddItem argument.
            GalleryDropDown gallery = new GalleryDropDown();
            gallery.AddItem("UF", "Upper Fill", "Upper Fill Description", null, false);
            GalleryItem root = gallery.AddItem("R", "Root", "Root Description", null, true);
            GalleryItem picked = null;
            gallery.ItemSelected += (s, item) => picked = item;

            // GalleryItem is a Control, since Raise accepts it. The test expects its own OnClick
            // to reach the gallery's ItemSelected.
            Raise(root, "OnClick", EventArgs.Empty);
            Assert.Same(root, picked);
            Assert.Equal("R", picked.Code);
        }
    }
}

/*
 * Tests the popup host, the style pickers, the lock bar, the info tip and the verbose message box.
 * Pickers are opened by raising OnMouseDown, and OpenContent then reads the hosted control out of
 * the private _popup field, so the test can act inside the popup directly. Modal message boxes go
 * through ShowMessage: it starts a 50 ms Windows Forms timer before the blocking Show call. The
 * timer ticks on the UI thread inside the dialog's modal loop and passes the form to a callback
 * that presses a button or reads its layout. Most tests use a shown Form so that handles and
 * screen positions exist.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYTAREX.Popups;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Style;
using Xunit;

namespace Tests.SytarexControls.PopupsStyle
{
    public class PopupsStyleTests
    {
        /// <summary>Calls a protected event method (OnClick, OnMouseDown ...) as Windows Forms would.</summary>
        private static void Raise(Control Target, string Method, EventArgs Args)
        {
            Target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { Args.GetType() }, null)
                .Invoke(Target, new object[] { Args });
        }

        /// <summary>The control a picker or info tip has open in its popup.</summary>
        private static Control OpenContent(Control Owner)
        {
            // _popup is first sought on the base type, for controls that inherit it, and then on
            // the type itself. GetField with NonPublic does not return private fields declared on
            // a base class, hence the two lookups.
            FieldInfo field = Owner.GetType().BaseType.GetField("_popup", BindingFlags.Instance | BindingFlags.NonPublic)
                ?? Owner.GetType().GetField("_popup", BindingFlags.Instance | BindingFlags.NonPublic);
            Popup popup = (Popup)field.GetValue(Owner);
            // The hosted control is taken from the popup's first item as a ToolStripControlHost;
            // the cast throws if that item is anything else.
            return ((ToolStripControlHost)popup.Items[0]).Control;
        }

        /// <summary>Shows a VerboseMessageBox and, once it is up, lets Act press or read the form.</summary>
        private static DialogResult ShowMessage(string Message, Action<frmMessageBox> Act)
        {
            // This is the Windows Forms Timer, which raises Tick on the UI thread, so it still
            // runs while VerboseMessageBox.Show blocks in its modal loop.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                frmMessageBox form = Application.OpenForms.OfType<frmMessageBox>().FirstOrDefault();
                // Ticks that come before the form is open and visible are skipped. Stop comes
                // before Act so the callback runs only once, even if Act takes longer than the
                // interval.
                if (form == null || !form.Visible) return;
                timer.Stop();
                Act(form);
            };
            timer.Start();
            // Show returns only after Act closes the form, and its result is the one checked by
            // the callers.
            DialogResult result = VerboseMessageBox.Show(Message, "Caption", MessageBoxIcon.Question, "Save", "Don't save", true);
            timer.Dispose();
            return result;
        }

        [Theory]
        [InlineData("cmdOK", DialogResult.OK)]
        [InlineData("cmdNo", DialogResult.No)]
        [InlineData("cmdCancel", DialogResult.Cancel)]
        public void VerboseMessageBoxReturnsTheButtonPressed(string Button, DialogResult Expected)
        {
            // The row names a button field on frmMessageBox, which is read by reflection and
            // clicked. GetField without binding flags finds only public fields.
            DialogResult result = ShowMessage("Save changes?", form => ((Button)typeof(frmMessageBox).GetField(Button).GetValue(form)).PerformClick());
            Assert.Equal(Expected, result);
        }

        [Fact]
        public void MessageFormGrowsToTheWrappedMessage()
        {
            int lineHeight = 0, labelHeight = 0, labelBottom = 0, buttonTop = 0, clientHeight = 0;
            // The message repeats a 26-character sentence 30 times with single spaces, 809
            // characters in all, so it must wrap. The sizes are read while the form is open, and
            // OK then closes it.
            ShowMessage(string.Join(" ", Enumerable.Repeat("A long message that wraps.", 30)), form =>
            {
                lineHeight = form.lblMessage.Font.Height;
                labelHeight = form.lblMessage.Height;
                labelBottom = form.lblMessage.Bottom;
                buttonTop = form.cmdOK.Top;
                clientHeight = form.ClientSize.Height;
                form.cmdOK.PerformClick();
            });
            // The label must be taller than three lines of its font, the OK button must sit below
            // it, and the client area must reach more than 23 pixels past the button's top.
            Assert.True(labelHeight > 3 * lineHeight);
            Assert.True(buttonTop > labelBottom);
            Assert.True(clientHeight > buttonTop + 23);
        }

        [Fact]
        public void PopupHostsItsControlAndRaisesClosed()
        {
            using (Form form = new Form())
            {
                Button owner = new Button();
                form.Controls.Add(owner);
                ToolStripMenuItem item = new ToolStripMenuItem("New");
                MenuStrip menu = new MenuStrip();
                menu.Items.Add(item);
                form.Controls.Add(menu);
                form.Show();
                item.ShortcutKeys = Keys.Control | Keys.N;
                Panel content = new Panel();
                content.Size = new Size(120, 80);
                TextBox box = new TextBox();
                // The TextBox sits inside a nested UserControl, so the popup hosts a small tree of
                // controls rather than a single one.
                UserControl boxes = new UserControl();
                boxes.Controls.Add(box);
                content.Controls.Add(boxes);
                Popup popup = new Popup(content);
                int closed = 0;
                popup.Closed += (s, e) => closed++;

                // ShowBelow must put the popup's client origin at the screen point of the owner's
                // bottom-left corner.
                popup.ShowBelow(owner);
                Assert.True(popup.Visible);
                Assert.Same(popup, content.Parent);
                Assert.Equal(owner.PointToScreen(new Point(0, owner.Height)), popup.PointToScreen(Point.Empty));

                // A key typed into a hosted text box is looked up among the menus' shortcuts first.
                Message key = Message.Create(box.Handle, 0x100, (IntPtr)Keys.A, IntPtr.Zero);
                // 0x100 is WM_KEYDOWN. A plain A matches no shortcut, so PreProcessMessage must
                // return false and leave the key to the text box.
                Assert.False(box.PreProcessMessage(ref key));

                // As ProbePicker closes the popup it sits in.
                ((content.Parent as Popup) as ToolStripDropDown).Close();
                // Closing through the ToolStripDropDown base hides the popup and raises Closed
                // exactly once.
                Assert.False(popup.Visible);
                Assert.Equal(1, closed);
            }
        }

        [Fact]
        public void PopupShownAboveEndsAtItsControlOnTheFirstOpening()
        {
            using (Form form = new Form())
            {
                Button owner = new Button();
                // The owner is placed 500 pixels down so that the popup can open above it.
                owner.Top = 500;
                form.Controls.Add(owner);
                form.Show();
                // As the layer list: a UserControl scaled to the font once it is hosted.
                UserControl content = new UserControl();
                content.AutoScaleDimensions = new SizeF(6F, 13F);
                content.AutoScaleMode = AutoScaleMode.Font;
                content.Size = new Size(200, 400);
                Popup popup = new Popup(content);

                popup.ShowAbove(owner);
                // The popup's bottom edge in screen coordinates must equal the owner's top,
                // already on the first ShowAbove, when the content has just been scaled to the
                // font.
                Assert.Equal(owner.PointToScreen(Point.Empty).Y, popup.PointToScreen(new Point(0, popup.Height)).Y);
                popup.Close();
            }
        }

        [Fact]
        public void ListPickerReportsThePickedValueAndRaisesChanged()
        {
            using (Form form = new Form())
            {
                StyleLineWeight picker = new StyleLineWeight();
                form.Controls.Add(picker);
                form.Show();
                int changed = 0;
                picker.Changed += (s, e) => changed++;

                // Setting LineWeight in code must not raise Changed; only a pick from the list
                // counts.
                picker.LineWeight = 2f;
                Assert.Equal(0, changed);

                Raise(picker, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                ListBox list = (ListBox)OpenContent(picker);
                // The list opens with the current weight, 2, already selected.
                Assert.Equal(2f, list.SelectedItem);
                int index = list.Items.IndexOf(4f);
                Rectangle item = list.GetItemRectangle(index);
                // A mouse-up 5 pixels inside the rectangle of the item 4 picks it: the weight
                // becomes 4, Changed fires once, and the popup host is hidden.
                Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, item.X + 5, item.Y + 5, 0));

                Assert.Equal(4f, picker.LineWeight);
                Assert.Equal(1, changed);
                Assert.False(list.Parent.Visible);
            }
        }

        [Fact]
        public void ColorPickerNonePicksEmptyAndSwatchKeepsOpacity()
        {
            using (Form form = new Form())
            {
                StyleColor picker = new StyleColor();
                form.Controls.Add(picker);
                form.Show();
                int changed = 0;
                picker.Changed += (s, e) => changed++;
                // The starting colour has alpha 128. Changed is already subscribed, so the final
                // count of two shows that this assignment did not raise it.
                picker.Color = Color.FromArgb(128, Color.Blue);

                Raise(picker, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Control palette = OpenContent(picker);
                // Picking the red swatch keeps the current alpha of 128 and takes only red, green
                // and blue from the swatch.
                palette.Controls.OfType<Button>().First(b => b.BackColor.ToArgb() == Color.Red.ToArgb()).PerformClick();
                Assert.Equal(Color.FromArgb(128, Color.Red).ToArgb(), picker.Color.ToArgb());

                Raise(picker, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                OpenContent(picker).Controls.OfType<Button>().First(b => b.Text == "None").PerformClick();
                // None sets Color.Empty. The == operator compares the whole Color struct,
                // including its name and state, and not just the ARGB value.
                Assert.True(picker.Color == Color.Empty);
                Assert.Equal(2, changed);

                picker.ShowNone = false;
                picker.ShowAlpha = false;
                Raise(picker, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // With ShowNone and ShowAlpha off, every Button in the reopened palette must have
                // empty Text.
                Assert.DoesNotContain(OpenContent(picker).Controls.OfType<Button>(), b => b.Text != "");
            }
        }

        [Fact]
        public void LockBarClickTogglesCheckedAndRaisesChanged()
        {
            // LockBar is tested without a form. Each OnClick toggles Checked and raises Changed,
            // so two clicks end unchecked with two events.
            LockBar bar = new LockBar();
            int changed = 0;
            bar.Changed += (s, e) => changed++;
            Raise(bar, "OnClick", EventArgs.Empty);
            Assert.True(bar.Checked);
            Raise(bar, "OnClick", EventArgs.Empty);
            Assert.False(bar.Checked);
            Assert.Equal(2, changed);
        }

        [Fact]
        public void InfoTipShowsTheHtmlItsOwnerFillsWhenOpening()
        {
            using (Form form = new Form())
            {
                InfoTip tip = new InfoTip();
                tip.InfoSize = new Size(300, 150);
                // The HTML is set only in PopupOpening, so it is filled as the tip opens;
                // PerformClick triggers the opening.
                tip.PopupOpening += (s, e) => tip.InfoHTML = "<h2>Piece</h2><table><tr><td>Thickness</td><td>12 mm</td></tr></table><p>Steel &amp; weld</p>";
                form.Controls.Add(tip);
                form.Show();

                tip.PerformClick();
                Control viewer = OpenContent(tip);
                // The hosted viewer takes the size given in InfoSize.
                Assert.Equal(new Size(300, 150), viewer.Size);
                // Mono here has no browser engine: the text box fallback shows the text.
                if (viewer is TextBox) Assert.Equal("Piece\r\nThickness\t12 mm\r\nSteel & weld", viewer.Text);
            }
        }
    }
}

/*
 * Drives a SpinSlider as a user would, through a subclass that raises mouse events directly and
 * commits typed text through the protected CommitText. The subclass makes a 300-pixel-wide slider
 * with a 100-pixel caption, a range of 0 to 89 and a value of 45, and it counts Changed events.
 */
using System.Windows.Forms;
using SYTAREX.UI.Graphite;
using Xunit;

namespace Tests.SytarexControls.Graphite
{
    public class SpinSliderTests
    {
        /// <summary>A slider driven as the user drives it: drags over its box and typed values.</summary>
        private class UserSlider : SpinSlider
        {
            public int ChangedCount;

            public UserSlider()
            {
                Size = new System.Drawing.Size(300, 15);
                CaptionWidth = 100;
                Min = 0;
                Max = 89;
                Value = 45;
                Changed += (sender, e) => ChangedCount++;
            }

            public void Drag(int FromX, int ToX)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, FromX, 7, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, ToX, 7, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, ToX, 7, 0));
            }

            public bool Type(string Text)
            {
                return CommitText(Text);
            }
        }

        [Fact]
        public void UserChangesClampToMinAndMaxAndRaiseChanged()
        {
            UserSlider slider = new UserSlider();
            // Setting Value in code raises no Changed.
            slider.Value = 50;
            Assert.Equal(0, slider.ChangedCount);

            // Drags from X 200 to far past either end clamp to Max 89 and Min 0, and typed 120 is
            // clamped to 89 as well. Each of these three user changes raises Changed once.
            slider.Drag(200, 2000);
            Assert.Equal(89f, slider.Value);
            slider.Drag(200, -500);
            Assert.Equal(0f, slider.Value);
            slider.Type("120");
            Assert.Equal(89f, slider.Value);
            Assert.Equal(3, slider.ChangedCount);

            // With OverrideMax on, typed text may exceed Max, so 120 is kept.
            slider.OverrideMax = true;
            slider.Type("120");
            Assert.Equal(120f, slider.Value);
        }

        [Fact]
        public void CancelledValidationKeepsTheOldValue()
        {
            UserSlider slider = new UserSlider();
            float seen = 0, proposed = 0;
            // The handler sees Value already set to the proposed 60 and then cancels. CommitText
            // returns false, Value goes back to 45, and Changed is not raised.
            slider.Validate += (sender, args) =>
            {
                seen = slider.Value;
                proposed = args.Value;
                args.Cancel = true;
            };

            Assert.False(slider.Type("60"));
            Assert.Equal(60f, proposed);
            Assert.Equal(60f, seen);
            Assert.Equal(45f, slider.Value);
            Assert.Equal(0, slider.ChangedCount);
        }
    }
}

/*
 * Tests FarsiMsgBox.Show by answering its modal dialog from inside its own message loop. Answer
 * starts a Windows Forms timer, which ticks on the UI thread while Show blocks. It takes the
 * newest open form, lets the test's callback record values into captured locals, and then clicks a
 * named button or closes the form. The assertions run only after Show returns. Besides captions,
 * results, layout offsets and focus, several tests make a second Show call with fewer arguments.
 * They check that the title, start position and border style from the earlier call still apply.
 */
namespace FMsgBox.Tests {
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>
    /// Each test answers the modal dialog from a Timer started just before Show. The library keeps
    /// its settings in static fields, so all tests stay in this one class and run one at a time.
    /// </summary>
    public class FarsiMsgBoxTests {
        /// <summary>
        /// Starts a timer, calls show, and on the first tick that finds the dialog hands it to
        /// answer, which reads it and closes it. An exception in answer closes the dialog and is
        /// thrown again after Show returns.
        /// </summary>
        private static DialogResult Answer(Func<DialogResult> show, Action<Form> answer) {
            // An exception thrown inside the Tick handler would surface inside the modal loop. It
            // is stored here instead and thrown again, wrapped, after Show has returned.
            Exception failure = null;
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate {
                // Ticks that arrive before the dialog opens return early and leave the timer
                // running, so a later tick tries again.
                if(Application.OpenForms.Count == 0) {
                    return;
                }
                // The timer stops before answer runs, so each call answers only one dialog.
                timer.Stop();
                // The last entry in OpenForms is taken to be the dialog that Show just opened.
                Form form = Application.OpenForms[Application.OpenForms.Count - 1];
                try {
                    answer(form);
                } catch(Exception e) {
                    failure = e;
                    // Closing the form lets the modal Show return instead of waiting forever on a
                    // dialog nobody answers.
                    form.Close();
                }
            };
            timer.Start();
            DialogResult result;
            try {
                result = show();
            } finally {
                // The timer is disposed even when show throws, so no tick can fire on a later
                // test's dialog.
                timer.Dispose();
            }
            if(failure != null) {
                throw new Exception("answering the dialog failed", failure);
            }
            return result;
        }

        private static Label TextLabel(Form form) {
            // Single throws unless the form's top-level controls hold exactly one Label, so a
            // dialog with no label or several labels fails the test here.
            return form.Controls.OfType<Label>().Single();
        }

        /// <summary>
        /// Controls[name] looks the button up by its Name. A missing name yields null, and
        /// PerformClick then throws.
        /// </summary>
        private static void Click(Form form, string name) {
            ((Button)form.Controls[name]).PerformClick();
        }

        [Fact]
        public void PlainMessageShowsTitleTextAndOneOkButton() {
            string title = null, text = null, caption = null;
            int count = 0;
            Form shown = null;
            // The test expects one OK button named btnCenter with the caption تایید, and expects
            // the OK result.
            DialogResult result = Answer(() => FarsiMsgBox.Show("پیام ساده", "عنوان ساده"), form => {
                shown = form;
                title = form.Text;
                text = TextLabel(form).Text;
                caption = form.Controls["btnCenter"].Text;
                count = form.Controls.OfType<Button>().Count();
                Click(form, "btnCenter");
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("عنوان ساده", title);
            Assert.Equal("پیام ساده", text);
            Assert.Equal("تایید", caption);
            Assert.Equal(1, count);
            // Clicking the button is expected to leave the dialog form disposed once Show returns.
            Assert.True(shown.IsDisposed);

            string laterTitle = null;
            // This call passes no title, and the test expects the title from the previous call to
            // appear again.
            Answer(() => FarsiMsgBox.Show("پیام دیگر"), form => {
                laterTitle = form.Text;
                Click(form, "btnCenter");
            });
            Assert.Equal("عنوان ساده", laterTitle);
        }

        /// <summary>captions and results are in the order btnCenter, btn2, btn3.</summary>
        [Theory]
        [InlineData(FarsiMsgBoxButtons.OK, 98, "تایید", new[] { DialogResult.OK })]
        [InlineData(FarsiMsgBoxButtons.OKCancel, 190, "تایید|انصراف", new[] { DialogResult.OK, DialogResult.Cancel })]
        [InlineData(FarsiMsgBoxButtons.YesNo, 190, "بله|خیر", new[] { DialogResult.Yes, DialogResult.No })]
        [InlineData(FarsiMsgBoxButtons.RetryCancel, 190, "تلاش مجدد|انصراف", new[] { DialogResult.Retry, DialogResult.Cancel })]
        [InlineData(FarsiMsgBoxButtons.YesNoCancel, 270, "خیر|انصراف|بله", new[] { DialogResult.No, DialogResult.Cancel, DialogResult.Yes })]
        [InlineData(FarsiMsgBoxButtons.AbortRetryIgnore, 270, "تلاش مجدد|رد کن|لغو", new[] { DialogResult.Retry, DialogResult.Ignore, DialogResult.Abort })]
        public void EachButtonSetGivesItsCaptionsResultsAndLayout(FarsiMsgBoxButtons buttons, int minWidth, string captions, DialogResult[] results) {
            // Button names follow the same order as the captions and results in the data rows.
            string[] names = { "btnCenter", "btn2", "btn3" };
            // Each pass opens a new dialog and clicks the i-th button. A YesNoCancel row therefore
            // shows three dialogs and expects the results No, Cancel and Yes.
            for(int i = 0; i < results.Length; i++) {
                string caption = null;
                int width = 0, count = 0;
                Rectangle center = Rectangle.Empty;
                Control second = null, third = null;
                // FixedToolWindow, CenterScreen and Default are passed explicitly so that border
                // or position settings left by another test cannot change the measured width.
                DialogResult result = Answer(() => FarsiMsgBox.Show("ا", "عنوان", buttons, FarsiMsgBoxIcon.None, FarsiMsgBoxDefaultButton.Default, FarsiMsgBoxPosition.CenterScreen, FarsiMsgBoxBorderStyle.FixedToolWindow), form => {
                    caption = form.Controls[names[i]].Text;
                    width = form.Width;
                    count = form.Controls.OfType<Button>().Count();
                    center = form.Controls["btnCenter"].Bounds;
                    second = form.Controls["btn2"];
                    third = form.Controls["btn3"];
                    Click(form, names[i]);
                });
                Assert.Equal(captions.Split('|')[i], caption);
                Assert.Equal(results[i], result);
                Assert.True(width >= minWidth, width + " < " + minWidth);
                Assert.Equal(results.Length, count);
                // With fewer buttons, btn2 or btn3 is absent and Controls[name] is null, so that
                // spacing check is skipped.
                if(second != null) {
                    // The gap between buttons is 5 px. If btnCenter.Left is 100, btn2.Right must
                    // be 95, and btn3.Left must be btnCenter.Right + 5.
                    Assert.Equal(center.Left - 5, second.Right);
                }
                if(third != null) {
                    Assert.Equal(center.Right + 5, third.Left);
                }
            }
        }

        [Fact]
        public void IconMovesTheTextAndEnlargesTheForm() {
            // A text long enough to matter makes the two dialogs comparable. The icon dialog must
            // be exactly 50 px wider and 10 px taller, with its label placed at (55,15).
            const string text = "متنی که برای دیدن جای نماد به اندازه کافی بلند است";
            int width = 0, height = 0, iconWidth = 0, iconHeight = 0, left = 0, top = 0;
            Answer(() => FarsiMsgBox.Show(text, "عنوان", FarsiMsgBoxButtons.OK, FarsiMsgBoxIcon.None), form => {
                width = form.Width;
                height = form.Height;
                Click(form, "btnCenter");
            });
            Answer(() => FarsiMsgBox.Show(text, "عنوان", FarsiMsgBoxButtons.OK, FarsiMsgBoxIcon.Information), form => {
                iconWidth = form.Width;
                iconHeight = form.Height;
                left = TextLabel(form).Left;
                top = TextLabel(form).Top;
                Click(form, "btnCenter");
            });
            Assert.Equal(55, left);
            Assert.Equal(15, top);
            Assert.Equal(width + 50, iconWidth);
            Assert.Equal(height + 10, iconHeight);
        }

        /// <summary>
        /// The expected focus goes by control name, not by the order of the captions. Button1 on
        /// YesNoCancel focuses btn2. Button3 on a two-button set falls back to btnCenter, because
        /// there is no btn3.
        /// </summary>
        [Theory]
        [InlineData(FarsiMsgBoxButtons.YesNoCancel, FarsiMsgBoxDefaultButton.Button1, "btn2")]
        [InlineData(FarsiMsgBoxButtons.YesNoCancel, FarsiMsgBoxDefaultButton.Button2, "btnCenter")]
        [InlineData(FarsiMsgBoxButtons.YesNoCancel, FarsiMsgBoxDefaultButton.Button3, "btn3")]
        [InlineData(FarsiMsgBoxButtons.YesNoCancel, FarsiMsgBoxDefaultButton.Default, "btn3")]
        [InlineData(FarsiMsgBoxButtons.YesNo, FarsiMsgBoxDefaultButton.Default, "btnCenter")]
        [InlineData(FarsiMsgBoxButtons.YesNo, FarsiMsgBoxDefaultButton.Button3, "btnCenter")]
        public void DefaultButtonTakesTheFocus(FarsiMsgBoxButtons buttons, FarsiMsgBoxDefaultButton defaultButton, string focused) {
            string active = null;
            Answer(() => FarsiMsgBox.Show("سلام", "عنوان", buttons, FarsiMsgBoxIcon.None, defaultButton), form => {
                // A null ActiveControl is recorded as null, so the assertion reports a mismatch
                // instead of throwing.
                active = form.ActiveControl == null ? null : form.ActiveControl.Name;
                // Closing instead of clicking works here because only focus is checked, not the
                // result.
                form.Close();
            });
            Assert.Equal(focused, active);
        }

        /// <summary>
        /// The expected gap between the form's height and the button's Top depends on the border
        /// style: 63 px for FixedDialog and 58 px for FixedToolWindow.
        /// </summary>
        [Theory]
        [InlineData(FarsiMsgBoxPosition.CenterScreen, FarsiMsgBoxBorderStyle.FixedDialog, 63)]
        [InlineData(FarsiMsgBoxPosition.WindowsDefaultLocation, FarsiMsgBoxBorderStyle.FixedToolWindow, 58)]
        public void PositionAndBorderStyleStayInForce(FarsiMsgBoxPosition position, FarsiMsgBoxBorderStyle borderStyle, int buttonOffset) {
            FormStartPosition start = FormStartPosition.Manual, laterStart = FormStartPosition.Manual;
            FormBorderStyle border = FormBorderStyle.None, laterBorder = FormBorderStyle.None;
            int height = 0, buttonTop = 0;
            Answer(() => FarsiMsgBox.Show("سلام", "عنوان", FarsiMsgBoxButtons.OK, FarsiMsgBoxIcon.None, FarsiMsgBoxDefaultButton.Default, position, borderStyle), form => {
                start = form.StartPosition;
                border = form.FormBorderStyle;
                height = form.Height;
                buttonTop = form.Controls["btnCenter"].Top;
                Click(form, "btnCenter");
            });
            // The second Show passes no position or border, and the test expects both to match the
            // first call.
            Answer(() => FarsiMsgBox.Show("سلام", "عنوان"), form => {
                laterStart = form.StartPosition;
                laterBorder = form.FormBorderStyle;
                Click(form, "btnCenter");
            });
            // These casts assume the FarsiMsgBox enums share their numeric values with
            // FormStartPosition and FormBorderStyle.
            Assert.Equal((FormStartPosition)position, start);
            Assert.Equal((FormBorderStyle)borderStyle, border);
            Assert.Equal(height - buttonOffset, buttonTop);
            Assert.Equal(start, laterStart);
            Assert.Equal(border, laterBorder);
        }

        [Fact]
        public void ClosingWithoutAButtonReturnsCancel() {
            // Closing a YesNo dialog without clicking either button is expected to return Cancel,
            // not No.
            DialogResult result = Answer(() => FarsiMsgBox.Show("سلام", "عنوان", FarsiMsgBoxButtons.YesNo), form => form.Close());
            Assert.Equal(DialogResult.Cancel, result);
        }

        [Fact]
        public void SoundBeepsAsTheDialogLoads() {
            // Sound is static, so the finally block sets it back to false. Otherwise later tests
            // would run with it on. Only the OK result is asserted.
            FarsiMsgBox.Sound = true;
            try {
                DialogResult result = Answer(() => FarsiMsgBox.Show("خطا", "عنوان", FarsiMsgBoxButtons.OK, FarsiMsgBoxIcon.Error), form => Click(form, "btnCenter"));
                Assert.Equal(DialogResult.OK, result);
            } finally {
                FarsiMsgBox.Sound = false;
            }
        }
    }
}

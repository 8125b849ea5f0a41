/*
 * Shows modal right-to-left message boxes with Persian button captions, built at runtime as
 * WinForms forms. Each Show overload stores its text, title and sometimes position and border
 * style in static fields, then calls DesignForm. DesignForm sizes a Form from an auto-sized label,
 * adds buttons through DesignButtons, and records an icon code that the Paint handler, and the
 * Load handler when Sound is set, read to draw the icon and beep. The form is shown with
 * ShowDialog, disposed, and its DialogResult returned. All settings live in static fields, so
 * values from one call carry into later calls that omit them, and two calls running at once would
 * share them.
 */
namespace FMsgBox {
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class FarsiMsgBox {
        private const int MB_ICONASTERISK = 0x40;
        private const int MB_ICONEXCLAMATION = 0x30;
        private const int MB_ICONHAND = 0x10;
        private const int MB_OK = 0;
        /// <summary>
        /// Set by every FormClosing and never cleared here, so after the first box closes,
        /// DesignForm assigns DialogResult Cancel to each later form before it is shown.
        /// </summary>
        private static bool closedBefore = false;
        /// <summary>
        /// Only the longest Show overloads change these two, so shorter overloads reuse whatever an
        /// earlier call set.
        /// </summary>
        private static FarsiMsgBoxBorderStyle frmBorderStyle = FarsiMsgBoxBorderStyle.FixedDialog;
        private static FarsiMsgBoxPosition frmPos = FarsiMsgBoxPosition.CenterParent;
        /// <summary>
        /// DesignForm picks a short code from the icon enum, and frmMessage_Paint and
        /// frmMessage_Load compare against these exact strings, so a new icon needs matching
        /// entries in all three switches.
        /// </summary>
        private static string iconName = "None";
        private static string textInForm = string.Empty;
        /// <summary>
        /// Persists too: Show(Text) keeps the title from the previous call, which is empty on first
        /// use.
        /// </summary>
        private static string titleOfForm = string.Empty;
        /// <summary>
        /// Read when a form is built, not when it is shown: the Load beep handler is attached only
        /// if this is true at that moment.
        /// </summary>
        public static bool Sound = false;

        /// <summary>
        /// Button that sets its own vertical position when added to a form, while DesignButtons
        /// sets its horizontal position.
        /// </summary>
        internal class MyButton : Button {
            public MyButton() {
                base.Font = new Font("Tahoma", 8f);
                this.ParentChanged += new EventHandler(this.MyButton_ParentChanged);
            }

            /// <summary>
            /// Computes Top once from the parent's current height and border style, so the parent
            /// must be a Form whose height and border style are already final when the button is
            /// added; DesignForm sets both before DesignButtons. Example: a FixedDialog form 120
            /// high puts the button at Top 57, and other styles subtract 58 instead of 63.
            /// </summary>
            private void MyButton_ParentChanged(object sender, EventArgs e) {
                if(((Form)base.Parent).FormBorderStyle == FormBorderStyle.FixedDialog) {
                    base.Top = base.Parent.Height - 0x3f;
                } else {
                    base.Top = base.Parent.Height - 0x3a;
                }
            }
        }

        /// <summary>
        /// Win32 MessageBeep plays the system sound for the given MB_ icon flag; its return value
        /// is ignored.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int MessageBeep(int WType);
        /// <summary>
        /// Draws the chosen system icon at (10,10) at system icon size, and DesignForm moves the
        /// label to Left 55 to clear it. Codes with no branch, including "None", draw nothing.
        /// </summary>
        private static void frmMessage_Paint(object sender, PaintEventArgs e) {
            Rectangle destinationBounds = new Rectangle(10, 10, SystemIcons.Hand.Width, SystemIcons.Hand.Height);
            if(iconName == "Hand") {
                e.Graphics.DrawIcon(SystemIcons.Hand, destinationBounds);
            } else if(iconName == "App") {
                e.Graphics.DrawIcon(SystemIcons.Application, destinationBounds);
            } else if(iconName == "Ast") {
                e.Graphics.DrawIcon(SystemIcons.Asterisk, destinationBounds);
            } else if(iconName == "Err") {
                e.Graphics.DrawIcon(SystemIcons.Error, destinationBounds);
            } else if(iconName == "Excl") {
                e.Graphics.DrawIcon(SystemIcons.Exclamation, destinationBounds);
            } else if(iconName == "Info") {
                e.Graphics.DrawIcon(SystemIcons.Information, destinationBounds);
            } else if(iconName == "Que") {
                e.Graphics.DrawIcon(SystemIcons.Question, destinationBounds);
            } else if(iconName == "Sh") {
                e.Graphics.DrawIcon(SystemIcons.Shield, destinationBounds);
            } else if(iconName == "War") {
                e.Graphics.DrawIcon(SystemIcons.Warning, destinationBounds);
            } else if(iconName == "Win") {
                e.Graphics.DrawIcon(SystemIcons.WinLogo, destinationBounds);
            }
        }

        /// <summary>
        /// Adds Count buttons named btnCenter, btn2 and btn3, and DesignForm later finds them by
        /// these names. btnCenter starts centred on the form width minus 6. With two buttons it
        /// shifts by half a width plus 2, and btn2 sits one width plus 5 lower in x. With three,
        /// btn2 and btn3 sit one width plus 5 on either side. Example with the default 75-wide
        /// buttons and width 190: btnCenter goes to 55, then shifts to 94, and btn2 lands at 14.
        /// </summary>
        private static void DesignButtons(Form frmMessage, byte Count) {
            MyButton centerButton = new MyButton();
            centerButton.Name = "btnCenter";
            frmMessage.Controls.Add(centerButton);
            centerButton.Left = ((frmMessage.Width - 6) / 2) - (centerButton.Width / 2);
            for(byte i = 2; i <= Count; i++) {
                MyButton sideButton = new MyButton();
                sideButton.Name = "btn" + i.ToString();
                frmMessage.Controls.Add(sideButton);
                if(i == 2) {
                    if(Count == 2) {
                        centerButton.Left += centerButton.Width / 2 + 2;
                    }
                    sideButton.Left = centerButton.Left - centerButton.Width - 5;
                } else {
                    sideButton.Left = centerButton.Left + centerButton.Width + 5;
                    // Puts btn3 first in tab order; DesignForm may later give another button
                    // TabIndex 0 as the default.
                    sideButton.TabIndex = 0;
                }
            }
        }

        /// <summary>
        /// Builds but does not show the dialog, and the caller must set textInForm and titleOfForm
        /// first. The label is added and sized, then the form size and border style are fixed, and
        /// only then are buttons added, because MyButton reads the height when it is parented.
        /// </summary>
        private static Form DesignForm(FarsiMsgBoxButtons Buttons, FarsiMsgBoxIcon Icon, FarsiMsgBoxDefaultButton DefaultButton) {
            Form form = new Form();
            Label label = new Label();
            form.Text = titleOfForm;
            form.FormBorderStyle = (FormBorderStyle)frmBorderStyle;
            form.ShowInTaskbar = false;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.RightToLeftLayout = true;
            form.RightToLeft = RightToLeft.Yes;
            form.StartPosition = (FormStartPosition)frmPos;
            label.Text = textInForm;
            label.AutoSize = true;
            label.RightToLeft = RightToLeft.Yes;
            label.Top = 10;
            label.Font = new Font("Tahoma", 8f);
            form.Controls.Add(label);
            // Form size follows the auto-sized label, 25 wider and 90 taller to leave room for the
            // button row; for example, a 200 by 13 label yields a 225 by 103 form.
            form.Width = label.Width + 0x19;
            form.Height = label.Height + 90;
            if(Icon == FarsiMsgBoxIcon.None) {
                label.Left = 10;
            } else {
                // With an icon, the label moves right and down past the icon drawn at (10,10), and
                // the form grows by 50 by 10 to match.
                label.Top = 15;
                label.Left = 0x37;
                form.Width += 50;
                form.Height += 10;
            }
            if(Sound) {
                form.Load += new EventHandler(frmMessage_Load);
            }
            form.Paint += new PaintEventHandler(frmMessage_Paint);
            form.FormClosing += new FormClosingEventHandler(frmMessage_FormClosing);
            // Each case first raises the width to a minimum so its buttons fit (98 for one, 190
            // for two, 270 for three), because DesignButtons centres on that width. It then sets
            // each button's caption and the DialogResult that clicking the button returns.
            switch (Buttons) {
                case FarsiMsgBoxButtons.OK:
                    if(form.Width < 0x62) {
                        form.Width = 0x62;
                    }
                    DesignButtons(form, 1);
                    form.Controls["btnCenter"].Text = "تایید";
                    ((MyButton)form.Controls["btnCenter"]).DialogResult = DialogResult.OK;
                    break;

                case FarsiMsgBoxButtons.OKCancel:
                    if(form.Width < 190) {
                        form.Width = 190;
                    }
                    DesignButtons(form, 2);
                    form.Controls["btn2"].Text = "انصراف";
                    ((MyButton)form.Controls["btn2"]).DialogResult = DialogResult.Cancel;
                    form.Controls["btnCenter"].Text = "تایید";
                    ((MyButton)form.Controls["btnCenter"]).DialogResult = DialogResult.OK;
                    break;

                case FarsiMsgBoxButtons.YesNo:
                    if(form.Width < 190) {
                        form.Width = 190;
                    }
                    DesignButtons(form, 2);
                    form.Controls["btn2"].Text = "خیر";
                    ((MyButton)form.Controls["btn2"]).DialogResult = DialogResult.No;
                    form.Controls["btnCenter"].Text = "بله";
                    ((MyButton)form.Controls["btnCenter"]).DialogResult = DialogResult.Yes;
                    break;

                case FarsiMsgBoxButtons.YesNoCancel:
                    if(form.Width < 270) {
                        form.Width = 270;
                    }
                    DesignButtons(form, 3);
                    // With three buttons btnCenter is the middle one: here it returns No, btn2
                    // returns Cancel and btn3 returns Yes.
                    form.Controls["btnCenter"].Text = "خیر";
                    ((MyButton)form.Controls["btnCenter"]).DialogResult = DialogResult.No;
                    form.Controls["btn2"].Text = "انصراف";
                    ((MyButton)form.Controls["btn2"]).DialogResult = DialogResult.Cancel;
                    form.Controls["btn3"].Text = "بله";
                    ((MyButton)form.Controls["btn3"]).DialogResult = DialogResult.Yes;
                    break;

                case FarsiMsgBoxButtons.RetryCancel:
                    if(form.Width < 190) {
                        form.Width = 190;
                    }
                    DesignButtons(form, 2);
                    form.Controls["btnCenter"].Text = "تلاش مجدد";
                    ((MyButton)form.Controls["btnCenter"]).DialogResult = DialogResult.Retry;
                    form.Controls["btn2"].Text = "انصراف";
                    ((MyButton)form.Controls["btn2"]).DialogResult = DialogResult.Cancel;
                    break;

                case FarsiMsgBoxButtons.AbortRetryIgnore:
                    if(form.Width < 270) {
                        form.Width = 270;
                    }
                    DesignButtons(form, 3);
                    // Middle button returns Retry, btn2 returns Ignore and btn3 returns Abort.
                    form.Controls["btnCenter"].Text = "تلاش مجدد";
                    ((MyButton)form.Controls["btnCenter"]).DialogResult = DialogResult.Retry;
                    form.Controls["btn2"].Text = "رد کن";
                    ((MyButton)form.Controls["btn2"]).DialogResult = DialogResult.Ignore;
                    form.Controls["btn3"].Text = "لغو";
                    ((MyButton)form.Controls["btn3"]).DialogResult = DialogResult.Abort;
                    break;
            }
            // Stores the icon code in the shared static field that the Paint and Load handlers
            // read later, so it must be set before ShowDialog.
            switch (Icon) {
                case FarsiMsgBoxIcon.Information:
                    iconName = "Info";
                    break;

                case FarsiMsgBoxIcon.Question:
                    iconName = "Que";
                    break;

                case FarsiMsgBoxIcon.Shield:
                    iconName = "Sh";
                    break;

                case FarsiMsgBoxIcon.WinLogo:
                    iconName = "Win";
                    break;

                case FarsiMsgBoxIcon.Exclamation:
                    iconName = "Excl";
                    break;

                case FarsiMsgBoxIcon.Application:
                    iconName = "App";
                    break;

                case FarsiMsgBoxIcon.Asterisk:
                    iconName = "Ast";
                    break;

                case FarsiMsgBoxIcon.Error:
                    iconName = "Err";
                    break;

                case FarsiMsgBoxIcon.Hand:
                    iconName = "Hand";
                    break;

                case FarsiMsgBoxIcon.Warning:
                    iconName = "War";
                    break;

                default:
                    iconName = "None";
                    break;
            }
            // Button1 maps to btn2, Button2 to btnCenter and Button3 to btn3, and Default changes
            // nothing. The control indexer returns null for a name the chosen layout lacks, such
            // as Button3 with OKCancel; the resulting exception is swallowed and the tab order
            // stays as DesignButtons left it.
            try {
                switch (DefaultButton) {
                    case FarsiMsgBoxDefaultButton.Button1:
                        form.Controls["btn2"].TabIndex = 0;
                        break;

                    case FarsiMsgBoxDefaultButton.Button2:
                        form.Controls["btnCenter"].TabIndex = 0;
                        break;

                    case FarsiMsgBoxDefaultButton.Button3:
                        form.Controls["btn3"].TabIndex = 0;
                        break;
                }
            } catch {
            }
            if(closedBefore) {
                form.DialogResult = DialogResult.Cancel;
            }
            form.SuspendLayout();
            return form;
        }

        private static void frmMessage_FormClosing(object sender, FormClosingEventArgs e) {
            closedBefore = true;
        }

        /// <summary>
        /// Hand, Shield and Error play the hand sound, Excl and War play exclamation, Info and Ast
        /// play asterisk, and None plays the default beep; Que, App and Win play nothing.
        /// </summary>
        private static void frmMessage_Load(object sender, EventArgs e) {
            switch (iconName) {
                case "Hand":
                    MessageBeep(MB_ICONHAND);
                    return;

                case "Excl":
                    MessageBeep(MB_ICONEXCLAMATION);
                    return;

                case "Sh":
                    MessageBeep(MB_ICONHAND);
                    return;

                case "Info":
                    MessageBeep(MB_ICONASTERISK);
                    return;

                case "Ast":
                    MessageBeep(MB_ICONASTERISK);
                    return;

                case "War":
                    MessageBeep(MB_ICONEXCLAMATION);
                    return;

                case "Err":
                    MessageBeep(MB_ICONHAND);
                    return;

                case "None":
                    MessageBeep(MB_OK);
                    return;
            }
        }

        /// <summary>
        /// OK button only, no icon, with btnCenter put first in tab order; title, position and
        /// border style come from earlier calls. DialogResult is read after Dispose.
        /// </summary>
        public static DialogResult Show(string Text) {
            textInForm = Text;
            Form form = DesignForm(FarsiMsgBoxButtons.OK, FarsiMsgBoxIcon.None, FarsiMsgBoxDefaultButton.Button2);
            form.ShowDialog();
            form.Dispose();
            return form.DialogResult;
        }

        public static DialogResult Show(string Text, string Title) {
            titleOfForm = Title;
            return Show(Text);
        }

        /// <summary>
        /// Same as the five-argument overload with no icon and Default as the default button;
        /// position and border style are reused from earlier calls.
        /// </summary>
        public static DialogResult Show(string Text, string Title, FarsiMsgBoxButtons Buttons) {
            titleOfForm = Title;
            textInForm = Text;
            Form form = DesignForm(Buttons, FarsiMsgBoxIcon.None, FarsiMsgBoxDefaultButton.Default);
            form.ShowDialog();
            form.Dispose();
            return form.DialogResult;
        }

        public static DialogResult Show(string Text, string Title, FarsiMsgBoxButtons Buttons, FarsiMsgBoxIcon Icon) {
            titleOfForm = Title;
            textInForm = Text;
            Form form = DesignForm(Buttons, Icon, FarsiMsgBoxDefaultButton.Default);
            form.ShowDialog();
            form.Dispose();
            return form.DialogResult;
        }

        public static DialogResult Show(string Text, string Title, FarsiMsgBoxButtons Buttons, FarsiMsgBoxIcon Icon, FarsiMsgBoxDefaultButton DefaultButton) {
            titleOfForm = Title;
            textInForm = Text;
            Form form = DesignForm(Buttons, Icon, DefaultButton);
            form.ShowDialog();
            form.Dispose();
            return form.DialogResult;
        }

        /// <summary>
        /// Stores Position for this and every later call, then delegates.
        /// </summary>
        public static DialogResult Show(string Text, string Title, FarsiMsgBoxButtons Buttons, FarsiMsgBoxIcon Icon, FarsiMsgBoxDefaultButton DefaultButton, FarsiMsgBoxPosition Position) {
            frmPos = Position;
            return Show(Text, Title, Buttons, Icon, DefaultButton);
        }

        /// <summary>
        /// Stores BorderStyle for this and every later call, which also changes where MyButton
        /// places itself.
        /// </summary>
        public static DialogResult Show(string Text, string Title, FarsiMsgBoxButtons Buttons, FarsiMsgBoxIcon Icon, FarsiMsgBoxDefaultButton DefaultButton, FarsiMsgBoxPosition Position, FarsiMsgBoxBorderStyle BorderStyle) {
            frmBorderStyle = BorderStyle;
            return Show(Text, Title, Buttons, Icon, DefaultButton, Position);
        }
    }

    /// <summary>
    /// Values equal the matching FormBorderStyle members, since DesignForm casts directly.
    /// </summary>
    public enum FarsiMsgBoxBorderStyle {
        FixedDialog = 3,
        FixedToolWindow = 5
    }

    public enum FarsiMsgBoxButtons {
        OK = 0,
        OKCancel = 1,
        YesNo = 2,
        YesNoCancel = 3,
        AbortRetryIgnore = 4,
        RetryCancel = 5
    }

    public enum FarsiMsgBoxDefaultButton {
        Button1 = 0,
        Button2 = 1,
        Button3 = 2,
        Default = 3
    }

    /// <summary>
    /// None, or any value without a case, gives no icon and leaves the label at Left 10.
    /// </summary>
    public enum FarsiMsgBoxIcon {
        None = 0,
        Information = 1,
        Question = 2,
        Shield = 3,
        WinLogo = 4,
        Exclamation = 5,
        Application = 6,
        Asterisk = 7,
        Error = 8,
        Hand = 9,
        Warning = 10
    }

    /// <summary>
    /// Values equal the matching FormStartPosition members, since DesignForm casts directly.
    /// </summary>
    public enum FarsiMsgBoxPosition {
        CenterScreen = 1,
        WindowsDefaultLocation = 2,
        CenterParent = 4
    }
}

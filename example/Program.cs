/*
 * Turns the command-line arguments into one call to a FarsiMsgBox.Show overload and prints the
 * DialogResult it returns. A leading --sound flag sets the static FarsiMsgBox.Sound switch and is
 * removed before anything else is read. The number of arguments left picks the overload. Every
 * argument after the title is read as an enum member by Arg. Main returns 0 after a dialog has
 * been shown and 2 when the argument count does not fit.
 */
namespace Example {
    using System;
    using System.Windows.Forms;
    using FMsgBox;

    /// <summary>
    /// Example [--sound] TEXT [TITLE [BUTTONS [ICON [DEFAULTBUTTON [POSITION [BORDERSTYLE]]]]]]
    /// Calls the Show overload that takes exactly the arguments given and prints its result.
    /// </summary>
    internal static class Program {
        /// <summary>
        /// Enum.Parse takes a member name, case-sensitive here, or a numeric string. An unknown
        /// name throws ArgumentException, and nothing catches it, so it ends the program.
        /// </summary>
        private static T Arg<T>(string[] args, int index) {
            return (T)Enum.Parse(typeof(T), args[index]);
        }

        /// <summary>
        /// Windows Forms dialogs expect the UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static int Main(string[] argv) {
            string[] args = argv;
            // The flag counts only as the first argument. For "--sound hi title", args becomes
            // {"hi","title"}, so the two-argument Show is called with Sound already on.
            if(args.Length > 0 && args[0] == "--sound") {
                FarsiMsgBox.Sound = true;
                // When "--sound" is the only argument, args is empty and the switch falls to the
                // usage message.
                args = new string[argv.Length - 1];
                Array.Copy(argv, 1, args, 0, args.Length);
            }
            DialogResult result;
            // Zero arguments, or more than seven, reach default.
            switch (args.Length) {
                case 1:
                    result = FarsiMsgBox.Show(args[0]);
                    break;
                case 2:
                    result = FarsiMsgBox.Show(args[0], args[1]);
                    break;
                case 3:
                    result = FarsiMsgBox.Show(args[0], args[1], Arg<FarsiMsgBoxButtons>(args, 2));
                    break;
                case 4:
                    result = FarsiMsgBox.Show(args[0], args[1], Arg<FarsiMsgBoxButtons>(args, 2), Arg<FarsiMsgBoxIcon>(args, 3));
                    break;
                case 5:
                    result = FarsiMsgBox.Show(args[0], args[1], Arg<FarsiMsgBoxButtons>(args, 2), Arg<FarsiMsgBoxIcon>(args, 3), Arg<FarsiMsgBoxDefaultButton>(args, 4));
                    break;
                case 6:
                    result = FarsiMsgBox.Show(args[0], args[1], Arg<FarsiMsgBoxButtons>(args, 2), Arg<FarsiMsgBoxIcon>(args, 3), Arg<FarsiMsgBoxDefaultButton>(args, 4), Arg<FarsiMsgBoxPosition>(args, 5));
                    break;
                case 7:
                    result = FarsiMsgBox.Show(args[0], args[1], Arg<FarsiMsgBoxButtons>(args, 2), Arg<FarsiMsgBoxIcon>(args, 3), Arg<FarsiMsgBoxDefaultButton>(args, 4), Arg<FarsiMsgBoxPosition>(args, 5), Arg<FarsiMsgBoxBorderStyle>(args, 6));
                    break;
                default:
                    Console.Error.WriteLine("usage: Example [--sound] TEXT [TITLE [BUTTONS [ICON [DEFAULTBUTTON [POSITION [BORDERSTYLE]]]]]]");
                    return 2;
            }
            // Prints the enum member name, such as OK or Cancel.
            Console.WriteLine(result);
            return 0;
        }
    }
}

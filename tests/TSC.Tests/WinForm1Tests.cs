/*
 * Runs the program end to end through its Main. RunMain starts Main on its own STA thread, hands
 * the first open form to a test action at the first idle moment, and reports whether Main returned
 * within 30 seconds. One test reads the title and closes the window. The other clicks Button1 then
 * Button2 and compares the file "TSC TTP-245.prn" line by line with the expected printer commands.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Mono's Windows Forms wants one UI thread at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace TSC.Tests
{
    public class WinForm1Tests
    {
        // Starts the program through its Main, as a user's start does, and once the window is up
        // hands it to act. Returns whether Main returned.
        private static bool RunMain (Action<Form> act)
        {
            Exception failure = null;
            var thread = new Thread (() => {
                EventHandler idle = null;
                idle = (sender, e) => {
                    // Unsubscribing first makes the action run once only, on the first idle after
                    // the window is up.
                    Application.Idle -= idle;
                    Form form = Application.OpenForms [0];
                    try {
                        act (form);
                    } catch (Exception ex) {
                        failure = ex;
                        // Closing ends the message loop so Main returns and the failure is
                        // rethrown, instead of the Join waiting out its 30 seconds.
                        form.Close ();
                    }
                };
                Application.Idle += idle;
                global::TSC.Units.TSC.Main ();
            });
            // A background thread keeps a hung Main from holding the test process open after Join
            // gives up.
            thread.IsBackground = true;
            thread.SetApartmentState (ApartmentState.STA);
            thread.Start ();
            bool returned = thread.Join (TimeSpan.FromSeconds (30));
            if (failure != null)
                throw new Exception ("The action on the window failed.", failure);
            return returned;
        }

        private static void Click (Form form, string button)
        {
            ((Button) form.Controls [button]).PerformClick ();
        }

        [Fact]
        public void StartShowsWinForm1AndCloseEndsMain ()
        {
            string title = null;
            Assert.True (RunMain (form => {
                title = form.Text;
                Click (form, "Button2");
            }), "Main did not return after Close.");
            Assert.Equal ("WinForm1", title);
        }

        [Fact]
        public void PrintSendsOneWholeJobToThePrinter ()
        {
            const string port = "TSC TTP-245.prn";
            // Deleting first means the file read afterwards holds only this run's job.
            File.Delete (port);
            Assert.True (RunMain (form => {
                Click (form, "Button1");
                Click (form, "Button2");
            }));
            string text = "WINDOWSFONT {0},60,0,0,0,\"新細明體\",\"列印測試\"";
            // The final empty string stands for the CRLF after PRINT, so the file must end with
            // exactly one line break.
            Assert.Equal (new [] {
                "SIZE 100 mm, 80 mm",
                "SPEED 3",
                "DENSITY 8",
                "GAP 3 mm, 0 mm",
                "CLS",
                "BARCODE 20,30,\"39\",40,1,0,2,4,\"1234567890\"",
                "BOX 15,20,540,580,2",
                string.Format (text, "20,120"),
                "BARCODE 20,220,\"39\",40,1,0,2,4,\"567890123\"",
                string.Format (text, "20,290"),
                "BARCODE 20,410,\"39\",40,1,0,2,4,\"567890123\"",
                string.Format (text, "20,480"),
                "BAR 15,206,530,6",
                "BAR 15,396,530,6",
                "PRINT 1,10",
                "",
            }, File.ReadAllText (port).Split (new [] { "\r\n" }, StringSplitOptions.None));
        }
    }
}

using System;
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
                    Application.Idle -= idle;
                    Form form = Application.OpenForms [0];
                    try {
                        act (form);
                    } catch (Exception ex) {
                        failure = ex;
                        form.Close ();
                    }
                };
                Application.Idle += idle;
                global::TSC.Units.TSC.Main ();
            });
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
    }
}

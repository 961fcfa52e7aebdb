/*
 * Shows a small Windows Forms window whose Print button drives an external label-printer library,
 * TSCLib.dll, through P/Invoke, and whose Close button ends the program. Main in TSC.Units starts
 * the message loop with the form. The Print handler calls the static extern wrappers on
 * xMain.Units.xMain in a fixed order: open the port, set up the label, clear the buffer, queue
 * barcodes, text and raw commands, print, then close the port. Static constructors chain so that
 * the runtime unit types are initialized before the form or the wrappers are used.
 */
using System;
using Borland.Delphi;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Variant = System.Object;

namespace xMain
{
    [Borland.Delphi.TUnitName ("xMain")]
    public class TWinForm1 : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container Components;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.Button Button1;
        private System.Windows.Forms.Button Button2;
        private System.Windows.Forms.LinkLabel LinkLabel1;

        /// <summary>
        /// Builds the controls, sets their fonts, positions and captions, and wires the Click and
        /// Load handlers. SuspendLayout and ResumeLayout(false) keep the form from laying out again
        /// after each property change. The two buttons keep their default size because none is set.
        /// </summary>
        private void InitializeComponent ()
        {
            this.Label1 = new System.Windows.Forms.Label ();
            this.Label2 = new System.Windows.Forms.Label ();
            this.Button1 = new System.Windows.Forms.Button ();
            this.Button2 = new System.Windows.Forms.Button ();
            this.LinkLabel1 = new System.Windows.Forms.LinkLabel ();
            this.SuspendLayout ();

            this.Label1.Font = new System.Drawing.Font ("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Label1.Location = new System.Drawing.Point (40, 8);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size (216, 23);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "TSCLib call from Delphi .Net";

            this.Label2.Font = new System.Drawing.Font ("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Label2.Location = new System.Drawing.Point (48, 40);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size (200, 23);
            this.Label2.TabIndex = 1;
            this.Label2.Text = "Printer : TSC TTP 245";

            this.Button1.Font = new System.Drawing.Font ("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Button1.Location = new System.Drawing.Point (48, 96);
            this.Button1.Name = "Button1";
            this.Button1.TabIndex = 2;
            this.Button1.Text = "Print";
            this.Button1.Click += new System.EventHandler (Button1_Click);

            this.Button2.Font = new System.Drawing.Font ("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Button2.Location = new System.Drawing.Point (152, 96);
            this.Button2.Name = "Button2";
            this.Button2.TabIndex = 3;
            this.Button2.Text = "Close";
            this.Button2.Click += new System.EventHandler (Button2_Click);

            this.LinkLabel1.Font = new System.Drawing.Font ("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.LinkLabel1.Location = new System.Drawing.Point (48, 168);
            this.LinkLabel1.Name = "LinkLabel1";
            this.LinkLabel1.Size = new System.Drawing.Size (192, 23);
            this.LinkLabel1.TabIndex = 4;
            this.LinkLabel1.TabStop = true;
            this.LinkLabel1.Text = "http://www.labelvendor.example";

            // AutoScaleBaseSize records the font size the layout was designed at, so positions and
            // sizes scale when the form runs with a different font.
            this.AutoScaleBaseSize = new System.Drawing.Size (5, 15);
            this.ClientSize = new System.Drawing.Size (292, 229);
            this.Controls.Add (this.LinkLabel1);
            this.Controls.Add (this.Button2);
            this.Controls.Add (this.Button1);
            this.Controls.Add (this.Label2);
            this.Controls.Add (this.Label1);
            this.Name = "TWinForm1";
            this.Text = "WinForm1";
            this.Load += new System.EventHandler (TWinForm1_Load);
            this.ResumeLayout (false);
        }

        private void TWinForm1_Load (System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Closing this form, which Main passed to Application.Run, ends the message loop and so
        /// the program.
        /// </summary>
        private void Button2_Click (System.Object sender, System.EventArgs e)
        {
            Close ();
         
        }

        /// <summary>
        /// Prints one label in a set order. The port must be opened and the label set up before
        /// anything is queued, and clearbuffer empties the buffer. The drawing calls only add to
        /// that buffer, printlabel prints it and closeport releases the port. Every call is void,
        /// so this handler cannot see whether a step failed.
        /// </summary>
        private void Button1_Click (System.Object sender, System.EventArgs e)
        {
            xMain.Units.xMain.openport ("TSC TTP-245");
            // All values travel as strings. In order, the seven arguments are label width, label
            // height, speed, density, sensor, vertical and offset, as named in the setup import.
            xMain.Units.xMain.setup ("100", "80", "3", "8", "0", "3", "0");
            xMain.Units.xMain.clearbuffer ();
            // Three bands repeat one pattern at x 20: a barcode at y 30, 220 and 410, each 190
            // apart, followed by a line of text at y 120, 290 and 480.
            xMain.Units.xMain.barcode ("20", "30", "39", "40", "1", "0", "2", "4", "1234567890");
            // sendcommand passes the string unchanged to the printer, so its syntax is the
            // printer's own command language and nothing here checks it.
            xMain.Units.xMain.sendcommand ("BOX 15,20,540,580,2");
            // windowsfont takes plain ints for position, height, rotation and style. The face name
            // and text go as LPStr strings, so they reach the library as ANSI text in the system
            // code page.
            xMain.Units.xMain.windowsfont (20, 120, 60, 0, 0, 0, "新細明體", "列印測試");
            xMain.Units.xMain.barcode ("20", "220", "39", "40", "1", "0", "2", "4", "567890123");
            xMain.Units.xMain.windowsfont (20, 290, 60, 0, 0, 0, "新細明體", "列印測試");
            xMain.Units.xMain.barcode ("20", "410", "39", "40", "1", "0", "2", "4", "567890123");
            xMain.Units.xMain.windowsfont (20, 480, 60, 0, 0, 0, "新細明體", "列印測試");
            // The two BAR commands at y 206 and 396 sit 190 apart, each between one band's text
            // and the next band's barcode, dividing the label into its three bands.
            xMain.Units.xMain.sendcommand ("BAR 15,206,530,6");
            xMain.Units.xMain.sendcommand ("BAR 15,396,530,6");
            // Following the import's parameter names, the first string is the number of sets and
            // the second the number of copies.
            xMain.Units.xMain.printlabel ("1", "10");
            xMain.Units.xMain.closeport ();
        }

        /// <summary>
        /// Companion metaclass for the form: one shared Instance holds the form's type handle and
        /// builds new forms through CreateInstance.
        /// </summary>
        [System.CLSCompliantAttribute (false)]
        [System.Runtime.InteropServices.ComVisibleAttribute (false)]
        public class TWinForm1Meta : Borland.Delphi.TClass
        {
            public static xMain.TWinForm1.TWinForm1Meta Instance;

            public TWinForm1Meta ()
            {
                this.FInstanceTypeHandle = typeof (xMain.TWinForm1).TypeHandle;
            }

            /// <summary>
            /// Creates the shared Instance and also forces TWinForm1's own static constructor to
            /// run. RunClassConstructor runs a type's static constructor at most once, so calling
            /// it again elsewhere has no further effect.
            /// </summary>
            static TWinForm1Meta ()
            {
                xMain.TWinForm1.TWinForm1Meta.Instance = new xMain.TWinForm1.TWinForm1Meta ();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor (typeof (xMain.TWinForm1).TypeHandle);
            }

            public virtual System.Object CreateInstance ()
            {
                return new xMain.TWinForm1 ();
            }
        }

        /// <summary>
        /// Components is disposed only on Dispose(true) and only when it is set. base.Dispose then
        /// releases the form and its controls.
        /// </summary>
        protected override void Dispose (bool Disposing)
        {
            if (Disposing && this.Components != null) {
                this.Components.Dispose ();
            }
            base.Dispose (Disposing);
        }

        public TWinForm1 ()
        {
            this.InitializeComponent ();
        }

        /// <summary>
        /// Ensures the wrapper class's static setup has run before any form exists, since the Print
        /// handler calls into it.
        /// </summary>
        static TWinForm1 ()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor (typeof (xMain.Units.xMain).TypeHandle);
        }
    }
}

namespace xMain.Units
{
    /// <summary>
    /// Static P/Invoke wrappers over TSCLib.dll, each bound by EntryPoint to an export of the same
    /// name. Every string parameter carries MarshalAs LPStr, which overrides CharSet.Auto, so each
    /// string is passed as an ANSI char pointer.
    /// </summary>
    public sealed class xMain
    {
        [DllImport ("TSCLib.dll", EntryPoint = "openport", CharSet = CharSet.Auto)]
        internal extern static void openport ([MarshalAs (UnmanagedType.LPStr)]System.String PrinterName);

        [DllImport ("TSCLib.dll", EntryPoint = "closeport", CharSet = CharSet.Auto)]
        internal extern static void closeport ();

        [DllImport ("TSCLib.dll", EntryPoint = "sendcommand", CharSet = CharSet.Auto)]
        internal extern static void sendcommand ([MarshalAs (UnmanagedType.LPStr)]System.String Command);

        [DllImport ("TSCLib.dll", EntryPoint = "setup", CharSet = CharSet.Auto)]
        internal extern static void setup ([MarshalAs (UnmanagedType.LPStr)]System.String LabelWidth, [MarshalAs (UnmanagedType.LPStr)]System.String LabelHeight, [MarshalAs (UnmanagedType.LPStr)]System.String Speed, [MarshalAs (UnmanagedType.LPStr)]System.String Density, [MarshalAs (UnmanagedType.LPStr)]System.String Sensor, [MarshalAs (UnmanagedType.LPStr)]System.String Vertical, [MarshalAs (UnmanagedType.LPStr)]System.String Offset);

        [DllImport ("TSCLib.dll", EntryPoint = "barcode", CharSet = CharSet.Auto)]
        internal extern static void barcode ([MarshalAs (UnmanagedType.LPStr)]System.String X, [MarshalAs (UnmanagedType.LPStr)]System.String Y, [MarshalAs (UnmanagedType.LPStr)]System.String CodeType, [MarshalAs (UnmanagedType.LPStr)]System.String Height, [MarshalAs (UnmanagedType.LPStr)]System.String Readable, [MarshalAs (UnmanagedType.LPStr)]System.String Rotation, [MarshalAs (UnmanagedType.LPStr)]System.String Narrow, [MarshalAs (UnmanagedType.LPStr)]System.String Wide, [MarshalAs (UnmanagedType.LPStr)]System.String Code);

        private static class UnitVariables
        {
            private static TWinForm1 TWinForm1;
        }

        [DllImport ("TSCLib.dll", EntryPoint = "clearbuffer", CharSet = CharSet.Auto)]
        internal extern static void clearbuffer ();

        [DllImport ("TSCLib.dll", EntryPoint = "printlabel", CharSet = CharSet.Auto)]
        internal extern static void printlabel ([MarshalAs (UnmanagedType.LPStr)]System.String NumberOfSet, [MarshalAs (UnmanagedType.LPStr)]System.String NumberOfCopy);

        [DllImport ("TSCLib.dll", EntryPoint = "windowsfont", CharSet = CharSet.Auto)]
        internal extern static void windowsfont (int X, int Y, int FontHeight, int Rotation, int FontStyle, int FontUnderline, [MarshalAs (UnmanagedType.LPStr)]System.String FaceName, [MarshalAs (UnmanagedType.LPStr)]System.String TextContent);

        /// <summary>
        /// Runs the runtime System unit's static setup first, then this unit's Initialization,
        /// which is empty.
        /// </summary>
        static xMain ()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor (typeof (Borland.Delphi.Units.System).TypeHandle);
            Initialization ();
        }

        public static void Initialization ()
        {
        }
    }
}

namespace TSC.Units
{
    public sealed class TSC
    {
        /// <summary>
        /// STAThread puts the UI thread in a single-threaded apartment, as Windows Forms requires.
        /// Application.Run returns only when the form closes.
        /// </summary>
        [STAThreadAttribute]
        public static void Main ()
        {
            Application.Run (new xMain.TWinForm1 ());
        }
        /// <summary>
        /// Forces the runtime System unit and then the wrapper unit to initialize before Main runs.
        /// </summary>
        static TSC ()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor (typeof (Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor (typeof (xMain.Units.xMain).TypeHandle);
        }
    }
}

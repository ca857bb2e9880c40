using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ProgramDown.Dialog;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProgramDown.Tests
{
    /// <summary>
    /// What the program finds beside its exe, the programmer stand-in on /dev/ttyUSB0, the relay
    /// stand-in on port 21930, and a UI thread that the forms run on. Application.StartupPath is
    /// the test host's folder here, so Config.xml, Data.mdb and temp/ are laid there.
    /// </summary>
    public sealed class Rig : IDisposable
    {
        public const string DeviceId = "000000000001";
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Home = Application.StartupPath;
        private readonly List<Process> stands = new List<Process>();
        private Form host;

        /// <summary>The longest the rig waits for a stand-in or the UI thread before it fails the test.</summary>
        private const int Bound = 30000;

        public Rig()
        {
            File.Copy(Path.Combine(Bin, "Data.mdb"), Path.Combine(Home, "Data.mdb"), true);
            Directory.CreateDirectory(Path.Combine(Home, "temp"));
            Config("single", "english");
            StartProgrammer();
            stands.Add(Start("mono " + Path.Combine(Bin, "Relay.exe"), "relay listening"));
            ManualResetEventSlim ready = new ManualResetEventSlim();
            Thread ui = new Thread(() =>
            {
                host = new Form();
                IntPtr made = host.Handle;
                ready.Set();
                Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ready.Wait(Bound), "no UI thread");
        }

        /// <summary>An Intel HEX record with its checksum.</summary>
        public static string HexRecord(int type, int address, params byte[] data)
        {
            byte[] b = new byte[] { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type }.Concat(data).ToArray();
            return ":" + BitConverter.ToString(b).Replace("-", "") + ((byte)-b.Sum(x => x)).ToString("X2");
        }

        public static void Config(string workMode, string language)
        {
            File.WriteAllText(Path.Combine(Home, "Config.xml"),
                "<config><WorkMode>" + workMode + "</WorkMode><language>" + language + "</language><server>localhost</server></config>");
        }

        /// <summary>
        /// The programmer stand-in, started anew with the given command-line options. The old one's
        /// socat has ended before the new one starts: socat removes its link when it ends, even one
        /// that a newer socat has made.
        /// </summary>
        public void StartProgrammer(string options = "")
        {
            Process old = stands.FirstOrDefault(p => p.StartInfo.Arguments.Contains("socat"));
            if (old != null)
            {
                stands.Remove(old);
                Stop(old);
            }
            File.Delete("/dev/ttyUSB0");
            stands.Add(Start("socat pty,raw,echo=0,link=/dev/ttyUSB0 \"exec:mono " + Path.Combine(Bin, "Programmer.exe") + (options == "" ? "" : " " + options) + "\"", "programmer ready"));
        }

        /// <summary>
        /// Starts a stand-in under sh, which ends it once sh's input closes: at Stop, or when the test
        /// host ends in any way, so that no stand-in outlives the run. Returns when the stand-in has
        /// said that it is ready; its output is read all along, so it never blocks on a full pipe.
        /// </summary>
        private static Process Start(string command, string ready)
        {
            Process p = new Process { StartInfo = new ProcessStartInfo("sh", "-c '" + command + " & read x; kill $!; wait'")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            } };
            ManualResetEventSlim said = new ManualResetEventSlim();
            DataReceivedEventHandler read = (s, e) => { if (e.Data != null && e.Data.Contains(ready)) said.Set(); };
            p.OutputDataReceived += read;
            p.ErrorDataReceived += read;
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            if (!said.Wait(Bound))
            {
                Stop(p);
                Assert.Fail(command + ": not ready");
            }
            return p;
        }

        private static void Stop(Process p)
        {
            p.StandardInput.Close();
            Assert.True(p.WaitForExit(Bound), p.StartInfo.Arguments + ": did not end");
        }

        public void Dispose()
        {
            foreach (Process p in stands)
                p.StandardInput.Close();
            foreach (Process p in stands)
                p.WaitForExit(Bound);
        }

        // ---- the UI thread ----

        /// <summary>Runs on the UI thread and waits, within a bound, for the result.</summary>
        public T Ui<T>(Func<T> f)
        {
            IAsyncResult r = host.BeginInvoke(f);
            Ended(r);
            return (T)host.EndInvoke(r);
        }

        public void Ui(Action a) => Ui(() => { a(); return true; });

        /// <summary>Runs on the UI thread without waiting, for actions that open a modal dialog.</summary>
        public IAsyncResult Post(Action a) => host.BeginInvoke(a);

        /// <summary>
        /// Waits, within a bound, for a posted action to end. A dialog's modal loop can run the
        /// test's next calls before the handler that opened it goes on, so a test that reads what
        /// the handler does after its dialog closes waits for it first.
        /// </summary>
        public static void Ended(IAsyncResult posted) => Assert.True(posted.AsyncWaitHandle.WaitOne(Bound), "the UI thread is blocked, or its loop has ended");

        public T Show<T>(Func<T> make) where T : Form => Ui(() => { T f = make(); f.Show(); return f; });

        public static T Get<T>(object o, string name)
        {
            Type t = o.GetType();
            while (t.GetField(name, All) == null)
                t = t.BaseType;
            return (T)t.GetField(name, All).GetValue(o);
        }

        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, All).Invoke(o, args);
        }

        /// <summary>Calls a KeyPress handler with the key (on the calling thread); true when it refuses the key.</summary>
        public static bool Refused(Form f, string handler, char key)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(key);
            Call(f, handler, f, e);
            return e.Handled;
        }

        /// <summary>True when an ID dialog's box (textBox1) refuses letters and takes digits and backspace.</summary>
        public static bool DecimalOnly(Form d)
        {
            return "aF".All(c => Refused(d, "textBox1_KeyPress", c)) && !"09\b".Any(c => Refused(d, "textBox1_KeyPress", c));
        }

        /// <summary>Calls a control's event handler on the UI thread, as a click does; without waiting, returns what Ended waits on.</summary>
        public IAsyncResult Click(Form f, string handler, bool wait = true)
        {
            Action a = () => Call(f, handler, f, EventArgs.Empty);
            if (!wait)
                return Post(a);
            Ui(a);
            return null;
        }

        public string Text(Form f, string control) => Ui(() => Get<Control>(f, control).Text);

        public static bool Until(Func<bool> done, int ms = 15000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.ElapsedMilliseconds > ms)
                    return false;
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>Waits for the form's log to show the text, and returns the whole log.</summary>
        public string Log(Form f, string expected, string box = "richtbDisplay", int ms = 15000)
        {
            string log = "";
            Until(() => (log = Text(f, box)).Contains(expected), ms);
            Assert.True(log.Contains(expected), "no " + expected + " in the log: " + log.Replace("\n", " / "));
            return log;
        }

        /// <summary>Waits for a modal form of type T, runs act on it on the UI thread, returns what act returns.</summary>
        public R Modal<T, R>(Func<T, R> act, int ms = 15000) where T : Form
        {
            T found = null;
            Until(() => (found = Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible))) != null, ms);
            Assert.NotNull(found);
            return Ui(() => act(found));
        }

        /// <summary>
        /// Waits for a message box, closes it, and returns its text once the code that showed it has
        /// gone on: the box's modal loop runs the test's next calls until its window is destroyed.
        /// </summary>
        public string MessageBox(int ms = 15000)
        {
            Form box = null;
            Until(() => (box = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm" && x.Visible))) != null, ms);
            Assert.True(box != null, "no message box");
            string text = Ui(() =>
            {
                box.DialogResult = DialogResult.OK;
                return Get<string>(box, "msgbox_text");
            });
            Assert.True(Until(() => Ui(() => !box.IsHandleCreated)), "the message box stays");
            return text;
        }

        /// <summary>Chooses a chip in the main window's MCUSelect; returns the message box text when one follows.</summary>
        public string Choose(Form w, string chip, bool box = false)
        {
            IAsyncResult chosen = Click(w, "button3_Click", false);
            Modal<MCUSelect, bool>(d =>
            {
                Get<ListBox>(d, "listBox1").SelectedItem = chip;
                Get<Button>(d, "button1").PerformClick();
                return true;
            });
            string text = box ? MessageBox() : null;
            // The chip's options are set once the dialog has closed; the window may show the chip's name before.
            Ended(chosen);
            if (!box)
                Assert.Equal(chip, Text(w, "textBox1"));
            return text;
        }

        /// <summary>Answers an open file dialog with the given files; with none, cancels it.</summary>
        public void ChooseFiles(FileDialog dialog, params string[] files)
        {
            Until(() => Ui(() => Application.OpenForms.Cast<Form>().Any(x => x.Visible && x.GetType().Name == "FileDialogForm")) || Get<Form>(dialog, "form").Visible);
            Ui(() =>
            {
                Get<ComboBox>(dialog, "fileNameComboBox").Text = files.Length == 1 ? files[0] : string.Join(" ", files.Select(x => "\"" + x + "\""));
                Get<Button>(dialog, files.Length == 0 ? "cancelButton" : "openSaveButton").PerformClick();
            });
        }
    }

    [CollectionDefinition("rig")]
    public class RigCollection : ICollectionFixture<Rig>
    {
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace IxreZa.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in of stubs/SqlServer on a free loopback port with a new data
    /// folder, and points the program's server setting at it.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public const string Admin = "IxAdmin";
        public const string AdminPassword = "Admin-2024";
        private readonly Process _Server;
        private readonly string _Data;

        public StandIn()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "IxreZa.slnx")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            this._Data = Path.Combine(Path.GetTempPath(), "ixreza-test-" + Guid.NewGuid().ToString("N"));
            ProcessStartInfo start = new ProcessStartInfo("dotnet",
                "\"" + Path.Combine(root, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServerStandIn.dll") + "\" 127.0.0.1 " + port + " \"" + this._Data + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            this._Server = Process.Start(start);
            string line;
            while ((line = this._Server.StandardOutput.ReadLine()) != null && !line.Contains("listening"))
            {
            }
            if (line == null)
            {
                throw new InvalidOperationException("The SQL Server stand-in did not start: " + this._Server.StandardError.ReadToEnd());
            }
            Properties.Settings.Default.DatabaseServer = "127.0.0.1," + port;
        }

        public void Dispose()
        {
            try
            {
                this._Server.Kill();
                this._Server.WaitForExit(5000);
                Directory.Delete(this._Data, true);
            }
            catch (Exception)
            {
            }
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<StandIn>
    {
    }

    /// <summary>
    /// Runs the Windows Forms code of the tests on one thread, and answers the dialogs that it
    /// opens.
    /// </summary>
    public static class Ui
    {
        private static readonly Thread Thread;
        private static readonly Form Host;
        private static readonly HashSet<Form> Answering = new HashSet<Form>();
        private static Exception AnswerError;
        // Each answer says which dialog it takes and what it does with it.
        private static readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> Answers = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();

        static Ui()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Form host = null;
            Thread = new Thread(() =>
            {
                host = new Form { ShowInTaskbar = false, Opacity = 0 };
                host.Load += (s, e) => ready.Set();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => AnswerOpenDialogs();
                timer.Start();
                Application.Run(host);
            });
            Thread.IsBackground = true;
            Thread.SetApartmentState(ApartmentState.STA);
            Thread.Start();
            ready.WaitOne();
            Host = host;
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it; its exception is thrown here.
        /// </summary>
        public static void Run(Action action)
        {
            Exception error = null;
            IAsyncResult done = Host.BeginInvoke((Action)(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }));
            if (!done.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(60)))
            {
                throw new TimeoutException("The program still waits; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " '" + f.Text + "'")));
            }
            if (error != null)
            {
                throw new TargetInvocationException(error.Message, error);
            }
        }

        public static T Run<T>(Func<T> f)
        {
            T result = default(T);
            Run(() => { result = f(); });
            return result;
        }

        /// <summary>
        /// The next dialog of type T that opens is handed to the answer, which sets its fields;
        /// then it closes with the given result.
        /// </summary>
        public static void Answer<T>(Action<T> answer, DialogResult result = DialogResult.OK) where T : Form
        {
            Add(f => f is T, f =>
            {
                answer((T)f);
                f.DialogResult = result;
            });
        }

        /// <summary>
        /// The next message box that opens is closed, and its text is added to the list.
        /// </summary>
        public static void AnswerMessage(List<string> texts, DialogResult result = DialogResult.OK)
        {
            Add(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                texts.Add(text == null ? f.Text : (string)text.GetValue(f));
                f.DialogResult = result;
            });
        }

        private static void Add(Func<Form, bool> takes, Action<Form> answer)
        {
            lock (Answers)
            {
                Answers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(takes, answer));
            }
        }

        /// <summary>
        /// Fails when answers are left that no dialog took.
        /// </summary>
        public static void AssertAnswered()
        {
            lock (Answers)
            {
                int left = Answers.Count;
                Answers.Clear();
                Exception error = AnswerError;
                AnswerError = null;
                if (error != null)
                {
                    throw new TargetInvocationException("A dialog's answer failed: " + error.Message, error);
                }
                Assert.True(left == 0, left + " expected dialog(s) did not open");
            }
        }

        private static void AnswerOpenDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible || f.DialogResult != DialogResult.None || Answering.Contains(f))
                {
                    continue;
                }
                KeyValuePair<Func<Form, bool>, Action<Form>> answer;
                lock (Answers)
                {
                    answer = Answers.FirstOrDefault(a => a.Key(f));
                    Answers.Remove(answer);
                }
                if (answer.Value != null)
                {
                    // Posted, so that the dialogs an answer opens are answered by this timer too.
                    Answering.Add(f);
                    Host.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            answer.Value(f);
                        }
                        catch (Exception ex)
                        {
                            AnswerError = ex;
                            f.DialogResult = DialogResult.Abort;
                        }
                        Answering.Remove(f);
                    }));
                }
            }
        }

        /// <summary>
        /// Calls a private member of the program, e.g. a button's click handler.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return m.Invoke(target, args);
        }

        /// <summary>
        /// The control of that name on the form or below it.
        /// </summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// A private field of a form, e.g. one of its controls.
        /// </summary>
        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }
    }
}

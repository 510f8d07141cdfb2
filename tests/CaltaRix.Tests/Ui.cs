/*
 * Runs every form of the tests on a single STA thread with its own message loop, reached through a
 * hidden control. Run marshals a call there and waits for it, Post queues one without waiting, and
 * WaitFor polls a condition there until it holds or times out. Exceptions left unhandled on that
 * thread are stored and rethrown by WaitFor while it is still waiting; Open and Message build on
 * WaitFor and share its 30 s default. Shaft writes process-wide environment variables for the
 * simulated card, and Db creates a PostgreSQL database per test class through a script and queries
 * it with Npgsql.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Xunit;

namespace CaltaRix.Tests
{
    // One UI thread for every form of the tests, as the program's own message loop.
    static class Ui
    {
        /// <summary>
        /// Hidden control whose handle belongs to the UI thread; Invoke and BeginInvoke on it run
        /// code on that thread.
        /// </summary>
        static Control loop;
        /// <summary>
        /// Set on the UI thread and taken by WaitFor on the test thread; Interlocked.Exchange hands
        /// each exception out once.
        /// </summary>
        static Exception unhandled;

        static Ui()
        {
            // The static constructor waits on this, so loop is published only after the control's
            // handle exists; Invoke on a control without a handle would fail.
            ManualResetEvent ready = new ManualResetEvent(false);
            Control control = null;
            Thread thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                // Registered before the loop starts, so exceptions from handlers on this thread
                // reach this handler instead of stopping the program.
                Application.ThreadException += (sender, e) => unhandled = e.Exception;
                ready.Set();
                // Application.Run with no form keeps the loop alive after every form closes; it
                // ends only with the process.
                Application.Run();
            });
            // Windows Forms needs STA; the background flag lets the test process exit without
            // stopping this loop.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            loop = control;
        }

        public static T Run<T>(Func<T> f)
        {
            // Invoke blocks until f has returned on the UI thread and gives back its result as
            // object, hence the cast; an exception in f is rethrown to the caller.
            return (T)loop.Invoke(f);
        }

        public static void Run(Action a)
        {
            loop.Invoke(a);
        }

        // For a click that may show a modal message box: the test answers it with Message().
        public static void Post(Action a)
        {
            // Returns at once; if the action opens a modal box, that box's nested loop still
            // serves later Run calls, so a test can find and close it.
            loop.BeginInvoke(a);
        }

        public static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition runs on the UI thread, so it may read controls directly; it is checked
            // before the timeout, so a condition that turns true on the last poll still passes.
            while (!Run(condition))
            {
                if (unhandled != null)
                    throw new InvalidOperationException("unhandled in the program", Interlocked.Exchange(ref unhandled, null));
                if (watch.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("condition not met in " + seconds + " s");
                Thread.Sleep(100);
            }
        }

        public static Form Open(string name, int seconds = 30)
        {
            Form form = null;
            // A form matches by its Name or its type name, so it can be found by class even when
            // its Name differs; the first match in OpenForms order is returned.
            WaitFor(() => (form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == name || f.GetType().Name == name)) != null, seconds);
            return form;
        }

        // Inside Run: a control of the form by its name.
        public static Control C(Form form, string name)
        {
            // Searches nested containers too; Single throws when no control, or more than one, has
            // the name.
            return form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string name)
        {
            // Posted, so the test continues before the click handler has finished; follow it with
            // Open, Message or WaitFor.
            Post(() => ((Button)C(form, name)).PerformClick());
        }

        // Opens a machine's screen as frmMacSelection does.
        public static Form Screen(Db db, string machine, bool useGap, bool use4Channel)
        {
            Run(() => new frmMacSelection(db.Name, useGap, use4Channel).Show());
            Form mac = Open("frmMacSelection");
            Run(() =>
            {
                ListBox list = (ListBox)C(mac, "lstMachines");
                // IndexOf gives -1 for a machine not in the list, which clears the selection.
                list.SelectedIndex = list.Items.IndexOf(machine);
            });
            Click(mac, "btnOpen");
            return Open(use4Channel ? "frmTwoProx" : "frmOneProx");
        }

        public static string Text(Form form, string name)
        {
            return Run(() => form.Controls.Find(name, true).Single().Text);
        }

        public static object Field(object o, string name)
        {
            // With these flags, GetField finds only fields declared on the object's own runtime
            // type; a missing name makes the call throw on the null result.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // Waits for the message box the program shows, answers it and returns its text.
        public static string Message(int seconds = 30)
        {
            Form box = Open("MessageBoxForm", seconds);
            string text = Run(() =>
            {
                // Close ends the box's modal loop, and its text field is read in the same call,
                // before the caller can continue.
                box.Close();
                return (string)Field(box, "msgbox_text");
            });
            // Waits until ShowDialog has returned, so the program's code after the box runs before
            // the test goes on.
            WaitFor(() => !box.Modal);
            return text;
        }

        // The simulated shaft: speed, then "a1,p1,dc[,a2,p2]" of analog channels 0, 1, 2, 3 (null: default).
        public static void Shaft(int rpm, params string[] channels)
        {
            Environment.SetEnvironmentVariable("DAQ_STANDIN_RPM", rpm.ToString());
            // Each call rewrites all four channels: any channel not given is removed with null,
            // which returns it to the default.
            for (int c = 0; c < 4; c++)
                Environment.SetEnvironmentVariable("DAQ_STANDIN_CH" + c, c < channels.Length ? channels[c] : null);
        }

        public static double Num(Form form, string name)
        {
            // Parses only the text before the first space, using the current culture.
            return double.Parse(Text(form, name).Split(' ')[0]);
        }

        // The 1X phase a screen shows for a probe signal sin(wt + p): the tachometer's (a pulse over the
        // first 5% of each turn, cos reference) less the channel's, in degrees mod 360.
        public static void Phase(double p, double shown)
        {
            // Half the 5% pulse is 0.05 × 360 / 2 = 9 degrees, and sin(wt + p) equals cos(wt + p -
            // 90), so expected = -9 - (p - 90) = 81 - p; for p = 30 that is 51.
            double expected = -0.05 * 360 / 2 - (p - 90);
            // Wraps into -180 to 180, with +540 keeping C#'s % from going negative; shown 409
            // against expected 51: 358 % 360 = 358, + 540 = 898, % 360 = 178, - 180 = -2, which
            // passes the 3 degree check.
            double difference = ((shown - expected) % 360 + 540) % 360 - 180;
            Assert.True(Math.Abs(difference) < 3, "phase " + shown + ", expected " + expected);
        }

        public static void Near(double expected, double actual, double tolerance)
        {
            // Both bounds are inclusive.
            Assert.InRange(actual, expected - tolerance, expected + tolerance);
        }

        public static void CloseAll()
        {
            Run(() =>
            {
                // Copied to an array because closing a form removes it from OpenForms during the
                // loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    foreach (Control c in form.Controls.Find("btnSwitchCard", true))
                        ((DevComponents.DotNetBar.Controls.SwitchButton)c).Value = false;
                    form.Close();
                }
            });
        }
    }

    // A database of the tests' own: the schema, one department, and the machines a test asks for.
    class Db
    {
        public readonly string Name;

        public Db(string name)
        {
            Name = name;
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory ends with a separator, so the first step only strips it; the walk then
            // climbs one folder at a time, and Path.Combine throws once GetDirectoryName returns
            // null past the root.
            while (!File.Exists(Path.Combine(root, "stubs/SqlClient/pgdb.sh")))
                root = Path.GetDirectoryName(root);
            // The script gets the database name as its only argument and runs from the folder that
            // holds stubs; the constructor blocks until it exits and throws on a non-zero code.
            Process script = Process.Start(new ProcessStartInfo("bash", "stubs/SqlClient/pgdb.sh " + name) { WorkingDirectory = root, UseShellExecute = false });
            script.WaitForExit();
            if (script.ExitCode != 0)
                throw new InvalidOperationException("pgdb.sh failed");
        }

        public DataTable Sql(string sql, params object[] values)
        {
            // Each call opens and closes its own connection; the host comes from PGHOST,
            // defaulting to localhost.
            using (NpgsqlConnection connection = new NpgsqlConnection("Host=" + (Environment.GetEnvironmentVariable("PGHOST") ?? "localhost") + ";Username=postgres;Database=" + Name))
            {
                connection.Open();
                NpgsqlCommand command = new NpgsqlCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("p" + i, values[i]);
                DataTable table = new DataTable();
                // Statements without results, such as INSERT or DELETE, still return an empty
                // table.
                table.Load(command.ExecuteReader());
                return table;
            }
        }

        // A machine with one component and the given points (PointNumber and PointsOrder 1, 2, ...).
        public Guid Machine(string name, params string[] points)
        {
            Guid id = Guid.NewGuid(), comp = Guid.NewGuid();
            // Columns are filled by position, so this depends on the column order of the schema
            // the script creates; every machine gets department 'Dep'.
            Sql("INSERT INTO MachineTable VALUES (@p0, @p1, 'Dep')", id, name);
            Sql("INSERT INTO ComponentTable VALUES (@p0, @p1, @p2)", comp, name + " rotor", name);
            for (int i = 0; i < points.Length; i++)
                Sql("INSERT INTO PointTable VALUES (@p0, @p1, @p2, @p2, @p3, @p4, 'XY', 1, 'Default')", Guid.NewGuid(), points[i], i + 1, name, comp);
            return id;
        }
    }
}

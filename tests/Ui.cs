using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using AppState;
using synetec;

namespace Tests
{
    /// <summary>
    /// Drives the programs' windows as the start does: an exception thrown in a window's handler
    /// goes to Application.ThreadException (recorded here), and each modal window that opens is
    /// recorded and answered.
    /// </summary>
    internal static class Ui
    {
        public static readonly List<Exception> Errors = new List<Exception>();

        static Ui()
        {
            Application.ThreadException += (s, e) => Errors.Add(e.Exception);
        }

        /// <summary>
        /// Runs the action; each modal window that opens meanwhile is recorded (a message box by
        /// its message, other windows by their title) and closed with the answer (Cancel by default).
        /// </summary>
        public static List<string> Answering(Action action, Func<Form, DialogResult> answer = null)
        {
            List<string> seen = new List<string>();
            HashSet<Form> handled = new HashSet<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.Modal && form.Visible && handled.Add(form))
                    {
                        FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        seen.Add(message != null ? (string)message.GetValue(form) : form.Text);
                        form.DialogResult = answer == null ? DialogResult.Cancel : answer(form);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return seen;
        }

        /// <summary>
        /// A loopback port that nothing listens on, for a test's own listener.
        /// </summary>
        public static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            MethodInfo method = owner.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// The handler a component's event is wired to, by the event's key field (ClickEvent, ...).
        /// </summary>
        public static string Handler(Component component, string key)
        {
            FieldInfo field = null;
            for (Type type = component.GetType(); field == null; type = type.BaseType)
            {
                field = type.GetField(key, BindingFlags.NonPublic | BindingFlags.Static);
            }
            EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(component);
            Delegate handler = events[field.GetValue(null)];
            return handler == null ? null : string.Join(",", handler.GetInvocationList().Select(d => d.Method.Name));
        }
    }

    /// <summary>
    /// A user's profile database under the start-up folder, made by the login's CreateDb from the
    /// shipped plugin.db, and removed afterwards.
    /// </summary>
    internal sealed class Profile : IDisposable
    {
        public readonly string Key = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string template = Path.Combine(Application.StartupPath, "plugin.db");

        public Profile()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugin.db"), template, true);
            GlobalState.ProfileKey = Key;
            using (FormLogin login = new FormLogin())
            {
                login.CreateDb();
            }
        }

        public string Folder
        {
            get { return Path.Combine(Application.StartupPath, "system", Key); }
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
            File.Delete(template);
        }
    }
}

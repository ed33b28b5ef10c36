using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RalteVik.Properties;
using Xunit;

// ExportProgress keeps its reader, writer and settings in static fields: one export at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalteVik.Tests
{
    /// <summary>
    /// Runs an export window as Program.Main does, on the one UI thread that all runs share (Mono
    /// runs one WinForms UI thread well, not one after another), and answers its prompts from a UI
    /// timer: OK to every message, the queued answers (else Yes) to every confirmation, and
    /// ReportPath to the save dialog. Answers are queued before Start when a prompt comes at once.
    /// A prompt shown over another must be answered first: a test holds the one below.
    /// </summary>
    internal sealed class ExportRun : IDisposable
    {
        internal const string COMPLETED = "Exporting Completed Successfully.";
        private static Control s_ui;
        private static ExportRun s_current;
        internal readonly List<string> Prompts = new List<string>();
        internal readonly Queue<bool> Answers = new Queue<bool>();
        internal string ReportPath;
        /// <summary>
        /// A prompt left unanswered while set; HeldShown tells that it is showing.
        /// </summary>
        internal volatile string Held;
        internal volatile bool HeldShown;
        internal ExportProgress Window;
        private readonly HashSet<Form> m_answered = new HashSet<Form>();
        private volatile bool m_closed;
        private Exception m_error;

        static ExportRun()
        {
            // The thread touches no static field of this class before its type initializer ends.
            ManualResetEvent ready = new ManualResetEvent(false);
            Control ui = new Control();
            Thread thread = new Thread(delegate()
            {
                ui.CreateControl();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    if (s_current != null)
                    {
                        s_current.Answer();
                    }
                };
                timer.Start();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            s_ui = ui;
        }

        /// <summary>
        /// The window of Program.CreateExportWindow(p_args); p_onShown runs on the UI thread when
        /// it is shown, right after the export thread has started and before its first prompt.
        /// </summary>
        internal ExportRun Start(Action<ExportProgress> p_onShown, params string[] p_args)
        {
            return Start(() => Program.CreateExportWindow(p_args), p_onShown);
        }

        internal ExportRun Start(Func<ExportProgress> p_create, Action<ExportProgress> p_onShown)
        {
            bool shown = false;
            s_current = this;
            s_ui.BeginInvoke(new MethodInvoker(delegate()
            {
                try
                {
                    Window = p_create();
                    Window.FormClosed += delegate { m_closed = true; };
                    Window.Shown += delegate
                    {
                        shown = true;
                        if (p_onShown != null)
                        {
                            p_onShown(Window);
                        }
                    };
                    Window.Show();
                }
                catch (Exception ex)
                {
                    m_error = ex;
                }
            }));
            WaitFor(() => shown);
            return this;
        }

        internal bool Closed
        {
            get { return m_closed; }
        }

        internal bool Prompted(string p_text)
        {
            lock (Prompts)
            {
                return Prompts.Contains(p_text);
            }
        }

        internal void WaitFor(Func<bool> p_condition)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!p_condition())
            {
                Assert.True(m_error == null, "UI thread failed: " + m_error);
                Assert.True(DateTime.Now < end, "Timed out; prompts so far: " + string.Join(" | ", Prompts));
                Thread.Sleep(50);
            }
        }

        internal T Ui<T>(Func<T> p_read)
        {
            return (T)Window.Invoke(p_read);
        }

        /// <summary>
        /// Runs p_action on the window without waiting, since it may open a modal prompt; first
        /// waits until no prompt is open, twice, so that it does not run inside one that is closing
        /// and the code after that prompt has run.
        /// </summary>
        internal void Do(Action<ExportProgress> p_action)
        {
            for (int check = 0; check < 2; check++)
            {
                Thread.Sleep(100);
                WaitFor(() => Ui(() => !Application.OpenForms.Cast<Form>().Any(form => form != Window && (form.Visible || form.Modal))));
            }
            Window.BeginInvoke(new MethodInvoker(() => p_action(Window)));
        }

        internal int RowCount
        {
            get { return Ui(() => Window.Current_status_grid_1.Rows.Count); }
        }

        /// <summary>
        /// The row's cells, with the status image's name (told apart by colour) for the image.
        /// </summary>
        internal object[] Row(int p_index)
        {
            return Ui(() => Window.Current_status_grid_1.Rows[p_index].Cells.Cast<DataGridViewCell>().Select(cell => Status(cell.Value)).ToArray());
        }

        private static object Status(object p_cell)
        {
            System.Drawing.Bitmap image = p_cell as System.Drawing.Bitmap;
            if (image == null)
            {
                return p_cell;
            }
            System.Drawing.Color colour = image.GetPixel(0, 0);
            return colour == Resources.Complete.GetPixel(0, 0) ? "Complete"
                : colour == Resources.failed.GetPixel(0, 0) ? "Failed"
                : colour == Resources.Processing_bar.GetPixel(0, 0) ? "Processing" : "?";
        }

        internal static string[] Entries(string p_store)
        {
            using (ZipArchive archive = ZipFile.OpenRead(p_store))
            {
                return archive.Entries.Select(entry => entry.FullName).OrderBy(name => name, StringComparer.Ordinal).ToArray();
            }
        }

        /// <summary>
        /// Closes the window, answering Yes to the close prompt, unless it is closed already.
        /// </summary>
        public void Dispose()
        {
            if (!Closed)
            {
                lock (Answers)
                {
                    Answers.Clear();
                }
                Do(window => window.Close());
                WaitFor(() => Closed);
            }
        }

        private void Answer()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form is ExportProgress || !form.Visible || !m_answered.Add(form))
                {
                    continue;
                }
                Prompt_Messages message = form as Prompt_Messages;
                Confirm_prompt confirm = form as Confirm_prompt;
                Label text = (message != null) ? message.lblMessage : (confirm != null) ? confirm.lblMessage : null;
                if (Held != null && text != null && text.Text == Held)
                {
                    m_answered.Remove(form);
                    HeldShown = true;
                }
                else if (message != null)
                {
                    Record(message.lblMessage.Text);
                    message.okbtn.PerformClick();
                }
                else if (confirm != null)
                {
                    Record(confirm.lblMessage.Text);
                    bool yes;
                    lock (Answers)
                    {
                        yes = (Answers.Count == 0) || Answers.Dequeue();
                    }
                    (yes ? confirm.yesbtn : confirm.nobtn).PerformClick();
                }
                else
                {
                    // Mono's save dialog: its editable file name box, and its Save button.
                    List<Control> controls = All(form).ToList();
                    controls.OfType<ComboBox>().First(box => box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown).Text = ReportPath;
                    controls.OfType<Button>().First(button => button.Text.Contains("Save")).PerformClick();
                }
            }
        }

        private static IEnumerable<Control> All(Control p_parent)
        {
            return p_parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }

        private void Record(string p_text)
        {
            lock (Prompts)
            {
                Prompts.Add(p_text);
            }
        }
    }

    /// <summary>
    /// A folder of the test's inputs and outputs, removed afterwards.
    /// </summary>
    internal sealed class Scratch : IDisposable
    {
        internal readonly string Root = Path.Combine(Path.GetTempPath(), "RalteVik.Tests", Guid.NewGuid().ToString("N"));

        internal string Dir(string p_relative)
        {
            return Directory.CreateDirectory(Path.Combine(Root, p_relative)).FullName;
        }

        /// <summary>
        /// Writes p_count mails named p_prefix0.eml, p_prefix1.eml... into the folder.
        /// </summary>
        internal string Mails(string p_relative, string p_prefix, int p_count)
        {
            string folder = Dir(p_relative);
            for (int i = 0; i < p_count; i++)
            {
                File.WriteAllText(Path.Combine(folder, p_prefix + i + ".eml"), "Subject: " + p_prefix + i + "\r\n\r\nBody\r\n");
            }
            return folder;
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SynchPST.Tests
{
    /// <summary>
    /// Acts as the user at the windows the program opens: a watcher thread looks at the open
    /// forms and, for each new one that a rule matches, runs the rule on the form's own thread.
    /// Message boxes that no rule matches are answered with their default button and recorded.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private sealed class Rule
        {
            public Func<Form, bool> Match;
            public Action<Form> Act;
        }

        private readonly List<Rule> rules = new List<Rule>();
        private readonly HashSet<Form> handled = new HashSet<Form>();
        private readonly Thread watcher;
        private volatile bool stopped;

        /// <summary>The texts of the message boxes shown, in order.</summary>
        public readonly List<string> Messages = new List<string>();

        public Dialogs()
        {
            watcher = new Thread(Watch) { IsBackground = true };
            watcher.Start();
        }

        /// <summary>Runs act on each form of type T once it is shown.</summary>
        public Dialogs On<T>(Action<T> act) where T : Form
        {
            lock (rules)
            {
                rules.Add(new Rule { Match = f => f is T, Act = f => act((T)f) });
            }
            return this;
        }

        /// <summary>Answers the message boxes whose text contains the given words.</summary>
        public Dialogs OnMessage(string containing, DialogResult answer)
        {
            lock (rules)
            {
                rules.Add(new Rule { Match = f => IsMessageBox(f) && MessageText(f).Contains(containing), Act = f => f.DialogResult = answer });
            }
            return this;
        }

        /// <summary>Answers the store dialogs, one after the other, with these store files.</summary>
        public Dialogs PickStoreFiles(params string[] paths)
        {
            var queue = new Queue<string>(paths);
            return On<frmSelectDataStore>(f => ChooseStoreFile(f, queue.Dequeue()));
        }

        /// <summary>Chooses a store file ("other file") in the store dialog and clicks OK.</summary>
        public static void ChooseStoreFile(frmSelectDataStore f, string path)
        {
            Field<DevExpress.XtraEditors.LabelControl>(f, "lblOtherPstFile").Text = path;
            Field<RadioButton>(f, "rbtnOtherPstFile").Checked = true;
            Click(f, "btnOK");
        }

        /// <summary>Clicks the named button of a form.</summary>
        public static void Click(Form f, string button)
        {
            Field<DevExpress.XtraEditors.SimpleButton>(f, button).PerformClick();
        }

        public static bool IsMessageBox(Form f)
        {
            return f.GetType().Name == "MessageBoxForm";
        }

        public static string MessageText(Form f)
        {
            return (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        /// <summary>The cautious answer: No where there is one, else Cancel, else OK.</summary>
        private static DialogResult DefaultAnswer(Form f)
        {
            switch ((MessageBoxButtons)f.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f))
            {
                case MessageBoxButtons.YesNo:
                case MessageBoxButtons.YesNoCancel:
                    return DialogResult.No;
                case MessageBoxButtons.OKCancel:
                case MessageBoxButtons.RetryCancel:
                    return DialogResult.Cancel;
                case MessageBoxButtons.AbortRetryIgnore:
                    return DialogResult.Ignore;
                default:
                    return DialogResult.OK;
            }
        }

        private void Watch()
        {
            while (!stopped)
            {
                Thread.Sleep(100);
                List<Form> forms = new List<Form>();
                try
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        forms.Add(open);
                    }
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (Form f in forms)
                {
                    lock (handled)
                    {
                        if (f == null || handled.Contains(f) || !f.IsHandleCreated || !f.Visible)
                        {
                            continue;
                        }
                    }
                    Rule rule;
                    lock (rules)
                    {
                        rule = rules.Find(r => r.Match(f));
                    }
                    if (rule == null && !IsMessageBox(f))
                    {
                        continue;
                    }
                    lock (handled)
                    {
                        handled.Add(f);
                    }
                    if (IsMessageBox(f))
                    {
                        lock (Messages)
                        {
                            Messages.Add(MessageText(f));
                        }
                    }
                    Action<Form> act = rule != null ? rule.Act : (Action<Form>)(m => m.DialogResult = DefaultAnswer(m));
                    f.BeginInvoke(new MethodInvoker(() =>
                    {
                        if (stopped || f.IsDisposed)
                        {
                            return;
                        }
                        // A form that pumps messages in its Load or Shown handler is acted on once
                        // that handler is done: before, it isn't filled in, and under Mono closing
                        // it during its Load leaves its message loop stuck. The watcher tries again.
                        if (new StackTrace().GetFrames().Any(x => x.GetMethod().DeclaringType == f.GetType()
                            && (x.GetMethod().Name.EndsWith("_Load") || x.GetMethod().Name.EndsWith("_Shown"))))
                        {
                            lock (handled)
                            {
                                handled.Remove(f);
                            }
                        }
                        else
                        {
                            act(f);
                        }
                    }));
                }
            }
        }

        public void Dispose()
        {
            stopped = true;
            watcher.Join();
        }

        /// <summary>Reads a private field of a form, such as one of its controls.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
        }
    }
}

/*
 * Test helpers that open MainForm and drive its private members by reflection. Start writes the
 * given PnP entity lines to a temp file and points WMI_PNP_TABLE at it before constructing the
 * form. Dialogs runs an action while a 50 ms timer scans open forms and handles any dialogs it
 * finds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IxvoNor;

/// <summary>Starts MainForm as Program does and drives its handlers, answering its dialogs.</summary>
static class Ui
{
    const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static MainForm Start(params string[] pnpEntities)
    {
        string table = Path.GetTempFileName();
        File.WriteAllLines(table, pnpEntities);
        Environment.SetEnvironmentVariable("WMI_PNP_TABLE", table);
        return new MainForm();
    }

    /// <summary>Runs action; each message box that opens meanwhile is closed and recorded as
    /// "caption|text"; any other modal form is handed to onForm.</summary>
    public static List<string> Dialogs(Action action, Action<Form> onForm = null)
    {
        List<string> seen = new List<string>();
        // A Forms timer ticks only while this thread pumps messages, as it does inside a modal
        // dialog opened by action.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            // Copies OpenForms first, because closing a form inside the loop would change the
            // collection.
            foreach (Form f in new ArrayList(Application.OpenForms))
            {
                // A form counts as a message box when it has a msgbox_text field, whatever its
                // type.
                FieldInfo text = f.GetType().GetField("msgbox_text", ANY);
                if (text != null)
                {
                    seen.Add(f.Text + "|" + text.GetValue(f));
                    f.Close();
                }
                else if (f.Modal && onForm != null)
                {
                    onForm(f);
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

    public static object Call(object target, string method, params object[] args)
    {
        // Passing a Type calls a static method on it, with a null instance.
        Type type = target as Type ?? target.GetType();
        return type.GetMethod(method, ANY).Invoke(target is Type ? null : target, args);
    }

    public static void Click(object form, string handler)
    {
        Call(form, handler, form, EventArgs.Empty);
    }

    public static T Get<T>(object form, string field)
    {
        return (T)form.GetType().GetField(field, ANY).GetValue(form);
    }
}

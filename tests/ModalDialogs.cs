using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Answers the modal dialogs that open while an action runs, as a user would: each new modal
/// form is handed to the handler (or closed), and the forms seen are returned.
/// </summary>
static class ModalDialogs
{
    public static List<Form> Run(Action action, Action<Form> handle = null)
    {
        var seen = new List<Form>();
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !seen.Contains(f)).ToList())
            {
                seen.Add(form);
                if (handle != null)
                {
                    handle(form);
                }
                else
                {
                    form.Close();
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
            timer.Stop();
            timer.Dispose();
        }
        return seen;
    }
}

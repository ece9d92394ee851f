/*
 * Helpers that run WinForms from tests without Application.Run. Pump processes messages and Idle
 * events until a condition holds or 10 seconds pass. Find looks up a control by name in the whole
 * child tree. Drive feeds steps into a modal dialog from a timer while the call that opened it is
 * blocked.
 */
using System;
using System.Threading;
using System.Windows.Forms;

// テストから WinForms を動かすための補助
static class Ui
{
    // メッセージループの代わりにメッセージと Idle を処理しながら、done になるまで待つ（最大 10 秒）
    public static void Pump(Func<bool> done)
    {
        DateTime limit = DateTime.Now.AddSeconds(10);
        while (!done() && DateTime.Now < limit)
        {
            Application.DoEvents();
            // Idle is raised explicitly so that handlers attached to Application.Idle also run
            // while waiting.
            Application.RaiseIdle(EventArgs.Empty);
            Thread.Sleep(10);
        }
    }

    public static T Find<T>(Control parent, string name) where T : Control
    {
        // Throws when no control has that name; when several match, the first one found is used.
        return (T)parent.Controls.Find(name, true)[0];
    }

    // show の中で ShowDialog が開くダイアログを、タイマーから 1 tick に 1 手ずつ steps で操作し、show の戻り値を返す
    public static T Drive<T>(Func<T> show, params Action<Form>[] steps)
    {
        Exception failure = null;
        int next = 0;
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
        {
            timer.Interval = 100;
            timer.Tick += delegate {
                // The most recently opened form is taken as the dialog.
                Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
                // A tick is skipped while that form isn't modal yet or already has a result, so no
                // step runs before the dialog opens or after a step has closed it.
                if (!dialog.Modal || dialog.DialogResult != DialogResult.None) return;
                try
                {
                    steps[next++](dialog);
                    if (next == steps.Length) timer.Stop();
                }
                catch (Exception e)
                {
                    failure = e;
                    timer.Stop();
                    // Closing the dialog lets ShowDialog return, so show finishes and the failure
                    // can be rethrown on the test thread.
                    dialog.Close();
                }
            };
            timer.Start();
            // show blocks inside ShowDialog, whose message loop dispatches the timer ticks.
            T result = show();
            // ダイアログ内で失敗した手があればここで投げ直す
            if (failure != null) throw new Exception("ダイアログの操作に失敗しました", failure);
            return result;
        }
    }
}

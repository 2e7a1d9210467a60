using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PermisoOperacion.Formularios2
{
    /// <summary>
    /// Modal wait window: once shown it starts the given task and closes itself when the task ends,
    /// however it ends. The task runs on the UI thread's scheduler, since the callers' tasks update
    /// grid cells and may show a MessageBox.
    /// </summary>
    public class Cargando : Form
    {
        private readonly Task tarea;

        public Cargando(string mensaje, Task t)
        {
            tarea = t;
            Text = mensaje;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 70);
            Controls.Add(new Label { Text = mensaje, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Refresh();
            TaskScheduler ui = TaskScheduler.FromCurrentSynchronizationContext();
            tarea.ContinueWith(_ => Close(), ui);
            tarea.Start(ui);
        }
    }
}

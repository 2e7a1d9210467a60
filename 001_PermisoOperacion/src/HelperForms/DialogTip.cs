/*
 * Shows a fixed-size help window: a read-only, scrollable text box with the given text above one
 * close button, which Enter and Escape both trigger and which starts focused. Instances come only
 * from GetInstance, because the constructor is private.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PermisoOperacion.HelperForms
{
    /// <summary>Shows a field's help text.</summary>
    public class DialogTip : Form
    {
        public static DialogTip GetInstance(string texto)
        {
            return new DialogTip(texto);
        }

        private DialogTip(string texto)
        {
            Text = "Ayuda";
            ClientSize = new Size(480, 300);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            var cerrar = new Button { Text = "Cerrar", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(new TextBox { Text = texto, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, BackColor = SystemColors.Info });
            // The button is added after the fill text box so that docking gives it the bottom
            // strip first and the text box fills what remains.
            Controls.Add(cerrar);
            AcceptButton = CancelButton = cerrar;
            ActiveControl = cerrar;
        }
    }
}

/*
 * Builds a small fixed-size modal prompt with a label, one text box and two buttons that set the
 * dialog result. Texto returns the box's text whatever the result is, so the result has to be
 * checked before the text is used.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PermisoOperacion
{
    /// <summary>
    /// Asks for one line of text; OK or Enter accepts it, Cancel or Escape drops it.
    /// </summary>
    public class DialogTexbox : Form
    {
        private readonly TextBox textBox = new TextBox();

        public string Texto
        {
            get { return textBox.Text; }
        }

        public DialogTexbox(string prompt, string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 110);
            var label = new Label { Text = prompt, Location = new Point(12, 12), AutoSize = true };
            textBox.SetBounds(12, 35, 336, 20);
            // Because DialogResult is set on the buttons, a click closes the form with that result
            // without any handler, and AcceptButton and CancelButton map Enter and Escape to them.
            var aceptar = new Button { Text = "Aceptar", DialogResult = DialogResult.OK, Location = new Point(192, 72) };
            var cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new Point(273, 72) };
            Controls.AddRange(new System.Windows.Forms.Control[] { label, textBox, aceptar, cancelar });
            AcceptButton = aceptar;
            CancelButton = cancelar;
        }
    }
}

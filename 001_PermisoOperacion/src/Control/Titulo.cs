/*
 * Two heading labels for blocks of fields, each with a fixed size, font and colour and its text
 * aligned to the bottom left.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PermisoOperacion.Control
{
    /// <summary>Heading of a block of fields.</summary>
    public class Titulo : Label
    {
        public Titulo(string texto)
        {
            Text = texto;
            // The size is fixed rather than automatic, 40 pixels tall, which is 10 more than a
            // sub-heading.
            Size = new Size(1000, 40);
            TextAlign = ContentAlignment.BottomLeft;
            Font = new Font("Verdana", 11F, FontStyle.Bold);
            ForeColor = Color.FromArgb(0, 0, 64);
        }
    }

    /// <summary>Sub-heading inside a block; FormularioGrilla2 moves down by its height.</summary>
    public class Subtitulo : Label
    {
        public Subtitulo(string texto)
        {
            Text = texto;
            // At 30 pixels tall, the band under a sub-heading is shorter than under a heading.
            Size = new Size(1000, 30);
            TextAlign = ContentAlignment.BottomLeft;
            Font = new Font("Verdana", 9.5F, FontStyle.Bold | FontStyle.Italic);
            ForeColor = Color.FromArgb(0, 0, 100);
        }
    }
}

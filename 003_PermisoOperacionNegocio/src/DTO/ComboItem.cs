/*
 * Like ComboBoxItem, but Value is a long instead of a string.
 */
namespace PermisoOperacionNegocio.DTO
{
    public class ComboItem
    {

        public long Value { get; set; }
        public string Text { get; set; }
    }
}

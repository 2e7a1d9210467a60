/*
 * A value and display-text pair, both strings, for list choices.
 */
namespace PermisoOperacionNegocio.DTO
{
	public class ComboBoxItem
	{

		public string Value { get; set; }
		public string Text { get; set; }
	}
}

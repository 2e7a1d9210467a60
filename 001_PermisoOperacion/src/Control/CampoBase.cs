/*
 * Declares the members every field control offers, so forms and scripts can label, place, fill,
 * lock and read any field alike, watch its changes through OnChange and the modified flag, and
 * reach its auxiliary script properties.
 */
using System;
using System.Drawing;

namespace PermisoOperacion.Control
{
    /// <summary>
    /// What FormularioGrilla2, ScriptUtils and the list screens ask of every field control.
    /// </summary>
    public interface CampoBase
    {
        long ObtenerID();
        string ObtenerValor();
        void SetNombre(string nombre);
        void SetDescripcion(string descripcion);
        void SetId(long id);
        void SetDrawing(Point p);
        /// <summary>
        /// In CampoControl, a value written here raises no OnChange and leaves the modified flag as
        /// it was.
        /// </summary>
        void SetValor(string v);
        void Bloqueado(bool b);
        /// <summary>
        /// In CampoControl, null or 0 keeps the current height.
        /// </summary>
        void SetAltura(long? l);
        void SetAyuda(string ayuda);
        void SetArchivo(long? id);
        void SetTamaño(long? t);
        event EventHandler OnChange;
        void setModificado(bool modificado);
        bool getModificado();
        void SetAux(string aux);
        PermisoOperacionNegocio.AuxProperties GetAux();
    }
}

/*
 * Reads and writes list data through Entity Framework: column headers (lista_encabezados), records
 * (registro_lista), their cell values (valores_lista) and persona_check rows. Each public method
 * opens its own PermisoOperacionEntities context, does one query or one batch of changes, calls
 * SaveChanges at most once and disposes the context, so calls share no state. Top-level records
 * belong to a field through id_campo. Nested records instead hold a header id and a parent record
 * id, so the two delete methods collect the whole descendant chain with AgregarAnidados before
 * staging removals. Values are addressed by record id plus a zero-based column number, num_campo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;

namespace PermisoOperacionDatos.DAO
{
    /// <summary>
    /// Clase que permite realizar operaciones CRUD en el encabezado del Seeker
    /// </summary>
    public class FormularioListaDAO
    {

        /// <summary>
        /// Keeps only headers of the field whose stored visible column is nonzero, sorted by
        /// num_campo, which is the same column position that AgregarValores gives each value.
        /// </summary>
        public static List<lista_encabezados> ObtenerEncabezados(long id_campo, bool visible)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                var consulta = modelo.lista_encabezados.Where(en => en.id_campo == id_campo && en.visible != 0).OrderBy(en => en.num_campo);
                return consulta.ToList();
            }
        }

        /// <summary>
        /// Headers of a nested list are picked by id_encabezado instead of by field, still in
        /// num_campo order.
        /// </summary>
        public static List<lista_encabezados> ObtenerEncabezadosRecursivos(long id_encabezado)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                var consulta = modelo.lista_encabezados.Where(en => en.id_encabezado == id_encabezado).OrderBy(en => en.num_campo);
                return consulta.ToList();
            }
        }

        /// <summary>
        /// The key is read after SaveChanges because the database assigns it during the insert;
        /// this id is the one AgregarValores looks up.
        /// </summary>
        public static long AgregarRegistro(long id_campo)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                registro_lista registro = new registro_lista();
                registro.id_campo = id_campo;
                modelo.registro_lista.Add(registro);
                modelo.SaveChanges();

                return registro.id;
            }
        }


        /// <summary>
        /// A nested record gets no id_campo here, only its header and its parent record;
        /// AgregarAnidados and both delete methods find it through id_registro_lista.
        /// </summary>
        public static long AgregarRegistroRecursivo(long id_encabezado, long id_registro)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                registro_lista registro = new registro_lista();
                registro.id_encabezado = id_encabezado;
                registro.id_registro_lista = id_registro;
                modelo.registro_lista.Add(registro);
                modelo.SaveChanges();
                return registro.id;

            }
        }


        /// <summary>
        /// Agrega valores al registro indicado
        /// </summary>
        /// <param name="id_registro"></param>
        public static void AgregarValores(long id_registro, string[] valores)
        {
            // The record must already exist; if no row matches, reg is null and the first Add
            // throws.
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                // Obtenemos el registro indicado por la variable id_registro
                registro_lista reg = modelo.registro_lista.Where(r => r.id == id_registro).FirstOrDefault();

                // i becomes num_campo, so values are stored in array order starting at column 0.
                int i = 0;
                //Agregar valor al encabezado
                foreach (String valor in valores)
                {
                    //Detiene el ciclo si i+1 supera la longitud de valores para omitir el registro del id del campo
                    if (i + 1 == valores.Length)
                        break;

                    // Example: valores ["A", "B", "X"] stores A as column 0 and B as column 1, and
                    // the last element is skipped by the check above. A one-element or empty array
                    // adds nothing.
                    reg.valores_lista.Add(new valores_lista() { num_campo = i, valor = valor });
                    i++;

                }
                // Every value added in the loop is inserted by this single save.
                modelo.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes a top-level record, its values, and nested records under it whose header belongs
        /// to the same field. Nothing reaches the database until the final SaveChanges.
        /// </summary>
        public static void EliminarRegistro(long id_registro)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                registro_lista reg = modelo.registro_lista.Where(r => r.id == id_registro).FirstOrDefault();
                // The record's own values are staged first; the queries below only find values and
                // rows of descendants.
                modelo.valores_lista.RemoveRange(reg.valores_lista);

                // Obtén los IDs de los encabezados que pertenecen al mismo campo que los encabezados del registro que se va a eliminar
                var encabezadosId = modelo.lista_encabezados.Where(en => en.id_campo == reg.id_campo).Select(le => le.id).ToList();

                // This record and the nested rows under it, at any depth.
                var padresId = AgregarAnidados(modelo, new List<long> { id_registro });

                // Obtén todos los registros que tienen un id_encabezado en común con los encabezados del registro que se va a eliminar
                var registrosHijos = modelo.valores_lista.Where(v => encabezadosId.Contains(v.registro_lista.id_encabezado ?? 0) && padresId.Contains(v.registro_lista.id_registro_lista ?? 0));
                // Nested rows are matched by header and by a parent under this record. A nested
                // row with no header is compared as 0.
                var registrosHijosPadre = modelo.registro_lista.Where(r => encabezadosId.Contains(r.id_encabezado ?? 0) && padresId.Contains(r.id_registro_lista ?? 0));

                // Elimina los registros hijos
                modelo.valores_lista.RemoveRange(registrosHijos);
                // A descendant whose header belongs to another field does not match encabezadosId,
                // so it stays.
                modelo.registro_lista.RemoveRange(registrosHijosPadre);

                // The record itself is staged last, after its values and matched descendants.
                modelo.registro_lista.Remove(reg);

                modelo.SaveChanges();
            }
        }



        /// <summary>
        /// Appends to ids the rows nested under them, one generation per pass, until a generation
        /// has none, and returns the same list.
        /// </summary>
        private static List<long> AgregarAnidados(PermisoOperacionEntities modelo, List<long> ids)
        {
            // ids.Count is read again on every pass, so ids appended inside the loop are visited
            // too, giving a breadth-first walk. Example: start [5]; rows 8 and 9 have parent 5 and
            // row 12 has parent 8. Pass 0 gives [5, 8, 9], pass 1 adds 12, and passes 2 and 3 add
            // nothing, so the loop ends with [5, 8, 9, 12].
            for (var k = 0; k < ids.Count; k++)
            {
                var padre = ids[k];
                // Each visited id costs one query, and the list passed in is changed and returned
                // rather than copied.
                ids.AddRange(modelo.registro_lista.Where(r => r.id_registro_lista == padre).Select(r => r.id).ToList());
            }
            return ids;
        }

        /// <summary>
        /// Deletes a record, its values and every record below it at any depth, with its values, in
        /// one save.
        /// </summary>
        public static void EliminarRegistroRecursivo(long id_registro)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                registro_lista reg = modelo.registro_lista.Where(r => r.id == id_registro).FirstOrDefault();
                modelo.valores_lista.RemoveRange(reg.valores_lista);

                // This list starts with id_registro itself and takes in the nested rows under it, so
                // rows at any depth under this record are matched below.
                var registrosId = AgregarAnidados(modelo, modelo.registro_lista.Where(en => en.id_campo == reg.id_campo && en.id == id_registro).Select(le => le.id).ToList());

                // Unlike EliminarRegistro, descendants are matched by parent alone, without
                // checking their header's field.
                var registrosHijos = modelo.valores_lista.Where(v => registrosId.Contains(v.registro_lista.id_registro_lista ?? 0));
                // A row whose parent is null is compared as 0, so it matches only if 0 is in
                // registrosId.
                var registrosHijosPadre = modelo.registro_lista.Where(r => registrosId.Contains(r.id_registro_lista ?? 0));

                modelo.valores_lista.RemoveRange(registrosHijos);
                modelo.registro_lista.RemoveRange(registrosHijosPadre);

                modelo.registro_lista.Remove(reg);

                modelo.SaveChanges();
            }
        }


        /// <summary>
        /// Obtiene los registros de un campo
        /// </summary>
        /// <param name="id_campo"></param>
        public static List<registro_lista> ObtenerRegistros(long id_campo)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                // Only records whose id_campo equals the argument; nested records created by
                // AgregarRegistroRecursivo do not set id_campo.
                return modelo.registro_lista.Where(r => r.id_campo == id_campo).ToList();
            }
        }

        public static List<persona_check> ObtenerRegistrosPersonaCheck(long id_campo)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                // Returns persona_check rows of the field with no ordering.
                return modelo.persona_check.Where(r => r.id_campo == id_campo).ToList();
            }
        }

        public static List<registro_lista> ObtenerRegistroPJ(long id_campo, string valor)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                List<registro_lista> listaReg = new List<registro_lista>();
                // The prefix test runs on every column of the field's records, not only column 0.
                List<valores_lista> registrosValor = modelo.valores_lista.Where(v => v.registro_lista.id_campo == id_campo && v.valor.StartsWith(valor)).ToList();

                foreach (valores_lista registro in registrosValor)
                {
                    registro_lista registroLista;
                    // Each matched value costs a separate lookup of its owning record. A record
                    // with two matching values is added twice; for example, values "ABC" and "ABD"
                    // on record 7 with valor "AB" give [record 7, record 7].
                    registroLista = modelo.registro_lista.Where(r => r.id == registro.id_registro).FirstOrDefault();
                    listaReg.Add(registroLista);
                }

                return listaReg;
            }
        }

        /// <summary>
        /// Obtiene un registro con id_registro indicado
        /// </summary>
        /// <param name="id_registro"></param>
        public static registro_lista ObtenerRegistro(long id_registro)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                return modelo.registro_lista.Where(r => r.id == id_registro).FirstOrDefault();
            }
        }

        public static List<registro_lista> ObtenerRegistrosRecursivos(long id_encabezado, long id_registro_padre)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {

                // Both filters apply, so only children of this parent listed under this header are
                // returned.
                return modelo.registro_lista.Where(r => r.id_encabezado == id_encabezado).Where(r => r.id_registro_lista == id_registro_padre).ToList();
            }
        }

        public static List<valores_lista> ObtenerValores(long id_registro)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                // Values of every column of the record, with no ordering imposed.
                return modelo.valores_lista.Where(v => v.id_registro == id_registro).ToList();
            }
        }

        public static List<valores_lista> ObtenerValoresPorNumCampo(long id_campo, long num_campo)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                // One column of the field across all its records, including records with no value
                // in that column, which are simply absent from the result.
                return modelo.valores_lista.Where(v => v.registro_lista.id_campo == id_campo && v.num_campo == num_campo).ToList();
            }
        }

        public static List<valores_lista> ObtenerValoresPJ(long id_registro, string valor)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                // Only column 0 is checked against the prefix, so the list has at most the
                // record's column-0 values.
                return modelo.valores_lista.Where(v => v.id_registro == id_registro && v.num_campo == 0 && v.valor.StartsWith(valor)).ToList();
            }
        }

        public static List<valores_lista> ObtenerListaColumna(long id_campo, long num_campo)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                Console.WriteLine("Datos enviados:");
                Console.WriteLine("id_campo: " + id_campo);
                Console.WriteLine("num_campo: " + num_campo);
                // Same filter as ObtenerValoresPorNumCampo; the arguments are also written to the
                // console first.
                return modelo.valores_lista.Where(v => v.registro_lista.id_campo == id_campo && v.num_campo == num_campo).ToList();
            }
        }

        public static List<valores_lista> ObtenerListaColumnaValor(long id_campo, long num_campo, string valor)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                Console.WriteLine("Datos enviados:");
                Console.WriteLine("id_campo: " + id_campo);
                Console.WriteLine("num_campo: " + num_campo);
                Console.WriteLine("valor: " + valor);
                // Results are sorted by the value text after the prefix filter, and each match is
                // echoed to the console below.
                List<valores_lista> valoresLista = modelo.valores_lista.Where(v => v.registro_lista.id_campo == id_campo && v.num_campo == num_campo && v.num_campo == num_campo && v.valor.StartsWith(valor)).OrderBy(v => v.valor).ToList();

                Console.WriteLine("Datos obtenidos:");
                foreach (valores_lista valores in valoresLista)
                {
                    Console.WriteLine("id_registro: " + valores.id_registro);
                    Console.WriteLine("valor: " + valores.valor);
                }
                return valoresLista;
            }
        }

        public static void ActualizarValor(long id_registro, long num_campo, string valor)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                // The first value matching record and column is updated; if none exists,
                // valoresLista is null and the assignment throws.
                valores_lista valoresLista = modelo.valores_lista.Where(val => val.id_registro == id_registro && val.num_campo == num_campo).FirstOrDefault();
                valoresLista.valor = valor;
                modelo.SaveChanges();
            }
        }

        public static string ObtenerValorCampoRelacionado(long id_registro, long num_campo)
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                var valoresLista = modelo.valores_lista.Where(v => v.id_registro == id_registro && v.num_campo == num_campo).FirstOrDefault();
                // Debido al filtrado automatico en la actividad destinatario recursivo con RazonSocial
                // es necesario que verifique si el registro aun existe para evitar la aparacion del error Sequence contains no elements
                if (valoresLista == null) { return "Registro eliminado"; }
                // If several values share the record and column, only the first one found is
                // returned.
                return valoresLista.valor;
            }
        }

        /// <summary>
        /// Elimina los registros sin valor en su interior 
        /// </summary>
        public static void LimpiarRegistros()
        {
            using (PermisoOperacionEntities modelo = new PermisoOperacionEntities())
            {
                // Any record with no values is removed, nested or not. A record made by
                // AgregarRegistro has none until AgregarValores saves, so running this in between
                // deletes it.
                List<registro_lista> listaSinValor = modelo.registro_lista.Where(r => r.valores_lista.Count == 0).ToList();

                foreach (registro_lista registro in listaSinValor)
                {
                    modelo.registro_lista.Remove(registro);
                }
                // All empty records are removed by this one save.
                modelo.SaveChanges();
            }
        }
    }
}
